/*
 * Runs the boss as boolean phase flags advanced once per physics step: an idle wait picks one of
 * three attacks, each attack runs until it sets PreIdle, and PreIdle restarts the wait. Trigger
 * hits on the camera trigger boxes move the dash on, the volley runs on its own timers, and the
 * lightning uses flags shared with LightWarning and LightStrike. DifPoint is read every step, but
 * difInt only refreshes when PreIdle runs. Horizontal velocity copies the CameraContainer's speed,
 * so the enemy scrolls with the view.
 */
using UnityEngine;

public class EnemyAi : MonoBehaviour
{
    public GameObject Projectile;
    public GameObject Lightning;
    private bool PreIdle;
    public bool Idle;
    private float Idlet;
    public int IdleDecision;
    private bool DecideAtk;
    public bool startDash, dashPhase1, dashPhase2, dashPhase3, Dashing, endDash;
    private GameObject DashNode1, DashNode2, DashNode3, DashNode4, BasePosition;
    private bool tReset;
    private float t;
    public bool startShoot;
    private bool StartCycle, StartFiring;
    public int projNum, projMaxNum;
    public float angle, angleFire, anglePrev, angleHalf;
    private float UpProj;
    public int projCycle, projMaxCycle;
    public int cyclei, i;

    private float cyclet, projt;
    public float delayCycle, delayProj;
    public int ProjSpeed;
    private GameObject spawnArea, loadedProj;
    private GameObject Cloak;
    public bool cloakAtk, cloakMove;
    private Animator CloakAnimCon;
    private GameObject Warning;
    private int randomAtk;
    private bool lAtkSt1, lAtkSt2, lAtkSt3;
    private float lWarningTimer;
    private GameObject lightObj;
    private int initialRanAtk;
    private ParticleSystem warnParticle;
    public float cloakMoveAdj;
    private Vector2 cloakFloat;
    private GameObject PlayerObj;
    public float difPoints;
    private int difInt;
    [SerializeField] private Animator EnemyAnimCon;
    private GameObject FinDashNode;
    private bool FinalDashStart, CoverStop;
    private Rigidbody2D _Rigidbody;
    private Vector2 CamVel;
    private Vector2 _Position;
    private int[] prevAtks;

    void Start()
    {
        _Rigidbody = GetComponent<Rigidbody2D>();
        PreIdle = true;
        t = 0;
        // Find dashpoints
        DashNode1 = GameObject.Find("CamURTrigBox");
        DashNode2 = GameObject.Find("CamDLTrigBox");
        DashNode3 = GameObject.Find("CamDRTrigBox");
        DashNode4 = GameObject.Find("CamULTrigBox");
        spawnArea = GameObject.Find("ProjectSpawn");
        FinDashNode = GameObject.Find("FinalDashBox");
        BasePosition = GameObject.Find("EnemyBasePosition");
        Cloak = GameObject.Find("Cloak");
        CloakAnimCon = Cloak.GetComponent<Animator>();
        Warning = GameObject.Find("Warning");
        warnParticle = Warning.GetComponent<ParticleSystem>();
        lWarnShort = 1f;
        // prevAtks holds the last two attack choices, newest first; -1 matches no roll from 0 to
        // 2, so the first picks are never rerolled.
        prevAtks = new int[2];
        prevAtks[0] = -1;
        prevAtks[1] = -1;
    }

