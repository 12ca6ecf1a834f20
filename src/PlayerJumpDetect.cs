using UnityEngine;

/// <summary>
/// Tracks ground contact for the parent runner through "Front"-tagged triggers.
/// </summary>
public class PlayerJumpDetect : MonoBehaviour
{
    public bool canJump;
    private int fronts;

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
            fronts++;
            canJump = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Front"))
        {
            // canJump clears only once no other "Front" trigger still overlaps.
            fronts--;
            canJump = fronts > 0;
        }
    }
}
