/*
 * A per-character component holding the display name, the unlock condition and its threshold, and
 * the portrait; PlayerSelection reads it from each spawned model.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public UnlockType _unlockType;

    public enum UnlockType
    {
        Jump_X_times,
        Die_X_Times,
        Five_Levels_Passed,
        Hit_Obstacles_X_Times,
        Hit_Opponents_X_Times,
        Perfect_Levels_X_Times,
        Reach_X3_Speed_X_Times,
        Reach_X5_Speed_X_Times,
        Reach_X7_Speed_X_Times,
        Earn_Money_X_Times,
        Unlock_with_X_consecutive_days
    }
    public string playerName;
    public int valueToUnlock;

    public Texture characterTexture;

}
