/*
 * Plays the enemy's sounds through one AudioSource: each public method swaps in a clip, sets
 * looping and stores a volume in Vol, which FixedUpdate copies to the source every step. While the
 * player's CoverShow is set, Vol is forced to 0 and stays 0 until a method sets it again.
 */
using UnityEngine;

public class EnemySFX : MonoBehaviour
{
    public float Vol;
    public AudioSource AudSource;
    public AudioClip IdleFloat;
    public AudioClip CloakOff;
    public AudioClip CloakOn;
    public AudioClip DashClip;

    // Start is called before the first frame update
    void Start()
    {
        AudSource = gameObject.GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        bool tempBool = GameObject.Find("Player").GetComponent<PlayerController>().CoverShow;
        if (tempBool == true) {
            Vol = 0f;
        }
        AudSource.volume = Vol;
    }

    public void COff() {
        AudSource.clip = CloakOff;
        AudSource.loop = false;
        Vol = 0.5f;
        AudSource.Play();
    }

    public void COn() {
        AudSource.clip = CloakOn;
        AudSource.loop = false;
        Vol = 0.6f;
        AudSource.Play();
    }

    public void DashOn() {
        AudSource.clip = DashClip;
        AudSource.loop = true;
        Vol = 1f;
        AudSource.Play();
    }

    public void DashOff() {
        AudSource.loop = false;
        AudSource.Stop();
    }

    public void IdleHover() {
        // A running IdleFloat loop is left alone; if CloakOn is loaded, the switch waits until
        // that clip ends, so this must be called repeatedly to take effect.
        if (AudSource.clip != IdleFloat) {
            if (AudSource.clip == CloakOn) {
                if (AudSource.isPlaying == false) {
                    AudSource.clip = IdleFloat;
                    AudSource.loop = true;
                    Vol = 0.4f;
                    AudSource.Play();
                }
            } else {
                AudSource.clip = IdleFloat;
                AudSource.loop = true;
                Vol = 0.4f;
                AudSource.Play();
            }
        }
        
    }
}
