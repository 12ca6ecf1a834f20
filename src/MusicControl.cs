using UnityEngine;

public class MusicControl : MonoBehaviour
{
    public bool jumpForward;
    public bool jumpBack;
    public AudioSource mMusSource;
    public AudioClip mMusClip;    
    float mVolGoal;
    public AudioSource tMusSource;
    public AudioClip tMusClip;    
    float tVolGoal;
    public AudioSource eMusSource;
    public AudioClip eMusClip;
    float eVolGoal;
    private GameObject PlayerObj;
    public float difPoints;
    public int playerHealth;
    private GameObject TimeSlider;

    // Start is called before the first frame update
    void Start()
    {
        mMusSource = gameObject.GetComponent<AudioSource>();
        mMusClip = gameObject.GetComponent<AudioSource>().clip;
        tMusSource = GameObject.Find("TutorialMusic").GetComponent<AudioSource>();
        tMusClip = GameObject.Find("TutorialMusic").GetComponent<AudioSource>().clip;
        eMusSource = GameObject.Find("ExtraDrum").GetComponent<AudioSource>();
        eMusClip = GameObject.Find("ExtraDrum").GetComponent<AudioSource>().clip;
        mVolGoal = 0.35f;
        tVolGoal = 0f;
        eVolGoal = 0f;
        TimeSlider = GameObject.Find("TimeSlider");
    }



    void FixedUpdate()
    {
        // The layers follow the main track's playhead, wrapped to each clip's own length; at 70 s
        // on a 32 s clip that gives 6 s.
        tMusSource.time = mMusSource.time%tMusClip.length;
        eMusSource.time = mMusSource.time%eMusClip.length;
       
        //debug
        if(jumpForward == true){
            jumpForward = false;
            mMusSource.time = mMusSource.time + 10f;
        }
        if(jumpBack == true){
            jumpBack = false;
            mMusSource.time = mMusSource.time - 10f;
        }


        //Control of the music volumes progress based on diff points, to reinforce difficulty increase
        PlayerObj = GameObject.Find("Player");
        difPoints = PlayerObj.GetComponent<PlayerController>().DifPoint;
        playerHealth = PlayerObj.GetComponent<PlayerController>().Health;
        // At zero health the main and drum goals drop below 0, so the lerp keeps heading toward
        // silence while the tutorial layer rises to 0.5.
        if(playerHealth < 1){
            tVolGoal = 0.5f;
            eVolGoal = -0.1f;
            mVolGoal = -0.1f;
        }else{
            // With 5 points the main volume goal is 0.4 + 0.1 = 0.5.
            mVolGoal = 0.4f + (0.02f * difPoints);
            // This doubles with each point: 0 points gives 0.01875 and 5 points gives 0.6.
            eVolGoal = 0.01875f * Mathf.Pow(2 , difPoints); //to have musIntensity always exponentially go up no matter the points. Im just doing it this way, because Math.Pow demands n doubles.
            // With 2 health this is 1 - 0.25 * 4 = 0; each point of health below 2 adds 0.25.
            tVolGoal = 1.0f - (0.25f * (playerHealth + 2)); //inverse of the player health. I just used 0.25 as a conversion factor here
        }

        
        // Each physics step moves 5% of the remaining distance to the goal, so volume changes are
        // smoothed.
        mMusSource.volume = Mathf.Lerp(mMusSource.volume, mVolGoal, 0.05f);
        tMusSource.volume = Mathf.Lerp(tMusSource.volume, tVolGoal, 0.05f);
        eMusSource.volume = Mathf.Lerp(eMusSource.volume, eVolGoal, 0.05f);

        //Music pitch warps with the time warp, raising and lowering with time itself
        mMusSource.pitch = TimeSlider.GetComponent<TimeWarp>().TScale;   
        tMusSource.pitch = TimeSlider.GetComponent<TimeWarp>().TScale;   
        eMusSource.pitch = TimeSlider.GetComponent<TimeWarp>().TScale;   
    }
}
