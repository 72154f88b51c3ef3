/*
 * Keeps the boss a set distance ahead of the player, weaving between the centre and lanes near x =
 * ±12 with a tilt, and runs timed attacks that push it further ahead before the gap closes again.
 * attackMode, called from the trigger, picks an attack by BossFight's count_Die; the attack
 * coroutine throws obstacles or shoots weapons, restores gap cutting, triggers a player wheelie
 * and finally clears the trigger's BackColliderFlag so it can fire again. bossHitJerk switches
 * Update from steering to a short curved knock-back.
 */
using VacuumShaders.CurvedWorld;
using UnityEngine;
using System.Collections;

public class BossMovement : MonoBehaviour {

    public static BossMovement instance;

	[HideInInspector]
	public bool isStartMovement = false;

    [HideInInspector]
    public float speedMultiplier = 0.5f;

    [HideInInspector]
    public float currSpeed;
    [HideInInspector]
    public float speed;

    private float minVelocity;

    private float responseVelocityMax;
    private float actualCurrSpeed;

    private Transform player;
    public float distanceBetween;

    public float xPos;
    public float zAngle;

    public ThrowObstacles obstacleThrow;
    public BossTrigger bt;

	public float bossSpeed = 0.9f;

	public float cutGapSpeed;

	private int dir;
	private int fromDir;

    private float startGap;

	public bool startAttack;
	private bool isAttacking;
	public bool cutGap;
	private bool bossHit;
	private float bossHitTimer;

	private Vector3 hitDriftEnd;
	private Vector3 stablePoint;
	private Vector3 hitPoint;

