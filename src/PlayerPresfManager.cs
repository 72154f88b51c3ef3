/*
 * A static cache over PlayerPrefs for the selected player, consecutive-day count, received reward
 * day and per-player stats. Init must run before playersStatsValue is read. It sizes the array
 * Count + 1 so that player numbers 1 to Count index it directly. Each stat setter writes the pref
 * and then reads it back, keeping the cache equal to what is stored.
 */
using UnityEngine;

public class PlayerPresfManager
{
    private static string key_SelectedPlayer = "selectedPlayer";
    public static int selectedPlayerNum;

    public static int consecutiveDay;
    public static int receivedRewardDayNum;

    public static string key_PlayerStats = "PlayerStats_";

    public static int[] playersStatsValue;

    static bool isInit = false;

    public static void Init(int numberOfPlayers)
    {
        selectedPlayerNum = Prefs_Selected_Player_Num;
        consecutiveDay = Prefs_ConsecutiveDay;



        // Index 0 is never filled or read by the shown loops.
        playersStatsValue = new int[numberOfPlayers + 1];
        // Player 1 defaults to 2 and the others default to -1 (locked) when no key is saved.
        playersStatsValue[1] = PlayerPrefs.GetInt(key_PlayerStats + 1, 2);

        receivedRewardDayNum = Prefs_ReceivedRewardDayNum;
        for (int i = 2; i < playersStatsValue.Length; i++)
        {
            playersStatsValue[i] = PlayerPrefs.GetInt(key_PlayerStats + i, -1);
        }

    }

    /// <summary>
    /// Writes stat 2 for every player except player 1 and refreshes the cache from the saved
    /// values.
    /// </summary>
    public static void UnlockAll()
    {
        for (int i = 2; i < playersStatsValue.Length; i++)
        {
            PlayerPrefs.SetInt(key_PlayerStats + i, 2);
            playersStatsValue[i] = PlayerPrefs.GetInt(key_PlayerStats + i);
        }
    }


    #region Saving And Getting Player Data

    /// <summary>
    /// Reads prefs on every access, so it can differ from selectedPlayerNum, which is only set by
    /// Init.
    /// </summary>
    public static int Prefs_Selected_Player_Num
    {
        get
        {
            return PlayerPrefs.GetInt(key_SelectedPlayer, 1);
        }
        set
        {
            PlayerPrefs.SetInt(key_SelectedPlayer, value);
        }
    }

    public static int Prefs_ConsecutiveDay
    {
        get
        {
            return PlayerPrefs.GetInt("consecutiveDay", 1);
        }
        set
        {
            PlayerPrefs.SetInt("consecutiveDay", value);
        }
    }

    public static int Prefs_ReceivedRewardDayNum
    {
        get
        {
            return PlayerPrefs.GetInt("receivedRewardDayNum", 0);
        }
        set
        {
            PlayerPrefs.SetInt("receivedRewardDayNum", value);
        }
    }

    /// <summary>
    /// For example, Prefs_SetPlayerStats(3, 0) saves key_PlayerStats + 3 as 0, then reloads slot 3
    /// of the cache.
    /// </summary>
    public static void Prefs_SetPlayerStats(int i, int stats)
    {
        PlayerPrefs.SetInt(key_PlayerStats + i, stats);
        playersStatsValue[i] = PlayerPrefs.GetInt(key_PlayerStats + i);
       Debug.Log("set " + i+ " = " + stats);
    }

    public static int Prefs_GetPlayerStats(int i)
    {
        // Refreshes the cache from prefs; with no saved key it takes Init's default (2 for player 1, else -1).
        playersStatsValue[i] = PlayerPrefs.GetInt(key_PlayerStats + i, i == 1 ? 2 : -1);
        return playersStatsValue[i];
    }
    #endregion
}