    void FixedUpdate()
    {
        // Only x follows the camera and y is kept; during the final dash the velocity is left as
        // it was.
        CamVel.x = GameObject.Find("CameraContainer").GetComponent<CameraMovement>()._MoveVar.x;
        CamVel.y = _Rigidbody.velocity.y;
        if (FinalDashStart == false)
        _Rigidbody.velocity = CamVel;
        PlayerObj = GameObject.Find("Player");
        difPoints = PlayerObj.GetComponent<PlayerController>().DifPoint;
        CoverStop = PlayerObj.GetComponent<PlayerController>().CoverShow;
        // PreIdle is a one-step reset into the idle wait; IdleDecision starts at 10 - 2 × difInt,
        // e.g. 8 at difficulty 1.
        if (PreIdle)
        {
            DecideAtk = false;
            PreIdle = false;
            Idle = true;
            Idlet = 0f;
            difInt = (int)difPoints;
            IdleDecision = 10 - difInt * 2;
        }

        if (Idle == true && CoverStop == false)
        {
            
            Idlet += Time.deltaTime;
            // Above 4 difficulty points the wait is skipped and the dash is always chosen, which
            // becomes the final dash at the first trigger box.
            if (difPoints > 4f) {
                Idle = false;
                startDash = true;
            } else {
                // The wait is 2.5 - 0.4 × difPoints seconds, 2.1 s at 1 point. Random.Range(1, 15)
                // gives 1 to 14, so with IdleDecision 8 a roll of 9 to 14 attacks, a 6 in 14
                // chance; a miss restarts the wait and lowers IdleDecision, making each later
                // check likelier to attack.
                if (Idlet >= 2.5f - (difPoints * 0.4f))
                {
                    if (Random.Range(1, 15) > IdleDecision) {
                        DecideAtk = true;
                        Idle = false;
                    } else {
                        Idlet = 0f;
                        IdleDecision--;
                    }
                }
            }
        }

        if (DecideAtk) {
            DecideAtk = false;
            // 0, 1 or 2 select cloak lightning, volley or dash. A repeat of the last attack gets
            // one plain reroll; the loop after it rerolls until the pick is not a third in a row.
            int RanAtk = Random.Range(0,3);

            if (RanAtk == prevAtks[0]){
                RanAtk = Random.Range(0,3);
                Debug.Log("Single reroll, from " + prevAtks[0] + " to " + RanAtk);
            }

            while (prevAtks[0] == prevAtks[1] && RanAtk == prevAtks[0]) {
                RanAtk = Random.Range(0,3);
                Debug.Log("Keeping reroll, RanAtk now = " + RanAtk);
            }
            // At difficulty 3 the dash attack (2) is never chosen, and this reroll keeps out a
            // third repeat too.
            while ((difInt == 3 && RanAtk == 2) || (prevAtks[0] == prevAtks[1] && RanAtk == prevAtks[0])) {
                RanAtk = Random.Range(0,3);
                Debug.Log("Rerolling to avoid rampdash bug");
            }

            if (RanAtk == 2)
            {
                startDash = true;
                
            }
            else if (RanAtk == 1)
            {
                startShoot = true;
            }
            else if (RanAtk == 0)
            {
                cloakAtk = true;
            }
            Debug.Log("final RanAtk = " + RanAtk);
            prevAtks[1] = prevAtks[0];
            prevAtks[0] = RanAtk;
        }


        // startDash stays set until the CURTB trigger, so the approach to DashNode1 keeps easing
        // as t rises by half the step time.
        if (startDash == true)
        {
            EnemyAnimCon.SetBool("Attack Fin", false);
            EnemyAnimCon.SetBool("Melee Attack", true);
            Dashing = true;
            t += Time.deltaTime / 2;
            transform.position = Vector2.Lerp(gameObject.transform.position, DashNode1.transform.position, t);
        }


        // For the dash to DashNode3, t reaches 1 after 6 - difPoints seconds, e.g. 4 s at 2
        // points; the CDRTB trigger ends it.
        if (dashPhase2 == true) {
            float tempAdjust = (difPoints * 1f);
            float tempTime = 6f - tempAdjust;
            t += Time.deltaTime / tempTime;
            transform.position = Vector2.Lerp(gameObject.transform.position, DashNode3.transform.position, t);
        }

        // PreIdle is set on every step of the return, and the PreIdle block runs first next step,
        // so Idlet keeps being zeroed and the idle wait only counts after EnBasePos clears
        // dashPhase3.
        if (dashPhase3 == true) {
            t += Time.deltaTime / 20;
            transform.position = Vector2.Lerp(gameObject.transform.position, BasePosition.transform.position, t);
            EnemyAnimCon.SetBool("Attack Fin", true);
            EnemyAnimCon.SetBool("Melee Attack", false);
            PreIdle = true;
        }

        // A pause at DashNode2 of 0.5 - 0.1 × difPoints seconds (0.3 s at 2 points); t is zeroed
        // so phase 2 ramps from 0.
        if (dashPhase1 == true)
        {
            t += Time.deltaTime;
            float tempAdj = (difPoints * 0.1f);
            if (t >= 0.5f - tempAdj)
            {
                dashPhase1 = false;
                t = 0;
                dashPhase2 = true;
            }
        }

        // t is shared by all dash phases, so outside a dash it is held at 0.
        if (Dashing == false)
            t = 0;

        // The final dash creeps toward DashNode3 as t rises by the step time over 1250, with y
        // pinned to the player's y each step.
        if (FinalDashStart == true) {
            t += Time.deltaTime / 1250;
            transform.position = Vector2.Lerp(gameObject.transform.position, DashNode3.transform.position, t);
            _Position.y = PlayerObj.transform.position.y;
            _Position.x = gameObject.transform.position.x;
            gameObject.transform.position = _Position; 
        }

        if (startShoot == true)
        {
            EnemyAnimCon.SetBool("Attack Fin", false);
            EnemyAnimCon.SetBool("Ranged Attack", true);
            startShoot = false;
            StartCycle = true;

            // projCycle comes out 1 to 3 + difInt volleys because the upper bound is exclusive,
            // and delayCycle is 1.1 s at 2 points.
            projMaxCycle = 4 + difInt;

            projCycle = Random.Range(1, projMaxCycle);
            cyclei = 0;

            delayCycle = 1.5f - (difPoints * 0.2f);
            cyclet = 0f;
            
        }

        if (StartCycle == true)
        {
            // After delayCycle, either the next volley starts and hands over to StartFiring, or
            // after the last one the attack ends through PreIdle.
            if (cyclei < projCycle && delayCycle <= cyclet) 
            {
                StartCycle = false;
                cyclei++;
                if (difPoints > 3f) {
                    projMaxNum = 6;
                } else {
                    projMaxNum = 5;
                }
                int tempInt = 1 + difInt;
                // projNum runs from 1 + difInt to projMaxNum - 1: at difficulty 1, 2 to 4 shots.
                projNum = Random.Range(tempInt, projMaxNum);
                i = 0;
                anglePrev = 0;
                // -90 / projNum is integer division, truncated before becoming a float: 4 shots
                // give -22, not -22.5.
                angle = -90 / projNum;
                cyclet = 0;
                StartFiring = true;
            }
            else if  (cyclei >= projCycle && delayCycle <= cyclet)
            {
                EnemyAnimCon.SetBool("Attack Fin", true);
                EnemyAnimCon.SetBool("Ranged Attack", false);
                StartCycle = false;
                PreIdle = true;
            } else {
                cyclet += Time.deltaTime;
            }
        }

        

        if (StartFiring == true)
        {
            // delayProj keeps its last value and is 0 before the first volley, so that volley's
            // first shot leaves at once.
            if (i < projNum && delayProj <= projt)
            {
                
                i++;
                // Angles fan outward from half a slice: with 3 shots and angle -30, the shots get
                // -15, -45 and -75.
                if (i == 1)
                {
                    angleFire = angle / 2;
                }
                else {
                    angleFire = angle + anglePrev;
                }
                Instantiate(Projectile, new Vector3(spawnArea.transform.position.x, spawnArea.transform.position.y, -1f), Quaternion.identity);
                // The clone is fetched by its default name and renamed to volley and shot numbers,
                // so the next Find cannot return an earlier one.
                loadedProj = GameObject.Find("WizardProjectile(Clone)");
                loadedProj.name = cyclei.ToString() + i.ToString();
                loadedProj.transform.parent = (spawnArea.transform);
                float tempFloat = difPoints * 1.5f;
                // Shot speed adds 1.5 × difPoints and the camera's current x speed to ProjSpeed.
                loadedProj.GetComponent<ProjMove>().Speed = ProjSpeed + tempFloat + CamVel.x;
                loadedProj.GetComponent<ProjMove>().Rotation = angleFire;
                loadedProj.GetComponent<ProjMove>().Begin = true;
                anglePrev = angleFire;
                float tempFloat2 = difPoints * 0.1f;
                delayProj = 0.3f - tempFloat2;
                projt = 0f;
            }
            else if (i >= projNum)
            {
                StartFiring = false;
                StartCycle = true;
            } else {
                projt += Time.deltaTime;
            }
        }

        if (cloakAtk == true) {
            // cloakMoveAdj shifts 0.1 per step toward the player's side, nudging the cloak's
            // target of player x plus the offset at height 3.
            if (Cloak.transform.position.x < PlayerObj.transform.position.x) {
                cloakMoveAdj += 0.1f;
            } else if (Cloak.transform.position.x > PlayerObj.transform.position.x) {
                cloakMoveAdj -= 0.1f;
            }
            cloakFloat = new Vector2(PlayerObj.transform.position.x + cloakMoveAdj, 3f);
            EnemyAnimCon.SetBool("Storm Attack", true);
            // cloakMove and the strike count come from CloakGo; the cloak stops following while a
            // bolt is live.
            if (cloakMove == true) {
                if (lAtkSt2 == false)
                    Cloak.transform.position = Vector2.Lerp(Cloak.transform.position, cloakFloat, 0.05f);

                // lAtkSt1 means a warning is due, lAtkSt3 that warning particles play, lAtkSt2
                // that a bolt is live. LightWarning starts the particles, their end clears lAtkSt1
                // and lAtkSt3, the bolt spawns here, and LightStrike ends it and sets lAtkSt1
                // again.
                if (randomAtk > 0) {
                    if (lAtkSt1 == false && lAtkSt2 == false) { //Begin lightning strike
                        lWarningTimer = 250;
                        lAtkSt2 = true;
                        // The bolt spawns 6.5 units below the cloak and is parented to it;
                        // renaming it keeps later Finds to new clones.
                        Instantiate(Lightning, new Vector3(Cloak.transform.position.x, Cloak.transform.position.y - 6.5f, 0f), Quaternion.identity);
                        lightObj = GameObject.Find("Lightning(Clone)");
                        lightObj.transform.parent = (Cloak.transform);
                        lightObj.name = "Light" + randomAtk;
                    }
                    
                    if (lAtkSt1 == true && lAtkSt2 == false && lAtkSt3 == false) { //Activate particles
                        LightWarning();
                    }

                    if (warnParticle.isPlaying == false && lAtkSt3 == true) {
                        lAtkSt3 = false;
                        lAtkSt1 = false;
                    }

                    if (lAtkSt2 == true && lAtkSt1 == false)
                        LightStrike();

                } else {
                    // With no strikes left the attack ends and the cloak is pulled back to the
                    // enemy; only CloakEnd sets PreIdle for this attack.
                    cloakAtk = false;
                    

                }
            }
        } else { //Cloak returns to base
            cloakMove = false;
            Cloak.transform.position = Vector2.Lerp(Cloak.transform.position, gameObject.transform.position, 0.2f);
            EnemyAnimCon.SetBool("Storm Attack", false);
        }
        
    }

