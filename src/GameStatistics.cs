/*
 * Keeps one persistent object that loads gameplay counters from PlayerPrefs into static fields,
 * triggers loading of the level unlock table, and writes the counters back when it is destroyed.
 * Any later copy, such as one in a reloaded scene, destroys itself and returns before loading
 * anything.
 */
using UnityEngine;

public class GameStatistics : MonoBehaviour {

    static bool isObjectedCreated;
    static GameStatistics instance;

    /// <summary>
    /// -1 marks a counter not yet loaded. Jump_X_times alone is checked as the sentinel for the
    /// whole group, which loads together with a default of 0.
    /// </summary>
    public static int Jump_X_times = -1, Die_X_Times = -1, Five_Levels_Passed = -1, Hit_Obstacles_X_Times = -1, Hit_Opponents_X_Times = -1, Perfect_Levels_X_Times = -1, Reach_X3_Speed_X_Times = -1, Reach_X5_Speed_X_Times = -1, Reach_X7_Speed_X_Times = -1, Earn_Money_X_Times = -1;
	public static int endlessHighestScore = -1;
	 
    void Awake() {
        
        if (instance == null) {
            instance = this;
            // DontDestroyOnLoad keeps this object, and with it the OnDestroy save, alive across
            // scene loads.
            DontDestroyOnLoad(gameObject);
        }
        else {
            Destroy(gameObject);
            return;
        }
        if (Jump_X_times == -1) {
            Jump_X_times = PlayerPrefs.GetInt("Jump_X_times", 0);
            Die_X_Times = PlayerPrefs.GetInt("Die_X_Times", 0);
            Five_Levels_Passed = PlayerPrefs.GetInt("Five_Levels_Passed", 0);
            Hit_Obstacles_X_Times = PlayerPrefs.GetInt("Hit_Obstacles_X_Times", 0);
            Hit_Opponents_X_Times = PlayerPrefs.GetInt("Hit_Opponents_X_Times", 0);
            Perfect_Levels_X_Times = PlayerPrefs.GetInt("Perfect_Levels_X_Times", 0);
            Reach_X3_Speed_X_Times = PlayerPrefs.GetInt("Reach_X3_Speed_X_Times", 0);
            Reach_X5_Speed_X_Times = PlayerPrefs.GetInt("Reach_X5_Speed_X_Times", 0);
            Reach_X7_Speed_X_Times = PlayerPrefs.GetInt("Reach_X7_Speed_X_Times", 0);
            Earn_Money_X_Times = PlayerPrefs.GetInt("Earn_Money_X_Times", 0);
        }

        if (endlessHighestScore == -1) {
            endlessHighestScore = PlayerPrefs.GetInt("EndlessHighestScore", 0);
        }

        // Reached only by the kept instance, so the level status table is read from PlayerPrefs
        // when this object first awakes.
        LevelStatusManager.fillLevelUnlockStatusArray();

    }
  
    void OnDestroy() {

        // Negative values, including a counter still at the -1 sentinel, are stored as 0.
        PlayerPrefs.SetInt("Jump_X_times", Jump_X_times > 0 ? Jump_X_times : 0);
        PlayerPrefs.SetInt("Die_X_Times", Die_X_Times > 0 ? Die_X_Times : 0);
        PlayerPrefs.SetInt("Five_Levels_Passed", Five_Levels_Passed > 0 ? Five_Levels_Passed : 0);
        PlayerPrefs.SetInt("Hit_Obstacles_X_Times", Hit_Obstacles_X_Times > 0 ? Hit_Obstacles_X_Times : 0);
        PlayerPrefs.SetInt("Hit_Opponents_X_Times", Hit_Opponents_X_Times > 0 ? Hit_Opponents_X_Times : 0);
        PlayerPrefs.SetInt("Perfect_Levels_X_Times", Perfect_Levels_X_Times > 0 ? Perfect_Levels_X_Times : 0);
        PlayerPrefs.SetInt("Reach_X3_Speed_X_Times", Reach_X3_Speed_X_Times > 0 ? Reach_X3_Speed_X_Times : 0);
        PlayerPrefs.SetInt("Reach_X5_Speed_X_Times", Reach_X5_Speed_X_Times > 0 ? Reach_X5_Speed_X_Times : 0);
        PlayerPrefs.SetInt("Reach_X7_Speed_X_Times", Reach_X7_Speed_X_Times > 0 ? Reach_X7_Speed_X_Times : 0);
        PlayerPrefs.SetInt("Earn_Money_X_Times", Earn_Money_X_Times > 0 ? Earn_Money_X_Times : 0);
    }
}
