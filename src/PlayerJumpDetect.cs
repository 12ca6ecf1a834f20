using UnityEngine;

/// <summary>
/// Tracks ground contact for the parent runner through "Front"-tagged triggers.
/// </summary>
public class PlayerJumpDetect : MonoBehaviour
{
    public bool canJump;

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Front"))
        {
            canJump = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Front"))
        {
            // Any single exit clears canJump even if another "Front" trigger still overlaps.
            canJump = false;
        }
    }
}