    private float lWarnShort = 1f;
    private void LightWarning() {
        if (warnParticle.isPlaying == false)
        {
            var particleMain = warnParticle.main;
            float tempNum = randomAtk;
            // Speed rises as strikes are used up: at 0 points with 2 strikes the first warning
            // runs at 2.5 + (0.5 - 0.5) = 2.5, the second at 2.5 + (0.5 - 0.25) + 0.5 = 3.25.
            lWarnShort = 2.5f + ( ((initialRanAtk / (4f - (difPoints / 6f)) ) - (tempNum+(tempNum/2)) / (6f - ((difPoints / 6f)))) + ((difPoints / 3f) * 2.5f) )+ ((initialRanAtk - tempNum)/2 ) ;
            Debug.Log(lWarnShort);
            particleMain.simulationSpeed = lWarnShort;
            warnParticle.Play(true);
            lAtkSt3 = true;
        }
    }

    private void LightStrike() {
        // The timer starts at 250 per bolt and loses 10 + 8 × difInt per step, so a bolt lasts 25
        // steps at difficulty 0 and 10 at difficulty 2.
        lWarningTimer -= 10 + (difInt * 8);
        if (lWarningTimer <= 0) {
            lAtkSt1 = true;
            lAtkSt2 = false;
            Warning.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
            // DeleteSelf's beginEnd feeds the bolt's animator ending flag, and unparenting leaves
            // the bolt behind as the cloak moves.
            lightObj.GetComponent<DeleteSelf>().beginEnd = true;
            lightObj.transform.parent = null;
            randomAtk = randomAtk - 1;
            cloakMoveAdj = 0f;
        }
    }

