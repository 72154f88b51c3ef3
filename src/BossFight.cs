/*
 * Handles the boss side of a boss fight. The boss takes bossDieHits hits from the player's main
 * collider, and each hit plays a sound, grants score, eases the UI damage bar down and restarts
 * BossMovement. Flags set here are read by BossHitEffect: dirLeftFlag and dirRightFlag for
 * ordinary hits, and the "2" variants plus bossDiedFlag for the killing hit. The killing hit also
 * hides the pause button and, after delays, hides the bar and completes the level. Update clamps
 * the boss's x position while it is alive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class BossFight : MonoBehaviour
{
    public static BossFight instance;

    public GameObject damageSlider;
    public Image damageSliderImg;
    public BossMovement bossMovScript;

    public Transform player, finishSign;

    /// <summary>
    /// count_Die counts down from this total and is reset to it in Start.
    /// </summary>
    int bossDieHits = 3;

    [HideInInspector]
    public int count_Die = 3;
    public int bossHitMultiplier;

    public static bool damageBarFlag;

    public static bool bossDiedFlag;

    public static bool play_WhipAnimation;

    bool playerHitFlag;
    /// <summary>
    /// Keeps the living boss within ±8.5 on x; for example, x 10 is clamped to 8.5. Once the boss
    /// has died the clamp is skipped, so it can be thrown further.
    /// </summary>
    float restrictedX = 8.5f;

    [HideInInspector]
    public bool dirLeftFlag, dirRightFlag ;

    [HideInInspector]
    public bool dirLeftFlag2, dirRightFlag2;


    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        damageSlider = UIManager.instance.BossDamageBarObj;
        damageSliderImg = UIManager.instance.BossDamageBarObj.transform.GetChild(0).gameObject.GetComponent<Image>();
        player = MovementController.instance.gameObject.transform;
        bossDiedFlag = false;
        damageSlider.SetActive(false);
        finishSign.gameObject.SetActive(false);
        damageSliderImg.GetComponent<Image>().fillAmount = 1;
        count_Die = bossDieHits;
    }

    // Update is called once per frame
    void Update()
    {
        if (damageBarFlag)
        {
            // Clearing the flag makes each raise show the bar only once.
            damageBarFlag = false;
            damageSlider.SetActive(true);
        }

        if (this.gameObject.transform.position.x > restrictedX || this.gameObject.transform.position.x < -restrictedX)
        {
            if (!bossDiedFlag)
            {
                float newXPos = Mathf.Clamp(this.gameObject.transform.position.x, -restrictedX, restrictedX);

                this.gameObject.transform.position = new Vector3(newXPos,this.gameObject.transform.position.y, this.gameObject.transform.position.z);
            }
        }
    }

    IEnumerator LerpTheFillAmount(float endTime, float targetFill)
    {
        // Waits 0.6 seconds, then for endTime seconds moves the fill toward the target by (endTime
        // + 3) times deltaTime of the remaining gap each frame. With endTime 1 at 60 frames per
        // second that is about 6.7 percent per frame, so the fill approaches the target rather
        // than landing on it exactly.
        yield return new WaitForSeconds(.6f);
        float startTime = Time.time;
        while (Time.time < startTime + endTime)
        {
            damageSliderImg.gameObject.GetComponent<Image>().fillAmount = Mathf.Lerp(damageSliderImg.gameObject.GetComponent<Image>().fillAmount, targetFill, (endTime + 3) * Time.deltaTime);
            yield return null;
        }
    }


    private void OnTriggerEnter(Collider hit)
    {
        // playerHitFlag blocks further hits until OffVehicle clears it 1.7 seconds later, so one
        // contact counts once. A missed dash also counts as no hit.
        if (hit.gameObject.tag == "PlayerMainCollider" && !playerHitFlag && this.gameObject.tag == "Boss")
        {
            if (count_Die > 0 && !MissedBossDashEffect.instance.missedFlag)
            {
                playerHitFlag = true;
                SoundManager.PlaySfx("HitOpp");
                count_Die--;
                // For example, bossHitMultiplier 2 on loopCount 1 grants 500 × 2 × 2 = 2000
                // points.
                ScoreManager.instance.grantBossPoints(500 * bossHitMultiplier * (LevelManager.instance.loopCount + 1));
                StartCoroutine(UpdateScoreCoroutine(1.3f));
                if (count_Die == 0)
                {
                    bossDiedFlag = true;
                    UIManager.instance.pauseButton.SetActive(false);
                    SoundManager.PlaySfx("bossDead");
                    BossHitEffect.instance.bikeRagdoll.gameObject.AddComponent<Rigidbody>();
                    PlayerFacialExpressions.instance.playerPosText.text = "1st";
                    StartCoroutine(TurnOffBossDamageBar(2f));
                    StartCoroutine(LevelCompleteEffect(1.3f));
                }

                // The remaining-health fraction is 2/3 ≈ 0.667 after the first of three hits, and
                // 0 after the last.
                float fillAmnt = ((float)count_Die) / ((float)bossDieHits);

                StartCoroutine(LerpTheFillAmount(1, fillAmnt));
              
                BossMovement.instance.isStartMovement = true;
                BossMovement.instance.speed = 4f;
                
                StartCoroutine(OffVehicle(1.7f));
                
                // The side is judged against the boss's parent: a player at greater x sets the
                // Left flag. count_Die > 0 and bossDiedFlag exclude each other, so an ordinary hit
                // sets only the first pair and the killing hit only the second.
                if (hit.gameObject.transform.position.x > this.gameObject.transform.parent.position.x && count_Die > 0)
                {
                    dirLeftFlag = true;
                }
                if (hit.gameObject.transform.position.x < this.gameObject.transform.parent.position.x && count_Die > 0)
                {
                    dirRightFlag = true;
                }

                if (hit.gameObject.transform.position.x > this.gameObject.transform.parent.position.x && bossDiedFlag)
                {
                    dirLeftFlag2 = true;
                }
                if (hit.gameObject.transform.position.x < this.gameObject.transform.parent.position.x && bossDiedFlag)
                {
                    dirRightFlag2 = true;
                }
            }
        }
    }

    IEnumerator OffVehicle(float timeToOff)
    {
        yield return new WaitForSeconds(timeToOff);
        playerHitFlag = false;
    }

    IEnumerator UpdateScoreCoroutine(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        UIManager.instance.UpdateScoreText();
    }

    IEnumerator LevelCompleteEffect(float time)
    {
        bossDiedFlag = true;
        yield return new WaitForSeconds(time);
        GameManager.instance.LevelComplete();
        // Places the finish sign 8 units above and 110 units ahead of the player on z.
        finishSign.position = player.position + new Vector3(0f, 8f, 110f);
        finishSign.gameObject.SetActive(true);
        MovementController.instance.bike_Chain.SetActive(false);
        MovementController.instance.smokeParticle.SetActive(false);
        MovementController.instance.isLevelComplete = true;
    }

    IEnumerator TurnOffBossDamageBar(float time)
    {
        yield return new WaitForSeconds(time);
        UIManager.instance.BossDamageBarObj.SetActive(false);
    }
}
