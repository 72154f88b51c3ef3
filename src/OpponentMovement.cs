/*
 * Moves an opponent forward along +z each frame, steers it sideways when it enters tagged trigger
 * zones, and carries it over jumps on a curved path. Update moves the opponent by a frame-scaled
 * step once isStartMovement is set and the game is not over. It also clamps x to ±restrictedX and
 * plays any pending jump path. OnTriggerEnter reads settings from components on the trigger and
 * starts coroutines for slides, zig-zags, fly-downs and jumps; each trigger kind has its own flag
 * that blocks repeat entries until a reset coroutine or the end of the jump clears it. FixedUpdate
 * makes the scene's gravity stronger the higher the opponent is.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class OpponentMovement : MonoBehaviour {
    public static OpponentMovement instance; //Create Instance of This Class.

    //Private Variables [OppMovement]
    private bool jump;
    /// <summary>
    /// jump is set by an OppJumpTrigger and jumpNow by delayJump once the path points are ready;
    /// Update plays the path only when both are true, and while jumpNow holds moveOpponents adds no
    /// forward motion.
    /// </summary>
    private bool jumpNow;

    //Public Variables [OppMovement]
    [HideInInspector]
    public float currSpeed;

    //Public Variables [OppMovement]
    public float speedMultiplier = 0.5f;

    //Public Variables [OppMovement]
    [HideInInspector]
    public bool isStartMovement;

    //public Variables [CheckDifferentObstaclesTriggered]
    [HideInInspector]
    public bool isFarColliderEnabled;
    [HideInInspector]
    public bool isNearColliderEnabled;

    //For Debugging in InEditor @Developer
    [Space]
    [Header("Opponent Rank and Name.")]
    //Opponent Rank
    public int oppAssignedSno;
    public GameObject oppAssignedNoObj;
    //Opponent Name
    public string oppAssignedName;
    public GameObject oppAssignedNameObj;

    Vector3 oppSize;//For Powerup Scale.
    //Private Variables [OppMovement]

    [HideInInspector]
    public float speed;
    private float jump_Delay = .1f;
    /// <summary>
    /// minVelocity is added to speed every frame, so the opponent still advances when
    /// speedMultiplier is zero.
    /// </summary>
    private float minVelocity;
    private float responseVelocityMax;
    private float actualCurrSpeed;
    private bool isGrounded;
    private Vector3 prevPosition;
    private bool rollFlag;

    //The Size Increments.
    private Vector3 oppOriginalSize;
    private Vector3 oppMaxPowerUpSize;

    //The Size Increments when PowerUp is Collected.
    private float oppSizeMax = 260f;
    private float oppSizeAdditive = 20f;

    private float MaxResMul;
    private float[] setOfMuls;
    private int index;

    //For Storing Opponends in the InEditor. (OppRigGamerControllalert.cs]
    [HideInInspector]
    public float oppIndex;
    [HideInInspector]
    public bool check_Once;

    private float count;

    // Rig [OppMovement]
    [HideInInspector]
    public Rigidbody OpponentRig;

    /// <summary>
    /// Control points of the jump; Update blends them as a quadratic Bezier curve while countT runs
    /// from 0 to 1.
    /// </summary>
    private Vector3 startPoint;
    private Vector3 highPoint;
    private Vector3 landingPoint;
    private float countT;
    private bool jumpFlag;

    /// <summary>
    /// Each of these flags stops its trigger kind from firing again until it is cleared, by a reset
    /// coroutine or, for OppJumpTriggerFlag, by the end of the jump.
    /// </summary>
    private bool obstacleTriggerFlag;
    private bool moveUpTriggerFlag;

    private bool OppJumpTriggerFlag;

    private SphereCollider oppCollider;
    private Rigidbody oppRig;

    // Sideways limit of the Opponent.
    private float restrictedX = 13f;

    //For HighSpeed Turn
    private bool resetRotFlag;

    //Opponent Fly Down (Opponent Jump)
    private bool flyDownTriggerFlag;

    //Weigh pole Trigger
    private bool weighPoleTriggerFlag;

    //Zig Zag Trigger
    private bool zigZagTriggerFlag;
    /// <summary>
    /// Only the zig-zag coroutine whose direction flag is set keeps rescheduling itself; clearing
    /// the flag ends it on its next step.
    /// </summary>
    private bool goLeft;
    private bool goRight;

    //This Method is used to set an Instance of this Class.
    private void Awake()
    {
        // Every opponent writes this static field, so instance refers to whichever opponent ran
        // Awake last.
        instance = this;
    }


    private void Start()
    {
        check_Once = false; //for opponent rotation effec check OppRigidbodyGamerController.cs
        OpponentRig = transform.GetComponent<Rigidbody>();
        startPoint = new Vector3();
        highPoint = new Vector3();
        landingPoint = new Vector3();
        countT = 0f;
        jumpNow = false;
        jumpFlag = false;

        obstacleTriggerFlag = false;
        moveUpTriggerFlag = false;
        OppJumpTriggerFlag = false;

        //Reset All Opponents Variables.
        if (jump)
        {
            jump = false;
        }

        currSpeed = 0;
        speed = 0;
        isStartMovement = false;
        rollFlag = false;

        //Opponent Minimum and Max Velocity.
        minVelocity = 0.1f;
        responseVelocityMax = 0.5625f;

        // With the default speedMultiplier of 0.5, speed = 0.5625 × 0.5 = 0.28125.
        speed = responseVelocityMax * speedMultiplier;

        oppRig = this.GetComponent<Rigidbody>();
        // Needs a MissedOppDashEffect on this object with oppRollon assigned; otherwise this line
        // throws and the rest of Start does not run.
        oppCollider = GetComponent<MissedOppDashEffect>().oppRollon.gameObject.GetComponent<SphereCollider>();

        resetRotFlag = false;
        flyDownTriggerFlag = false;

        weighPoleTriggerFlag = false;

        zigZagTriggerFlag = false;
        goLeft = false;
        goRight = false;
    }

    private void Update()
    {

        if (isStartMovement && !GameManager.instance.gameOverFlag)
        {

            actualCurrSpeed = minVelocity + speed;
            // With speed 0.28125, actualCurrSpeed is 0.38125, and at 60 fps currSpeed ≈ 0.38125 ×
            // 0.0167 × 100 / 1.66 ≈ 0.38 units per frame, about 23 per second. The sideways slides
            // reuse currSpeed, which only changes while this branch runs.
            currSpeed = (actualCurrSpeed * Time.deltaTime * 100) / 1.66f;

            moveOpponents();
        }


        //Restriction of Sideways Position.
        if (gameObject.transform.position.x > restrictedX || gameObject.transform.position.x < -restrictedX)
        {
            // While RollOn.instance.rollFlag is set the clamp is skipped, so the opponent can pass
            // the limit then.
            if (!RollOn.instance.rollFlag)
            {
                float clampedX = Mathf.Clamp(gameObject.transform.position.x, -restrictedX, restrictedX);
                gameObject.transform.position = new Vector3(clampedX, gameObject.transform.position.y, gameObject.transform.position.z);
            }
        }


        if (jump && jumpNow)
        {

            if (countT < 1)
            {
                // countT grows by deltaTime, so a jump takes about one second whatever the frame
                // rate.
                countT += 1 * Time.deltaTime;

                Vector3 m1 = Vector3.Lerp(startPoint, highPoint, countT);
                Vector3 m2 = Vector3.Lerp(highPoint, landingPoint, countT);
                // A lerp between two lerps traces a quadratic Bezier; with equal start and landing
                // heights the path peaks at t = 0.5 at start.y + jumpHeight / 2, lower than
                // highPoint itself.
                transform.position = Vector3.Lerp(m1, m2, countT);

            }
            else
            {
                jumpNow = false;
                // Clearing OppJumpTriggerFlag lets a later jump trigger fire again; jump itself
                // stays true.
                OppJumpTriggerFlag = false;
                countT = 0f;
            }


        }


    }

    void FixedUpdate()
    {

        if (transform.position.y > 0)
        {
            // Physics.gravity is shared by every rigidbody in the scene; at y = 10 it becomes -9.8
            // - 6.5 = -16.3. When y is 0 or below, the last value set here is kept.
            Physics.gravity = new Vector3(0, -9.8f - transform.position.y * 0.65f, 0);
        }

    }



    IEnumerator delayJump(float jumpDelay, float jumpDist, float jumpHeight, Transform landingPt)
    {
        yield return new WaitForSeconds(jumpDelay);
        startPoint = transform.position;

        if (landingPt != null)
        {
            // A given landingPt supplies the landing height and z while x stays at the start x;
            // without one, the landing is jumpDist ahead at the same height.
            landingPoint = new Vector3(startPoint.x, landingPt.position.y, landingPt.position.z);

        }
        else
        {
            landingPoint = startPoint + new Vector3(0, 0, jumpDist);
        }

        // The control point sits jumpHeight above the start and 65% of the way forward; for a
        // start at z 0 and landing at z 20 it is at z 13, which puts the t = 0.5 point at z 11.5,
        // past the midpoint.
        highPoint = new Vector3(startPoint.x, (startPoint.y + jumpHeight), ((startPoint.z + (landingPoint.z - startPoint.z) * .65f)));
        jumpNow = true;
    }


    private void OnCollisionEnter(Collision collision)
    {

        //For Boosting Effect.
        if (collision.gameObject.tag == "boost")
        {
            // Sets z velocity to 250, then adds an upward and forward acceleration for this
            // physics step.
            OpponentRig.velocity = new Vector3(OpponentRig.velocity.x, OpponentRig.velocity.y, 250);
            OpponentRig.AddForce(0, 5000, 250, ForceMode.Acceleration);


            // check_Once lets only the first boost pick a spin; within this class it is cleared
            // only in Start.
            if (!check_Once)
            {
                count++;

                float randRot = Random.Range(1, 5/*4 rotation*/);

                if (randRot == 1)
                {
                    // iTween.RotateBy counts its amounts in whole turns: 1 on y is one full spin
                    // over 0.9 s after a 0.2 s delay. The branches below roll on z or x instead,
                    // with longer times.
                    iTween.RotateBy(gameObject, iTween.Hash("y", 1, "easeType", iTween.EaseType.linear, "time", .9f, "delay", 0.2f));

                    check_Once = true;
                }
                if (randRot == 2)
                {
                    iTween.RotateBy(gameObject, iTween.Hash("y", -1, "easeType", iTween.EaseType.linear, "time", .9f, "delay", 0.2f));

                    check_Once = true;

                }

                if (randRot == 3)
                {

                    iTween.RotateBy(gameObject, iTween.Hash("z", -1.0f, "easeType", iTween.EaseType.linear, "time", 1.25f, "delay", 0.02f));

                    check_Once = true;
                }
                if (randRot == 4)
                {

                    iTween.RotateBy(gameObject, iTween.Hash("x", 1.0f, "easeType", iTween.EaseType.linear, "time", 1.55f, "delay", 0.02f));

                    check_Once = true;

                }

                if (randRot == 5)
                {

                    iTween.RotateBy(gameObject, iTween.Hash("x", -1.0f, "easeType", iTween.EaseType.linear, "time", 1.55f, "delay", 0.02f));

                    check_Once = true;
                }
            }

        }


        //For Opponent Fly Down Effect.
        if (collision.gameObject.tag == "ground")
        {
            // Landing on ground turns gravity off again and makes the oppRollon sphere collider a
            // trigger, undoing what the FlyDownTrigger branch set.
            oppRig.useGravity = false;
            oppCollider.isTrigger = true;
        }

    }

    void moveOpponents()
    {
        if (!jumpNow)
        {
            // While a jump path plays, Update sets the position itself, so forward motion is left
            // out here.
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + currSpeed);
        }


    }

    private void OnTriggerEnter(Collider hit)
    {
        // Once MissedOppDashEffect.missGameOverFlag is set, no trigger starts any new movement.
        if (MissedOppDashEffect.missGameOverFlag)
        {
            return;
        }

        // Only objects tagged Opponent react, and obstacleTriggerFlag blocks repeated entries
        // until ResetTriggerFlag clears it 0.2 s later.
        if (hit.gameObject.tag == "ObstacleAvoidance" && this.gameObject.tag == "Opponent" && !obstacleTriggerFlag)
        {
            obstacleTriggerFlag = true;

            if (hit.GetComponent<OpponentMoveDirection>() != null)
            {
                OpponentMoveDirection oppMove = hit.GetComponent<OpponentMoveDirection>();
                // The trigger's speed value becomes the slide duration in seconds.
                float sp = oppMove.speed;
                if (oppMove.GoLeft && !oppMove.GoRight)
                {
                    // The target x is drawn between the negated MinRange and MaxRange, so the
                    // slide heads toward negative x.
                    float randomX = Random.Range(-oppMove.MinRange, -oppMove.MaxRange);
                    StartCoroutine(OppMoveLeftEffect(randomX, sp));
                    StartCoroutine(ResetTriggerFlag(.2f));
                }
                if (oppMove.GoRight && !oppMove.GoLeft)
                {
                    float randomX = Random.Range(oppMove.MinRange, oppMove.MaxRange);
                    StartCoroutine(OppMoveRightEffect(randomX, sp));
                    StartCoroutine(ResetTriggerFlag(.2f));
                }

            }
            else
            {
                Debug.LogError("Please Attach 'OpponentMoveDirection' Script on the Trigger.");
            }

        }


        if (hit.gameObject.tag == "WeighPoleTrigger" && this.gameObject.tag == "Opponent" && !weighPoleTriggerFlag)
        {
            // Same flow as the obstacle case but with its own flag and a 0.25 s reset, so obstacle
            // and weigh pole triggers don't block each other.
            weighPoleTriggerFlag = true;

            if (hit.GetComponent<OpponentMoveDirection>() != null)
            {
                OpponentMoveDirection oppMove = hit.GetComponent<OpponentMoveDirection>();
                float sp = oppMove.speed;
                if (oppMove.GoLeft && !oppMove.GoRight)
                {
                    float randomX = Random.Range(-oppMove.MinRange, -oppMove.MaxRange);
                    StartCoroutine(OppMoveLeftEffect(randomX, sp));
                    StartCoroutine(ResetWeighPoleTriggerFlag(.25f));
                }
                if (oppMove.GoRight && !oppMove.GoLeft)
                {
                    float randomX = Random.Range(oppMove.MinRange, oppMove.MaxRange);
                    StartCoroutine(OppMoveRightEffect(randomX, sp));
                    StartCoroutine(ResetWeighPoleTriggerFlag(.25f));
                }

            }
            else
            {
                Debug.LogError("Please Attach 'OpponentMoveDirection' Script on the Trigger.");
            }

        }


        //For Opponent Fly Down Effect.
        if (hit.gameObject.tag == "FlyDownTrigger" && this.gameObject.tag == "Opponent" && !flyDownTriggerFlag)
        {
            flyDownTriggerFlag = true;
            // Gravity on and a solid collider let the opponent drop until it hits a ground-tagged
            // object, where OnCollisionEnter reverses both; the flag blocks repeats for 1 s.
            oppRig.useGravity = true;
            oppCollider.isTrigger = false;
            StartCoroutine(ResetFlyDownTriggerFlag(1f));
        }

        //For Zig Zag Trigger
        if (hit.gameObject.tag == "ZigZagTrigger" && this.gameObject.tag == "Opponent" && !zigZagTriggerFlag && !MissedOppDashEffect.missGameOverFlag)
        {
            zigZagTriggerFlag = true;

            if (hit.GetComponent<ZigZagTrigger>() != null)
            {
                ZigZagTrigger zigZagTrig = hit.GetComponent<ZigZagTrigger>();
                float sp = zigZagTrig.speed;
                float toPosVal = zigZagTrig.toPosValue;
                if (zigZagTrig.GoLeft && !zigZagTrig.GoRight)
                {
                    // Clearing goRight makes a running right zig-zag stop rescheduling itself on
                    // its next step.
                    goRight = false;
                    StopCoroutine(OppZigZagRightEffect(0f, sp));
                    goLeft = true;
                    StartCoroutine(OppZigZagLeftEffect(-toPosVal, sp));
                }
                if (zigZagTrig.GoRight && !zigZagTrig.GoLeft)
                {
                    goLeft = false;
                    StopCoroutine(OppZigZagLeftEffect(0f, sp));
                    goRight = true;
                    StartCoroutine(OppZigZagRightEffect(toPosVal, sp));
                }
                // The zig-zag flag is cleared 0.25 s later whichever branch ran.
                StartCoroutine(ResetZigZagTriggerFlag(.25f));
            }
            else
            {
                Debug.LogError("Please Attach 'ZigZagTrigger' Script on the Trigger.");
            }

        }


        //For OppJumpTriggers.
        if (hit.gameObject.tag == "OppJumpTrigger" && this.gameObject.tag == "Opponent" && !OppJumpTriggerFlag)
        {
            // OppJumpTriggerFlag stays set until the jump path ends in Update, so a new jump can't
            // begin mid-air; jump_Delay (0.1 s) passes before the start point is taken.
            OppJumpTriggerFlag = true;
            jump = true;
            if (hit.GetComponent<OppJumpScript>() != null)
            {
                OppJumpScript jumpScript = hit.GetComponent<OppJumpScript>();
                StartCoroutine(delayJump(jump_Delay, jumpScript.jumpDist, jumpScript.jumpHeight, jumpScript.toPos));


            }
            else
            {
                Debug.LogError("Please Attach 'OppJumpScript' Script on the Trigger.");
            }

        }
    }


    /// <summary>
    /// duration is in seconds. Both the tilt to 25° and the sideways slide last
    /// that long.
    /// </summary>
    IEnumerator OppMoveLeftEffect(float randPosX, float duration)
    {

        float startTime = Time.time;
        // The Slerp fraction rises from 0 toward 1 and starts from the current rotation each
        // frame, so the tilt eases in and nears 25° on z as the duration ends.
        while (Time.time < (startTime + duration))
        {
            //For Rotation.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 25), (Time.time - startTime) / duration);
            //For Translation.
            transform.position = transform.position - new Vector3(((currSpeed / 6f)), 0, 0);

            // Each frame moves left by currSpeed / 6, about 0.064 at the 0.38 step above, and
            // snaps back to randPosX once past it, so x holds at the target for the rest of the
            // duration.
            if (transform.position.x < randPosX)
            {
                transform.position = new Vector3(randPosX, transform.position.y, transform.position.z);
            }
            yield return null;

        }

        //High Speed Return Effect.
        if (Time.time > ((startTime + duration) / 2f) && !resetRotFlag)
        {
            // resetRotFlag keeps a second ResetOppRotation from starting while one is running.
            resetRotFlag = true;
            StartCoroutine(ResetOppRotation());
        }

    }


    /// <summary>
    /// Mirror of OppMoveLeftEffect toward +x with a -25° tilt.
    /// </summary>
    IEnumerator OppMoveRightEffect(float randPosX, float duration)
    {

        float startTime = Time.time;
        while (Time.time < (startTime + duration))
        {
            // Every frame of the loop schedules another obstacleTriggerFlag reset 0.2 s ahead,
            // also when started from a weigh pole trigger.
            StartCoroutine(ResetTriggerFlag(.2f));
            //For Rotation.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, -25), (Time.time - startTime) / duration);

            //For Translation.
            transform.position += new Vector3(((currSpeed / 6f)), 0, 0);

            if (transform.position.x > randPosX)
            {
                transform.position = new Vector3(randPosX, transform.position.y, transform.position.z);
            }
            yield return null;
     
        }

        //High Speed Return Effect.
        if (Time.time > ((startTime + duration) / 2f) && !resetRotFlag)
        {
            resetRotFlag = true;
            StartCoroutine(ResetOppRotation());
        }
    }

    IEnumerator ResetOppRotation()
    {
        float startTime = Time.time; float endTime = .8f;
        // Runs for endTime / 4 = 0.2 s, easing toward no rotation, then snaps to exactly zero on
        // all three axes.
        while (Time.time < (startTime + endTime / 4f))
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), (Time.time - startTime) / (endTime / 4f));
            yield return null;

        }
        transform.rotation = Quaternion.Euler(0, 0, 0);
        resetRotFlag = false;
    }


    /// <summary>
    /// Each call waits one frame, moves lerpSpeed × deltaTime of the remaining distance toward
    /// randPosX, then stops within 0.5 of it or starts a fresh copy while goLeft holds. With x 0,
    /// target -6, lerpSpeed 3 and 60 fps the first step covers 5%, to x -0.3.
    /// </summary>
    IEnumerator OppZigZagLeftEffect(float randPosX, float lerpSpeed)
    {
        yield return null;
        transform.position = Vector3.Lerp(transform.position, new Vector3(randPosX, transform.position.y, transform.position.z), lerpSpeed * Time.deltaTime);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 25), lerpSpeed * Time.deltaTime);
        if (transform.position.x < randPosX + .5f)
        {
            // Arriving snaps the rotation straight back to zero rather than easing it.
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (goLeft)
        {
            StartCoroutine(OppZigZagLeftEffect(randPosX, lerpSpeed));
        }
    }


    /// <summary>
    /// Mirror of the left zig-zag toward +x, with goRight as its continue flag.
    /// </summary>
    IEnumerator OppZigZagRightEffect(float randPosX, float lerpSpeed)
    {
        yield return null;
        transform.position = Vector3.Lerp(transform.position, new Vector3(randPosX, transform.position.y, transform.position.z), lerpSpeed * Time.deltaTime);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, -25), lerpSpeed * Time.deltaTime);
        if (transform.position.x > randPosX - .5f)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (goRight)
        {
            StartCoroutine(OppZigZagRightEffect(randPosX, lerpSpeed));
        }
    }

    IEnumerator ResetTriggerFlag(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        obstacleTriggerFlag = false;

    }

    IEnumerator ResetFlyDownTriggerFlag(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        flyDownTriggerFlag = false;

    }

    IEnumerator ResetWeighPoleTriggerFlag(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        weighPoleTriggerFlag = false;

    }

    IEnumerator ResetZigZagTriggerFlag(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        zigZagTriggerFlag = false;

    }




}
