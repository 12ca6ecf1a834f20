/*
 * Shows the object's x position as whole metres in the DisScoreTxt text each physics step.
 */
using UnityEngine;

public class DistanceTracker : MonoBehaviour
{
    public float DisScore;
    public string StrScore;
    private GameObject Textbox;
    private UnityEngine.UI.Text Txt;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        Textbox = GameObject.Find("DisScoreTxt");
        DisScore = gameObject.transform.position.x;
        // The cast truncates toward zero: x = 12.7 shows "12m", x = -0.5 shows "0m".
        int tempInt = (int)DisScore;
        StrScore = tempInt.ToString();
        Textbox.GetComponent<UnityEngine.UI.Text>().text = StrScore + "m";
    }
}
