using UnityEngine;

public class MapColDetect : MonoBehaviour
{
    /// <summary>
    /// True while a collider tagged "Front" overlaps this node.
    /// </summary>
    public bool OnBlock;
    private int fronts;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Front"))
        {
            fronts++;
            OnBlock = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Front"))
        {
            // The flag clears only once no other "Front" collider still overlaps.
            fronts--;
            OnBlock = fronts > 0;
        }
    }

    void FixedUpdate()
    {
    }
}
