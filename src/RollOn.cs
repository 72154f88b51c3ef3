/*
 * Sits on an opponent whose parent carries OpponentMovement. The first time the player's main
 * collider enters its trigger, it writes the opponent's name into the leaderboard, stops the
 * opponent's own movement, and after 0.25 s rolls the parent sideways away from the player and
 * forward each frame, tilted 30 degrees. After 0.15 s it swaps the main model for a ragdoll flung
 * ahead, with sound, haptics and one particle burst. The parent is deactivated once its x leaves
 * the range -100 to 100. The static flags are shared by every opponent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RollOn : MonoBehaviour
{
    public static RollOn instance;
    public Transform sparkParticle;
    public float moveSpeed = 5;
    private float particlePosAdjuster = 0.45f;

    private Vector3 prevPosition;
    [HideInInspector]
    public bool rollFlag;
    private Vector3 collisionPosition;

    private Vector3 sideDirectionRight;
    private Vector3 sideDirectionLeft;
    private Vector3 forwardDirection;

    [HideInInspector]
    public bool dirLeftFlag;
    [HideInInspector]
    public bool dirRightFlag;
    [HideInInspector]
    public static bool play_playeranimation;
    [HideInInspector]
    public float count1;
    [HideInInspector]
    public float count;
    [HideInInspector]
    public float count2;

    public static bool groundTriggerFlag;

    /// <summary>
    /// Static, so reset in Awake and shared across all opponents; ResetRollOnCollisionFlag clears
    /// both 0.5 s after a hit.
    /// </summary>
    public static bool oppRollOnFlag;
    public static bool boomParticleLaunchedFlag;

    public GameObject enemyRag;
    public GameObject mainEnemy;
    public Transform enemyParent;
    public GameObject[] enemyHitParticlePrefab;

    OpponentMovement oppMovComp;
    bool triggerFlag;
    bool hitEffectCalled;

    private void Awake()
    {
        instance = this;
        oppRollOnFlag = false;
        boomParticleLaunchedFlag = false;
        hitEffectCalled = false;
    }
    // Use this for initialization
    void Start()
    {
        rollFlag = false;
        triggerFlag = false;

        sideDirectionRight = Vector3.right;
        sideDirectionLeft = Vector3.left;

        // Scaled by deltaTime * 80 in Update, this gives 240 units per second forward against 50
        // per second sideways; at 60 fps that is 4 units forward and about 0.83 sideways per
        // frame.
        forwardDirection = new Vector3(0, 0, 3);

        sparkParticle.gameObject.SetActive(false);
        mainEnemy.SetActive(true);

        enemyRag.SetActive(false);

        oppMovComp = transform.parent.GetComponent<OpponentMovement>();

        count2 = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (MissedOppDashEffect.missGameOverFlag)
        {
            return;
        }

        if (rollFlag && dirRightFlag && !MissedOppDashEffect.instance.missedFlag)
        {
            this.transform.parent.position = this.transform.parent.position + (sideDirectionRight * (Time.deltaTime * 50)) + (forwardDirection * (Time.deltaTime * 80));
            this.transform.parent.rotation = Quaternion.Euler(0, 0, 30);
        }

        if (rollFlag && dirLeftFlag && !MissedOppDashEffect.instance.missedFlag)
        {
            this.transform.parent.position = this.transform.parent.position + (sideDirectionLeft * (Time.deltaTime * 50)) + (forwardDirection * (Time.deltaTime * 80));
            this.transform.parent.rotation = Quaternion.Euler(0, 0, -30);
        }

        // Disabling movement and deactivating the parent also stops this Update, because this
        // object is a child of that parent.
        if (gameObject.transform.parent.position.x > 100 || gameObject.transform.parent.position.x < -100)
        {
            dirLeftFlag = false;
            dirRightFlag = false;
            oppMovComp.enabled = false;

            transform.parent.gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "PlayerMainCollider" && this.gameObject.tag == "Opponent" && !MissedOppDashEffect.instance.missedFlag && !MovementController.instance.isLevelComplete)
        {
            
            // Makes the rest of the hit handling run once per opponent, even if the player enters
            // the trigger again.
            if (triggerFlag)
            {
                return;
            }
            triggerFlag = true;

            if (MissedOppDashEffect.missGameOverFlag)
            {
                return;
            }

            //for rank pallets
            rollFlag = true;
            oppRollOnFlag = true;
            // Stores the opponent's current number and then increments it. With oppAssignedSno 5,
            // oppGameObjectNo becomes 5, the sno becomes 6, and oppRolledOnRank is 5.
            CheckPositionManager.oppGameObjectNo = oppMovComp.oppAssignedSno;
            oppMovComp.oppAssignedSno++;

            int oppRolledOnRank = oppMovComp.oppAssignedSno - 1;
            string oppRolledOnName = oppMovComp.oppAssignedName;

            // When the player is one past the last opponent, the name is written to index
            // oppLength instead of the opponent's own rank index.
            if (CheckPositionManager.playerRank == CheckPositionManager.oppLength + 1)
            {
                RankPalletsManager.instance.namesAsPerPositions[CheckPositionManager.oppLength] = oppRolledOnName;
            }
            else
            {
                RankPalletsManager.instance.namesAsPerPositions[oppRolledOnRank] = oppRolledOnName;
            }

            if (oppRollOnFlag)
            {
                StartCoroutine(ResetRollOnCollisionFlag(0.5f));
            }

            


            oppMovComp.enabled = false;

            // A player to the right sends the opponent rolling left, and the reverse. When the x
            // values are equal, neither branch runs and the opponent stays still with its movement
            // disabled.
            if (hit.gameObject.transform.position.x > gameObject.transform.parent.position.x)
            {
                count1 = count1 + 1;
                StartCoroutine(RollLeftAfterDelay());
                StartCoroutine(enemyRagdol());
                play_playeranimation = true;
            }

            if (hit.gameObject.transform.position.x < gameObject.transform.parent.position.x)
            {
                count = count + 1;
                StartCoroutine(RollRightAfterDelay());
                StartCoroutine(enemyRagdol());
                play_playeranimation = true;
            }
        }
    }

    IEnumerator enemyRagdol()
    {
        yield return new WaitForSeconds(0.15f);

        //play opp destroy sfx
        int x = Random.Range(1, 3);

        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactMedium);

        // HitOpp goes through PlayBgAudioOneShot when the soundFx source is already playing, and
        // through PlaySfx otherwise.
        if (SoundManager.instance.soundFx.isPlaying)
        {
            print("PlayBgAudio");
            SoundManager.PlayBgAudioOneShot("HitOpp");
        }
        else
        {
            print("PlaySfx");
            SoundManager.PlaySfx("HitOpp");
        }
        GameStatistics.Hit_Opponents_X_Times++;

        hitEffect();

        
    }

    IEnumerator RollLeftAfterDelay()
    {
        yield return new WaitForSeconds(0.25f);
        dirLeftFlag = true;
        PlayerAnimation.only_Once = false;
    }

    IEnumerator RollRightAfterDelay()
    {
        yield return new WaitForSeconds(0.25f);
        dirRightFlag = true;
        PlayerAnimation.only_Once = false;
    }


    public void hitEffect()
    {
        // Keeps each opponent to a single ragdoll swap.
        if(hitEffectCalled)
        {
            return;
        }
        hitEffectCalled = true;

        mainEnemy.SetActive(false);
        // Reparenting takes the ragdoll out from under the opponent's parent, which is later
        // deactivated and would hide it.
        enemyRag.transform.parent = MovementController.instance.transform.parent;
        enemyRag.SetActive(true);
        enemyRag.gameObject.tag = "dead";

        StartCoroutine(BlowBoomParticle());
        // With r drawn from -0.5 to 1, the impulse is (5r, 220, 500) * 4, so x ranges from -10 to
        // 20, y is 880 and z is 2000.
        enemyRag.GetComponent<Rigidbody>().AddForce(new Vector3(5 * Random.Range(-0.5f, 1), 220, 500) * 4, ForceMode.Impulse);

        StartCoroutine(handleEnemyRagPos());
    }

    IEnumerator handleEnemyRagPos()
    {
        // For about 1.4 s, eases the ragdoll's z toward 30 units ahead of the MovementController.
        // count2 is reset to 0 on exit so a later run starts from zero, and the ragdoll is
        // destroyed 1 s afterwards.
        while (count2 < 1.5f)
        {
            count2 += Time.deltaTime;
            enemyRag.transform.position = Vector3.Lerp(enemyRag.transform.position, new Vector3(enemyRag.transform.position.x, enemyRag.transform.position.y, MovementController.instance.transform.position.z + 30), 5 * Time.deltaTime);
            yield return null;

            if (count2 >= 1.4f)
            {
                count2 = 0;
                break;
            }
        }

        Destroy(enemyRag, 1f);
        StopCoroutine(handleEnemyRagPos());
    }

    IEnumerator DisableSparkParticle(float time)
    {
        yield return new WaitForSeconds(time);
        sparkParticle.gameObject.SetActive(false);
    }

    IEnumerator ResetRollOnCollisionFlag(float time)
    {
        yield return new WaitForSeconds(time);
        oppRollOnFlag = false;
        boomParticleLaunchedFlag = false;
    }

    IEnumerator BlowBoomParticle()
    {
        yield return null;
        // The flag is static, so only one burst spawns across all opponents until a
        // ResetRollOnCollisionFlag clears it. The burst appears 5 up and 20 forward of this object
        // and is destroyed after 1 s.
        if (!boomParticleLaunchedFlag)
        {
            int particleIndex = Random.Range(0, enemyHitParticlePrefab.Length);
            GameObject hitParticle = Instantiate(enemyHitParticlePrefab[particleIndex], this.transform.position, Quaternion.identity);
            hitParticle.transform.position = new Vector3(hitParticle.transform.position.x, hitParticle.transform.position.y + 5f, hitParticle.transform.position.z + 20);
            boomParticleLaunchedFlag = true;
            Destroy(hitParticle, 1f);
        }
    }

}
