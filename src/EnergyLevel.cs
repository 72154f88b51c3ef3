/*
 * Drives the player's energy bar, a fraction that drains over time, is cut when an opponent rolls
 * on, and ends the game once it falls below 0.1. The bar's x scale mirrors the fraction each
 * frame, and the object turns to face the camera. It disables itself in Awake when its parent's
 * AutomatedBikeMovementScript is enabled.
 */
using UnityEngine;

public class EnergyLevel : MonoBehaviour
{
    public static EnergyLevel instance;

    public Transform mainCamera;
    public Transform scalePointTimer;
    public Transform LattuDeathEffectObj;
    float scaleTimerX;
    public static bool energyTimeOut;
    bool energyReductionFlag;
    [Header("Energy Timer (More Value more Smoothness)")]
    public float energyTimer = 10f;

    [Header("Energy Reduction when Collided with Opponent.")]
    public float energyReduction = 2f;
    void Awake()
    {
        if (transform.parent.GetComponent<AutomatedBikeMovementScript>().enabled)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    void Start()
    {
        scaleTimerX = 1;
        scalePointTimer.transform.localScale = Vector3.one;
        energyTimeOut = false;
        energyReductionFlag = false;

        print(Time.deltaTime);
    }

    void Update()
    {
        if (GlobalValues.gameStarted && MovementController.instance.isGrounded && GameManager.instance.gameOverFlag == false && MissedOppDashEffect.instance.missedFlag == false)
        {
            // Energy drains only while the game is started, the player is grounded, the game is
            // not over and missedFlag is false. With energyTimer at 10, falling from 1 to 0.1
            // takes 9 seconds of such frames.
            scaleTimerX -= Time.deltaTime / energyTimer;
        }

        if (GlobalValues.gameStarted && RollOn.oppRollOnFlag && energyReductionFlag == false)
        {
            energyReductionFlag = true;
            // The flag and its 1-second reset allow at most one cut per second. With
            // energyReduction at 2, a fraction of 0.6 drops to 0.3.
            StartCoroutine(ResetEnergyReductionFlag(1f));
            scaleTimerX /= energyReduction;
        }

        if (scaleTimerX < 0.1f && energyTimeOut == false)
        {
            // energyTimeOut is static, so every instance shares it. It makes game-over fire only
            // once, and Start clears it.
            energyTimeOut = true;
            scalePointTimer.transform.localScale = new Vector3(0.1f, 1, 1);
            LattuDeathEffectObj.transform.GetComponent<LattuPlayerDeathEffect>().enabled = true;
            GameManager.instance.GameOver();
        }
        else if (GameManager.instance.energyReset)
        {
            GameManager.instance.energyReset = false;
            scaleTimerX = 1f;
            scalePointTimer.transform.localScale = Vector3.Lerp(scalePointTimer.transform.localScale, Vector3.one, 0.5f);
        }
        else
        {
            scalePointTimer.transform.localScale = new Vector3(scaleTimerX, 1, 1);
        }

        gameObject.transform.LookAt(mainCamera);
    }

    System.Collections.IEnumerator ResetEnergyReductionFlag(float time)
    {
        yield return new WaitForSeconds(time);
        energyReductionFlag = false;
    }
}
