using UnityEngine;

/// <summary>
/// PrepLoad gates LoadNext so one load is flagged per PrepLoad trigger crossed.
/// </summary>
public class PlayerLoad : MonoBehaviour
{
    public bool LoadArea;
    public bool PrepLoad = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("LoadNext") && PrepLoad)
        {
            LoadArea = true;
            // Another LoadNext is ignored until a PrepLoad trigger is entered again.
            PrepLoad = false;
        }

        if (other.CompareTag("PrepLoad"))
        {
            PrepLoad = true;
        }

    }
}
