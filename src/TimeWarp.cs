using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives Time.timeScale from the "TimeSlider" value every frame, overriding any other writer.
/// </summary>
public class TimeWarp : MonoBehaviour
{
    public float TScale;
    // Start is called before the first frame update
    void Start()
    {
        TScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        //Controls the timescale/timewarping
        TScale = GameObject.Find("TimeSlider").GetComponent<Slider>().value;

        // A slider value of zero pauses FixedUpdate-driven scripts entirely.
        Time.timeScale = TScale;
    }
}
