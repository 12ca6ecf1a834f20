/*
 * Plays the game-over sequence once PlayerController.Health drops below 1: it halts the enemy
 * through CameraMovement, hides Warning, reveals children 0 to 4 on a timer, then blinks child 5.
 */
using UnityEngine;

public class Fired : MonoBehaviour
{
    private float t;
    private GameObject PlayerObj, Warning;
    private GameObject camObj;
    public int PlayerHealth;
    private bool playSound = true, flashstart, flashing;
    // Start is called before the first frame update
    void Start()
    {
        t = 0;
    }

    void FixedUpdate()
    {
        PlayerObj = GameObject.Find("Player");
        Warning = GameObject.Find("Warning");
        camObj = GameObject.Find("CameraContainer");
        PlayerHealth = PlayerObj.GetComponent<PlayerController>().Health;
        if (PlayerHealth < 1 && t < 6.5f)
        {
            if (Warning != null)
            {
                Warning.SetActive(false);
            }
            camObj.GetComponent<CameraMovement>().HaltEnemy = true;
            t += Time.deltaTime;
            // The sound plays once at 1.8 s, guarded by playSound; children 0 to 4 appear 0.5 s
            // apart, the last at 3.8 s, and stay on.
            if (t >= 1.8f) {
                if (playSound == true) {
                    playSound = false;
                    gameObject.GetComponent<AudioSource>().Play();
                }
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
                
            if (t >= 2.3f)
                gameObject.transform.GetChild(1).gameObject.SetActive(true);
            if (t >= 2.8f)
                gameObject.transform.GetChild(2).gameObject.SetActive(true);
            if (t >= 3.3f)
                gameObject.transform.GetChild(3).gameObject.SetActive(true);
            if (t >= 3.8f)
                gameObject.transform.GetChild(4).gameObject.SetActive(true);

            if (t >= 6f)
                flashing = true;

            // At 6 s flashing is set and the first check at once toggles flashstart and resets t,
            // then it toggles every 2 s, so child 5 shows and hides in 2 s turns; t therefore
            // stays below 6.5 and the block keeps running.
            if (flashing == true)
            {
                if (t >= 2f)
                {
                    if (flashstart == true)
                        flashstart = false;
                    else
                        flashstart = true;
                    t = 0f;
                }
            }
        }

        if (flashstart == true)
        {
            gameObject.transform.GetChild(5).gameObject.SetActive(true);
        } else
        {
            gameObject.transform.GetChild(5).gameObject.SetActive(false);
        }

    }
}
