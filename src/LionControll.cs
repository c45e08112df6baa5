/*
 * Drives a character whose Rigidbody sits on this object's parent. Keyboard axes are combined with
 * offsets pushed in by an on-screen stick (Move, MoveEnd) and by UI attack buttons. Nothing runs
 * until startDelay waits one second and calls start() to cache the parent, its Rigidbody and its
 * Lion component. Once GamePlay.GameStart is set, each Update turns the body and each FixedUpdate
 * has Run and jump fill a local velocity that is written to the Rigidbody. The attacked flag is
 * set on jumps and attacks and cleared by jumpedWait; while it is set, walk and run animations
 * cannot replace the attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


public class LionControll : MonoBehaviour {

    [System.Serializable]
    public class MoveSettings
    {
        /// <summary>
        /// Forward speed used by Run; Move sets it to forwardVel or backwardVel and MoveEnd sets it
        /// to zero.
        /// </summary>
        public float currentVel;
        public float forwardVel =12;
        public float backwardVel = 3;
        public float rotateVel =100;
        public float jumpvel = 1;
        /// <summary>
        /// Extra forward speed added in Run; it is zeroed on the ground and reduced by downAccel on
        /// each airborne step.
        /// </summary>
        public float jumpForwardVel;
        /// <summary>
        /// Length of the downward ray in Grounded, tested only against the ground layers.
        /// </summary>
        public float distToGrounded =0.1f;
        public LayerMask ground;
    }

    [System.Serializable]
    public class PhysSettings
    {
        /// <summary>
        /// Subtracted from vertical velocity, and from jumpForwardVel, on every fixed step while
        /// airborne.
        /// </summary>
        public float downAccel = 0.75f;
    }

    [System.Serializable]
    public class InputSettings
    {
        /// <summary>
        /// Offsets written by Move, MoveEnd and the attack handlers, then added to the Unity input
        /// axes in GetInput.
        /// </summary>
        public float forwardAxis;
        public float turnAxis;
        public float jumpAxis;
        /// <summary>
        /// Dead zone: turn and forward inputs at or below this magnitude are ignored.
        /// </summary>
        public float inputDelay = 0.1f;
        public string FORWARD_AXIS = "Vertical";
        public string TURN_AXIS = "Horizontal";
        public string JUMP_AXIS = "Jump";
    }

    /// <summary>
    /// Accumulates turns in turn() and is assigned to the body each frame; it is seeded from the
    /// body in start().
    /// </summary>
    private Quaternion targetRotation;
    public Quaternion TargetRotation
    {
        get { return targetRotation; }
    }

    public MoveSettings moveSetting = new MoveSettings();
    public PhysSettings physSetting = new PhysSettings();
    public InputSettings inputSetting = new InputSettings();

    Vector3 velocity = Vector3.zero;
    float forwardInput, turnInput, jumpInput;
    public float attacMode;
    Transform Lion;
    public float minimun =10;
    public float maximum =20;
    bool attacked;
    /// <summary>
    /// Forward velocity multiplier, 1 normally and 2 while running or boosted by Race1.
    /// </summary>
    float speed = 1;

    /// <summary>
    /// True when a ray from the body's position straight down hits a ground-layer collider within
    /// distToGrounded.
    /// </summary>
    private bool Grounded()
    {
        return Physics.Raycast(Lion.position, Vector3.down, moveSetting.distToGrounded, moveSetting.ground);
    }
    private bool startControll;
    private void Start () {
        lionRun = false;
        attacMode = 0;
        startControll = false;
        // Lion, LionSkin and rBody stay unassigned until this coroutine calls start(), which is
        // why Update and FixedUpdate return early before then.
        StartCoroutine(startDelay());

    }
    Transform LionSkin;
    Lion lion;
    public lionAudioControl lionaudiocontrol;
    bool lionRun;
    private void Update()
    {
        if (!startControll)
        {
            return;
        }

        // Input is read even before the game starts, but turning and the boost timer wait for
        // GamePlay.GameStart.
        GetInput();
        if(!GamePlay.GameStart)
        {
            return;
        }
        turn();

        // A Race1 boost lasts totalRunTime seconds: with the default 8, speed returns to 1 about
        // eight seconds after the boost begins.
        if(runing)
        {
            currentRunTime += Time.deltaTime;
            if (currentRunTime >= totalRunTime)
            {
                runing = false;
                currentRunTime = 0;
                speed = 1;
            }

        }

    }

    private float currentRunTime;
    private float totalRun;
    private bool runing;
    private float totalRunTime =8;

    private bool timmerStart;
    void FixedUpdate()
    {
        if (!startControll || !GamePlay.GameStart)
        {
            return;
        }
        Run();
        jump();

        // velocity is in the body's local space, so z is its facing direction; TransformDirection
        // turns it into the world vector the Rigidbody needs.
        rBody.velocity =  Lion.TransformDirection(velocity);

    }

    Rigidbody rBody;
    private void start()
    {
        attacked = false;
       if (Lion == null)
            Lion = transform.parent;

        // Animations are read from the body itself, so LionSkin and Lion point to the same
        // transform.
        LionSkin = Lion;

        // Without a Rigidbody only an error is logged, and rBody stays null.
        if (Lion.GetComponent<Rigidbody>())
            rBody = Lion.GetComponent<Rigidbody>();
        else
            Debug.LogError("The character needs a rigidbody.");

        targetRotation = Lion.rotation;

        lion = transform.GetComponentInParent<Lion>();
    }


    void Run()
    {
        // Forward input is ignored while the attack animation plays; the else branch then leaves
        // only jumpForwardVel scaled by speed.
        if (Mathf.Abs(forwardInput) > inputSetting.inputDelay && !LionSkin.GetComponent<Animation>().IsPlaying("Goat_attack"))
        {
            // Forward speed is speed × currentVel × input clamped to [-1, 1], plus jumpForwardVel;
            // for example 1 × 12 × 0.4 + 0 gives 4.8.
            velocity.z = speed * moveSetting.currentVel * Mathf.Clamp(forwardInput, -1f, 1f) + moveSetting.jumpForwardVel;
            // Above half input the character runs: speed becomes 2, so full input at forwardVel 12
            // gives 24. Speed stays at 2 until Move, Race1 or the boost timer resets it.
            if (forwardInput >0.5f)
            {
                // Running is only entered when no attack is in progress; lionRun is cleared again
                // by jumpedWait or by dropping to walking input.
                if(!attacked)
                {
                    lionRun = true;
                }

                if(lionRun)
                {
                    speed = 2;
                    velocity.z = speed * moveSetting.currentVel * Mathf.Clamp(forwardInput, -1f, 1f) + moveSetting.jumpForwardVel;
                    LionSkin.GetComponent<Animation>().CrossFade("Goat_run");
                    LionSkin.GetComponent<Animation>()["Goat_run"].speed = 1;
                    // The audio component is looked up on GamePlay's PlayerVehicle each time it is
                    // used, not cached.
                    lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
                    lionaudiocontrol.lionAudioSource.clip = lionaudiocontrol.lionSound_2;
                }

            }
            else
            {

                if (!attacked)
                {

                    LionSkin.GetComponent<Animation>().CrossFade("Goat_walk");

                    lionRun = false;
                }

            }
        }
        else
        {
            velocity.z = moveSetting.jumpForwardVel * speed;
        }
    }
    void turn()
    {
        if (Mathf.Abs(turnInput) > inputSetting.inputDelay)
        {
            // Turn rate is rotateVel degrees per second scaled by input: 100 × 0.5 × 0.02 s gives
            // a 1° step.
            targetRotation *= Quaternion.AngleAxis(moveSetting.rotateVel * turnInput * Time.deltaTime, Vector3.up);

            // Turning on the spot plays the walk animation and leaves the audio source with no
            // clip.
            if (forwardInput <inputSetting.inputDelay)
            {
                if(!attacked)
                {
                    LionSkin.GetComponent<Animation>().CrossFade("Goat_walk");
                    lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
                    lionaudiocontrol.lionAudioSource.clip = null;
                }

            }

        }
        // Rotation is applied every frame, even when there is no turn input.
        Lion.rotation = targetRotation;
    }

    void jump()
    {
        // This fires on every fixed step that jump input stays positive while grounded, each time
        // restarting the sound and the 0.6 s jumpedWait.
        if (jumpInput > 0 && Grounded())
        {
            //going up
            velocity.y = moveSetting.jumpvel;

            lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
            lionaudiocontrol.lionAudioSource.clip = lionaudiocontrol.lionSound_2;
            lionaudiocontrol.lionAudioSource.loop = false;
            lionaudiocontrol.lionAudioSource.Play();

            LionSkin.GetComponent<Animation>().Play();
            LionSkin.GetComponent<Animation>().CrossFade("Goat_attack");
            attacked = true;

            moveSetting.jumpForwardVel = 0;
            StartCoroutine(jumpedWait());
        }

        else if (jumpInput == 0 && Grounded())
        {
            //zero out our velocity.y
            velocity.y = 0;
            moveSetting.jumpForwardVel = 0f;
        }
        else
        {
            //not grounded so we should be falling
            velocity.y -= physSetting.downAccel;

            // This branch also covers a negative jump input while grounded. jumpForwardVel decays
            // toward zero: 1.0 becomes 0.25, then -0.5, then 0 once it is no longer positive.
            moveSetting.jumpForwardVel = (moveSetting.jumpForwardVel > 0 )? moveSetting.jumpForwardVel - physSetting.downAccel : 0;
        }
    }

    /// <summary>
    /// Button release handler: clears the jump offset so GetInput stops reporting a jump, and sets
    /// the Lion's attackMode to 1.
    /// </summary>
    public void JumpInputDone(BaseEventData eventData)
    {
        inputSetting.jumpAxis = 0;
        lion.attackMode = 1;
    }
    /// <summary>
    /// Returns the nearest non-null enemy measured from this object, or null for an empty or
    /// all-null array.
    /// </summary>
    Transform GetClosestEnemy(GameObject[] enemies)
    {
        Transform tMin = null;
        float minDist = Mathf.Infinity;
        Vector3 currentPos = transform.position;


        foreach (GameObject t in enemies)
        {
            if (t != null)
            {
                float dist = Vector3.Distance(t.transform.position, currentPos);
                if (dist < minDist)
                {
                    tMin = t.transform;
                    minDist = dist;
                }
            }
        }
        return tMin;
    }

    public void Attack_2(BaseEventData eventData)
    {

        // A press during the attack animation is ignored, so attacks do not restart each other.
        if (LionSkin.GetComponent<Animation>().IsPlaying("Goat_attack"))
        {
            return;
        }
        float distance = Mathf.Infinity;
        // Enemies are taken from the parkingArea array of the GamePlay component on this object.
        Transform closest = GetClosestEnemy(GetComponent<GamePlay>().parkingArea);
        if (closest != null)
            distance = Vector3.Distance(closest.position, transform.position);
        // Beyond 6 units, or with no prey left, the press becomes a jump. jumpAxis stays 1 until
        // JumpInputDone or Attack_2_done resets it.
        if (distance > 6)
        {
            inputSetting.jumpAxis = 1;
            lion.attackMode =1;
            lion.attack();
            attacked = true;
            LionSkin.GetComponent<Animation>().CrossFade("Goat_attack");
            Debug.Log(LionSkin.GetComponent<Animation>().IsPlaying("Goat_attack"));
        }
        else
        {
            // Within 6 units this is a close attack with mode 2: lionSound_1 plays once and
            // attacked is cleared 0.6 s later.
            lion.attackMode = 2;
            lion.attack();
            attacked = true;

            lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
            lionaudiocontrol.lionAudioSource.clip = lionaudiocontrol.lionSound_1;
            lionaudiocontrol.lionAudioSource.loop = false;
            lionaudiocontrol.lionAudioSource.Play();

            LionSkin.GetComponent<Animation>().CrossFade("Goat_attack");
            Debug.Log(LionSkin.GetComponent<Animation>().IsPlaying("Goat_attack"));
            StartCoroutine(jumpedWait());


        }
    }

    /// <summary>
    /// Release of the attack button: ends any jump begun by Attack_2 and resets attackMode to 0.
    /// </summary>
    public void Attack_2_done(BaseEventData eventData)
    {
        inputSetting.jumpAxis = 0;
        lion.attackMode = 0;
    }

    void GetInput()
    {
        // Each input is the Unity axis plus the offset stored in inputSetting, so on-screen
        // controls and the keyboard add together.
        forwardInput =   Input.GetAxis(inputSetting.FORWARD_AXIS) + inputSetting.forwardAxis;

        turnInput =  Input.GetAxis(inputSetting.TURN_AXIS) + inputSetting.turnAxis;
        jumpInput =  Input.GetAxisRaw(inputSetting.JUMP_AXIS) + inputSetting.jumpAxis;
    }

    IEnumerator startDelay()
    {
        yield return new WaitForSeconds(1);
        startControll = true;
        start();

    }

    public void Move(Vector2 move)
    {
        inputSetting.turnAxis =Input.GetAxis(inputSetting.TURN_AXIS) + move.x;
        // Pushing forward uses the full stick magnitude, so (0.6, 0.8) with no keyboard input
        // gives forward input 1.0 at forwardVel. Any other stick position resets speed to 1 and
        // moves by move.y at backwardVel.
        if (move.y > 0.01f)
        {
            inputSetting.forwardAxis = Input.GetAxis(inputSetting.FORWARD_AXIS) +  move.magnitude;
            moveSetting.currentVel = moveSetting.forwardVel;
        }
        else
        {
            speed = 1;
            inputSetting.forwardAxis = Input.GetAxis(inputSetting.FORWARD_AXIS) + move.y * speed;
            moveSetting.currentVel = moveSetting.backwardVel;
        }
    }

    /// <summary>
    /// Stick release: zeroes the offsets and currentVel so Run yields only jumpForwardVel, shows
    /// the idle animation and clears the clip.
    /// </summary>
    public void MoveEnd()
    {
        timmerStart = false;
        speed = 1;
        Debug.Log("end");
        if (speed == 1)
        {
            // LionSkin is checked because this can be called before start() has run.
            if (LionSkin != null)
                LionSkin.GetComponent<Animation>().CrossFade("goat_ideal");
            inputSetting.forwardAxis = 0;
            inputSetting.turnAxis = 0;
            moveSetting.currentVel = 0;
            
            lionaudiocontrol = GetComponent<GamePlay>().PlayerVehicle.GetComponent<lionAudioControl>();
            lionaudiocontrol.lionAudioSource.clip = null;
        }
    }

    /// <summary>
    /// Clears the attack and run flags 0.6 s after a jump or close attack, letting Run and turn
    /// change animations again.
    /// </summary>
    IEnumerator   jumpedWait ()
    {
        yield return new WaitForSeconds(0.6f);
        attacked = false;
        lionRun = false;
    }

    /// <summary>
    /// Boost button: it spends one charge only when speed is 1, a charge remains and no boost is
    /// active; for example totalRun 2 becomes 1 and speed becomes 2. Any other press sets speed to
    /// 1.
    /// </summary>
    public void Race1()
    {
        if ((speed == 1) && (totalRun >0)&&(!runing))
        {
            runing = true;
            totalRun--;
            speed = 2;
        }
        else
        {
            speed = 1;
        }

    }

    /// <summary>
    /// Adds one boost charge for Race1.
    /// </summary>
    public void updateRace()
    {
        Debug.Log("Race1 ");
        totalRun++;
    }
}
