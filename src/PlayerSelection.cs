/*
 * Drives one character slot in the selection grid. PlayerSelectionManager instantiates the slot
 * and sets its number and playerSampleRef; Start then reads PlayerData from that model, shows the
 * portrait, loads progress toward the unlock condition and paints the background. The static
 * OnPlayerSelection event tells every slot that the selection changed, and each slot repaints
 * itself against the shared static targetNumber. OnUnlockButtonPressed reports a tapped slot and
 * whether it is locked. Background textures 0 to 3 mean locked, new, selected and played.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelection : PlayerSelectionData
{

    /// <summary>
    /// The empty default delegates let both events be invoked without a null check.
    /// </summary>
    public static event Action OnPlayerSelection = delegate { };
    public static event Action<PlayerData, int, bool, PlayerSelection> OnUnlockButtonPressed = delegate { };

    PlayerList playerPrefabs;

    Outline outline;
    float scalingOnSelectObj = 1.2f;


    void Awake()
    {
        // Subscribing to a static event ties each slot to every selection change; OnDestroy
        // removes it so destroyed slots are not called.
        OnPlayerSelection += OnPlayerSelect;
        unlockButton.onClick.AddListener(delegate { ShowLockedPlayerAlert(); });
        // The toggle fires on both on and off changes; SelectPlayer works out which case it is.
        selectButton.onValueChanged.AddListener(delegate { SelectPlayer(true); });
        //adding playerImage her so initially when its not an selected player still
        //player shows some alert , if needed, when user click on Playerimage
        playerImage.GetComponent<Button>().onClick.AddListener(delegate { this.ShowLockedPlayerAlert(); });
    }

    // Use this for initialization    
    void Start()
    {

        playersData = playerSampleRef.GetComponent<PlayerData>();
        outline = playerBgImage.GetComponent<Outline>();

        playerImage.texture = playersData.characterTexture;

        // Player 1 is always available: its buttons are hidden, and its stat is set to 3 in the
        // cache only, not saved.
        if (number == 1)
        {
            selectButton.gameObject.SetActive(false);
            unlockButton.gameObject.SetActive(false);

            playerBgImage.enabled = true;
            playerBgImage.texture = levelBgTextures[2];
            PlayerPresfManager.playersStatsValue[1] = 3;
        }
        else
        {
            // Copies the counter from GameStatistics that matches this character's unlock
            // condition.
            switch (playersData._unlockType)
            {
                case PlayerData.UnlockType.Jump_X_times:
                    {
                        current_X_Value = GameStatistics.Jump_X_times;
                    }
                    break;

                case PlayerData.UnlockType.Die_X_Times:
                    {
                        current_X_Value = GameStatistics.Die_X_Times;
                    }
                    break;

                case PlayerData.UnlockType.Five_Levels_Passed:
                    {
                        current_X_Value = GameStatistics.Five_Levels_Passed;
                    }
                    break;
                case PlayerData.UnlockType.Hit_Obstacles_X_Times:
                    {
                        current_X_Value = GameStatistics.Hit_Obstacles_X_Times;
                    }
                    break;
                case PlayerData.UnlockType.Hit_Opponents_X_Times:
                    {
                        current_X_Value = GameStatistics.Hit_Opponents_X_Times;
                    }
                    break;
                case PlayerData.UnlockType.Perfect_Levels_X_Times:
                    {
                        current_X_Value = GameStatistics.Perfect_Levels_X_Times;
                    }
                    break;
                case PlayerData.UnlockType.Reach_X3_Speed_X_Times:
                    {
                        current_X_Value = GameStatistics.Reach_X3_Speed_X_Times;
                    }
                    break;
                case PlayerData.UnlockType.Reach_X5_Speed_X_Times:
                    {
                        current_X_Value = GameStatistics.Reach_X5_Speed_X_Times;
                    }
                    break;
                case PlayerData.UnlockType.Reach_X7_Speed_X_Times:
                    {
                        current_X_Value = GameStatistics.Reach_X7_Speed_X_Times;
                    }
                    break;
                case PlayerData.UnlockType.Earn_Money_X_Times:
                    {
                        current_X_Value = GameStatistics.Earn_Money_X_Times;
                    }
                    break;

                case PlayerData.UnlockType.Unlock_with_X_consecutive_days:
                    {
                        // While the stat is -1 or 0 this shows the saved consecutive-day count;
                        // otherwise it shows the threshold itself. For example, stat -1 with 3
                        // saved days gives 3.
                        current_X_Value = PlayerPresfManager.playersStatsValue[number] <= 0 ? PlayerPresfManager.Prefs_ConsecutiveDay : playersData.valueToUnlock;
                    }
                    break;


            }
        }

        // The slot for the current selection runs the tap logic at start, enlarging itself and
        // turning its toggle on.
        if (PlayerSelectionData.targetNumber == number)
        {
            ShowLockedPlayerAlert();
        }

        OnPlayerSelect();
    }

    /// <summary>
    /// Maps the stat to a background: -1 or lower gives texture 0, 0 to 2 gives 1 and 3 or more
    /// gives 2.
    /// </summary>
    void CheckNewPlayer(Outline outline)
    {
        int playerStats = PlayerPresfManager.playersStatsValue[number];

        if (playerStats >= 0)
        {
            if (playerStats <= 2)
            {
                playerBgImage.texture = levelBgTextures[1];
            }
            else
            {
                playerBgImage.texture = levelBgTextures[2];
            }
        }
        else
        {
            playerBgImage.texture = levelBgTextures[0];
        }

    }

    IEnumerator NewPlayerEffect(Outline outline)
    {
        int count = 0;

        while (true)
        {
            count++;



            yield return new WaitForSeconds(0.5f);
        }

    }


    #region Event Functions

    //func on unprlck  Button click.. used to show that its locked or Unlocked
    public void ShowLockedPlayerAlert()
    {
        // -1 is the locked value, so listeners receive true for locked.
        if (PlayerPresfManager.playersStatsValue[number] == -1)
        {
            OnUnlockButtonPressed(playersData, number, true, GetComponent<PlayerSelection>());

        }
        else
        {
            OnUnlockButtonPressed(playersData, number, false, GetComponent<PlayerSelection>());

            // The selected slot is redrawn as selected and scaled up to 1.2.
            if (PlayerSelectionData.targetNumber == number)
            {
                selectButton.isOn = true;
                playerBgImage.texture = levelBgTextures[2];
                this.GetComponent<RectTransform>().localScale = new Vector2(scalingOnSelectObj, scalingOnSelectObj);
            }
            else
            {
                ShowSelectedPlayer();
            }
        }
    }

    void ShowSelectedPlayer()
    {
    }

    /// <summary>
    /// Makes this slot the selection and marks its character as played (3). Turning the toggle on
    /// can first run SelectPlayer through the listener, and the following lines then record and
    /// broadcast the selection again.
    /// </summary>
    public void SetNewPlayerAsSelectedOne()
    {
        //this code make sure that the last player you are touching is automaticaly selected

        selectButton.isOn = true;
        PlayerSelectionData.targetNumber = number;
        PlayerPresfManager.Prefs_Selected_Player_Num = PlayerSelectionData.targetNumber;

        PlayerPresfManager.playersStatsValue[PlayerSelectionData.targetNumber] = 3;
        OnPlayerSelection();

        playerBgImage.enabled = true;
        playerBgImage.texture = levelBgTextures[2];

        PlayerPresfManager.Prefs_SetPlayerStats(PlayerSelectionData.targetNumber, 3);
    }


    /// <summary>
    /// A tap on the toggle of the already selected slot forces it back on, so the selection cannot
    /// be cleared this way.
    /// </summary>
    public void SelectPlayer(bool res)
    {
        if (PlayerSelectionData.targetNumber == number)
        {
            selectButton.isOn = true;
            playerBgImage.texture = levelBgTextures[2];
            return;
        }

        if (selectButton.isOn == true)
        {
            // Saves the new selection and broadcasts it; each other slot's OnPlayerSelect then
            // turns its toggle off.
            PlayerSelectionData.targetNumber = number;
            PlayerPresfManager.Prefs_Selected_Player_Num = PlayerSelectionData.targetNumber;

            playerBgImage.texture = levelBgTextures[2];

            OnPlayerSelection();
        }
    }

    /// <summary>
    /// Runs once in Start and again on every selection broadcast; it repaints this slot from its
    /// stat and whether it is the target.
    /// </summary>
    public void OnPlayerSelect()
    {
        //if selected player is not same as current class player.. disable the selected button

        if (number != PlayerSelectionData.targetNumber)
        {
            selectButton.isOn = false;

            // The played texture is set before the image is disabled, so a played, unselected slot
            // shows no background; new slots (0 to 2) show the new texture again.
            if (PlayerPresfManager.playersStatsValue[number] == -1)
            {
                playerBgImage.texture = levelBgTextures[0];
            }
            else if (PlayerPresfManager.playersStatsValue[number] > -1 && PlayerPresfManager.playersStatsValue[number] == 3)
            {
                playerBgImage.texture = levelBgTextures[3];
                playerBgImage.enabled = false;
            }
            else if (PlayerPresfManager.playersStatsValue[number] <= 2)
            {
                playerBgImage.texture = levelBgTextures[1];
            }
        }
        else
        {
            print("num " + number + " targetNumber " + PlayerSelectionData.targetNumber);

            playerBgImage.texture = levelBgTextures[2];

            playerBgImage.enabled = true;
            selectButton.isOn = true;
        }
    }

    /// <summary>
    /// Hides the toggle and moves the stat out of the locked state. A consecutive-day character
    /// with a stat of 0 or less gets 1; any other locked character gets 0. For example, a
    /// consecutive-day stat of -1 becomes 1, skips the second check and shows texture 1.
    /// </summary>
    public void PlayerUnlocked()
    {
        selectButton.gameObject.SetActive(false);

        if (playersData._unlockType == PlayerData.UnlockType.Unlock_with_X_consecutive_days)
        {
            if (PlayerPresfManager.playersStatsValue[number] <= 0)
            {
                PlayerPresfManager.Prefs_SetPlayerStats(number, 1);
            }
        }

        if (PlayerPresfManager.playersStatsValue[number] == -1)
        {
            PlayerPresfManager.Prefs_SetPlayerStats(number, (int)PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection);
        }
        CheckNewPlayer(outline);
    }
    #endregion


    void OnDestroy()
    {
        OnPlayerSelection -= OnPlayerSelect;
    }
}
