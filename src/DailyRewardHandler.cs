/*
 * Builds and runs a seven-day reward panel. Start lays out one tile per day from
 * PlayerPresfManager's consecutive-day count. LaunchDailyReward, raised through
 * LaunchNotification.LaunchRewardAlert, pops the panel in when today's reward is still unclaimed.
 * Clicking today's claim button records the day as received and flies a "+coins" label from the
 * tile to a fixed spot, and OnRewardRecieved fires with the amount only when that flight ends.
 * After a 1.5 s pause the panel shrinks away and OnRewardClosed fires.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class DailyRewardHandler : MonoBehaviour {

    public Transform reward;
    public RectTransform bg;

    DailyReward dailyReward;

    int totalRewardDays;

    static int registered;

    float dullValue;

    public Text heading;

    DailyReward claimTodayReward;
    DailyReward claimTomorrowReward;

    int[] rewardValues;
    RawImage _rawImage;

    int rewardCoins;
    public Text rewardText;

    /// <summary>
    /// Local position of rewardText captured at the end of Start; the coin label flies back to it.
    /// Because it is static, the last handler to run Start sets it.
    /// </summary>
    public static Vector3 totalCoinsPos;

    bool isClaimButtonPressed;


    public static Action<int> OnRewardRecieved = (a) => { };
    public static Action OnRewardClosed = () => { };



    void Awake()
    {
        totalRewardDays = 7;

        SetActiveDailyReward(false);
        LaunchNotification.LaunchRewardAlert += LaunchDailyReward;
        dullValue = .6f;

        // Coins per day, indexed by day minus one: day 1 pays 10, day 7 pays 130.
        rewardValues = new int[] { 10, 30, 50, 70, 90, 110, 130 };



        _rawImage = transform.GetComponent<RawImage>();


    }

    // Use this for initialization
    void Start()
    {
        rewardText.text = string.Empty;
        rewardText.gameObject.SetActive(false);

        // Past the seventh day no tiles are built and claimTodayReward stays null, so ClaimReward
        // then records nothing.
        if (PlayerPresfManager.consecutiveDay > totalRewardDays)
            return;
        for (int i = 1; i <= totalRewardDays; i++)
        {
            GameObject dayTile = Instantiate(reward.gameObject, reward.transform.position, reward.transform.rotation);
            dailyReward = dayTile.GetComponent<DailyReward>();
            dailyReward.text_day.text = "Day\n" + i;
            dailyReward.text_reward.text = "+" + rewardValues[i - 1];
            dayTile.transform.SetParent(bg);
            dayTile.transform.localPosition = Vector3.zero;
            dayTile.transform.localScale = Vector3.one;


            // Tiles fall into four cases relative to consecutiveDay. For example, with
            // consecutiveDay 3, days 1 and 2 show as done and day 3 is claimable for 50 coins. Day
            // 4 is dimmed to 0.6 alpha and labelled Tomorrow, and days 5 to 7 are dimmed and
            // blank.
            if (i <= PlayerPresfManager.consecutiveDay)
            {
                dailyReward.done.enabled = true;
                if (i == PlayerPresfManager.consecutiveDay)
                {
                    claimTodayReward = dailyReward;
                    rewardCoins = rewardValues[i - 1];
                    claimTodayReward.claim.GetComponent<Button>().onClick.AddListener(ClaimReward);
                    isClaimButtonPressed = false;
                    dailyReward.done.transform.GetChild(0).GetComponent<Text>().text = "Today";
                    dailyReward.done.gameObject.SetActive(false);
                    // WobbleEffect reads dur and wobbleAmount only in its Start, which runs later
                    // than this code, so the values set here apply: the button shrinks to 85% over
                    // 0.5 s and back, repeatedly.
                    dailyReward.claim.gameObject.AddComponent<WobbleEffect>();
                    WobbleEffect claimEffect = dailyReward.claim.gameObject.GetComponent<WobbleEffect>();
                    claimEffect.dur = 0.5F;
                    claimEffect.wobbleAmount = 0.85F;
                }
                else
                {
                    dailyReward.done.gameObject.SetActive(true);
                    dailyReward.claim.gameObject.SetActive(false);
                    dailyReward.done.transform.GetChild(0).GetComponent<Text>().text = "";
                }
            }
            else if (PlayerPresfManager.consecutiveDay + 1 == i)
            {
                dailyReward.GetComponent<CanvasGroup>().alpha = dullValue;
                dailyReward.done.enabled = false;
                dailyReward.claim.gameObject.SetActive(false);
                dailyReward.done.transform.GetChild(0).GetComponent<Text>().text = "Tomorrow";
                claimTomorrowReward = dailyReward;
            }
            else
            {
                dailyReward.claim.gameObject.SetActive(false);
                dailyReward.GetComponent<CanvasGroup>().alpha = dullValue;
                dailyReward.done.enabled = false;
                dailyReward.done.transform.GetChild(0).GetComponent<Text>().text = "";
            }

        }
        totalCoinsPos = rewardText.rectTransform.localPosition;

    }


    public void SetActiveDailyReward(bool show)
    {
        bg.parent.gameObject.SetActive(show);
        heading.gameObject.SetActive(show);
        transform.GetComponent<RawImage>().enabled = show;

        if (show)
        {

            _rawImage.enabled = true;
            // Collapses the panel to zero width first, so the tween grows it out to full scale
            // with an overshoot.
            bg.parent.localScale = new Vector3(0f, bg.parent.localScale.y, bg.parent.localScale.z);
            //scale in
            iTween.ScaleTo(bg.parent.gameObject, iTween.Hash("scale", Vector3.one, "time", .5F, "easeType", iTween.EaseType.easeOutBack));
        }
    }
    void LaunchDailyReward()
    {
        // Shows the panel only when the streak is within the seven days and today's day number
        // differs from the last received one, meaning today's reward is unclaimed.
        if (PlayerPresfManager.consecutiveDay <= totalRewardDays && PlayerPresfManager.consecutiveDay != PlayerPresfManager.receivedRewardDayNum)
        {
            print("Reward");
            SetActiveDailyReward(true);
        }
        else
            print("alereadyRewarded " + PlayerPresfManager.receivedRewardDayNum + "d " + PlayerPresfManager.consecutiveDay);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void ClaimReward()
    {
        // The flag blocks repeated clicks. It is cleared only in Start, so there is one claim per
        // panel build.
        if (!isClaimButtonPressed)
        {
            if (claimTodayReward != null)
            {
                isClaimButtonPressed = true;
                RewardCoinMoveEffect();
                claimTodayReward.done.gameObject.SetActive(true);
                claimTodayReward.claim.gameObject.SetActive(false);
                claimTodayReward.done.transform.GetChild(0).GetComponent<Text>().text = "Today";
                // Stores the received day both in the static field and through the Prefs_
                // property. With the two numbers now equal, LaunchDailyReward no longer shows the
                // panel for this day.
                PlayerPresfManager.receivedRewardDayNum = PlayerPresfManager.consecutiveDay;
                PlayerPresfManager.Prefs_ReceivedRewardDayNum = PlayerPresfManager.consecutiveDay;
            }

            if (claimTomorrowReward != null)
            {
                claimTomorrowReward.done.gameObject.SetActive(true);
                claimTomorrowReward.done.enabled = false;
                claimTomorrowReward.done.transform.GetChild(0).GetComponent<Text>().text = "Tomorrow";
            }

            StartCoroutine(CloseRewardAlert());
        }
    }
    IEnumerator CloseRewardAlert()
    {
        // The 1.5 s wait lets the one-second coin flight finish before the panel shrinks back to
        // zero width.
        yield return new WaitForSeconds(1.5F);
        Vector3 targetScale = new Vector3(0f, bg.parent.localScale.y, bg.parent.localScale.z);
        float dur = .5F;
        iTween.ScaleTo(bg.parent.gameObject, iTween.Hash("scale", targetScale, "time", dur, "easeType", iTween.EaseType.easeInBack));
        yield return new WaitForSeconds(dur);
        _rawImage.enabled = false;
        OnRewardClosed();
    }
    void DeactiveSelf()
    {
        // Reached only through the coin tween's oncomplete, which calls this method by name on
        // this object, so renaming it stops OnRewardRecieved from firing.
        OnRewardRecieved(rewardCoins);
        rewardText.gameObject.SetActive(false);
    }
    void RewardCoinMoveEffect()
    {
        rewardText.gameObject.SetActive(true);
        rewardText.text = "+" + rewardCoins;
        // Starts the label at the tile's reward text in world space, then tweens it in local space
        // ("isLocal") to totalCoinsPos.
        rewardText.rectTransform.position = claimTodayReward.text_reward.rectTransform.position;

        iTween.MoveTo(rewardText.gameObject, iTween.Hash("position", totalCoinsPos, "time", 1, "isLocal", true, "easeType", iTween.EaseType.easeInBack, "oncomplete", "DeactiveSelf", "oncompleteTarget", gameObject));
    }

    void OnDestroy()
    {
        LaunchNotification.LaunchRewardAlert -= LaunchDailyReward;
    }
}
