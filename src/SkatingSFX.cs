using UnityEngine;

/// <summary>
/// Plays each skating sound once per state change, using the begin flags as one-shot latches
/// re-armed by the opposite state.
/// </summary>
public class SkatingSFX : MonoBehaviour
{
    public AudioSource idleAudioSource;
    public AudioSource jumpAudioSource;
    public AudioSource landAudioSource;
    public AudioSource wooshAudioSource;

    private GameObject PlayerObj;
    public bool beginIdleSound;
    public bool beginJumpSound;
    public bool beginLandSound;
    public bool beginWooshSound;
    // Start is called before the first frame update
    void Start()
    {
		PlayerObj = GameObject.Find("Player");
	}

    void FixedUpdate()
    {
		PlayerObj = GameObject.Find("Player");
		// The player lookup runs every step, so a missing "Player" object throws here.
		if (PlayerObj.GetComponent<PlayerController>().CanJump) //Skating idle sound
		{
			idleAudioSource.loop = true;
            // Re-arms the woosh so it fires once per airborne spell.
            beginWooshSound = true;
			if (beginIdleSound) 
			{
				beginIdleSound = false;
				idleAudioSource.Play();
			}
            if (beginLandSound)
            {
                beginLandSound = false;
                landAudioSource.Play();
            }
        }
		else								   //Player is falling or in the air so stop idle sound and play land sound
		{
			beginIdleSound = true;
			idleAudioSource.Stop();
			idleAudioSource.loop = false;
            // Arming the land sound while airborne makes it play on the first grounded step
            // afterwards.
            beginLandSound = true;

            if (PlayerObj.GetComponent<PlayerController>().uhold && beginWooshSound) //Play woosh sound only once during jump fall
            {
                beginWooshSound = false;
                wooshAudioSource.Play();
            }
		}

		if (PlayerObj.GetComponent<PlayerController>().Jumping) //Skating jump sound
		{
			if (beginJumpSound)
			{
				beginJumpSound = false;
				jumpAudioSource.Play();
			}
		}
		else
		{
			// Only re-armed when not jumping, so holding Jumping true plays the jump sound once.
			beginJumpSound = true;
		}

        if (GameObject.Find("Player").GetComponent<PlayerController>().CoverShow) //Ending the game so end all sound
        {
            // Volume is zeroed rather than stopped, and is never restored within this scene.
            idleAudioSource.volume = 0;
            jumpAudioSource.volume = 0;
            landAudioSource.volume = 0;
            wooshAudioSource.volume = 0;
        }
	}
}
