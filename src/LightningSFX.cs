/*
 * Drives three AudioSources by component order: index 1 is on while the object has more than one
 * child, index 2 follows the particle system on child 0, and all three are muted while CoverShow
 * is set.
 */
using UnityEngine;

public class LightningSFX : MonoBehaviour
{
    public float Vol;
    public AudioSource AudSource;

    public bool prepAud;

    public float PartTimer, buzzSilence;
    AudioSource[] AudSources; 

    // Start is called before the first frame update
    void Start()
    {
        AudSources = gameObject.GetComponents<AudioSource>();
    }

    void FixedUpdate()
    {
        if (transform.childCount > 1) {
            prepAud = false;
            AudSources[1].enabled = true;
        } else {
            prepAud = true;
            // With at most one child, source 1 is disabled only once it stops playing, so its
            // sound is not cut off.
            if (AudSources[1].isPlaying == false) {
                AudSources[1].enabled = false;
            }
        }

        PartTimer = gameObject.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().time;

        // Volume and pitch rise with particle time: at 20 s they are 0.8 and 1.0. After the
        // particles stop, volume falls 0.05 per step, about 16 steps from 0.8, before the source
        // is disabled.
        if (PartTimer > 0 && gameObject.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().isPlaying) {
            buzzSilence = 1f;
            AudSources[2].volume = 0.6f + (PartTimer/100);
            AudSources[2].pitch = 0.8f + (PartTimer/100);
            AudSources[2].enabled = true;
        } else if (AudSources[2].volume > 0) {
            AudSources[2].volume -= 0.05f;
        } else {
            AudSources[2].enabled = false;
        }
            
        bool tempBool = GameObject.Find("Player").GetComponent<PlayerController>().CoverShow;
        if (tempBool == true) {
            AudSources[0].volume = 0f;
            AudSources[1].volume = 0f;
            AudSources[2].volume = 0f;
        }
    }
}
