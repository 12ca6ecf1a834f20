/*
 * Each frame sets this heart image from PlayerController.Health: 2 or more shows full, exactly 1
 * half, 0 or below empty.
 */
using UnityEngine;

public class HeartUpdate : MonoBehaviour
{
    public Sprite h_Empty;
    public Sprite h_Half;
    public Sprite h_Full;
    private GameObject PlayerObj;
    public int PlayerHealth;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Player is looked up every frame, so the heart follows whichever object is named Player
        // at the time.
        PlayerObj = GameObject.Find("Player");
        PlayerHealth = PlayerObj.GetComponent<PlayerController>().Health;
        if (PlayerHealth > 1)
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = h_Full;
        }
        else if (PlayerHealth < 1)
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = h_Empty;
        }
        else {
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = h_Half;
        }             
    }
}
