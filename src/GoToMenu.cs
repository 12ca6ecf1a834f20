/*
 * A click plays its clip and Update loads the Menu scene once that clip has finished.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToMenu : MonoBehaviour
{
    public AudioClip Hover, Click;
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
        if (clicked == true) {
            if (AudSource.clip == Click) {
                if (AudSource.isPlaying == false) {
                    SceneManager.LoadScene("Menu");
                }
            }
        }
    }

    public void OnPress() {
        AudSource.clip = Click;
        AudSource.Play();
        clicked = true;
    }

    public void OnHover() {
        
        // Hover is ignored after a click, since replacing the Click clip would stop the check in
        // Update from ever passing.
        if (clicked == false) {
            AudSource.clip = Hover;
            AudSource.Play();
        }
    }

}
