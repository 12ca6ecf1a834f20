using UnityEngine;

/// <summary>
/// Fades its own sprite in once the player's CoverShow flag is set; TutorialGen reloads the scene
/// when AlphaLvl passes 1.5.
/// </summary>
public class ShowCover : MonoBehaviour
{

    private GameObject PlayerObj;
    public bool BeginCover;
    public float AlphaLvl;
    // Start is called before the first frame update
    void Start()
    {
        BeginCover = false;
        AlphaLvl = 0f;
    }

    void FixedUpdate()
    {
        PlayerObj = GameObject.Find("Player");
        BeginCover = PlayerObj.GetComponent<PlayerController>().CoverShow;

        if (BeginCover)
        {
            // Forces normal speed through the slider that TimeWarp turns into the timescale, so
            // slow motion does not stall the fade.
            GameObject.Find("TimeSlider").GetComponent<UnityEngine.UI.Slider>().value = 1;
            Color tempc = gameObject.GetComponent<SpriteRenderer>().color;
            // Alpha is not clamped; at 0.015 per step it reaches 1.5 after 100 fixed steps.
            AlphaLvl += 0.015f;
            tempc.a = AlphaLvl;
            gameObject.GetComponent<SpriteRenderer>().color = tempc;
        }
        
       
    }
}
