/*
 * Caches the ramp's first and second child objects and the Rigidbody2D of the scene object named
 * "Player" in Start, so that object must exist.
 */
using UnityEngine;

public class RampLaunch : MonoBehaviour
{
    private GameObject RTrig;
    private GameObject RBase;
    private GameObject Player;
    private Rigidbody2D PBody;
    // Start is called before the first frame update
    void Start()
    {
        RTrig = gameObject.transform.GetChild(0).gameObject;
        RBase = gameObject.transform.GetChild(1).gameObject;
        Player = GameObject.Find("Player");
        PBody = Player.GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        
    }
}