    void Awake()
    {

        instance = this;
    }
	// Use this for initialization
	void Start () {

        currSpeed = 0f;
        speed = 0f;
        isStartMovement = false;
		isAttacking = false;
		startAttack = false;
		cutGap = true;
		bossHit = false;
		bossHitTimer = 0;

		cutGapSpeed = 0.5f;
		dir = 0;

        minVelocity = 0.1f;
        responseVelocityMax = 0.5625f;

        speed = responseVelocityMax * speedMultiplier;

        player = MovementController.instance.transform;
        // The target gap is 50 units closer than the starting one, e.g. 200 becomes 150, and
        // cutGap eases distanceBetween toward it.
        startGap = distanceBetween - 50;

		xPos = transform.position.x;
		zAngle = transform.localEulerAngles.z;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStartMovement)
        {
            if (!bossHit)
            {
                moveBoss();
            }
            else
            {
                // The timer advances by deltaTime, so the knock-back lasts about one second; the
                // nested Lerps form a quadratic Bezier curve from hitPoint bent toward
                // hitDriftEnd, and the 0.75 scale stops three quarters along it before steering
                // resumes.
                if (bossHitTimer < 1)
                {
                    bossHitTimer += 1 * Time.deltaTime;
                    Vector3 p1 = Vector3.Lerp(hitPoint, hitDriftEnd, bossHitTimer * 0.75f);
                    Vector3 p2 = Vector3.Lerp(hitDriftEnd, stablePoint, bossHitTimer * 0.75f);
                    transform.position = Vector3.Lerp(p1, p2, bossHitTimer * 0.75f);
                }
                else
                {
                    bossHit = false;
                    bossHitTimer = 0;
                }
            }

        }
    }

   void moveBoss()
	{
		leftRightMovement ();
		// Each frame closes bossSpeed × deltaTime of the gap to the weaving X and to player Z plus
		// distanceBetween, so a larger bossSpeed catches up faster.
		transform.position = Vector3.Lerp(transform.position, new Vector3(xPos, transform.position.y, player.position.z +  distanceBetween), bossSpeed * Time.deltaTime);
		transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, zAngle), (bossSpeed/1.5f) * Time.deltaTime);
		// The value 2 set by attackMode decays toward 0.8 over time.
		bossSpeed = Mathf.Lerp(bossSpeed, 0.8f, 0.5f * Time.deltaTime);

		if (cutGap) {
			distanceBetween = Mathf.Lerp (distanceBetween, startGap, cutGapSpeed * Time.deltaTime);
		}

    }

	void leftRightMovement()
	{
		
		// dir picks the target lane: 0 centre (0.5), 1 left (-12), 2 right (12); fromDir records
		// the side just left, so the return to centre keeps its tilt until within 3 units.
		switch (dir) {
		case 0:
            xPos = Mathf.Lerp(xPos, 0.5f, 1.5f * Time.deltaTime);
            if (fromDir == 1)
                {
                    if (xPos < -3) { zAngle = -30f;} else { zAngle = 0f;}
                }
                if (fromDir == 2)
                {
                    if (xPos > 3) { zAngle = 30f; } else { zAngle = 0; }
                }
			// Integer Random.Range excludes its upper bound, so this picks 1 or 2.
			if (xPos > 0.25f && xPos < 0.75) {
				fromDir = 0;
				dir = Random.Range (1, 3);
			}
			break;
		case 1:
            xPos = Mathf.Lerp(xPos, -12, 1.5f * Time.deltaTime);
            if (xPos > -5) { zAngle = -30f; } else { zAngle = 0f; }
			if (xPos < -11) {
                    // Rerolls until the result is not 1, giving 0 or 2.
                    while (dir == 1)
                    {
                        fromDir = 1;
                        dir = Random.Range(0, 3);
                    }
			}
			break;
		case 2:
            xPos = Mathf.Lerp(xPos, 12, 1.5f * Time.deltaTime);
            if (xPos < 5) { zAngle = 30f; } else { zAngle = 0; }
            if (xPos > 11) {
				fromDir = 2;
				dir = Random.Range (0, 2);
			}
			break;
		default:
			break;
		}
	}

	public void bossHitJerk()
	{
		stablePoint = new Vector3 (0, transform.position.y, transform.position.z + 500);
		hitDriftEnd = new Vector3 (-15, transform.position.y, transform.position.z + 250);
		hitPoint = transform.position;
		bossHit = true;
	}

	IEnumerator FirstAttack()
	{
		yield return new WaitForSeconds (1f);
		obstacleThrow.dropObstacles ();
		yield return new WaitForSeconds (1f);
		obstacleThrow.dropObstacles ();
		yield return new WaitForSeconds (1f);
		obstacleThrow.dropObstacles ();
        yield return new WaitForSeconds(1f);
        // Three drops one second apart, then gap cutting resumes at the faster 1.2 rate; the
        // slower 0.25 rate returns with the collider reset, 4 s later.
        cutGap = true;
		cutGapSpeed = 1.2f;
		isAttacking = false;
        yield return new WaitForSeconds(1f);
        MovementController.instance.performWheelie(4f);
        yield return new WaitForSeconds(3f);
        bt.BackColliderFlag = false;
		cutGapSpeed = 0.25f;
	}

	IEnumerator SecondAttack()
	{
		yield return new WaitForSeconds (1f);
		obstacleThrow.shootWeapons ();
		yield return new WaitForSeconds (3.5f);
		obstacleThrow.shootWeapons ();
		yield return new WaitForSeconds (3.5f);
		obstacleThrow.shootWeapons ();
        yield return new WaitForSeconds(3.5f);
        cutGap = true;
		cutGapSpeed = 1.2f;
		isAttacking = false;
        MovementController.instance.performWheelie(4f);
        yield return new WaitForSeconds(8f);
        bt.BackColliderFlag = false;
		cutGapSpeed = 0.25f;	
	}

	public void attackMode()
	{
			// Pushes the gap out and pauses cutting, e.g. 150 becomes 280, until the attack sets
			// cutGap again.
			distanceBetween = distanceBetween + 130;
		bossSpeed = 2f;
		cutGap = false;
        // Only counts 2 and 1 start an attack.
        if (BossFight.instance.count_Die == 2)
        {
            StartCoroutine(FirstAttack());
        }
        if (BossFight.instance.count_Die == 1)
        {
            StartCoroutine(SecondAttack());
        }
	}
}
