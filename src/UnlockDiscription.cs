/*
 * Builds the short mission text shown for an unlock type and a count. GetUnlockDis picks the
 * helper matching the type. That helper writes the shared static targetStr, and GetUnlockDis
 * returns that field rather than the helper's return value. The isLocked flag reaches the helpers,
 * but their two branches build the same wording, apart from one extra trailing space in the
 * perfect-runs text.
 */
using UnityEngine;

public class UnlockDiscription : MonoBehaviour
{
    /// <summary>
    /// Shared by every helper and read back by GetUnlockDis. Before the first call it holds null.
    /// </summary>
    static string targetStr;
    void Start()
    {
    }


    void Update()
    {
        
    }

    /// <summary>
    /// Example: (true, Jump_X_times, 5) runs Jump_X_times, which stores "Jump 5 times ", and that
    /// string is returned.
    /// </summary>
    public static string GetUnlockDis(bool isLocked, PlayerData.UnlockType unlockType, int xTimes)
    {
        // The switch has no default case, so a type not listed leaves targetStr as the previous
        // call set it.
        switch (unlockType)
        {
            case PlayerData.UnlockType.Jump_X_times:
                Jump_X_times(isLocked, xTimes);
                break;
            case PlayerData.UnlockType.Die_X_Times:
                Die_X_Times(isLocked, xTimes);
                break;
            case PlayerData.UnlockType.Five_Levels_Passed:
                Five_Levels_Passed(isLocked, xTimes);
                break;
            case PlayerData.UnlockType.Hit_Obstacles_X_Times:
                Hit_Obstacles_X_Times(isLocked, xTimes);
                break;
            case PlayerData.UnlockType.Hit_Opponents_X_Times:
                Hit_Opponents_X_Times(isLocked, xTimes);
                break;
            case PlayerData.UnlockType.Perfect_Levels_X_Times:
                Perfect_Levels_X_Times(isLocked, xTimes);
                break;
            case PlayerData.UnlockType.Reach_X3_Speed_X_Times:
                Reach_X3_Speed_X_Times(isLocked, xTimes);
                break;
            case PlayerData.UnlockType.Reach_X5_Speed_X_Times:
                Reach_X5_Speed_X_Times(isLocked, xTimes);
                break;
            case PlayerData.UnlockType.Reach_X7_Speed_X_Times:
                Reach_X7_Speed_X_Times(isLocked, xTimes);
                break;
            case PlayerData.UnlockType.Earn_Money_X_Times:
                Earn_Money_X_Times(isLocked, xTimes);
                break;
            case PlayerData.UnlockType.Unlock_with_X_consecutive_days:
                Unlock_with_X_consecutive_days(isLocked, xTimes);
                break;
        }
        // Returns the shared field, so a later call to any helper changes what this method would
        // have returned.
        return targetStr;
    }

    /// <summary>
    /// Both branches give "Jump N times " with a trailing space, for example "Jump 3 times ".
    /// </summary>
    public static string Jump_X_times(bool isLocked, int xTimes)
    {
        if(isLocked)
        {
            targetStr = "Jump " + xTimes + " times ";
        }
        else
        {
            targetStr = "Jump " + xTimes + " times ";
        }

        return targetStr;
    }

    public static string Die_X_Times(bool isLocked, int xTimes)
    {
        if (isLocked)
        {
            targetStr = "Die " + xTimes +" times ";
        }
        else
        {
            targetStr = "Die " + xTimes +" times ";
        }

        return targetStr;
    }

    /// <summary>
    /// Uses xTimes as the level count despite the fixed number in the name, so 3 yields "Pass 3
    /// Levels ".
    /// </summary>
    public static string Five_Levels_Passed(bool isLocked, int xTimes)
    {
        if (isLocked)
        {
            targetStr = "Pass " + xTimes + " Levels ";
        }
        else
        {
            targetStr = "Pass " + xTimes + " Levels ";
        }

        return targetStr;
    }

    public static string Hit_Obstacles_X_Times(bool isLocked, int xTimes)
    {
        if (isLocked)
        {
            targetStr = "Hit " + xTimes + " Obstacles ";
        }
        else
        {
            targetStr = "Hit "+ xTimes + " Obstacles ";
        }

        return targetStr;
    }

    public static string Hit_Opponents_X_Times(bool isLocked, int xTimes)
    {
        if (isLocked)
        {
            targetStr = "Hit "+ xTimes +" Opponents ";
        }
        else
        {
            targetStr = "Hit "+ xTimes +" Opponents ";
        }

        return targetStr;
    }

    /// <summary>
    /// The locked branch ends with two spaces and the other with one, so 4 yields "Do 4 Perfect
    /// Runs  " when locked.
    /// </summary>
    public static string Perfect_Levels_X_Times(bool isLocked, int xTimes)
    {
        if (isLocked)
        {
            targetStr = "Do " + xTimes + " Perfect Runs  ";
        }
        else
        {
            targetStr = "Do " + xTimes + " Perfect Runs ";
        }

        return targetStr;
    }

    /// <summary>
    /// The multiplier is fixed in the text and xTimes is the repeat count, so 2 yields "Reach X3
    /// Speed 2 Times".
    /// </summary>
    public static string Reach_X3_Speed_X_Times(bool isLocked, int xTimes)
    {
        if(isLocked)
        {
            targetStr = "Reach X3 Speed " + xTimes + " Times";
        }
        else
        {
            targetStr = "Reach X3 Speed " + xTimes + " Times";
        }

        return targetStr;
    }

    public static string Reach_X5_Speed_X_Times(bool isLocked, int xTimes)
    {
        if(isLocked)
        {
            targetStr = "Reach X5 Speed " + xTimes + " Times";
        }
        else
        {
            targetStr = "Reach X5 Speed " + xTimes + " Times";
        }

        return targetStr;
    }

    public static string Reach_X7_Speed_X_Times(bool isLocked, int xTimes)
    {
        if (isLocked)
        {
            targetStr = "Reach X7 Speed " + xTimes + " Times";
        }
        else
        {
            targetStr = "Reach X7 Speed " + xTimes + " Times";
        }

        return targetStr;
    }

    /// <summary>
    /// xTimes is the coin amount here, so 500 yields "Earn 500 Coins".
    /// </summary>
    public static string Earn_Money_X_Times(bool isLocked, int xTimes)
    {
        if(isLocked)
        {
            targetStr = "Earn " + xTimes + " Coins";
        }
        else
        {
            targetStr = "Earn " + xTimes + " Coins";
        }

        return targetStr;
    }

    /// <summary>
    /// xTimes is the day count, so 3 yields "Play 3 Consecutive days".
    /// </summary>
    public static string Unlock_with_X_consecutive_days(bool isLocked, int xTimes)
    {
        if(isLocked)
        {
            targetStr = "Play " + xTimes + " Consecutive days";
        }
        else
        {
            targetStr = "Play " + xTimes + " Consecutive days";
        }

        return targetStr;
    }
}
