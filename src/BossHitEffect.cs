/*
 * Plays the boss's reaction to hits reported by BossFight. Update consumes BossFight's direction
 * flags: ordinary hits start a jerk, shake and upright sequence, and the killing hit swaps in a
 * thrown ragdoll. Both also clear PlayerAnimation.only_Once and set BossFight.play_WhipAnimation.
 * After death, each frame slows nothing but sets BossMovement speed, pushes the bike ragdoll with
 * random impulses, and deactivates this object once the ragdoll falls below -50 in y or passes
 * 1000 in z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossHitEffect : MonoBehaviour
{
    public static BossHitEffect instance;
    Transform hitPath;                  
    Transform[] pathPoints;
    Vector3[] path;
    public Transform boss;
    public GameObject enemyRag, mainEnemy;
    public Transform enemyParent;
    public Transform bikeRagdoll;

    [Space]
    public GameObject boss_hitParticles,boss_smokeParticles;

    [HideInInspector]
    public bool rollFlag;
    /// <summary>
    /// Only ResetRollOnCollisionFlag writes this flag here, and it only sets it to false.
    /// </summary>
    public static bool bossRollOnFlag;
    float startTime, endTime, vibrateEndTime;

    Vector3 sideDirectionRight, sideDirectionLeft, forwardDirection;

    bool addColliderFlag;
    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
        // endTime is the length in seconds of ResetTransition's return to zero rotation.
        endTime = .5f;
        vibrateEndTime = 1f;

        sideDirectionRight = new Vector3(.003f, 0f, 0f);
        sideDirectionLeft = new Vector3(-.003f, 0f, 0f);
        forwardDirection = new Vector3(0f, 0f, .002f);
        setPathPoints(hitPath);

        addColliderFlag = false;
    }

    void setPathPoints(Transform pathParent)
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (BossFight.instance.dirLeftFlag)
        {
            // Each flag is cleared before its coroutines start, so one hit starts its sequence
            // once.
            BossFight.instance.dirLeftFlag = false;
            StartCoroutine(FirstTransition());
            StartCoroutine(ReplayRollAfterLeftHit());
            BossFight.play_WhipAnimation = true;
        }
        if (BossFight.instance.dirRightFlag)
        {
            BossFight.instance.dirRightFlag = false;
            StartCoroutine(FirstTransition());
            StartCoroutine(ReplayRollAfterRightHit());
            BossFight.play_WhipAnimation = true;
        }

        // The killing hit skips FirstTransition and swaps in the ragdoll after 0.15 seconds.
        if (BossFight.instance.dirLeftFlag2)
        {
            BossFight.instance.dirLeftFlag2 = false;
            StartCoroutine(ReplayRollAfterLeftHit());
            StartCoroutine(enemyRagdol());
            BossFight.play_WhipAnimation = true;
        }
        if (BossFight.instance.dirRightFlag2)
        {
            BossFight.instance.dirRightFlag2 = false;
            StartCoroutine(ReplayRollAfterRightHit());
            StartCoroutine(enemyRagdol());
            BossFight.play_WhipAnimation = true;
        }
        // BossMovement is on this same GameObject, so straying past ±800 on x disables it and
        // deactivates the whole object.
        if (this.gameObject.transform.position.x > 800 || this.gameObject.transform.position.x < -800)
        {
            GetComponent<BossMovement>().enabled = false;
            GetComponent<BossMovement>().gameObject.SetActive(false);
        }

        if (BossFight.bossDiedFlag)
        {
            // Runs every frame after death. BossFight adds the rigidbody on the killing hit.
            // Random.Range with int arguments excludes its maximum, so x gets an integer from -25
            // to 24, while y is a float from 0 to 0.5 and z is fixed at 5.
            BossMovement.instance.currSpeed = 5;

            if (bikeRagdoll.gameObject.GetComponent<Rigidbody>()!=null)
            {
                bikeRagdoll.GetComponent<Rigidbody>().mass = 5;
                AddCollider();
            }
            bikeRagdoll.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-25, 25), Random.Range(0f, .5f), 5), ForceMode.Impulse);

            while (Time.time < startTime + 1f)
            {
                bikeRagdoll.transform.localPosition = Vector3.Lerp(bikeRagdoll.transform.localPosition, new Vector3(bikeRagdoll.transform.localPosition.x, 5, bikeRagdoll.transform.localPosition.z), (0.5f) * Time.unscaledDeltaTime);
                bikeRagdoll.transform.localRotation = Quaternion.Lerp(bikeRagdoll.transform.localRotation, Quaternion.Euler(Random.Range(60, 75), Random.Range(-30, -40), Random.Range(-40, -50)), 1.5f * Time.unscaledDeltaTime);
            }
            if (bikeRagdoll.transform.localPosition.y < -50)
            {
                this.gameObject.GetComponent<BossHitEffect>().enabled = false;
                this.gameObject.SetActive(false);
            }
            if (bikeRagdoll.transform.localPosition.z > 1000)
            {
                this.gameObject.GetComponent<BossHitEffect>().enabled = false;
                this.gameObject.SetActive(false);
            }
        }
    }

    void AddCollider()
    {
        // addColliderFlag limits this to one SphereCollider and one push of (0,2,5), however many
        // frames call it.
        if (!addColliderFlag)
        {
            bikeRagdoll.gameObject.AddComponent<SphereCollider>();
            bikeRagdoll.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, 2, 5), ForceMode.Acceleration);
            addColliderFlag = true;
        }
    }
    void hitEffect()
    {
        // The boss mesh is hidden and the ragdoll is re-parented under enemyParent, given a
        // velocity change of (0,80,280), and destroyed one second later.
        mainEnemy.SetActive(false);
        enemyRag.transform.parent = enemyParent;
        enemyRag.SetActive(true);
        // The ragdoll is launched, with a rigidbody added first if it has none.
        if (enemyRag.GetComponent<Rigidbody>() == null)
        {
            enemyRag.AddComponent<Rigidbody>();
        }
        enemyRag.GetComponent<Rigidbody>().AddForce(new Vector3(0f, 40f, 140f) * 2f, ForceMode.VelocityChange);
        Destroy(enemyRag, 1f);
    }

    IEnumerator enemyRagdol()
    {
        yield return new WaitForSeconds(.15f);
        hitEffect();
    }


    IEnumerator ReplayRollAfterLeftHit()
    {
        // A zero wait still resumes on a later frame, so the flag is cleared after this frame's
        // Update.
        yield return new WaitForSeconds(0f);
        PlayerAnimation.only_Once = false;
    }

    IEnumerator ReplayRollAfterRightHit()
    {
        yield return new WaitForSeconds(0f);
        PlayerAnimation.only_Once = false;
    }

    IEnumerator ResetRollOnCollisionFlag(float time)
    {
        yield return new WaitForSeconds(time);
        bossRollOnFlag = false;
    }

    /// <summary>
    /// Timeline: after 0.5 seconds come the particles, the BossMovement jerk and a 0.5-second
    /// shake. After 0.57 seconds more, a bounce to local rotation (0,0,1) over 0.75 seconds. After
    /// 0.25 seconds and one more frame, ResetTransition starts, about 1.32 seconds after the hit.
    /// </summary>
    IEnumerator FirstTransition()
    {
        float startTime = Time.time;
        yield return new WaitForSeconds(.5f);
        hitParticle();
        BossMovement.instance.bossHitJerk();
        iTween.ShakeRotation(boss.gameObject, iTween.Hash("amount", new Vector3(0, 50, 1), "space", Space.Self, "easetype", iTween.EaseType.easeOutSine, "time", .5f));
        yield return new WaitForSeconds(.57f);
        iTween.RotateTo(this.boss.gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 1f), "islocal", true, "time", .75f, "easetype", iTween.EaseType.easeOutBounce));
        yield return new WaitForSeconds(.25f);
        yield return null;
        StartCoroutine(ResetTransition());
    }

    void hitParticle()
    {
        GameObject particle= Instantiate(boss_hitParticles, this.transform.position+new Vector3(0f,0f,5f), Quaternion.identity);   
        Destroy(particle, 2f);

        // BossFight decrements count_Die before this runs, so a value of 2 means the first hit.
        // Only that hit attaches smoke, at triple scale, to the bike ragdoll.
        if (BossFight.instance.count_Die==2)
        {
            GameObject smoke = Instantiate(boss_smokeParticles, this.transform.position + new Vector3(0f, 2f, -3f), Quaternion.identity);
            smoke.transform.parent = bikeRagdoll;
            smoke.transform.localScale = new Vector3(3f, 3f, 3f);
        }
    }

    IEnumerator ResetTransition()
    {
        float startTime = Time.time;
        while (Time.time < startTime + endTime)
        {
            // The lerp fraction grows from 0 to 1 over endTime; at 0.25 of 0.5 seconds it moves
            // halfway from the current rotation. Afterwards the rotation is snapped to exactly
            // zero, speed is reset to 1 and both direction flags are cleared again.
            this.gameObject.transform.rotation = Quaternion.Lerp(this.gameObject.transform.rotation, Quaternion.Euler(0f, 0f, 0f), (Time.time - startTime) / endTime);
            yield return null;
        }
        this.gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        BossMovement.instance.currSpeed = 1f;
        BossFight.instance.dirLeftFlag = false;
        BossFight.instance.dirRightFlag = false;
    }


}
