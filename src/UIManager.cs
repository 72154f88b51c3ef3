/*
 * Drives the in-game HUD and the pause, game-over and level-complete screens, and settles
 * end-of-level earnings. Start resets per-run flags, loads the saved miles and achievement
 * counters and brings the background music in; LateUpdate restyles the multiplier label every
 * frame from ScoreManager.instance.multiplier. The collect methods credit finalScore once, guarded
 * by the collecting flag, then reload or advance the level; the doubled path waits for the
 * rewarded-video closed event, which Start subscribes OnRewarded to and OnDestroy unsubscribes.
 * The name typed into playerNameField is saved in OnDestroy and restored in Awake.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public GameObject gamePlayCanvas;

    public GameObject mainScreenCanvas;

    public GameObject gameOverScreen;

    public GameObject levelCompleteScreen;

    public GameObject pauseScreen;

    public GameObject gameplayUI;

    public Text distanceCovered;

    public Text bonusPrefab;

    public Text finalScore;

    public Text finalScoreDouble;

    public Text totalMoney;

    public Text bestScore;

    public Text runningScore;

    public Text lcTotalMoney;

    public Text lcEarnedMoney;

    public Text lcEarnedMoney2;

    public Text FlyingTimeText;

    public Text scoreText;

    private Transform sceneCam;

    public Image multiplierFillBar;

    public InputField playerNameField;

    public Image milesImgObj;

    public Text milesText;

    public GameObject DragonImgObj;

    public Text[] DragonInstructionText;

    public Sprite[] DragonImg;

    public Sprite[] milesTextImgs;

    public GameObject BossDamageBarObj;

    public GameObject RankPalletsObj;

    public GameObject pauseButton;

    public GameObject[] crownObjs;

    public Sprite[] dragonDefeatImgsObj;

    /// <summary>
    /// Number of hits needed to fill the multiplier bar; fillMultiplierBar adds one over this value
    /// per call.
    /// </summary>
    private int hitsToIncrementMul = 1;

    private GameObject mulIncrementBlast;

    private float inAirTime;

    private int distance;

    /// <summary>
    /// Set by collectDoubleAndRestart or collectDoubleAndContinue before the ad opens, and read by
    /// OnRewarded to choose between reloading the scene and advancing a level.
    /// </summary>
    private bool isContinue;

    public Transform[] videoButtons;

    public Transform collectButtonGC;

    public Transform collectButtonLC;

    /// <summary>
    /// Each of these flags lets LateUpdate count its multiplier milestone once per scene load;
    /// Start clears all three.
    /// </summary>
    [HideInInspector]
    public bool x3Flag;

    [HideInInspector]
    public bool x5Flag;

    [HideInInspector]
    public bool x7Flag;

    /// <summary>
    /// Saved as MilesCount; CheckCrownStats lowers it by 20 per completed level.
    /// </summary>
    private int milesCount;

    /// <summary>
    /// Read once in Start from AchievementCount; CheckCrownStats compares against this copy, not
    /// against the value it has just saved.
    /// </summary>
    private int achievementCount;

    /// <summary>
    /// Set by the first collect call and not cleared in this class, so earnings are credited at
    /// most once per scene instance.
    /// </summary>
    private bool collecting;

    public int HitsToIncrementMul
    {
        get
        {
            return hitsToIncrementMul;
        }
        set
        {
            hitsToIncrementMul = value;
        }
    }

    private void Awake()
    {
        instance = this;
        // "You" is the value OnDestroy saves for an empty field, so it is not copied back and the
        // placeholder stays visible.
        if (PlayerPrefs.GetString("PlayerName").Length > 0 && PlayerPrefs.GetString("PlayerName").CompareTo("You") != 0 && playerNameField != null)
        {
            playerNameField.text = PlayerPrefs.GetString("PlayerName");
            playerNameField.placeholder.enabled = false;
        }
    }

    private void Start()
    {
        // Paired with the removal in OnDestroy so a reloaded scene does not leave a destroyed
        // manager attached to the static event.
        GoogleMobileAd.OnRewardedVideoAdClosed += OnRewarded;
        UpdateScoreText();
        foreach (Transform videoButton in videoButtons)
        {
            videoButton.gameObject.SetActive(value: false);
        }
        sceneCam = CamController.instance.cam.transform;
        // The blast effect has to be the camera's first child; resetFillBar shows it and
        // delayReset hides it.
        mulIncrementBlast = sceneCam.GetChild(0).gameObject;
        if (mulIncrementBlast != null)
        {
            mulIncrementBlast.SetActive(value: false);
        }
        FlyingTimeText.gameObject.GetComponent<Animator>().enabled = false;
        // 0.1 is the bar's empty level; delayReset returns the bar to this value.
        multiplierFillBar.fillAmount = 0.1f;
        collecting = false;
        x3Flag = false;
        x5Flag = false;
        x7Flag = false;
        achievementCount = PlayerPrefs.GetInt("AchievementCount", 0);
        // The 80 or 100 default applies only when no MilesCount is saved.
        if (LevelManager.instance.loopCount > 0 && achievementCount == 0)
        {
            milesCount = PlayerPrefs.GetInt("MilesCount", 80);
        }
        else
        {
            milesCount = PlayerPrefs.GetInt("MilesCount", 100);
        }
        BossDamageBarObj.gameObject.SetActive(value: false);
        for (int j = 0; j < crownObjs.Length; j++)
        {
            crownObjs[j].gameObject.SetActive(value: false);
        }
        if (GameManager.instance.isBossLevel)
        {
            RankPalletsObj.GetComponent<RankPalletsManager>().enabled = false;
            RankPalletsObj.gameObject.SetActive(value: false);
        }
        SoundManager.SoundVolume = 1f;
        // On a first entry the music is muted and switched back on after 3 seconds; after a
        // restart it comes back at once.
        if (!FirstScreenManager.restartFlag)
        {
            SoundManager.MusicVolume = 0f;
            StartCoroutine(LoadBgMusicCoroutine(3f));
        }
        else
        {
            StartCoroutine(LoadBgMusicCoroutine(0f));
        }
        if (LevelManager.instance.playingLevelNum == 1)
        {
            RankPalletsObj.SetActive(value: false);
        }
    }

    private IEnumerator LoadBgMusicCoroutine(float time)
    {
        yield return new WaitForSeconds(time);
        SoundManager.MusicVolume = 1f;
        // Skips PlayMusic when the music source is already playing, so the track is not restarted.
        if (!SoundManager.instance.musicAudio.isPlaying)
        {
            SoundManager.PlayMusic("BgMusic4");
        }
    }

    private void Update()
    {
    }

    public void UpdateFlightTime()
    {
        FlyingTimeText.text = "x" + ScoreManager.instance.multiplier;
    }

    public void UpdateGameOverTexts()
    {
        finalScore.text = "$" + ScoreManager.instance.finalScore;
        finalScoreDouble.text = "$" + ScoreManager.instance.doubleScore;
        totalMoney.text = "$" + ScoreManager.instance.TotalEarnings;
    }

    public void UpdateLevelCompleteTexts()
    {
        lcTotalMoney.text = "$" + ScoreManager.instance.TotalEarnings;
        lcEarnedMoney.text = "$" + ScoreManager.instance.finalScore;
        lcEarnedMoney2.text = "$" + ScoreManager.instance.doubleScore;
    }

    private void LateUpdate()
    {
        if (!GlobalValues.gameStarted)
        {
            return;
        }
        // Each band sets the label color, outline and animator. Bands 3 to 7 blend the color
        // toward a target with Color.Lerp every frame, so at t 0.05 the color closes 5% of the
        // remaining gap per frame instead of jumping. Multipliers above 7 match no band and leave
        // the label as it was.
        if (ScoreManager.instance.multiplier <= 1)
        {
            FlyingTimeText.color = new Color32(239, byte.MaxValue, 0, byte.MaxValue);
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(93, 43, 81, byte.MaxValue);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = false;
        }
        if (ScoreManager.instance.multiplier == 2)
        {
            FlyingTimeText.color = new Color32(239, byte.MaxValue, 0, byte.MaxValue);
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(93, 43, 81, byte.MaxValue);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = true;
        }
        if (ScoreManager.instance.multiplier == 3)
        {
            FlyingTimeText.color = Color.Lerp(FlyingTimeText.color, Color.yellow, 0.05f);
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(93, 43, 81, byte.MaxValue);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = true;
            if (!x3Flag)
            {
                x3Flag = true;
                GameStatistics.Reach_X3_Speed_X_Times++;
            }
        }
        if (ScoreManager.instance.multiplier == 4)
        {
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(0, 0, 0, 180);
            FlyingTimeText.color = Color.Lerp(FlyingTimeText.color, new Color32(0, byte.MaxValue, 235, byte.MaxValue), 0.1f);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = true;
        }
        if (ScoreManager.instance.multiplier == 5)
        {
            FlyingTimeText.color = Color.Lerp(FlyingTimeText.color, Color.cyan, 0.05f);
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(0, 0, 0, 180);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = true;
            if (!x5Flag)
            {
                x5Flag = true;
                GameStatistics.Reach_X5_Speed_X_Times++;
            }
        }
        if (ScoreManager.instance.multiplier == 6)
        {
            FlyingTimeText.color = Color.Lerp(FlyingTimeText.color, Color.cyan, 0.05f);
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(0, 0, 0, 180);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = true;
        }
        if (ScoreManager.instance.multiplier == 7)
        {
            FlyingTimeText.color = Color.Lerp(FlyingTimeText.color, Color.red, 0.05f);
            FlyingTimeText.GetComponent<Outline>().effectColor = Color.white;
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = true;
            if (!x7Flag)
            {
                x7Flag = true;
                GameStatistics.Reach_X7_Speed_X_Times++;
            }
        }
    }

    public void fillMultiplierBar()
    {
        // Example: with hitsToIncrementMul 4 each call adds 0.25, so from 0.1 the bar reads 0.35,
        // 0.6, 0.85 and then past 1 on the fourth call. A value of 0 gives infinity in float
        // division rather than throwing.
        multiplierFillBar.fillAmount += 1f / hitsToIncrementMul;
    }

    public void UpdateScoreText()
    {
        scoreText.text = ScoreManager.getScore.ToString();
    }

    public void resetFillBar()
    {
        if (mulIncrementBlast != null)
        {
            mulIncrementBlast.SetActive(value: true);
        }
        else
        {
            Debug.LogError("Add Multiplier Blast Prefab to cam");
        }
        StartCoroutine(delayReset());
    }

    private IEnumerator delayReset()
    {
        // WaitForSeconds counts scaled time, so this reset stalls while Time.timeScale is 0 during
        // a pause.
        yield return new WaitForSeconds(1f);
        multiplierFillBar.fillAmount = 0.1f;
        if (mulIncrementBlast != null)
        {
            mulIncrementBlast.SetActive(value: false);
        }
    }

    public void pauseGame()
    {
        // Pausing is refused once the run has ended by a missed opportunity, level completion or
        // death.
        if (!MissedOppDashEffect.missGameOverFlag && !MovementController.instance.isLevelComplete && !MovementController.instance.isDead)
        {
            SoundManager.StopMusic("BgMusic4");
            SoundManager.PlaySfx("button");
            gameplayUI.SetActive(value: false);
            pauseScreen.SetActive(value: true);
            GlobalValues.isPaused = true;
            // A time scale of 0 freezes physics and scaled-time coroutines until
            // continueAfterPause, homeButtonPressed or a collect method sets it back to 1.
            Time.timeScale = 0f;
        }
    }

    public void homeButtonPressed()
    {
        GlobalValues.isPaused = false;
        Time.timeScale = 1f;
        PlayerPrefs.SetInt("home", 1);
        SoundManager.PlaySfx("button");
        // The scene name is "Level" plus the saved currentLevel; with none saved it falls back to
        // the active build index minus 3, so build index 5 loads "Level2".
        SceneManager.LoadScene("Level" + PlayerPrefs.GetInt("currentLevel", SceneManager.GetActiveScene().buildIndex - 3));
    }

    public void showBonus(int points)
    {
        // Spawned at the origin and then parented under the gameplay UI.
        Text text = Instantiate(bonusPrefab, Vector3.zero, Quaternion.identity);
        text.text = "$" + points;
        text.transform.SetParent(gameplayUI.transform);
        StartCoroutine(destroyBonusText(text.gameObject));
    }

    private IEnumerator destroyBonusText(GameObject text)
    {
        yield return new WaitForSeconds(1.8f);
        Destroy(text);
        // MovementController's pointsGiven flag is cleared only when this text is removed, 1.8
        // seconds after it appeared.
        MovementController.instance.pointsGiven = false;
    }

    private void CheckVideoStats()
    {
    }

    public void GameOverUI()
    {
        CheckVideoStats();
        gameplayUI.SetActive(value: false);
        gameOverScreen.SetActive(value: true);
        UpdateGameOverTexts();
    }

    private void StopCameraMovement()
    {
    }

    public void LevelCompleteUI()
    {
        gameplayUI.SetActive(value: false);
        levelCompleteScreen.SetActive(value: true);
        runningScore.text = "$" + ScoreManager.instance.finalScore;
        CheckVideoStats();
        UpdateLevelCompleteTexts();
        CheckCrownStats();
    }

    private void CheckCrownStats()
    {
        // Each completed level lowers the saved counter by 20; on every fourth level (4, 8, 12) it
        // is then reset to 100. Starting from 100 it saves 80, 60, 40, and on the fourth level the
        // 20 is replaced by 100.
        milesCount -= 20;
        PlayerPrefs.SetInt("MilesCount", milesCount);
        if (LevelManager.instance.playingLevelNum % 4 == 0)
        {
            milesText.gameObject.SetActive(value: false);
            DragonImgObj.gameObject.SetActive(value: true);
            for (int i = 0; i < DragonInstructionText.Length; i++)
            {
                DragonInstructionText[i].gameObject.SetActive(value: false);
            }
            // achievementCount is the value loaded in Start and is not changed here, so at most
            // one of these branches runs. The saved count steps 0, 1, 2, 3, 4 and wraps to 0,
            // reporting achievement IDs 0 to 4 in turn.
            if (achievementCount == 0)
            {
                PlayerPrefs.SetInt("AchievementCount", 1);
                Achievement.instance.ReportProgress(Achievement.instance.acheivementsID[0], 100L);
            }
            if (achievementCount == 1)
            {
                PlayerPrefs.SetInt("AchievementCount", 2);
                Achievement.instance.ReportProgress(Achievement.instance.acheivementsID[1], 100L);
            }
            if (achievementCount == 2)
            {
                PlayerPrefs.SetInt("AchievementCount", 3);
                Achievement.instance.ReportProgress(Achievement.instance.acheivementsID[2], 100L);
            }
            if (achievementCount == 3)
            {
                PlayerPrefs.SetInt("AchievementCount", 4);
                Achievement.instance.ReportProgress(Achievement.instance.acheivementsID[3], 100L);
            }
            if (achievementCount == 4)
            {
                PlayerPrefs.SetInt("AchievementCount", 0);
                Achievement.instance.ReportProgress(Achievement.instance.acheivementsID[4], 100L);
            }
            PlayerPrefs.SetInt("MilesCount", 100);
        }
        else
        {
            for (int j = 0; j < DragonInstructionText.Length; j++)
            {
                DragonInstructionText[j].gameObject.SetActive(value: false);
            }
        }
    }

    private Sprite getDragonImgAt(int index)
    {
        // No bounds check: index must lie within DragonImg.
        return DragonImg[index];
    }

    private void GetInstructionTextAt(int index)
    {
        // Needs at least two entries in DragonInstructionText; indexes outside 0 to 5 leave both
        // texts unchanged.
        switch (index)
        {
            case 0:
                DragonInstructionText[0].text = "Reach Warney, Dash him for ";
                DragonInstructionText[1].text = "Bronze Crown";
                break;
            case 1:
                DragonInstructionText[0].text = "Reach Bilbo, Dash him for ";
                DragonInstructionText[1].text = "Silver Crown";
                break;
            case 2:
                DragonInstructionText[0].text = "Reach Yoda, Dash him for ";
                DragonInstructionText[1].text = "Gold Crown";
                break;
            case 3:
                DragonInstructionText[0].text = "Reach Waldo, Dash him for ";
                DragonInstructionText[1].text = "Platinum Crown";
                break;
            case 4:
                DragonInstructionText[0].text = "Reach Barney, Dash him for ";
                DragonInstructionText[1].text = "Diamond Crown";
                break;
            case 5:
                DragonInstructionText[0].text = "Reach Banshey, Dash him for ";
                DragonInstructionText[1].text = "Emerald Crown";
                break;
        }
    }

    private IEnumerator copSoundEffect()
    {
        yield return new WaitForSeconds(2f);
    }

    public void showAirTime(bool enable)
    {
    }

    public void restartButtonClicked()
    {
        GlobalValues.isPaused = false;
        PlayerPrefs.SetInt("home", 1);
        // Tells the next Start to skip the 3-second music delay.
        FirstScreenManager.restartFlag = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void nextLevelButtonClicked()
    {
        LevelManager.instance.advanceToNextLevel();
    }

    public void continueAfterPause()
    {
        SoundManager.PlaySfx("button");
        SoundManager.PlayMusic("BgMusic4");
        pauseScreen.SetActive(value: false);
        gameplayUI.SetActive(value: true);
        GlobalValues.isPaused = false;
        Time.timeScale = 1f;
    }

    public void collectMoneyAndReturn()
    {
        if (!collecting)
        {
            collecting = true;
            JCBridge.LaunchAdInterstitial();
            Time.timeScale = 1f;
            ScoreManager.instance.creditEarnings(ScoreManager.instance.finalScore);
            ScoreManager.instance.finalScore = 0;
            homeButtonPressed();
        }
    }

    public void collectMoneyAndContinue()
    {
        if (!collecting)
        {
            collecting = true;
            // Time must run at scale 1 before DelayNextLevel starts, because its 0.5-second wait
            // counts scaled time.
            Time.timeScale = 1f;
            ScoreManager.instance.creditEarnings(ScoreManager.instance.finalScore);
            JCBridge.LaunchAdInterstitial();
            ScoreManager.instance.finalScore = 0;
            PlayerPrefs.SetInt("home", 1);
            GameStatistics.Perfect_Levels_X_Times++;
            StartCoroutine(DelayNextLevel(0.5f));
        }
    }

    private IEnumerator DelayNextLevel(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        nextLevelButtonClicked();
    }

    public void collectDoubleAndRestart()
    {
        isContinue = false;
        JCBridge.LaunchRewardVideoAd();
    }

    public void collectDoubleAndContinue()
    {
        isContinue = true;
        JCBridge.LaunchRewardVideoAd();
    }

    public void OnRewarded()
    {
        // Only a completed reward credits the doubled score. A close without reward does nothing,
        // and collecting blocks a second credit if the event fires again.
        if (JCBridge.rewardVideoStatus == JCBridge.RewardVideoStatus.Rewarded && !collecting)
        {
            collecting = true;
            Time.timeScale = 1f;
            // Example: a finalScore of 150 credits 300, then finalScore is zeroed.
            ScoreManager.instance.creditEarnings(ScoreManager.instance.finalScore * 2);
            ScoreManager.instance.finalScore = 0;
            PlayerPrefs.SetInt("home", 1);
            if (isContinue)
            {
                nextLevelButtonClicked();
            }
            else
            {
                // Reloads by scene name and leaves restartFlag as it is, unlike
                // restartButtonClicked, which reloads by build index and sets it.
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
    }

    private IEnumerator delayHomeLaunch()
    {
        yield return new WaitForSeconds(0.2f);
    }

    public void mainScreenUI()
    {
        gamePlayCanvas.SetActive(value: false);
        mainScreenCanvas.SetActive(value: true);
        LevelSelectionUImanager.instance.fadeCover.gameObject.SetActive(value: false);
    }

    public void gameScreenUI()
    {
        mainScreenCanvas.SetActive(value: false);
        gamePlayCanvas.SetActive(value: true);
    }

    public string FirstLetterUpperCase(string name)
    {
        char[] letters = name.ToCharArray();
        // Only the first character changes, so "player" becomes "Player"; an empty name throws
        // IndexOutOfRangeException.
        letters[0] = char.ToUpper(letters[0]);
        return new string(letters);
    }

    private void GetCrownName(int achievementCount)
    {
        // Shows only the crown at index achievementCount; an out-of-range index hides all of them.
        for (int i = 0; i < crownObjs.Length; i++)
        {
            if (i == achievementCount)
            {
                crownObjs[i].gameObject.SetActive(value: true);
            }
            else
            {
                crownObjs[i].gameObject.SetActive(value: false);
            }
        }
    }

    private void OnDestroy()
    {
        GoogleMobileAd.OnRewardedVideoAdClosed -= OnRewarded;
        if (playerNameField == null)
        {
            return;
        }
        // An empty name is stored as "You", which Awake recognizes and does not restore.
        if (playerNameField.text.Length == 0)
        {
            PlayerPrefs.SetString("PlayerName", "You");
        }
        else
        {
            PlayerPrefs.SetString("PlayerName", playerNameField.text);
        }
    }
}
