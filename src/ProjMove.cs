/*
 * Moves a projectile by easing its rotation toward the Rotation angle every physics step. Once
 * Begin is set from outside, it also drives velocity along its right axis at Speed. Elapsed time
 * counts only while Begin is set, and the object destroys itself after 8 seconds or on touching a
 * "Front" trigger. Appear plays on Awake, then Travel plays once Appear ends after Begin.
 */
using UnityEngine;

public class ProjMove : MonoBehaviour
{
    public bool Begin;
    public float Speed;
    public float Rotation;
    private float t;
    private Vector2 Move;
    private Rigidbody2D _Rigidbody;
    public bool prepMove;
    public bool prepPitch;
    public AudioSource projAudSource;
    public AudioClip Appear;
    public AudioClip Travel;
    public AudioClip Disappear;


    void Awake()
    {
        projAudSource = GetComponent<AudioSource>();
        projAudSource.clip = Appear;
        projAudSource.Play();
    }

    // Start is called before the first frame update
    void Start()
    {
        _Rigidbody = GetComponent<Rigidbody2D>();
        t = 0;
        prepMove = true;
        prepPitch = true;
    }

    private void FixedUpdate()
    {
        Quaternion target = Quaternion.Euler(0, 0, Rotation);

        // Dampen towards the target rotation
        transform.rotation = Quaternion.Slerp(transform.rotation, target,
             Time.deltaTime * Speed);

        if (Begin)
        {
            _Rigidbody.velocity = transform.right * Speed;
            t += Time.deltaTime;
            if (prepPitch)
            {
                prepPitch = false;
                // One-shot pitch change; for example, Speed 10 adds 0.25.
                projAudSource.pitch += Speed / 20f - .25f;
            }
        }

        // t advances only while Begin is set, so a projectile that never begins is not removed
        // here.
        if (t > 8f)
        {
            Destroy(gameObject);
        }

        if (!projAudSource.isPlaying && projAudSource.clip == Appear && Begin && prepMove)
        {
            prepMove = false;
            projAudSource.clip = Travel;
            projAudSource.volume = 1f;
            // Sets pitch outright, replacing the earlier change; Speed 10 gives 0.6 + 0.125 =
            // 0.725.
            projAudSource.pitch = 0.6f + (Speed / 40f - 0.125f);
            projAudSource.Play();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Front"))
        {
            Destroy(gameObject);
        }
    }
}
