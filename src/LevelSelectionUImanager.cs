/*
 * Runs the level-selection screen as one object that persists across scenes. It fades out a
 * splash, slides the menu panel in, and handles four reward pop-ups: first-time, offline earnings,
 * level complete and level failed. Pop-up state passes between scenes through PlayerPrefs flags
 * and amounts, which Start and setPOPUI read. A plain collect first tries an interstitial ad and
 * is finished by OnInterstitialClosed; a 2x collect starts a rewarded video and is paid by
 * OnRewarded. Once no pop-up is still active, LevelProgressionManager is asked to advance.
 * transitionToFirstScene shows the results overlay and reloads scene 0, where the persistent
 * instance fades that overlay out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionUImanager : MonoBehaviour
{

    /// <summary>
    /// Holds the first instance, which DontDestroyOnLoad keeps alive. Copies created when a scene
    /// loads again find this set, so they destroy themselves in Awake.
    /// </summary>
    public static LevelSelectionUImanager instance;

    public GameObject lsUIHolder;
    /// <summary>
    /// Captured in Start. iTween.MoveFrom animates from an offset back to the current position, so
    /// coroutines snap the panel back to this value after each tween to stop its resting position
    /// from drifting.
    /// </summary>
    Vector3 lsUIHolderOrgPos;

    public GameObject levelCompleteUI;
    public GameObject offlineEarningsUI;
    public GameObject firstTimeUI;
    public GameObject levelFailedUI;

    [Space]
    public int firstTimeBonus = 100;

    [Space]
    public Text lc_collect_text;
    public Text lc_collect2x_text;

    [Space]
    public Text oe_collect_text;
    public Text oe_collect2x_text;

    [Space]
    public Text ft_collect_text;
    public Text ft_collect2x_text;

    [Space]
    public Text lf_collect_text;
    public Text lf_collect2x_text;

    [Space]
    public Image top_Cover;
    public Image bottom_Cover;

    /// <summary>
    /// Captured in Start before the covers are hidden. Both shutter animations restore the covers
    /// to these positions, so each run starts from the same place.
    /// </summary>
    Vector3 orgTopShutterPos;
    Vector3 orgBottomShutterPos;

    public Image fadeCover;
    public Image fadeCoverPercentage;
    public RawImage youEarnedBg;
    public RawImage LcStrip;
    public RawImage splashScreen;
    RawImage splashScreenTitle;
    public Text percentageText;
    public Text earnedAmountText;
    public Text youEarnedText;
    public Text timescale;
    [HideInInspector]
    public bool isFaded;
    bool fadeImg;
    float imgFadeValue;
    float imgFadeSpeed;

    bool fadeText;
    float textFadeValue;


    /// <summary>
    /// Static, so it is shared by every copy. Awake of the kept instance clears it, and
    /// OnLevelWasLoaded sets it.
    /// </summary>
    public static bool levelLoaded;

    [HideInInspector]
    public bool isLevelComplete;
    int levelCompleteBonus;

    [HideInInspector]
    public bool isLevelFailed;
    int levelFailedBonus;
    /// <summary>
    /// The initializer is replaced by 4 in Awake. The connection check in the LC/LF handlers
    /// applies only from this level on.
    /// </summary>
    int targetLevel=3;
    /// <summary>
    /// Static and read from "playingLevel" in every Awake, including in copies that are about to be
    /// destroyed. The kept instance therefore sees the level value of the latest load.
    /// </summary>
    static int levelNum;
    int earnedAmt;
    /// <summary>
    /// Static, so it is cleared once for the whole run by OnLevelWasLoaded. While it is true, the
    /// LC/LF handlers skip the connection check.
    /// </summary>
    static bool isPlayingFirstTime = true;
    /// <summary>
    /// Tells OnRewarded which 2x button launched the video: 1 is level complete, 2 is level failed
    /// and 3 is offline earnings. 0 pays nothing, and OnRewarded returns the value to 0 after every
    /// close.
    /// </summary>
    int rewardedVideoCallerID;
    /// <summary>
    /// Records which plain collect button is waiting for its interstitial, so the close callback
    /// can finish that same collection.
    /// </summary>
    enum CollectButtonClicked
    {
        none,
        LC_collect_clicked,
        LF_collect_clicked,
        FT_collect_clicked,
        OE_collect_clicked
    }

    /// <summary>
    /// levelNum is read before the singleton check, so it updates even when this object is a copy.
    /// The copy path returns early, so splash, flags and coroutines are set up only on the first
    /// instance.
    /// </summary>
    void Awake()
    {
        targetLevel = 4;

        levelNum = PlayerPrefs.GetInt("playingLevel");

        if (instance == null)
        {
            // Expects the title RawImage on the first child of splashScreen; SplashScreenFadeOut
            // fades it together with the splash.
            splashScreenTitle = splashScreen.transform.GetChild(0).GetComponent<RawImage>();

            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            // A copy appears when scene 0 reloads after transitionToFirstScene, which left the
            // results overlay at alpha 1. The kept instance fades that overlay from 1 to 0 before
            // the copy disappears.
            instance.FadeImage_Text();
            Destroy(this.gameObject);

            return;
        }

        StartCoroutine(LerpSplashScreen());

        isLevelComplete = (PlayerPrefs.GetInt("isLevelComplete") == 1) ? true : false;
        isLevelFailed = (PlayerPrefs.GetInt("isLevelFailed") == 1) ? true : false;
        levelLoaded = false;
    }

    /// <summary>
    /// Clears isPlayingFirstTime on every load, before the guard, so connection checks apply from
    /// then on. The levelLoaded guard only stops the flag from being set twice.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        isPlayingFirstTime = false;

        if (levelLoaded)
            return;

        levelLoaded = true;

    }

    /// <summary>
    /// Clears levelLoaded two seconds after the coroutine is started.
    /// </summary>
    IEnumerator resetLevelLoadFlag()
    {
        yield return new WaitForSeconds(2.0f);
        levelLoaded = false;
    }

    /// <summary>
    /// Holds none while no interstitial is pending. The collect handlers test for none to choose
    /// between launching an ad and paying out.
    /// </summary>
    CollectButtonClicked collectButtonClicked; 

    /// <summary>
    /// Calls the same handler again; the state is no longer none, so the handler takes its pay-out
    /// branch. For example, an LC click with an ad ready stores LC and shows the ad; on close,
    /// LC_collect_clicked credits levelCompleteBonus. The state is reset afterwards so the next
    /// click can show an ad again, even if the re-entered handler returned early at its connection
    /// check.
    /// </summary>
    void OnInterstitialClosed()
    {
        if (collectButtonClicked == CollectButtonClicked.FT_collect_clicked)
            FT_collect_clicked();
        else if (collectButtonClicked == CollectButtonClicked.LC_collect_clicked)
            LC_collect_clicked();
        else if (collectButtonClicked == CollectButtonClicked.LF_collect_clicked)
            LF_collect_clicked(); 
        else if (collectButtonClicked == CollectButtonClicked.OE_collect_clicked)
            OE_collect_clicked();


        collectButtonClicked = CollectButtonClicked.none;
    }


    /// <summary>
    /// Subscribes to both ad events; OnDestroy removes them only for the kept instance. The pop-ups
    /// are decided here and then the menu panel is animated in. If no pop-up ended up active, the
    /// next level loads by itself.
    /// </summary>
    void Start()
    {
        LocalAdManager.OnInterstialAdClosed += OnInterstitialClosed;
        GoogleMobileAd.OnRewardedVideoAdClosed += OnRewarded;
        earnedAmt = 0;
        rewardedVideoCallerID = 0;
        lsUIHolderOrgPos = lsUIHolder.transform.localPosition;

        // A nonzero value skips both the splash and the offline-earnings offer, and is reset to 0
        // below so it affects one Start only.
        int calledByPs = PlayerPrefs.GetInt("calledByPs");

        // On the first run this sets the first-time flag, fills the first-time texts and sets
        // music and sound preferences to 1. The first-time pop-up stays hidden on both branches.
        if (PlayerPrefs.GetInt ("firstTimeCompleted", 0) == 0)
        {
            PlayerPrefs.SetInt("firstTimeCompleted", 1);
            ft_collect_text.text = "$" + firstTimeBonus;
            ft_collect2x_text.text = "$" + 2 * firstTimeBonus;
            firstTimeUI.SetActive(false);

            PlayerPrefs.SetInt("MusicPreference", 1);
            PlayerPrefs.SetInt("SoundPreference", 1);
        }
        else
        {
            firstTimeUI.SetActive(false);
            // Offline earnings are offered only when the splash path is taken, OffTimeCalculator
            // reports isTimeCorrect == 1 and more than 2 minutes have passed. The rate is 10 per
            // minute: 5 minutes gives 50, shown as "$50" and "$100". The smallest offer is 3
            // minutes, which gives $30.
            if (calledByPs == 0 && OffTimeCalculator.instance.isTimeCorrect == 1 &&
              OffTimeCalculator.instance.offlineMinutes > 2)
            {
                earnedAmt = OffTimeCalculator.instance.offlineMinutes * 10;
                oe_collect_text.text = "$" + earnedAmt;
                oe_collect2x_text.text = "$" + 2 * earnedAmt;
                offlineEarningsUI.SetActive(true);
            }
        }

        // These flags are written to PlayerPrefs outside this class. A collect resets them, so a
        // paid pop-up does not come back on the next Start.
        if (PlayerPrefs.GetInt("isLevelComplete") == 1)
            setLevelCompleteUI();
        else
            levelCompleteUI.SetActive(false);

        if (PlayerPrefs.GetInt("isLevelFailed") == 1)
            setLevelFailUI();
        else
            levelFailedUI.SetActive(false);

        orgTopShutterPos = top_Cover.rectTransform.localPosition;
        orgBottomShutterPos = bottom_Cover.rectTransform.localPosition;
        top_Cover.gameObject.SetActive(false);
        bottom_Cover.gameObject.SetActive(false);

        // Delays the panel by one extra second while the splash is visible, so it slides in after
        // the splash fade has started.
        if (splashScreen.gameObject.activeSelf)
            StartCoroutine(pop_up(1.0f));
        else
            StartCoroutine(pop_up(0.0f));


        // Checks all four pop-ups; with none showing there is nothing to collect, so the level
        // loads after three seconds.
        if (!levelCompleteUI.activeSelf && !levelFailedUI.activeSelf && !firstTimeUI.activeSelf && !offlineEarningsUI.activeSelf)
            StartCoroutine(loadCurrentLevel());

        if (calledByPs == 0)
            StartCoroutine(StartSplashScreen(1.0f));
        else
        {
            PlayerPrefs.SetInt("calledByPs", 0);
            splashScreen.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets fadeSplashScreen after the delay, but only if the splash is still showing.
    /// </summary>
    IEnumerator StartSplashScreen(float time)
    {
        yield return new WaitForSeconds(time);

        if (splashScreen.gameObject.activeSelf)
        {
            fadeSplashScreen = true;

        }
    }

    /// <summary>
    /// Waits for time plus 0.5 seconds, so a time of 1 starts at 1.5 s and ends at 3.5 s. Stopping
    /// earlier tweens first keeps two MoveFrom calls from stacking. The panel rises from local y
    /// -650 with an elastic ease and is snapped back to its saved position afterwards.
    /// </summary>
    public IEnumerator pop_up(float time)
    {
        print("Delay POP_UP");
        yield return new WaitForSeconds(time);
        yield return new WaitForSeconds(0.5f);

        iTween.Stop(lsUIHolder.gameObject);
        lsUIHolder.SetActive(true);
        float dur = 2.0f;
        iTween.MoveFrom(lsUIHolder,
            iTween.Hash("position", new Vector3(0, -650, 0), "isLocal", true, "time", dur, "easeType", iTween.EaseType.easeOutElastic));

        yield return new WaitForSeconds(dur);
        lsUIHolder.transform.localPosition = lsUIHolderOrgPos;

    }

    /// <summary>
    /// Runs only when Start found no pop-up to show.
    /// </summary>
    IEnumerator loadCurrentLevel()
    {
        yield return new WaitForSeconds(3.0f);
        LevelProgressionManager.instance.advanceToNextLevel();
    }

    /// <summary>
    /// Reads the bonus from PlayerPrefs, which gives 0 if the key is unset. A bonus of 40 shows
    /// "$40" and "$80"; levelCompleteBonus keeps the value for the collect handlers.
    /// </summary>
    public void setLevelCompleteUI()
    {
        levelCompleteBonus = PlayerPrefs.GetInt("levelCompleteBonus");
        lc_collect_text.text = "$" + levelCompleteBonus.ToString();
        lc_collect2x_text.text = "$" + (2 * levelCompleteBonus).ToString();
        levelCompleteUI.SetActive(true);
    }

    /// <summary>
    /// Works like setLevelCompleteUI, but for the failed pop-up and levelFailedBonus.
    /// </summary>
    public void setLevelFailUI()
    {
        levelFailedBonus = PlayerPrefs.GetInt("levelFailedBonus");
        lf_collect_text.text = "$" + levelFailedBonus.ToString();
        lf_collect2x_text.text = "$" + (2 * levelFailedBonus).ToString();
        levelFailedUI.SetActive(true);
    }

    /// <summary>
    /// The first click with an ad ready only launches the interstitial; payment happens when
    /// OnInterstitialClosed calls this handler again. Without a ready ad it pays at once. Paying
    /// clears both PlayerPrefs keys so the pop-up stays closed on the next Start. The level
    /// advances only when all four pop-ups are hidden, so with offline earnings also open, the
    /// player must collect that too.
    /// </summary>
    public void LC_collect_clicked()
    {
        Debug.Log("C : " + collectButtonClicked);
        // Skipped during the first session and below targetLevel; otherwise, without a connection,
        // an alert is shown and nothing happens.
        if (!isPlayingFirstTime && levelNum >= targetLevel && !PurchaseManager.instance.HasConnection())
        {
            InternetConnection.instance.NoConnectionAlert();
            return;
        }
        if (collectButtonClicked == CollectButtonClicked.none && GoogleMobileAd.IsInterstitialReady)
        {
            collectButtonClicked = CollectButtonClicked.LC_collect_clicked;
            JCBridge.LaunchAdInterstitial();
        }
        else
        {
            ScoreManager.instance.creditEarnings(levelCompleteBonus);
            levelCompleteUI.SetActive(false);
            PlayerPrefs.SetInt("isLevelComplete", 0);
            PlayerPrefs.SetInt("levelCompleteBonus", 0);
            collectBlast();

            if (!levelCompleteUI.activeSelf && !levelFailedUI.activeSelf && !firstTimeUI.activeSelf && !offlineEarningsUI.activeSelf)
                LevelProgressionManager.instance.advanceToNextLevel();
        }
    }

    /// <summary>
    /// Does nothing if no rewarded video is ready. Any double payment happens later in OnRewarded
    /// under caller ID 1.
    /// </summary>
    public void LC_collect2x_clicked()
    {
        if (!isPlayingFirstTime && levelNum >= targetLevel && !PurchaseManager.instance.HasConnection())
        {
            InternetConnection.instance.NoConnectionAlert();
            return;
        }
        if (GoogleMobileAd.IsRewardedVideoReady)
        {
            rewardedVideoCallerID = 1;
            JCBridge.LaunchRewardVideoAd();
        }
    }

    public void LF_collect_clicked()
    {
        Debug.Log("C : " + collectButtonClicked);
        if (!isPlayingFirstTime && levelNum >= targetLevel && !PurchaseManager.instance.HasConnection())
        {
            InternetConnection.instance.NoConnectionAlert();
            return;
        }
        if (collectButtonClicked == CollectButtonClicked.none && GoogleMobileAd.IsInterstitialReady)
        {
            collectButtonClicked = CollectButtonClicked.LF_collect_clicked;
            JCBridge.LaunchAdInterstitial();
        }
        else
        {
            ScoreManager.instance.creditEarnings(levelFailedBonus);
            levelFailedUI.SetActive(false);
            PlayerPrefs.SetInt("isLevelFailed", 0);
            PlayerPrefs.SetInt("levelFailedBonus", 0);
            collectBlast();

            if (!levelCompleteUI.activeSelf && !levelFailedUI.activeSelf && !firstTimeUI.activeSelf && !offlineEarningsUI.activeSelf)
                LevelProgressionManager.instance.advanceToNextLevel();
        }
    }

    /// <summary>
    /// Like LC_collect2x_clicked, but stores caller ID 2 for the failed pop-up.
    /// </summary>
    public void Lf_collect2x_clicked()
    {
        if (!isPlayingFirstTime && levelNum >= targetLevel && !PurchaseManager.instance.HasConnection())
        {
            InternetConnection.instance.NoConnectionAlert();
            return;
        }
        if (GoogleMobileAd.IsRewardedVideoReady)
        {
            rewardedVideoCallerID = 2;
            JCBridge.LaunchRewardVideoAd();
        }
    }

    /// <summary>
    /// Follows the same interstitial-then-pay pattern, but has no connection check and no
    /// PlayerPrefs keys to clear.
    /// </summary>
    public void FT_collect_clicked()
    {
        if (collectButtonClicked == CollectButtonClicked.none && GoogleMobileAd.IsInterstitialReady)
        {
            collectButtonClicked = CollectButtonClicked.FT_collect_clicked;
            JCBridge.LaunchAdInterstitial();
        }
        else
        {
            ScoreManager.instance.creditEarnings(firstTimeBonus);
            firstTimeUI.SetActive(false);
            collectBlast();
            if (!levelCompleteUI.activeSelf && !levelFailedUI.activeSelf && !firstTimeUI.activeSelf && !offlineEarningsUI.activeSelf)
                LevelProgressionManager.instance.advanceToNextLevel();
        }
    }

    public void FT_collect2x_clicked()
    {
        if (GoogleMobileAd.IsRewardedVideoReady)
        {
            rewardedVideoCallerID = 0;
            JCBridge.LaunchRewardVideoAd();
        }
    }

    /// <summary>
    /// Has no connection check. Paying zeroes both earnedAmt and OffTimeCalculator.offlineMinutes,
    /// so the offer's amount is spent.
    /// </summary>
    public void OE_collect_clicked()
    {
        if (collectButtonClicked == CollectButtonClicked.none && GoogleMobileAd.IsInterstitialReady)
        {
            collectButtonClicked = CollectButtonClicked.OE_collect_clicked;
            JCBridge.LaunchAdInterstitial();
        }
        else
        {
            ScoreManager.instance.creditEarnings(earnedAmt);
            earnedAmt = 0;
            OffTimeCalculator.instance.offlineMinutes = 0;
            offlineEarningsUI.SetActive(false);
            collectBlast();
            if (!levelCompleteUI.activeSelf && !levelFailedUI.activeSelf && !firstTimeUI.activeSelf && !offlineEarningsUI.activeSelf)
                LevelProgressionManager.instance.advanceToNextLevel();
        }
    }

    public void OE_collect2x_clicked()
    {
        if (GoogleMobileAd.IsRewardedVideoReady)
        {
            rewardedVideoCallerID = 3;
            JCBridge.LaunchRewardVideoAd();
        }
    }

    /// <summary>
    /// A Rewarded status pays double through the helper chosen by caller ID. On any other status,
    /// only the offline offer is discarded; the level complete and failed pop-ups stay open for
    /// another try.
    /// </summary>
    public void OnRewarded()
    {
        if (JCBridge.rewardVideoStatus == JCBridge.RewardVideoStatus.Rewarded)
        {
            switch (rewardedVideoCallerID)
            {
                case 0: break;
                case 1: levelComplete2xReward(); break;
                case 2: levelFail2xReward(); break;
                case 3: offlineEarnings2xReward(); break;
            }
        }
        else
        {
            switch (rewardedVideoCallerID)
            {
                case 0: break;
                case 1: break;
                case 2: break;
                case 3: rejectOfflineEarnings(); break;
            }
        }
        // The handler stays subscribed in every scene: a later video asked for elsewhere pays nothing here.
        rewardedVideoCallerID = 0;
    }

    /// <summary>
    /// Closes the offline pop-up without paying and zeroes the same values a collect would. It does
    /// not check whether other pop-ups remain or advance the level.
    /// </summary>
    public void rejectOfflineEarnings()
    {
        earnedAmt = 0;
        OffTimeCalculator.instance.offlineMinutes = 0;
        offlineEarningsUI.SetActive(false);
    }

    /// <summary>
    /// Snaps each cover to its saved position and uses MoveFrom, so the covers slide in from 500
    /// above and 500 below over 0.6 s. resetShutterPos then re-applies the saved positions after
    /// 1.25 s, once the elastic overshoot has settled.
    /// </summary>
    public void shutterDown()
    {
        SoundManager.PlaySfx("shutter_down");

        top_Cover.rectTransform.localPosition = orgTopShutterPos;
        iTween.MoveFrom(top_Cover.gameObject,
            iTween.Hash("position", top_Cover.rectTransform.localPosition + new Vector3(0, 500, 0),
            "time", 0.6f, "isLocal", true, "easetype", iTween.EaseType.easeOutElastic));
        top_Cover.gameObject.SetActive(true);

        bottom_Cover.rectTransform.localPosition = orgBottomShutterPos;
        iTween.MoveFrom(bottom_Cover.gameObject,
            iTween.Hash("position", bottom_Cover.rectTransform.localPosition + new Vector3(0, -500, 0),
            "time", 0.6f, "isLocal", true, "easetype", iTween.EaseType.easeOutElastic));
        bottom_Cover.gameObject.SetActive(true);

        StartCoroutine(resetShutterPos());
    }

    IEnumerator resetShutterPos()
    {
        yield return new WaitForSeconds(1.25f);
        top_Cover.rectTransform.localPosition = orgTopShutterPos;
        bottom_Cover.rectTransform.localPosition = orgBottomShutterPos;
    }

    /// <summary>
    /// Must be started with StartCoroutine. It hides the menu panel and then moves the covers 1800
    /// units apart over 0.6 s. After 1.5 s it hides them and restores their saved positions for the
    /// next shutterDown.
    /// </summary>
    public IEnumerator shutterUp()
    {
        lsUIHolder.SetActive(false);

        if(!FirstScreenManager.restartFlag)
            SoundManager.PlaySfx("loading_complete");

        yield return new WaitForSeconds(0.25f);

        iTween.MoveTo(top_Cover.gameObject,
            iTween.Hash("position", top_Cover.rectTransform.localPosition + new Vector3(0, 1800, 0),
            "time", 0.6f, "isLocal", true, "easetype", iTween.EaseType.easeInCirc));

        iTween.MoveTo(bottom_Cover.gameObject,
            iTween.Hash("position", bottom_Cover.rectTransform.localPosition + new Vector3(0, -1800, 0),
            "time", 0.6f, "isLocal", true, "easetype", iTween.EaseType.easeInCirc));

        yield return new WaitForSeconds(1.5f);

        top_Cover.gameObject.SetActive(false);
        bottom_Cover.gameObject.SetActive(false);
        top_Cover.rectTransform.localPosition = orgTopShutterPos;
        bottom_Cover.rectTransform.localPosition = orgBottomShutterPos;
    }

    /// <summary>
    /// Pays twice the offer, so 50 becomes 100, then closes the pop-up the same way a plain collect
    /// does.
    /// </summary>
    private void offlineEarnings2xReward()
    {
        ScoreManager.instance.creditEarnings(earnedAmt * 2);
        earnedAmt = 0;
        OffTimeCalculator.instance.offlineMinutes = 0;
        offlineEarningsUI.SetActive(false);
        collectBlast();
        if (!levelCompleteUI.activeSelf && !levelFailedUI.activeSelf && !firstTimeUI.activeSelf && !offlineEarningsUI.activeSelf)
            LevelProgressionManager.instance.advanceToNextLevel();
    }

    /// <summary>
    /// Pays 2 × levelCompleteBonus, so 40 becomes 80, and clears the same PlayerPrefs keys as the
    /// plain collect.
    /// </summary>
    private void levelComplete2xReward()
    {
        ScoreManager.instance.creditEarnings(2 * levelCompleteBonus);
        levelCompleteUI.SetActive(false);
        PlayerPrefs.SetInt("isLevelComplete", 0);
        PlayerPrefs.SetInt("levelCompleteBonus", 0);
        collectBlast();

        if (!levelCompleteUI.activeSelf && !levelFailedUI.activeSelf && !firstTimeUI.activeSelf && !offlineEarningsUI.activeSelf)
            LevelProgressionManager.instance.advanceToNextLevel();
    }

    private void levelFail2xReward()
    {
        ScoreManager.instance.creditEarnings(2 * levelFailedBonus);
        levelFailedUI.SetActive(false);
        PlayerPrefs.SetInt("isLevelFailed", 0);
        PlayerPrefs.SetInt("levelFailedBonus", 0);
        collectBlast();
        if (!levelCompleteUI.activeSelf && !levelFailedUI.activeSelf && !firstTimeUI.activeSelf && !offlineEarningsUI.activeSelf)
            LevelProgressionManager.instance.advanceToNextLevel();
    }

    /// <summary>
    /// Pays 2 × firstTimeBonus, so 100 becomes 200, and closes the first-time pop-up.
    /// </summary>
    private void firstTime2xReward()
    {
        ScoreManager.instance.creditEarnings(2 * firstTimeBonus);
        firstTimeUI.SetActive(false);
        collectBlast();
        if (!levelCompleteUI.activeSelf && !levelFailedUI.activeSelf && !firstTimeUI.activeSelf && !offlineEarningsUI.activeSelf)
            LevelProgressionManager.instance.advanceToNextLevel();
    }

    [Space]
    public GameObject collectEffectPrefab;

    /// <summary>
    /// Parents the effect to the main camera at a fixed local offset, scale and tilt, so it appears
    /// in the same screen spot whatever the camera's position. Destroy removes it after three
    /// seconds.
    /// </summary>
    void collectBlast()
    {
        GameObject blast = Instantiate(collectEffectPrefab, LevelProgressionManager.instance.mainCam);
        blast.transform.localPosition = new Vector3(132f, 206f, 1285f);
        blast.transform.localScale = new Vector3(126f, 126f, 126f);
        blast.transform.localRotation = Quaternion.Euler(-40f, 0f, 0f);

        Destroy(blast, 3.0f);

    }

    /// <summary>
    /// Shows the results overlay, fades it in over 0.5 s, forces it fully opaque and reloads scene
    /// 0. The overlay stays opaque across the load until the new scene's copy triggers
    /// FadeImage_Text.
    /// </summary>
    public IEnumerator transitionToFirstScene(int earnedAmt, float percentage, bool isBoosLevel)
    {
        Debug.Log("Time BC " + Time.realtimeSinceStartup);

        CamController.instance.GetComponent<CamController>().enabled = false;

        // WaitForSeconds runs on scaled time, so with a time scale of 0 this coroutine would never
        // reach the scene load.
        Time.timeScale = 1.0f;
        levelCompleteUI.SetActive(false);
        levelFailedUI.SetActive(false);
        firstTimeUI.SetActive(false);
        offlineEarningsUI.SetActive(false);
        lsUIHolder.SetActive(true);
        fadeCover.gameObject.SetActive(true);

        float fadeInBgInDur = 0.5f;

        iTween.MoveFrom(lsUIHolder,
            iTween.Hash("position", new Vector3(0, -650, 0), "isLocal", true, "time", fadeInBgInDur, "easeType", iTween.EaseType.easeOutElastic));

        // On a boss level the percentage group and strip are hidden, though a 100% result still
        // turns the strip back on below.
        if (isBoosLevel)
        {
            percentageText.transform.parent.gameObject.SetActive(false);
            LcStrip.gameObject.SetActive(false);
        }
        else
        {
            percentageText.transform.parent.gameObject.SetActive(true);
            LcStrip.gameObject.SetActive(true);
        }

        // Above 95 and below 100 shows one decimal, e.g. 97.46 becomes "97.5". From 100 up shows
        // three digits and the strip, e.g. "100". At or under 95 the value is rounded to whole
        // digits, e.g. 87.6 becomes "88".
        if (percentage > 95)
        {
            if (percentage < 100.0f)
            {
                percentageText.text = percentage.ToString("00.0") + " ";
            }
            else
            {
                percentageText.text = percentage.ToString("000") + " ";
                LcStrip.gameObject.SetActive(true);
            }
        }
        else
            percentageText.text = percentage.ToString("00") + " ";

        earnedAmountText.text = "$" + earnedAmt;
        earnedAmountText.gameObject.SetActive(true);
        youEarnedText.gameObject.SetActive(true);
        youEarnedBg.gameObject.SetActive(true);

        FadeInBgInDur(fadeInBgInDur);

        yield return new WaitForSeconds(fadeInBgInDur);

        // Forces alpha to 1 in case the fade tween's last update has not yet landed when the wait
        // ends.
        float newValue = 1f;
        fadeCover.color = new Color(fadeCover.color.r, fadeCover.color.g, fadeCover.color.b, newValue);
        fadeCoverPercentage.color = new Color(fadeCoverPercentage.color.r, fadeCoverPercentage.color.g, fadeCoverPercentage.color.b, newValue);
        youEarnedBg.color = new Color(youEarnedBg.color.r, youEarnedBg.color.g, youEarnedBg.color.b, newValue);
        percentageText.color = new Color(percentageText.color.r, percentageText.color.g, percentageText.color.b, newValue);
        LcStrip.color = new Color(LcStrip.color.r, LcStrip.color.g, LcStrip.color.b, newValue);
        earnedAmountText.color = new Color(earnedAmountText.color.r, earnedAmountText.color.g, earnedAmountText.color.b, newValue);
        youEarnedText.color = new Color(youEarnedText.color.r, youEarnedText.color.g, youEarnedText.color.b, newValue);
        isFaded = true;

        Debug.Log("FirstSceneeeeeeeee");

        lsUIHolder.transform.localPosition = lsUIHolderOrgPos;
        Debug.Log("Time AC " + Time.realtimeSinceStartup);

        // Stops the entry tween so it cannot move the panel after the snap. It then re-captures
        // the saved position, which now matches lsUIHolderOrgPos.
        iTween.Stop(lsUIHolder.gameObject);
        lsUIHolderOrgPos = lsUIHolder.transform.localPosition;

        // This object survives the load. The copy in scene 0 runs Awake, sees instance set, and
        // asks this object to fade the overlay out.
        SceneManager.LoadScene(0);
    }

    void FadeInBg(float newValue)
    {
        fadeCover.color = new Color(fadeCover.color.r, fadeCover.color.g, fadeCover.color.b, newValue);

    }

    /// <summary>
    /// iTween calls FadeInAlertImages by name on each update with a value going from 0 to 1, so
    /// renaming that method stops the fade.
    /// </summary>
    void FadeInBgInDur(float dur)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", dur,
            "onupdatetarget", gameObject, "onupdate", "FadeInAlertImages", "easetype", iTween.EaseType.linear));
    }

    bool fadeSplashScreen;

    /// <summary>
    /// Drives SplashScreenFadeOut from 1 to 0 over two seconds, then hides the splash and shows the
    /// menu panel.
    /// </summary>
    IEnumerator LerpSplashScreen()
    {
        float dur = 2;

        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", dur,
            "onupdatetarget", gameObject, "onupdate", "SplashScreenFadeOut", "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(dur);
        splashScreen.gameObject.SetActive(false);
        splashScreen.gameObject.SetActive(false);

        fadeSplashScreen = false;
        lsUIHolder.SetActive(true);
    }

    void SplashScreenFadeOut(float newValue)
    {
        splashScreen.color = new Color(splashScreen.color.r, splashScreen.color.g, splashScreen.color.b, newValue);
        splashScreenTitle.color = new Color(splashScreenTitle.color.r, splashScreenTitle.color.g, splashScreenTitle.color.b, newValue);

    }

    /// <summary>
    /// Reverses FadeInBgInDur: OnFadeImage_Text receives values from 1 to 0 over one second and
    /// sets the same seven graphics.
    /// </summary>
    void FadeImage_Text()
    {
        float dur = 1.0f;

        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", dur,
            "onupdatetarget", gameObject, "onupdate", "OnFadeImage_Text", "easetype", iTween.EaseType.linear));
    }

    void OnFadeImage_Text(float newValue)
    {
        fadeCover.color = new Color(fadeCover.color.r, fadeCover.color.g, fadeCover.color.b, newValue);
        fadeCoverPercentage.color = new Color(fadeCoverPercentage.color.r, fadeCoverPercentage.color.g, fadeCoverPercentage.color.b, newValue);
        youEarnedBg.color = new Color(youEarnedBg.color.r, youEarnedBg.color.g, youEarnedBg.color.b, newValue);
        percentageText.color = new Color(percentageText.color.r, percentageText.color.g, percentageText.color.b, newValue);
        LcStrip.color = new Color(LcStrip.color.r, LcStrip.color.g, LcStrip.color.b, newValue);
        earnedAmountText.color = new Color(earnedAmountText.color.r, earnedAmountText.color.g, earnedAmountText.color.b, newValue);
        youEarnedText.color = new Color(youEarnedText.color.r, youEarnedText.color.g, youEarnedText.color.b, newValue);
    }

    void FadeInAlertImages(float newValue)
    {
        fadeCover.color = new Color(fadeCover.color.r, fadeCover.color.g, fadeCover.color.b, newValue);
        fadeCoverPercentage.color = new Color(fadeCoverPercentage.color.r, fadeCoverPercentage.color.g, fadeCoverPercentage.color.b, newValue);
        youEarnedBg.color = new Color(youEarnedBg.color.r, youEarnedBg.color.g, youEarnedBg.color.b, newValue);
        percentageText.color = new Color(percentageText.color.r, percentageText.color.g, percentageText.color.b, newValue);
        LcStrip.color = new Color(LcStrip.color.r, LcStrip.color.g, LcStrip.color.b, newValue);
        earnedAmountText.color = new Color(earnedAmountText.color.r, earnedAmountText.color.g, earnedAmountText.color.b, newValue);
        youEarnedText.color = new Color(youEarnedText.color.r, youEarnedText.color.g, youEarnedText.color.b, newValue);

    }


    /// <summary>
    /// Must be started with StartCoroutine; after a second it starts setPOPUI.
    /// </summary>
    public IEnumerator fadeOut()
    {
        yield return new WaitForSeconds(1.0f);

        StartCoroutine(setPOPUI());
    }

    /// <summary>
    /// If the level-complete flag is set, that pop-up slides in from 950 units left over 1.5 s
    /// first. If the failed flag is set, the failed pop-up follows, so both take about four
    /// seconds. After each slide its x is forced to 0. The earned-amount texts are hidden last.
    /// </summary>
    IEnumerator setPOPUI()
    {
        if (PlayerPrefs.GetInt("isLevelComplete") == 1)
        {
            setLevelCompleteUI();
            iTween.MoveFrom(levelCompleteUI,
                iTween.Hash("position", new Vector3(levelCompleteUI.transform.localPosition.x - 950,
                levelCompleteUI.transform.localPosition.y,
                levelCompleteUI.transform.localPosition.z),
                "isLocal", true, "time", 1.5f, "easeType", iTween.EaseType.easeOutElastic));

            yield return new WaitForSeconds(2.0f);

            levelCompleteUI.transform.localPosition = new Vector3(0,
                levelCompleteUI.transform.localPosition.y, levelCompleteUI.transform.localPosition.z);
        }

        if (PlayerPrefs.GetInt("isLevelFailed") == 1)
        {
            setLevelFailUI();
            iTween.MoveFrom(levelFailedUI,
                iTween.Hash("position", new Vector3(levelFailedUI.transform.localPosition.x - 950,
                levelFailedUI.transform.localPosition.y,
                levelFailedUI.transform.localPosition.z),
                "isLocal", true, "time", 1.5f, "easeType", iTween.EaseType.easeOutElastic));

            yield return new WaitForSeconds(2.0f);

            levelFailedUI.transform.localPosition = new Vector3(0,
                levelFailedUI.transform.localPosition.y, levelFailedUI.transform.localPosition.z);
        }

        earnedAmountText.gameObject.SetActive(false);
        youEarnedText.gameObject.SetActive(false);
        youEarnedBg.gameObject.SetActive(false);

    }

    /// <summary>
    /// Collects at most one pop-up per call, in the order offline earnings, level failed, level
    /// complete. It does nothing while the first-time pop-up is showing.
    /// </summary>
    public void collectAvailableBonus()
    {
        if (firstTimeUI.activeSelf)
            return;
        else if (offlineEarningsUI.activeSelf)
            OE_collect_clicked();
        else if (levelFailedUI.activeSelf)
            LF_collect_clicked();
        else if (levelCompleteUI.activeSelf)
            LC_collect_clicked();
    }

    /// <summary>
    /// Only the kept instance removes the handlers, so copies destroyed in Awake leave its
    /// subscriptions in place.
    /// </summary>
    private void OnDestroy()
    {
        if(instance == this)
        {
            LocalAdManager.OnInterstialAdClosed -= OnInterstitialClosed;
            GoogleMobileAd.OnRewardedVideoAdClosed -= OnRewarded;  
        }
    }
}