    private void CloakGo() {
        cloakMove = true;
        lWarningTimer = 61f;
        cloakMoveAdj = 0f;

        lAtkSt1 = true;
        // 1 to 3 strikes at difficulty 0; lAtkSt1 makes a warning come before the first bolt.
        randomAtk = Random.Range(1+difInt, 4 + difInt);
        initialRanAtk = randomAtk;
        CloakAnimCon.SetBool("Spin", true);

    }

    private void CloakEnd() {
        CloakAnimCon.SetBool("Spin", false);
        PreIdle = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (Dashing == true)
        {
            // Above 4 difficulty points the enemy is detached from its parent and the final dash
            // starts instead of the pause.
            if (other.CompareTag("CURTB"))
            {
                if (difPoints > 4f) {
                    t = 0f;
                    gameObject.transform.position = DashNode2.transform.position;
                    startDash = false;
                    gameObject.transform.parent = null;
                    FinalDashStart = true;
                } else {
                    t = 0;
                    gameObject.transform.position = DashNode2.transform.position;
                    startDash = false;
                    dashPhase1 = true;
                }
                
            }
            if (FinalDashStart == false) {
                if (other.CompareTag("CDRTB"))
                {
                    t = 0;
                    gameObject.transform.position = DashNode4.transform.position;
                    dashPhase2 = false;
                    dashPhase3 = true;
                }

                // Reaching the base ends the dash and clears the camera's ResumeEnemy.
                if (other.CompareTag("EnBasePos"))
                {
                    GameObject.Find("CameraContainer").GetComponent<CameraMovement>().ResumeEnemy = false;
                    Dashing = false;
                    dashPhase3 = false;
                }
            }
            

        }

        // Checked whether or not Dashing is set; it only restores the animation flags.
        if (other.CompareTag("FinDashBox"))
        {
            FinalDashStart = false;
            EnemyAnimCon.SetBool("Attack Fin", true);
            EnemyAnimCon.SetBool("Melee Attack", false);
        }
    }
}
