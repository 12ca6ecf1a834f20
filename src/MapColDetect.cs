using UnityEngine;

public class MapColDetect : MonoBehaviour
{
    /// <summary>
    /// True while a collider tagged "Front" overlaps this node.
    /// </summary>
    public bool OnBlock;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Front"))
        {
            OnBlock = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Front"))
        {
            // Leaving any one "Front" collider clears the flag, even if another still overlaps.
            OnBlock = false;
        }
    }

    void FixedUpdate()
    {
    }
}
