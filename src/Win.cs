using UnityEngine;

/// <summary>
/// Fades in three child sprites in turn once the player wins, then blinks the fourth child on and
/// off.
/// </summary>
public class Win : MonoBehaviour
{

    bool playSound = true;
    private float t;
    private GameObject PlayerObj;
    public bool PlayerWin;
    private float AlphaLvl1;
    private float AlphaLvl2;
    private float AlphaLvl3;
    private bool flashstart;
    private bool flashing;

    private GameObject Warning;
    // Start is called before the first frame update
    void Start()
    {
        t = 0;
    }

    void FixedUpdate()
    {

        PlayerObj = GameObject.Find("Player");
        PlayerWin = PlayerObj.GetComponent<PlayerController>().PlayWin; //Grabbaign the win condition of the player

        Warning = GameObject.Find("Warning");

        // t stops at 6.5 only until blinking begins; the reset below keeps t under 6.5, so this
        // block runs for the rest of the scene.
        if (PlayerWin && t < 6.5f) //Lingers for 6.5 seconds (for effect)
        {

            if (Warning != null) //Remove warning pane
            {
                Warning.SetActive(false);
            }

            // Uses deltaTime inside FixedUpdate, which Unity returns as the fixed step, so t
            // follows scaled time.
            t += Time.deltaTime;
            //Use little timer to space out the effects that appear one after another
            if (t >= 1.8f)
            {
                if (playSound)
                {
                    playSound = false;
                    gameObject.GetComponent<AudioSource>().Play();
                }
               
                Color tempc = gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color;
                // Alpha rises 0.01 per step without a clamp; at a 0.02 second step that is about 2
                // seconds to full.
                AlphaLvl1 += 0.01f;
                tempc.a = AlphaLvl1;
                gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = tempc;

            }
            // Children fade in staggered 0.4 seconds apart: 1.8, 2.2, 2.6.
            if (t >= 2.2f)
            {
                Color tempc = gameObject.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().color;
                AlphaLvl2 += 0.01f;
                tempc.a = AlphaLvl2;
                gameObject.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().color = tempc;
            }
            if (t >= 2.6f)
            {
                Color tempc = gameObject.transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().color;
                AlphaLvl3 += 0.01f;
                tempc.a = AlphaLvl3;
                gameObject.transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().color = tempc;
                
            }
            if (t >= 6f)
            {
                //Used to make the 'blinking' effect
                flashing = true;
            }
            // After the first reset, t climbs from 0 and toggles at 2, so the prompt blinks every
            // 2 seconds; the fades keep adding alpha past 1 during each cycle.
            if (flashing && t >= 2)
            {
                //Will change to a true'd bool or false'd bool alternative after every cycle of 2 seconds
                if (flashstart)
                {
                    flashstart = false;
                }
                else
                {
                    flashstart = true;
                }
                // Resetting t also re-enters the 1.8 to 2.6 thresholds, but playSound is already
                // false so the sound is not replayed.
                t = 0; //t is equal back to 0 for next cycle

            }
            
        }

        //When done, controls the flashing effect
        if (flashstart)
        {
            
            // Runs every step whether or not the player won; child 3 stays hidden until flashstart
            // first turns true.
            gameObject.transform.GetChild(3).gameObject.SetActive(true);
            
        }
        else
        {
            gameObject.transform.GetChild(3).gameObject.SetActive(false);

        }
    }
}
