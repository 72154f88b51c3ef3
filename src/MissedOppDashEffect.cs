/*
 * Runs an opponent's miss-dash sequence. When the grounded player passes this non-rolling opponent
 * by more than 2.5 units in z, Update ends the run: it marks the player dead, hides the gameplay
 * UI, starts the death camera and swaps rank labels. While missedFlag is set, the opponent chases
 * the player in unscaled time. About 0.7 s after the miss, once it is close enough, it plays its
 * hit animation, particles and haptics, then makes the player fall.
 */
using UnityEngine;
using System.Collections;

public class MissedOppDashEffect : MonoBehaviour {

	public static MissedOppDashEffect instance;

	[HideInInspector]
	public Transform Player;
	private Transform cam;
	private Vector3 tempPlayerVelocity;

	[HideInInspector]
	public bool missedFlag;
	
	GameObject CamParent;
	bool playerForceFlag;
	
	float playerX;
	Quaternion toRotationTemp;

	Material assignedMat;
    public static bool missGameOverFlag;
    public RollOn oppRollon;

    public static int firstOppMissFlag;

    public Animation enemyAnim;
    public GameObject enemyParticles;
    OpponentMovement oppMovement;
    float zSpeed;
    bool isPlayerHit;
    bool reached;


    bool oppHit=false;

	// Use this for initialization

	void Awake (){

		// With several opponents, instance refers to whichever ran Awake last.
		instance = this;
        // Static, so it is shared by all opponents; once one triggers a miss, the others' checks
        // fail.
        missGameOverFlag = false;
	}

	void Start () {
        Player = LattuCollision.instance.gameObject.transform;
        oppMovement = GetComponent<OpponentMovement>();
        
        missedFlag = false;
        isPlayerHit = false;
        reached = false;
        firstOppMissFlag = PlayerPrefs.GetInt("FirstOppMissed");
        oppHit = false;

        // Plays every animation clip of the enemy at 4.8× speed.
        foreach (AnimationState state in enemyAnim)
        {
            state.speed = 4.8f;
        }
        
        enemyParticles.SetActive(false);
        // Starting rate of the z chase; it grows each frame the chase runs.
        zSpeed = 5;
	}

    IEnumerator animTest()
    {
        yield return new WaitForSeconds(2f);

        enemyAnim.Play("Enemy 001");
    }
	// Update is called once per frame
	void Update () {
        if (MovementController.instance.isLevelComplete)
            return;

		if (missedFlag) {

            int side;
            // Keeps the opponent on its current side of the player, drawn to 2 units from the
            // player's x.
            if (transform.position.x > Player.position.x) side = 1;
            else side = -1;

            // The three axes use separate rates: x at 0.5, z at zSpeed and y at 7. Unscaled delta
            // time keeps the chase moving even when Time.timeScale is lowered.
            transform.position = Vector3.Lerp(transform.position, 
                new Vector3(Player.transform.position.x + 2*side, transform.position.y, transform.position.z),
                0.5f*Time.unscaledDeltaTime);

            transform.position = Vector3.Lerp(transform.position,
                new Vector3(transform.position.x, transform.position.y, Player.position.z-2),
                zSpeed * Time.unscaledDeltaTime);

            transform.position = Vector3.Lerp(transform.position,
                new Vector3(transform.position.x, Player.transform.position.y, transform.position.z),
                7f * Time.unscaledDeltaTime);

            // At 60 fps the factor is 0.2, so zSpeed rises by about 0.19 per frame and the z
            // catch-up accelerates.
            zSpeed = Mathf.Lerp(zSpeed, zSpeed + 0.95f, 12* Time.unscaledDeltaTime);
            // The hit fires once, because of reached, and only after delayOppHit sets oppHit. It
            // needs the opponent within 8 units behind the player and within 5 units vertically.
            if (transform.position.z > Player.position.z - 8f && oppHit&& !reached)
            {
                if (transform.position.y > Player.position.y - 5f)
                {
                    if (transform.position.y < Player.position.y + 5f)
                    {
                        reached = true;
                        StartCoroutine(oppHitEffect());
                    }
                }
            }

               
		}

        if (!oppRollon.rollFlag)
        {
            //:::::::: *//if player crosses allign pos without jump, miss dash *//::::::::::::
            if (gameObject.transform.position.z - Player.gameObject.transform.position.z < -2.5f && !missedFlag && !playerForceFlag && !missGameOverFlag && GlobalValues.gameStarted && !GameManager.instance.gameOverFlag && MovementController.instance.isGrounded)
            {
                // For example, opponent z 100 and player z 103 give -3, below -2.5, so the miss
                // triggers.
                MovementController.instance.isDead = true;
                missedFlag = true;
                missGameOverFlag = true;

                UIManager.instance.gameplayUI.SetActive(false);
                CamController.instance.dieCamEffect();
                StartCoroutine(delayOppHit());

                // *//For One person missed Tutorial...............*//
                if (CheckPositionManager.instance.opponents[0].gameObject.name==gameObject.name&&firstOppMissFlag!=1)
                {
                    // Stored only when this opponent has the same name as the first entry in
                    // CheckPositionManager's opponent list.
                    PlayerPrefs.SetInt("FirstOppMissed",1);
                }
                
                // Trace for serial number 3: it becomes 4, oldPos is 3, namesAsPerPositions[3]
                // gets this opponent's name, the player label reads "3rd. " and the opponent label
                // reads "4th. ".
                CheckPositionManager.oppGameObjectNo = oppMovement.oppAssignedSno;
                        
                oppMovement.oppAssignedSno = oppMovement.oppAssignedSno + 1;
                int oldPos = oppMovement.oppAssignedSno - 1;
                                    
                RankPalletsManager.instance.namesAsPerPositions[oldPos] = oppMovement.oppAssignedName;
                                    
                PlayerFacialExpressions.instance.playerPosText.GetComponent<TextMesh>().text = oldPos + GetSerialNumberString(oldPos) + ". ";
                int newPos = oldPos + 1;
                oppMovement.oppAssignedNoObj.GetComponent<TextMesh>().text = newPos + GetSerialNumberString(newPos) +". ";

                // Stops OpponentMovement so that only the chase above moves this opponent.
                oppMovement.enabled = false;
            }
		}
    }
    //************************** Opponetn miss dash state end ********************

    IEnumerator delayOppHit()
    {
        // Gates the hit check in Update until the camera effect has had 0.7 s.
        yield return new WaitForSeconds(0.7f);
        oppHit = true;
    }

    IEnumerator oppHitEffect()
    {
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactHeavy);
        // Making the player kinematic stops physics from moving it before playerFallEffect runs
        // 0.2 s later.
        Player.GetComponent<Rigidbody>().isKinematic = true;
        enemyAnim.Play("Take 001");
        enemyParticles.SetActive(true);
        StartCoroutine(turnOffParticles());
        yield return new WaitForSeconds(0.2f);
        MovementController.instance.playerFallEffect(1);
    }

    IEnumerator turnOffParticles ()
    {
        yield return new WaitForSeconds(1.5f);
        enemyParticles.SetActive(false);
    }

    //*/ *// return respective serail number string for respective sno /* */
    string GetSerialNumberString(int sno)
    {
        // Numbers not listed below get "th"; for example, 12 gives "th", 22 gives "nd" and 14
        // gives "th".
        string suffix = "th";
        if (sno == 1 || sno == 21 || sno == 31) suffix = "st";
        if (sno == 2 || sno == 22 || sno == 32) suffix = "nd";
        if (sno == 3 || sno == 23 || sno == 33) suffix = "rd";
        return suffix;
    }
}
