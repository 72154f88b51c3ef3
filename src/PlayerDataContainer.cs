/*
 * Holds the name, threshold and a separate set of unlock conditions for a character; its Awake and
 * Start do nothing, and no shown code reads it.
 */
using UnityEngine;

public class PlayerDataContainer : MonoBehaviour
{
    public UnlockType _unlockType;

    public enum UnlockType
    {
        Fall_X_times_in_Water,
        Hit_Container_X_Times,
        Hit_Cones_X_Times,
        Blast_Barrels_X_Times,
        Break_Crates_X_Times,
        Perfect_Drifts_X_Times,
        Reach_X5_Speed_X_Times,
        Reach_X10_Speed_X_Times,
        Complete_X_Challenge,
        Press_Key_X_Times,
        Hit_Gates_X_Times,
        Smash_Barricade_X_Times,
    }

    public string playerName;
    public int valueToUnlock;

    void Awake()
    {

    }

    // Use this for initialization    
    void Start()
    {

    }
}
