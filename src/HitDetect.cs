/*
 * Keeps its own Health, starting at 2: an Enemy contact costs 1 unless the copied iFrames is 1 or
 * more or inJump is set, and a DeathBox sets Health to 0 regardless.
 */
using UnityEngine;

public class HitDetect : MonoBehaviour
{
    public int iFrames, iFrameFlash, Health;
    private GameObject Player;
    public bool inJump;

    // Start is called before the first frame update
    void Start()
    {
        Health = 2;
        Player = GameObject.Find("Player");
    }

    void FixedUpdate()
    {
        iFrames = Player.GetComponent<PlayerController>().iFrames;
        iFrameFlash = Player.GetComponent<PlayerController>().iFrameFlash;
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            if (iFrames < 1 && inJump == false)
            {
                gameObject.GetComponent<AudioSource>().Play();
                Health -= 1;
                // Only a hit that leaves health above 0 starts invulnerability, writing 20 iFrames
                // and 10 flash to PlayerController; the local copies refresh next physics step.
                if (Health > 0)
                {
                    Player.GetComponent<PlayerController>().iFrameFlash = 10;
                    Player.GetComponent<PlayerController>().iFrames = 20;
                }
            }
        }
        else if (other.CompareTag("DeathBox")) {
            gameObject.GetComponent<AudioSource>().Play();
            Health = 0;
        }
            
    }
}
