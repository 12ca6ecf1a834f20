/*
 * Menu button that plays Hover on hover and, once pressed, plays Click and quits the application
 * after that clip finishes playing. Start must run before OnPress or OnHover.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
    public AudioClip Hover;
    public AudioClip Click;
    private AudioSource AudSource;
    private bool clicked;
    // Start is called before the first frame update
    void Start()
    {
        AudSource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (clicked)
        {
            if (AudSource.clip == Click && !AudSource.isPlaying)
            {
                Application.Quit();
            }
        }
    }

    public void OnPress()
    {
        AudSource.clip = Click;
        AudSource.Play();
        clicked = true;
    }

    public void OnHover()
    {
        // Ignoring hovers after a press keeps the Click clip in place for Update's check.
        if (!clicked)
        {
            AudSource.clip = Hover;
            AudSource.Play();
        }
    }
}
