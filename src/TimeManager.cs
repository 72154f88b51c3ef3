using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Counts consecutive days played and raises OnconsecutiveDay with the streak.
/// </summary>
public class TimeManager : MonoBehaviour
{

    DateTime currentDateTime;
    string strPrevDateTime;
    string str_Current_dateTime;
    DateTime targetDateTime;
    DateTime prev_DateTime;
    static TimeSpan remainingTime;
    public static string strRemainingTime;

    float addHours;
    public static int isNextLevelUnlocked;
    public static TimeManager instance;

    [HideInInspector]
    public int targetDays = 3;

    int player_1_Stats;

    int lowestDay;

    string launchNotificationSceneName;

    /// <summary>
    /// The empty default handler lets the event be raised without a null check.
    /// </summary>
    public static event Action<int> OnconsecutiveDay = delegate { };

    void Awake()
    {
        // Only the first instance subscribes to scene loads; later copies keep no subscription.
        if (instance == null)
        {
            instance = this;
            launchNotificationSceneName = SceneManager.GetActiveScene().name; // scene in which this manager was created
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        StartCoroutine(InitializeAfterDelay());
    }

    IEnumerator InitializeAfterDelay()
    {
        yield return new WaitForSeconds(1f); // Wait a second so other Awake() runs first

        // Later scenes loaded while this object lives do not run the day check.
        if (launchNotificationSceneName == SceneManager.GetActiveScene().name)     // executes code only in the scene this manager was created in
        {
            #region consecutive Day counter
            currentDateTime = DateTime.Now;
            str_Current_dateTime = Convert.ToString(currentDateTime);

            if (string.IsNullOrEmpty(PlayerPrefs.GetString("PreviousDateTime")))
            {
                // works for the first time
                strPrevDateTime = Convert.ToString(currentDateTime);
                PlayerPrefs.SetString("PreviousDateTime", strPrevDateTime);
                OnconsecutiveDay(PlayerPresfManager.consecutiveDay);
            }

            strPrevDateTime = PlayerPrefs.GetString("PreviousDateTime");
            prev_DateTime = Convert.ToDateTime(strPrevDateTime);

            targetDateTime = prev_DateTime.AddDays(targetDays);
            remainingTime = targetDateTime - DateTime.Now;

            if (DateTime.Now.Date == prev_DateTime.AddDays(PlayerPresfManager.consecutiveDay).Date)
            {
                PlayerPresfManager.consecutiveDay++;
                PlayerPresfManager.Prefs_ConsecutiveDay = PlayerPresfManager.consecutiveDay;
                OnconsecutiveDay(PlayerPresfManager.consecutiveDay);
            }
            else if (DateTime.Now.Date >= prev_DateTime.AddDays(PlayerPresfManager.Prefs_ConsecutiveDay + 1).Date) // only target is achieved if previous is + new day 
            {
                // A later date than the stored date resets the streak to 1 and stores now as the
                // new start date.
                if (DateTime.Now.Date > prev_DateTime.Date)
                {
                    // if missing day is, zero then it is from prev day else its not from prev day
                    PlayerPresfManager.Prefs_ConsecutiveDay = 1;
                    PlayerPresfManager.consecutiveDay = 1;
                    OnconsecutiveDay(PlayerPresfManager.consecutiveDay);
                    PlayerPrefs.SetString("PreviousDateTime", Convert.ToString(DateTime.Now));
                }
            }
            #endregion
        }
    }

    void OnDestroy()
    {
        // to avoid multiple unsubscribe for same instance
        if (instance == this)
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
    }
}
