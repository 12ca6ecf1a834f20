/*
 * Menu button that plays the Hover clip on hover and, once pressed, plays Click and loads the
 * "Tutorial" scene after that clip ends. OnPress and OnHover are public handlers called from
 * outside; Start must run first to fetch the AudioSource.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayGame : MonoBehaviour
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
                SceneManager.LoadScene("Tutorial");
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
        // Hovers are ignored after a press so they cannot replace the Click clip that Update waits
        // on.
        if (!clicked)
        {
            AudSource.clip = Hover;
            AudSource.Play();
        }
    }
}
