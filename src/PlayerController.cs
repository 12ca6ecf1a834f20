/*
 * Drives the player each physics step by reading health from "DinoHitBox" and speed from
 * "CameraContainer", then setting Rigidbody2D velocity to the camera's speed plus eased input
 * scaled by difficulty. OnMovement and OnJump are Input System callbacks that only store input or
 * add jump impulses, and FixedUpdate consumes what they store. Tagged triggers raise DifPoint,
 * apply obstacle slowdowns, set the win state and run a ramp sequence. While that sequence runs,
 * DifControls suspends normal horizontal control until the player lands behind the camera
 * container. Animator parameters mirror these states.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    //VARIABLES
    //object references
    public Rigidbody2D swipeR;
    private float _JumpForce;
    private float _HighJumpForce;
    public float JumpPwr = 12f;
    public bool CanJump;
    public bool Jumping;
    public float vertMove;
    public float incMove;
    public float doubleMove;
    /// <summary>
    /// curPosY and prevPosY hold the player's y from this step and the previous one, giving moveUp,
    /// moveDown and vertMove.
    /// </summary>
    private float curPosY;
    private float prevPosY;
    public bool moveUp;
    public bool moveDown;
    public bool atApex;

    [SerializeField] private float _Speed;
    public float _FinSpeed;
    private Camera _Camera;
    private Vector2 _Movement;
    public Vector2 _MoveVar;
    private Vector2 _MousePos;
    private Rigidbody2D _Rigidbody;
    private SpriteRenderer _SpriteRenderer;
    private PlayerInputs _Inputs;
    private GameObject JDetect;
    [SerializeField] Animator PlayerAnimCon;
    private bool AtkAnim;
    private bool AtkReady;
    public float DifPoint;
    private float DifSpeed;
    private int DifTimer;
    private int ObjTimer;
    /// <summary>
    /// Physics steps left of an obstacle slowdown; a hit sets it to 20.
    /// </summary>
    private int CollideSlow;
    private bool hit;
    /// <summary>
    /// Flash toggles left; FixedUpdate removes one each time iFrameFlash counts down past 1, which
    /// takes 10 steps.
    /// </summary>
    public int iFrames;
    public int iFrameFlash;
    public int Health;
    public bool CoverShow;
    //EVENTS
    public bool PlayWin;
    private GameObject CamContainer;
    public float CamVel;
    public float CamConDis;
    public float CamConVelMod;
    public float LastMove;
    private GameObject Killbox;
    private GameObject CurRamp;

    /// <summary>
    /// While true, FixedUpdate skips the edge correction, input easing, velocity write, sprite
    /// flip, jump-detect copy and speed animation.
    /// </summary>
    public bool DifControls;
    private bool RampTriggered;
    private bool RampBase;
    /// <summary>
    /// Lerp factor for the ramp approach, reset to 0 by each "RampTrig".
    /// </summary>
    private float t;
    public bool camLock;
    private bool ResCont;
    private GameObject MainCam;

    public bool lpress;
    public bool rpress;
    public bool upress;
    public bool uhold;



    // Start is called before the first frame update
    void Start()
    {
        // The first child must carry a PlayerJumpDetect component, because FixedUpdate reads its
        // canJump.
        JDetect = gameObject.transform.GetChild(0).gameObject;
        _Speed = 6f;
        DifTimer = 0;
        ObjTimer = 0;
        Health = 2;
        CoverShow = false;
        PlayWin = false;
        LastMove = 1f;
        RampTriggered = false;
        DifControls = false;
    }

    private void FixedUpdate()
    {
        //Health update
        Health = GameObject.Find("DinoHitBox").GetComponent<HitDetect>().Health;

        //Camera Handling
        CamContainer = GameObject.Find("CameraContainer");
        CamVel = CamContainer.GetComponent<CameraMovement>()._MoveVar.x;
        MainCam = GameObject.Find("Main Camera");
        MainCam.GetComponent<CamFX>().camLock = camLock;
        // Positive when the player is to the right of the camera container, negative when left.
        CamConDis = gameObject.transform.position.x - CamContainer.transform.position.x;
        

        //DiffScale
        DifSpeed = 1.5f * DifPoint;
        // Same formula as incSpeedCheck below. For example, DifPoint 2 gives DifSpeed 3, so
        // incMove 1 gives _Speed 7; MoreSpeed compares velocity against it.
        _Speed = (incMove * 4f) + (incMove * DifSpeed);
        _FinSpeed = 4f + DifSpeed;
        // DifTimer stops at 25 and a "DifBar" needs it above 20, so pickups are at least 21 steps
        // apart.
        if (DifTimer < 25)
        {
            DifTimer++;
        }
        // ObjTimer stops at 11 and an obstacle needs it above 10.
        if (ObjTimer < 11)
        {
            ObjTimer++;
        }
        // CamVel is reloaded from the camera each step, so the penalty only affects this step's
        // velocity. With DifPoint 2 it is 0.5, slowing rightward input and easing leftward input.
        // With no input, CollideSlow still counts down.
        if (CollideSlow > 0)
        {
            float penal = 0.3f + (0.1f * DifPoint);
            if (_Movement.x > 0f)
            {
                CamVel -= penal;
            }
            if (_Movement.x < 0f)
            {
                CamVel += penal;
            }
            CollideSlow--;
        }

        //Animations
        _Camera = Camera.main;
        PlayerAnimCon.SetInteger("PlayerHealth", Health);

        // Death freezes both position axes through constraints, whatever velocity is written later
        // in this step.
        if (Health <= 0)
        {
            CoverShow = true;
            _Rigidbody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY;
            _MoveVar.x = 0f;
            _MoveVar.y = 0f;
        }

        // For example, iFrames 4 toggles the renderer four times, 10 steps apart, and the else
        // branch then leaves it shown.
        if (iFrames > 0)
        {
            iFrameFlash--;
            if (iFrameFlash < 1)
            {
                iFrameFlash = 10;
                iFrames--;
                gameObject.GetComponent<SpriteRenderer>().enabled = !gameObject.GetComponent<SpriteRenderer>().enabled;
            }
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }

        // Health 10 here is overwritten at the next step's read, but until then it keeps OnJump's
        // Health < 1 restart from firing.
        if (PlayWin)
        {
            CoverShow = true;
            Health = 10;
        }

        if (!DifControls)
        {

            // Edge correction uses last step's _MoveVar.x. At -6.25 the factor is 0; at -7.25 it
            // is -1. So with _MoveVar.x -2 the mod is 2, flipped to -2, and subtracting it adds 2
            // to velocity.
            if (CamConDis <= -6.25f)
            {
                float tp = 7.25f + CamConDis;
                float baseSpeed = -1f + tp;
                CamConVelMod = _MoveVar.x * baseSpeed;
                if (CamConVelMod > 1f)
                {
                    CamConVelMod = CamConVelMod * -1f;
                }
            }
            else if (CamConDis >= 6.25f)
            {
                // At 6.25 the factor is 0 and at 7.25 it is 1, so the mod equals last step's
                // velocity and subtracting it cancels that velocity.
                float tp = 7.25f - CamConDis;
                float baseSpeed = 1f - tp;
                CamConVelMod = _MoveVar.x * baseSpeed;
            }
            else
            {
                CamConVelMod = 0f;
            }

            
            //movement lerp
            if ((_Movement.x < 0f) && (incMove > -1f))
            {
                incMove -= 0.06f;
            }
            else if ((_Movement.x < 0f) && (incMove <= -1f))
            {
                incMove = -1f;
            }
            else if ((_Movement.x > 0f) && (incMove < 1f))
            {
                incMove += 0.06f;
            }
            else if ((_Movement.x > 0f) && (incMove >= 1f))
            {
                incMove = 1f;
            }
            else
            {
                incMove = 0f;
            }

            float incSpeedCheck = (incMove * 4f) + (incMove * DifSpeed);

            //other lerpy controls to manage
            _MoveVar.y = _Rigidbody.velocity.y;
            // Horizontal velocity is the camera's speed (less any obstacle penalty) minus the edge
            // correction plus player input, so zero input keeps pace with the camera.
            _MoveVar.x = CamVel - CamConVelMod + incSpeedCheck;
            // Zero input leaves velocity equal to CamVel minus the edge mod.
            _Rigidbody.velocity = _MoveVar;

            //horizontal flip detect
            if (_Movement.x > 0f)
            {
                // Facing is set by x scale, and zero input keeps the last facing.
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else if (_Movement.x < 0f)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }

            //JUMPING
            _JumpForce = (JumpPwr) * 100f;
            //check if player is allowed to jump with ground contact
            if (JDetect.GetComponent<PlayerJumpDetect>().canJump)
            {
                CanJump = true;
            }
            if (!JDetect.GetComponent<PlayerJumpDetect>().canJump)
            {
                CanJump = false;
            }
            if (CanJump)
            {
                // MoreSpeed is true when grounded and slower in magnitude than _Speed in the same
                // direction. For example, velocity -3 against _Speed -4 passes the leftward check.
                if (_Rigidbody.velocity.x > 0)
                {
                    if (_Rigidbody.velocity.x < _Speed)
                    {
                        PlayerAnimCon.SetBool("MoreSpeed", true);
                    }
                    else { PlayerAnimCon.SetBool("MoreSpeed", false); }
                }
                else if (_Rigidbody.velocity.x < 0)
                {
                    if (_Rigidbody.velocity.x > _Speed)
                    {
                        PlayerAnimCon.SetBool("MoreSpeed", true);
                    }
                    else { PlayerAnimCon.SetBool("MoreSpeed", false); }
                }
                else
                {
                    PlayerAnimCon.SetBool("MoreSpeed", false);
                }
            }
            else
            {
                PlayerAnimCon.SetBool("MoreSpeed", false);
            }
        }

        // Direction comes from the y change between steps. Equal positions clear both flags, while
        // vertMove keeps its last nonzero change.
        prevPosY = curPosY;
        curPosY = gameObject.transform.position.y;

        if (curPosY < prevPosY)
        {
            moveDown = true;
            moveUp = false;
            vertMove = prevPosY - curPosY;
        }
        if (curPosY > prevPosY)
        {
            moveUp = true;
            moveDown = false;
            vertMove = curPosY - prevPosY;
        }
        if (prevPosY == curPosY)
        {
            moveUp = false;
            moveDown = false;
        }

        // When airborne, Landed is cleared and the flags follow vertical direction. When grounded,
        // all jump flags reset.
        if (CanJump != true)
        {
            PlayerAnimCon.SetBool("Landed", false);
            if (moveUp == true)
            {
                PlayerAnimCon.SetBool("GoingUp", true);
                PlayerAnimCon.SetBool("GoingDown", false);
            }
            if (moveDown == true)
            {
                PlayerAnimCon.SetBool("GoingUp", false);
                PlayerAnimCon.SetBool("GoingDown", true);
            }
        }
        else
        {
            PlayerAnimCon.SetBool("Landed", true);
            PlayerAnimCon.SetBool("BeginJump", false);
            PlayerAnimCon.SetBool("GoingUp", false);
            PlayerAnimCon.SetBool("GoingDown", false);
        }
        

        if (CanJump)
        {
            uhold = false;
        }

        // The "DeathBox" follows the player's x at a fixed y of -4.5.
        Killbox = GameObject.Find("DeathBox");
        Vector2 KBoxPos;
        KBoxPos.x = gameObject.transform.position.x;
        KBoxPos.y = -4.5f;
        Killbox.transform.position = KBoxPos;

        if (RampTriggered)
        {
            t += Time.deltaTime;
            // Lerp starts from the current position each step while t grows, so the approach
            // speeds up and reaches the ramp's first child once t is 1 or more.
            transform.position = Vector2.Lerp(gameObject.transform.position, CurRamp.transform.GetChild(0).gameObject.transform.position, t);
        }

        // A one-shot launch impulse, applied on the step after touching "RampBase" and then
        // cleared.
        if (RampBase)
        {
            _Rigidbody.AddForce(transform.up * 950f);
            _Rigidbody.AddForce(transform.right * 1100f);
            RampBase = false;
        }

        // The ramp sequence ends only when the player is grounded and left of the camera
        // container, which hands control back to the block above.
        if (DifControls && JDetect.GetComponent<PlayerJumpDetect>().canJump && gameObject.transform.position.x < CamContainer.transform.position.x)
        {
            PlayerAnimCon.SetBool("StartTrick", false);
            CanJump = false;
            DifControls = false;
        }
    }
    //Awake is called first
    private void Awake()
    {
        _SpriteRenderer = GetComponent<SpriteRenderer>();
        _Rigidbody = GetComponent<Rigidbody2D>();
        _Inputs = new PlayerInputs();
    }

    private void OnEnable()
    {
        // Input is enabled only if no ramp animation flag is set, but the handlers are subscribed
        // either way.
        if (!PlayerAnimCon.GetBool("StartTrick") && !PlayerAnimCon.GetBool("OnRamp") && !PlayerAnimCon.GetBool("ToRamp"))
        {
            _Inputs.Enable();
        }
        _Inputs.Gameplay.Movement.performed += OnMovement;
        _Inputs.Gameplay.Movement.canceled += OnMovement;
        _Inputs.Gameplay.Jump.started += OnJump;
        _Inputs.Gameplay.Jump.performed += OnJump;
        _Inputs.Gameplay.Jump.canceled += OnJump;
    }
    private void OnDisable()
    {
        _Inputs.Gameplay.Movement.performed -= OnMovement;
        _Inputs.Gameplay.Movement.canceled -= OnMovement;
        _Inputs.Gameplay.Jump.started -= OnJump;
        _Inputs.Gameplay.Jump.performed -= OnJump;
        _Inputs.Gameplay.Jump.canceled -= OnJump;
        _Inputs.Disable();
    }
    /// <summary>
    /// Canceled delivers a zero vector, so releasing movement clears both press flags and, through
    /// FixedUpdate, snaps incMove to 0.
    /// </summary>
    public void OnMovement(InputAction.CallbackContext context)
    {
        _Movement = context.ReadValue<Vector2>();
        if (_Movement.x < 0f)
        {
            lpress = true;
            rpress = false;
        }
        else if (_Movement.x > 0f)
        {
            rpress = true;
            lpress = false;
        }
        else
        {
            rpress = false;
            lpress = false;
        }
    }
    /// <summary>
    /// Started handles restarts and the first impulse. Performed clears Jumping with no extra
    /// force. A Canceled arriving while Jumping is still set adds a second equal impulse and sets
    /// uhold.
    /// </summary>
    public void OnJump(InputAction.CallbackContext context)
    {
        switch (context.phase)
        {
            case InputActionPhase.Started:
                //restart game if won
                if (PlayWin)
                {
                    // Reloads the active scene by name to restart after a win.
                    Scene sceneName = SceneManager.GetActiveScene();
                    SceneManager.LoadScene(sceneName.name);
                }
                
                else if (Health < 1)
                {
                    Scene sceneName = SceneManager.GetActiveScene();
                    SceneManager.LoadScene(sceneName.name);
                }

                if (CanJump)
                {
                    Jumping = true;
                    upress = true;
                    PlayerAnimCon.SetBool("BeginJump", true);
                    _Rigidbody.AddForce(transform.up * _JumpForce);
                }
                break;
            case InputActionPhase.Performed:
                if (Jumping == true)
                {
                    Jumping = false;
                    upress = false;
                }
                break;
            case InputActionPhase.Canceled:
                if (Jumping == true)
                {
                    Jumping = false;
                    _Rigidbody.AddForce(transform.up * _JumpForce );
                    uhold = true;
                    upress = false;
                }
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("DifBar"))
        {
            // The bar is deactivated and counted only past the DifTimer cooldown.
            if (DifTimer > 20)
            {
                DifTimer = 0;
                other.gameObject.SetActive(false);
                DifPoint += 1;
            }
        }

        if (other.CompareTag("Obstacle"))
        {
            if (ObjTimer > 10)
            {
                ObjTimer = 0;
                CollideSlow = 20;
                // Disabling the obstacle's collider stops it from triggering again.
                other.GetComponent<ObstacleCollide>().Collided = true;
                other.GetComponent<BoxCollider2D>().enabled = false;

            }
        }

        if (other.CompareTag("WinBox"))
        {
            PlayWin = true;
        }

        if (other.CompareTag("RampEnd"))
        {
            // Leaving the ramp releases the enemy halt and camera lock, and gives a small (2, -1)
            // velocity.
            CamContainer.GetComponent<CameraMovement>().HaltEnemy = false;
            camLock = false;
            _MoveVar.y = -1f;
            _MoveVar.x = 2f;
            _Rigidbody.velocity = _MoveVar;
            GameObject.Find("DinoHitBox").GetComponent<HitDetect>().inJump = false;
        }

        if (other.CompareTag("RampTrig"))
        {
            PlayerAnimCon.SetBool("ToRamp", true);
            CamContainer.GetComponent<CameraMovement>().HaltEnemy = true;
            // The trigger's parent is the ramp, and that ramp's first child is the lerp target
            // used in FixedUpdate.
            CurRamp = other.gameObject.transform.parent.gameObject;
            t = 0f;
            RampTriggered = true;
            if (!DifControls)
            {
                DifControls = true;
            }
            GameObject.Find("DinoHitBox").GetComponent<HitDetect>().inJump = true;
        }

        if (other.CompareTag("RampBase"))
        {
            PlayerAnimCon.SetBool("OnRamp", true);
            if (RampTriggered)
            {
                RampTriggered = false;
            }
            if (!DifControls)
            {
                DifControls = true;
            }
            CanJump = false;
            CamContainer.GetComponent<CameraMovement>().HaltEnemy = true;
            camLock = true;
            // Velocity is zeroed so the launch impulse in the next FixedUpdate starts from rest,
            // and reaching the base stops the lerp.
            RampBase = true;
            _MoveVar.y = 0f;
            _MoveVar.x = 0f;
            _Rigidbody.velocity = _MoveVar;
            GameObject.Find("DinoHitBox").GetComponent<HitDetect>().inJump = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("RampBase"))
        {
            PlayerAnimCon.SetBool("ToRamp", false);
            PlayerAnimCon.SetBool("OnRamp", false);
            // StartTrick stays set until landing behind the camera clears it, and OnEnable checks
            // it before enabling input.
            PlayerAnimCon.SetBool("StartTrick", true);
        }
    }
}
