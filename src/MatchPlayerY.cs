/*
 * Each physics step moves this object to the y of the object named "Player", keeping its own x,
 * and pauses that while the "Enemy" object dashes.
 */
using UnityEngine;

public class MatchPlayerY : MonoBehaviour
{
    private bool stopTrack;

    private GameObject PlayerObj;
    private GameObject EnemyObj;

    private Vector2 _Position;
    // Start is called before the first frame update
    void Start()
    {
    }

    void FixedUpdate()
    {
        PlayerObj = GameObject.Find("Player");
        
        EnemyObj = GameObject.Find("Enemy");

        if(EnemyObj.GetComponent<EnemyAi>().dashPhase1){
            stopTrack = true;
        }

        // Checked second, so if Dashing is false, tracking stays on even when dashPhase1 is set.
        if(!EnemyObj.GetComponent<EnemyAi>().Dashing){
            stopTrack = false;
        }

        if(!stopTrack){
            _Position.y = PlayerObj.transform.position.y;
            _Position.x = gameObject.transform.position.x;
            gameObject.transform.position = _Position;
        }
        
    }
}
