using UnityEngine;

public class AreaMove : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Each physics step aims one unit left and moves a tenth of the way, so the object drifts
        // left by 0.1 units per step.
        Vector3 nextVector = new Vector3(gameObject.transform.position.x - 1f, gameObject.transform.position.y, gameObject.transform.position.z);
        gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, nextVector, 0.1f);
    }
}
