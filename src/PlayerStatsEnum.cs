/*
 * Named stat values that are saved per player; the slot code also compares the raw integers.
 */
using UnityEngine;

public class PlayerStatsEnum
{
    public enum PlayerStats
    {
        locked = -1,
        unlockedFromPlayerSelection = 0,
        unlockedFromGamePlay = 1,
        displayedUnlockedAlert = 2,
        playedWithNewCharcter = 3,
        playerReadyToUnlock = 4,
    }
}
