using UnityEngine;

public class DeleteSelf : MonoBehaviour
{
    public Animator thisAnimCon;
    public bool beginEnd;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Meant to be called as an animation event once the end animation has played.
    /// </summary>
    public void DestroyGameObject() {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update(){
        // Mirrors beginEnd into the animator every frame, so setting the field from script starts
        // the ending animation.
        thisAnimCon.SetBool("ending",beginEnd);
    }
}
