/*
 * Runs the player-selection alert. PlayerSelection raises OnUnlockButtonPressed, and the handler
 * stores that player's data, selection script and number, then lays out the alert for a locked or
 * an unlocked player. Later button calls such as buyPlayer, OpenLessCoinsAlertDialog and
 * UpdateSelectPlayerButton act on that stored player, so a press must come first. Coin unlocks
 * subtract the price from the "money" PlayerPrefs value. In-app unlocks go through PurchaseManager
 * and return through OnInAppPurchasedCompleted. Both unlock paths save stat 3 for the player, make
 * it the selected one, play a particle effect and refresh the other players' cards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerUnlockHandler : MonoBehaviour
{
    public Text text_heading, text_discription, text_discription_mission, text_stats;
    public RectTransform percentageBar, unlockAlert;

    public Text player_price, player_price2, totalEarningsText;
    public Image player_price_GreyBG, player_price_PurpleBG;
    public RawImage unlock_now;
    public Image slashImg;

    public GameObject disPlayPlayerRef;
    public RawImage selectedPlayerImage;
    public Image LockedImg;
    public GameObject lessCoinsText;
    public GameObject selectPlayerButton;
    public GameObject selectedPlayerButton;
    public GameObject playerUnlockPaticle;


    private GameObject playerToUnlock;
    /// <summary>
    /// These stay null until the first unlock-button press, and most later button calls read them.
    /// </summary>
    private PlayerSelection currentPlayerPSref;
    private PlayerData currentPlayerDataRef;
    /// <summary>
    /// Name of the player on the first click of the two-click select sequence, compared on the
    /// second click.
    /// </summary>
    private string currentPlayerName;

    /// <summary>
    /// Counts clicks on an unlocked player that is not the saved selection; two clicks in a row on
    /// the same player select it.
    /// </summary>
    public static int clickCount;

    /// <summary>
    /// Number of the last pressed player, used both as the index into playersStatsValue and as the
    /// product number for in-app purchases.
    /// </summary>
    private int targetInAppNum;
    public Transform unlockAllButton;

    void Awake()
    {
        // Subscribing in Awake catches presses made before Start runs. clickCount is reset here
        // because static fields keep their value across scene loads.
        PlayerSelection.OnUnlockButtonPressed += OnUnlockButtonPressed;

        clickCount = 0;
    }

    void Start()
    {
        // The particle stays hidden until an unlock turns it on, and PlayerUnlockCoroutine turns
        // it off again.
        playerUnlockPaticle.SetActive(false);

        // Receives the results of UnlockNowPressed and UnlockAllBikes; OnDestroy removes this
        // handler.
        PurchaseManager.OnInAppPurchasedCompleted += OnInAppPurchasedCompleted;

        CheckUnlockPlayers();
    }

    void CheckUnlockPlayers()
    {
        int count = 0;                              // count variable used to count number of unlocked players
        if (PlayerList.instance != null)
        {
            // Counts stat entries 2 through players.Count inclusive that are not -1. For example,
            // with 21 players that is indices 2 to 21, which is 20 entries.
            for (int i = 2; i <= PlayerList.instance.players.Count; i++)
            {
                if (PlayerPresfManager.playersStatsValue[i] != -1)
                {
                    count++;
                }
            }
        }

        // Hides the unlock-all button once every counted entry is unlocked. With 21 players, a
        // count of 20 meets the threshold of 21 - 1 = 20.
        if (PlayerList.instance != null && count >= PlayerList.instance.players.Count - 1)
        {
            unlockAllButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Takes a zero-based index. Its loop runs over PlayerList's count but indexes allPlayersList,
    /// so both lists must have at least that many entries.
    /// </summary>
    void UpdateAllOtherPlayers(int selectedPlayerIndex)
    {
        for (int j = 0; j <= PlayerList.instance.players.Count - 1; j++)
        {
            if (j != selectedPlayerIndex) // index should not be same as one to be unlocked
            {
                print("index : " + PlayerSelectionManager.instance.allPlayersList[j].name);
                PlayerSelectionManager.instance.allPlayersList[j].GetComponent<PlayerSelection>().OnPlayerSelect();

                // A card whose background texture equals levelBgTextures[2] gets its background
                // image disabled.
                if (PlayerSelectionManager.instance.allPlayersList[j].GetComponent<PlayerSelectionData>().playerBgImage.mainTexture == PlayerSelectionManager.instance.allPlayersList[j].GetComponent<PlayerSelectionData>().levelBgTextures[2])
                {
                    print("selected Previous : " + PlayerSelectionManager.instance.allPlayersList[j].name);
                    PlayerSelectionManager.instance.allPlayersList[j].GetComponent<PlayerSelectionData>().playerBgImage.enabled = false;
                }
            }
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// indexNumber is the one-based player number, which the code compares with
    /// Prefs_Selected_Player_Num and subtracts one from for the model index.
    /// </summary>
    void OnUnlockButtonPressed(PlayerData playerData, int indexNumber, bool isLocked, PlayerSelection selectedPSref)
    {
        currentPlayerPSref = selectedPSref;
        currentPlayerDataRef = playerData;
        targetInAppNum = indexNumber;

        // Clears the less-coins text left over from a previously pressed player before the new
        // layout is built.
        ResetAllButtons();
        if (isLocked)
        {
            // player is locked, needs to be unlocked;

            unlockAlert.gameObject.SetActive(true);
            // Starts each panel at zero width, then tweens it to full scale over 0.25 seconds for
            // a pop-in effect.
            unlockAlert.transform.GetChild(0).localScale = new Vector3(0, 1, 1);
            iTween.ScaleTo(unlockAlert.transform.GetChild(0).gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f, "easeType", iTween.EaseType.easeOutBack));

            selectedPlayerImage.gameObject.transform.localScale = new Vector3(0, 1, 1);
            iTween.ScaleTo(selectedPlayerImage.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f, "easeType", iTween.EaseType.easeOutBack));

            player_price_GreyBG.gameObject.SetActive(true);
            unlock_now.gameObject.SetActive(true);
            slashImg.gameObject.SetActive(true);
            LockedImg.gameObject.SetActive(true);
            int index = (int)playerData._unlockType;
            text_heading.text = playerData.playerName;

            // Raises the price to at least 1 on the shared PlayerData, so a price of 0 is stored
            // and shown as 1.
            playerData.valueToUnlock = (playerData.valueToUnlock > 0) ? playerData.valueToUnlock : 1;

            // With enough coins only the purple price shows; otherwise the grey price, lock, slash
            // and unlock-now items show.
            if (playerData.valueToUnlock <= PlayerPrefs.GetInt("money"))
            {
                unlock_now.gameObject.SetActive(false);
                LockedImg.gameObject.SetActive(false);
                player_price_GreyBG.gameObject.SetActive(false);
                slashImg.gameObject.SetActive(false);

                player_price_PurpleBG.gameObject.SetActive(true);
                selectPlayerButton.gameObject.SetActive(false); // select player button will only show after player is bought.
            }
            else
            {
                unlock_now.gameObject.SetActive(true);
                LockedImg.gameObject.SetActive(true);
                player_price_GreyBG.gameObject.SetActive(true);
                slashImg.gameObject.SetActive(true);

                player_price_PurpleBG.gameObject.SetActive(false);
                selectPlayerButton.gameObject.SetActive(false); // select player button will only show after player is bought.
            }
            player_price.text = playerData.valueToUnlock.ToString();
            player_price2.text = playerData.valueToUnlock.ToString();
            text_discription.text = "To Unlock";
            // The price doubles as the mission count, so a price of 500 with Earn_Money_X_Times
            // shows "Earn 500 Coins".
            text_discription_mission.text = UnlockDiscription.GetUnlockDis(true, playerData._unlockType, playerData.valueToUnlock);

            // percentageBar are made inactive as percentages are not used at the moment in player selection
            percentageBar.parent.gameObject.SetActive(false);

            selectedPlayerImage.texture = playerData.characterTexture;
            selectPlayerButton.gameObject.SetActive(false);
            selectedPlayerButton.gameObject.SetActive(false);
        }
        else
        {
            // player is unlocked

            unlockAlert.gameObject.SetActive(true);
            text_discription_mission.text = "Select Player";
            unlockAlert.transform.GetChild(0).localScale = new Vector3(0, 1, 1);
            iTween.ScaleTo(unlockAlert.transform.GetChild(0).gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f, "easeType", iTween.EaseType.easeOutBack));

            selectedPlayerImage.gameObject.transform.localScale = new Vector3(0, 1, 1);
            iTween.ScaleTo(selectedPlayerImage.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f, "easeType", iTween.EaseType.easeOutBack));

            player_price_GreyBG.gameObject.SetActive(false);
            slashImg.gameObject.SetActive(false);
            unlock_now.gameObject.SetActive(false);
            LockedImg.gameObject.SetActive(false);
            player_price_PurpleBG.gameObject.SetActive(false);
            text_heading.text = playerData.playerName;
            text_stats.gameObject.SetActive(false);
            percentageBar.parent.gameObject.SetActive(false);
            text_discription.text = "Player Unlocked";
            selectPlayerButton.gameObject.SetActive(false);
            // This default is overridden just below when the player is not the saved selection.
            selectedPlayerButton.gameObject.SetActive(true);
            selectedPlayerImage.texture = playerData.characterTexture;

            if (indexNumber != PlayerPresfManager.Prefs_Selected_Player_Num)
            {
                // player button raw image will be enabled if selected player is not same as player selected before,
                // raw image is activated if selected player yet to selected
                //  raw image is disabled if selected player is already selected player
                selectPlayerButton.GetComponent<RawImage>().enabled = true;
                    selectPlayerButton.gameObject.SetActive(true);
                    selectedPlayerButton.gameObject.SetActive(false);
                }
                else
                {
                     selectPlayerButton.GetComponent<RawImage>().enabled = false;
                    selectedPlayerButton.gameObject.SetActive(true);
                }

                // Worked example: clicking unlocked player A sets the count to 1 and records A.
                // Clicking A again makes it 2 and selects A. Clicking B instead makes it 2 with a
                // mismatched name, which resets it to 0. Locked or already-selected players leave
                // the count untouched.
                if (indexNumber != PlayerPresfManager.Prefs_Selected_Player_Num && clickCount >= 0)
                {
                    // incrementing click count on same button (which is unlocked but not selected)
                    clickCount++;

                    if (clickCount == 2 && currentPlayerName == currentPlayerPSref.name)
                    {
                        // unlocked player Selection incrementing time is different from unlocked player selected incrementing time here.
                        UpdateSelectPlayerButton();
                    }
                    else if (clickCount == 1)
                    {
                        currentPlayerName = currentPlayerPSref.name;
                    }
                    else
                    {
                        clickCount = 0;
                    }
                }
            }
            // Runs for both locked and unlocked players. The model call takes a zero-based index,
            // while the content and scaling calls take the number as given.
            PlayerModelSelection.instance.ChangePlayerModelOnButtonClick(indexNumber - 1);
            PlayerSelectionManager.instance.ChangeContentPositionOnSelectedPlayer(indexNumber);
            PlayerSelectionManager.instance.ResetScalingOnOtherPlayers(indexNumber);
        }

        /// <summary>
        /// Spends coins on the stored player: saves it as selected with stat 3, subtracts its price
        /// from the saved money and shows the new total.
        /// </summary>
        public void buyPlayer() // calling from button in alert
        {
            PlayerPresfManager.Prefs_Selected_Player_Num = targetInAppNum;
            PlayerPresfManager.playersStatsValue[targetInAppNum] = 3;
            PlayerPresfManager.Prefs_SetPlayerStats(targetInAppNum, 3);

            // With 1200 coins and a price of 500, SetTotalMoney stores 700, and the re-read value
            // 700 is displayed.
            int totalMoney = GetTotalMoney();
            SetTotalMoney(totalMoney);
            totalMoney = GetTotalMoney();
            UpdateTotalEarnings(totalMoney);

            currentPlayerPSref.PlayerUnlocked();
            currentPlayerPSref.ShowLockedPlayerAlert();
            playerUnlockPaticle.SetActive(true);
            StartCoroutine(PlayerUnlockCoroutine());
            CheckUnlockPlayers();

            PlayerSelectionSound.instance.UnlockButtonSound();
            print("target " + targetInAppNum + " PSMgr : " + PlayerPresfManager.Prefs_Selected_Player_Num);

            // Selected numbers are one-based and allPlayersList indices are zero-based, hence the
            // - 1.
            UpdateAllOtherPlayers(PlayerPresfManager.Prefs_Selected_Player_Num - 1);
        }

        IEnumerator PlayerUnlockCoroutine()
        {
            // Waits one full cycle of the particle's main duration before hiding it, so the next
            // unlock can activate it again.
            yield return new WaitForSeconds(playerUnlockPaticle.GetComponent<ParticleSystem>().main.duration);
            playerUnlockPaticle.SetActive(false);
        }

        public void DeActiveAlert()
        {
            Vector3 scale = new Vector3(0, 1, 1);
            // iTween calls DeactiveUnlockAlert by name on this object when each tween finishes.
            iTween.ScaleTo(unlockAlert.transform.GetChild(0).gameObject, iTween.Hash("scale", scale, "time", 0.25f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "DeactiveUnlockAlert", "oncompleteTarget", this.gameObject));
            iTween.ScaleTo(selectedPlayerImage.gameObject, iTween.Hash("scale", scale, "time", 0.25f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "DeactiveUnlockAlert", "oncompleteTarget", this.gameObject));
        }

        /// <summary>
        /// Reached only by name through the iTween oncomplete hashes in DeActiveAlert, so renaming
        /// it breaks those callbacks.
        /// </summary>
        private void DeactiveUnlockAlert()
        {
        }

        void UpdateTotalEarnings(int totalMoney)
        {
            totalEarningsText.text = totalMoney.ToString();
        }

        int GetTotalMoney()
        {
            // Returns 0 when the "money" key has never been saved.
            int money = PlayerPrefs.GetInt("money", 0);

            return money;
        }

        /// <summary>
        /// Uses currentPlayerDataRef, so an unlock-button press must come before any purchase.
        /// </summary>
        void SetTotalMoney(int totalMoney)
        {
            // save the total coins from the player selection scene when user selects a player, minus selected price
            PlayerPrefs.SetInt("money", totalMoney - currentPlayerDataRef.valueToUnlock);
        }

        public void UnlockNowPressed()
        {
            Debug.Log("In-App Purchase for this Player." + targetInAppNum);
            // The player number doubles as the product number, which is why completions numbered 2
            // to 21 unlock a player.
            PurchaseManager.instance.BuyInAppNum(targetInAppNum);
        }

        /// <summary>
        /// Same unlock steps as buyPlayer but without spending coins or playing the sound. It uses
        /// targetInAppNum from the last press, not the purchased number.
        /// </summary>
        public void UnlockWithInApp()
        {
            PlayerPresfManager.Prefs_Selected_Player_Num = targetInAppNum;
            PlayerPresfManager.playersStatsValue[targetInAppNum] = 3;
            PlayerPresfManager.Prefs_SetPlayerStats(targetInAppNum, 3);

            currentPlayerPSref.PlayerUnlocked();
            currentPlayerPSref.ShowLockedPlayerAlert();
            playerUnlockPaticle.SetActive(true);
            StartCoroutine(PlayerUnlockCoroutine());
            CheckUnlockPlayers();
            UpdateAllOtherPlayers(PlayerPresfManager.Prefs_Selected_Player_Num - 1);
        }

        public void OpenLessCoinsAlertDialog()
        {
            int totalMoney = GetTotalMoney();
            // Does nothing when the coins cover the price.
            if (totalMoney < currentPlayerDataRef.valueToUnlock)
            {
                ActiveLessCoinsText();
            }
        }

        void ActiveLessCoinsText()
        {
            // Starts the text at zero width and tweens it to a uniform 0.8 scale, hiding the price
            // items it would overlap.
            lessCoinsText.GetComponent<RectTransform>().localScale = new Vector3(0, 0.8f, 0.8f);
            Vector3 scale = new Vector3(0.8f, 0.8f, 0.8f);
            iTween.ScaleTo(lessCoinsText.gameObject, iTween.Hash("scale", scale, "time", 0.25f, "easeType", iTween.EaseType.easeInCirc));
            lessCoinsText.SetActive(true);
            LockedImg.gameObject.SetActive(false);
            player_price_GreyBG.gameObject.SetActive(false);
            unlock_now.gameObject.SetActive(false);
            slashImg.gameObject.SetActive(false);
        }

        public void DeActiveLessCoinsText()
        {
            // After 0.2 seconds, OffLessCoinsText brings back the lock, grey price, slash and
            // unlock-now items that ActiveLessCoinsText hid.
            StartCoroutine(OffLessCoinsText(0.2f));
        }

        IEnumerator OffLessCoinsText(float time)
        {
            yield return new WaitForSeconds(time);
            LockedImg.gameObject.SetActive(true);
            lessCoinsText.SetActive(false);
            player_price_GreyBG.gameObject.SetActive(true);
            unlock_now.gameObject.SetActive(true);
            slashImg.gameObject.SetActive(true);
        }

        void ResetAllButtons()
        {
            LockedImg.gameObject.SetActive(false);
            lessCoinsText.SetActive(false);
        }

        public void UpdateSelectPlayerButton()
        {
            // Acts only in the unlocked-but-not-selected state laid out in OnUnlockButtonPressed.
            // It then marks the player selected and resets the click count.
            if (selectPlayerButton.gameObject.activeSelf && !selectedPlayerButton.gameObject.activeSelf)
            {
                selectPlayerButton.GetComponent<RawImage>().enabled = false;
                currentPlayerPSref.SetNewPlayerAsSelectedOne();
                selectedPlayerButton.gameObject.SetActive(true);

                clickCount = 0;
            }
        }

        void OnInAppPurchasedCompleted(int num)
        {
            // Numbers 2 to 21 are single player unlocks, and 22 is the unlock-all purchase started
            // by UnlockAllBikes.
            if (num >= 2 && num <= 21)
            {
                UnlockWithInApp();
            }
            else if (num == 22)
            {
                JCBridge.RemoveAds();
                PlayerPresfManager.UnlockAll();
                // Reloads the selection scene so it starts again from the updated saved data.
                Application.LoadLevel("PlayerSelection");
            }
        }
        public void UnlockAllBikes()
        {
            PurchaseManager.instance.BuyInAppNum(22);
        }


        private void OnDestroy()
        {
            // Removes both static-event handlers so a destroyed handler is not called on the next
            // press or purchase.
            PlayerSelection.OnUnlockButtonPressed -= OnUnlockButtonPressed;
            PurchaseManager.OnInAppPurchasedCompleted -= OnInAppPurchasedCompleted;
        }
    }
