/*
 * Drives this Rigidbody2D rightward at a speed set by the player's difficulty points, and pauses
 * or resumes the enemy. Each step it re-reads DifPoint, CoverShow and camLock from
 * PlayerController. EnemyAi copies _MoveVar.x as its own horizontal speed, Fired sets HaltEnemy,
 * and EnemyAi clears ResumeEnemy.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public bool HaltMove, HaltEnemy;
    private GameObject PlayerObj, EnemyObj;
    private Vector2 CameraPos, PlayerPos;
    private float FollowDistance, t;
    private Vector2 NewPos;
    private Rigidbody2D _Rigidbody;
    private Vector2 _Movement;
    public Vector2 _MoveVar;
    private float MoveMod;
    public float difPoints, CatchSpd;
    private bool CoverStop;
    public bool camLock, ResumeEnemy;

    private GameObject MainCam, BasePosition;
    private bool prepSlowSound;

    private void Awake()
    {
        _Rigidbody = GetComponent<Rigidbody2D>();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        BasePosition = GameObject.Find("EnemyBasePosition");
        MainCam = GameObject.Find("Main Camera");
        PlayerObj = GameObject.Find("Player");
        EnemyObj = GameObject.Find("Enemy");
        CameraPos = gameObject.transform.position;
        PlayerPos = PlayerObj.transform.position;
        difPoints = PlayerObj.GetComponent<PlayerController>().DifPoint;
        CoverStop = PlayerObj.GetComponent<PlayerController>().CoverShow;
        camLock = PlayerObj.GetComponent<PlayerController>().camLock;
        CatchSpd = 4f + difPoints;

        FollowDistance = CameraPos.x;

        // prepSlowSound detects an edge: the AudioSource plays once on the step camLock turns true
        // and is re-armed only after camLock goes false.
        if (camLock == false) {
            prepSlowSound = true;
        } else if (prepSlowSound){
            prepSlowSound = false;
            gameObject.GetComponent<AudioSource>().Play();
        }

        if (CoverStop == false) {
            if (HaltMove == false) {
                // Example: 2 difficulty points give 6 + 3 = 9, or 13 while camLock is set.
                MoveMod = 6f + 1.5f * difPoints;
                if (camLock) {
                    MoveMod += 4;
                }
                _MoveVar.x = MoveMod;
                _MoveVar.y = 0f;
                _Rigidbody.velocity = _MoveVar;
            }

            // While halted, EnemyAi is disabled and the early return skips re-enabling it; once
            // HaltEnemy clears, ResumeEnemy eases the enemy to EnemyBasePosition until t reaches
            // 0.7 s.
            if (HaltEnemy == true) {
                t = 0f;
                ResumeEnemy = true;
                if (EnemyObj != null)
                {
                    EnemyObj.GetComponent<EnemyAi>().enabled = false;
                }
                return;
            } else if (ResumeEnemy == true) {
                t += Time.deltaTime;
                if (t >= 0.7)
                {
                    ResumeEnemy = false;
                }
                if (EnemyObj != null)
                {
                    EnemyObj.transform.position = Vector2.Lerp(EnemyObj.transform.position, BasePosition.transform.position, t);
                }
            }

            if (EnemyObj != null)
                {
                    EnemyObj.GetComponent<EnemyAi>().enabled = true;
                }
        } else {
            // While CoverShow is set the camera stops horizontally and the enemy halt and resume
            // handling is skipped.
            _MoveVar.x = 0f;
            _Rigidbody.velocity = _MoveVar;
        }
        
    }
}
