/*
 * Drives a boss forward along Z while isStartMovement is set, and on a one-shot turn request
 * sweeps it sideways while tilting bossChild, then straightens the tilt and stops forward motion.
 * The sweep and its aftermath are chained coroutines: a horizontal effect, then ResetOppRotation,
 * then OffVehicle, which clears isStartMovement. moveX and moveZ are public per-frame offsets read
 * during the sweep. While BossFight reports count_Die above zero, X is held within plus or minus
 * 12.5.
 */
using VacuumShaders.CurvedWorld;
using UnityEngine;
using System.Collections;

public class BossMoveLeftRight : MonoBehaviour {

    public static BossMoveLeftRight instance;
    public Transform bossChild;
    public bool GoLeft;
    public bool GoRight;

    [HideInInspector]
    public float currSpeed;

    [Header("PositionTransition :  - for Left + for Right")]
    public float oppMoveToPos = 2f;
    [Header("Rotation :  - for Left + for Right")]
    public float oppMoveToRot = -25f;
    public float EndTimeXPos = 2f;

    [HideInInspector]
    public bool isStartMovement = false;

    private float speed;
    public float speedMultiplier = 0.5f;

    private float minVelocity;

    private float responseVelocityMax;
    private float actualCurrSpeed;

    [HideInInspector]
    public bool isTurnColliderEnabled;

    private bool isGrounded;
    private Vector3 prevPosition;

    [HideInInspector]
    public float moveX;
    [HideInInspector]
    public float moveZ;

    private bool rollFlag;

    private float oppSizeMax = 260f;
    private float oppSizeAdditive = 20f;

    private Vector3 oppOriginalSize;
    private Vector3 oppMaxPowerUpSize;
    private float MaxResMul;

    private float[] setOfMuls;
    private int index;
    
    private Vector3 oppSize;

    private float restrictedX = 12.5f;

    void Awake()
    {

        instance = this;
    }
    void Start()
    {


        currSpeed = 0f;
        speed = 0f;
        isStartMovement = false;
        rollFlag = false;

        minVelocity = 0.1f;
        responseVelocityMax = 0.5625f;
        // With the defaults, speed is 0.5625 × 0.5 = 0.28125.
        speed = responseVelocityMax * speedMultiplier;

        if (GoLeft)
        {
            // With the default -25, GoLeft flips it to 25, so the left sweep tilts to -25 degrees
            // and ResetOppRotation starts from that same angle.
            oppMoveToRot = -oppMoveToRot;
        }

        if (GoRight)
        {
            oppMoveToRot = oppMoveToRot;
        }
    }

    void Update()
    {
        if (isStartMovement)
        {
            // Example: 0.1 + 0.28125 = 0.38125; at deltaTime 0.02 the step is 0.38125 × 0.02 × 100
            // / 1.66 ≈ 0.459 units along Z.
            actualCurrSpeed = minVelocity + speed;

            currSpeed = actualCurrSpeed * Time.deltaTime * 100f / 1.66f;

            moveBoss();
        }


      


        if (isTurnColliderEnabled)
        {
            // Cleared as soon as it is seen, so each set of the flag starts at most one sweep.
            isTurnColliderEnabled = false;

            // Exactly one direction flag must be set; with both or neither, no sweep starts.
            if (GoLeft && !GoRight)
            {

                StartCoroutine(OppMoveLeftHorizontalEffect());
            }

            if (GoRight && !GoLeft)
            {

                StartCoroutine(OppMoveRightHorizontalEffect());
            }

           
        }

        if (gameObject.transform.position.x > restrictedX || gameObject.transform.position.x < -restrictedX)
        {
            // The clamp applies only while count_Die is positive; otherwise the boss may leave the
            // band.
            if (BossFight.instance.count_Die > 0)
            {
                float clampedX = Mathf.Clamp(gameObject.transform.position.x, -restrictedX, restrictedX);
                gameObject.transform.position = new Vector3(clampedX, gameObject.transform.position.y, gameObject.transform.position.z);
            } 
        }
        
    }

    void moveBoss()
    {
        gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + currSpeed);
    }

    IEnumerator OppMoveLeftHorizontalEffect()
    {

        float startTime = Time.time;

        Vector3 oldPos = gameObject.transform.position;
        float newXPos = oldPos.x - oppMoveToPos;

        while ((Time.time < startTime + EndTimeXPos))
        {

            // The target is rebuilt from the current position each frame, so the boss drifts by
            // part of moveX per frame rather than toward a fixed point.
            Vector3 toPos = new Vector3(transform.position.x - moveX, transform.position.y, transform.position.z + moveZ);

            // The blend factor ramps from 0 to 1 over EndTimeXPos, so the drift per frame grows as
            // the sweep goes on.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, toPos, ((Time.time - startTime) / EndTimeXPos));

            bossChild.localRotation = Quaternion.Lerp(Quaternion.Euler(0f, 0f, 0f), Quaternion.Euler(0f, 0f, -oppMoveToRot), ((Time.time - startTime) / EndTimeXPos));
            yield return null;
        }

        if(Time.time > ((startTime + EndTimeXPos)/2f))
        {
            StartCoroutine(ResetOppRotation());
        }
    }

    IEnumerator OppMoveRightHorizontalEffect()
    {

        float startTime = Time.time;

        Vector3 oldPos = gameObject.transform.position;
        float newXPos = oldPos.x + oppMoveToPos;

        while ((Time.time < startTime + EndTimeXPos))
        {

            Vector3 toPos = new Vector3(transform.position.x + moveX, transform.position.y, transform.position.z + moveZ);

            // This ramp uses half of EndTimeXPos and reaches 1 halfway; Lerp clamps the factor, so
            // afterwards the position takes the full offset each frame and the tilt holds its end
            // angle.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, toPos, ((Time.time - startTime) / (EndTimeXPos / 2f)));

            bossChild.localRotation = Quaternion.Lerp(Quaternion.Euler(0f, 0f, 0f), Quaternion.Euler(0f, 0f, +oppMoveToRot), ((Time.time - startTime) / (EndTimeXPos / 2f)));
            yield return null;
        }

        if (Time.time > ((startTime + EndTimeXPos) / 2f))
        {
            StartCoroutine(ResetOppRotation());
        }
    }

    IEnumerator ResetOppRotation()
    {

        float startTime = Time.time;


        while ((Time.time < startTime + (EndTimeXPos / 4f)))
        {

            // Returns from the sweep's end tilt to upright over a quarter of EndTimeXPos, 0.5 s
            // with the default 2.
            bossChild.localRotation = Quaternion.Lerp(Quaternion.Euler(0f, 0f, GoLeft ? -oppMoveToRot : oppMoveToRot), Quaternion.Euler(0f, 0f, 0f), ((Time.time - startTime) / (EndTimeXPos / 4f)));
            yield return null;
        }

        // Snaps to exactly upright, since the loop can end just short of factor 1.
        bossChild.localRotation = Quaternion.Euler(0f, 0f, 0f);

        StartCoroutine(OffVehicle(0.2f));
    }

    IEnumerator OffVehicle(float timeToOff)
    {
        yield return new WaitForSeconds(timeToOff);
        // With the flag cleared, Update stops calling moveBoss, ending Z travel after a turn.
        isStartMovement = false;
    }
}
