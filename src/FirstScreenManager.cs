/*
 * Runs the pre-race menu. On Start it loads three upgrade records (top speed, boost, earnings)
 * from PlayerPrefs with defaults, fills their labels, stores the player name for other singletons,
 * and then either raises the shutter through LevelSelectionUImanager or, when the static
 * restartFlag is set, starts play after 0.2 s. Each purchase passes a copy of an InAppProduct
 * through InAppPurchase, which debits the current cost and raises value, level and cost; the
 * caller assigns the result back and persists it. Tab buttons go through menuScreenActive. The
 * offline-earnings popup handlers credit earnedAmt once or twice, or discard it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FirstScreenManager : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake, so the most recently awakened manager is the one other scripts reach.
	/// </summary>
	public static FirstScreenManager instance = null;
	/// <summary>
	/// Hidden at the top of Start and shown again 0.5 s later by delayHelp.
	/// </summary>
	public GameObject slider;


	#region Menu ScreensObjects

	[HideInInspector]
	public string playerName;

	[Space]
	public UnityEngine.UI.Image[] menuScreens;
	public UnityEngine.UI.Text totalEarnings;

	[Space]
	public Sprite[] activeMenuButtons;
	public Sprite[] inActiveMenuButtons;

	#endregion


	#region Bike Skills Values


	[Space]
	public UnityEngine.UI.Text topSpeedLevel;
	public UnityEngine.UI.Text topSpeedValue;
	public UnityEngine.UI.Text SpeedCost;
	public GameObject buySpeedButton;
	/// <summary>
	/// The cost and increment fields are defaults, read only when PlayerPrefs has no value under
	/// the matching key.
	/// </summary>
	public int topSpeedCost = 10;
	public int topSpeedIncrement = 20;

	[Space]
	public UnityEngine.UI.Text boostPowerLevel;
	public UnityEngine.UI.Text boostPowerValue;
	public UnityEngine.UI.Text boostCost;
	public GameObject buyBoostButton;
	public int boostPowerCost = 10;
	public int boostPowerIncrement = 10;

	[Space]
	public UnityEngine.UI.Text earningIncrementLevel;
	public UnityEngine.UI.Text earningIncrementValue;
	public UnityEngine.UI.Text incrementCost;
	public GameObject buyEarningIncrementButton;
	public int earningIncrementCost = 10;
	public int earningAmountIncrement = 50;

	#endregion OfflineEarnings

	/// <summary>
	/// Amount offered by the offline popup; collect, rewarded double-collect and reject each reset
	/// it to 0.
	/// </summary>
	int earnedAmt;


	[Space]
	public Text offlineEarningText;
	public Text doubleOfflineEarningText;
	public GameObject offlinePopUp;

	#region ShutterScreen

	[Space]
	public Image bottomCover;
	public Image topCover;

	#endregion

	/// <summary>
	/// Static, so it survives a scene reload; Start clears it and auto-presses Play instead of
	/// raising the shutter.
	/// </summary>
	public static bool restartFlag;

	/// <summary>
	/// A struct, so InAppPurchase changes a copy and every buy method must assign the returned
	/// value back to its field.
	/// </summary>
	public struct InAppProduct
	{
		public int level;
		public float currentValue;
		public int incrementValue;
		public int unlockPercentage;
		public int cost;
	}
	InAppProduct topSpeed;
	InAppProduct boostPower;
	InAppProduct earningAmount;

	void Awake()
	{
		instance = this;

		topSpeed = new InAppProduct ();
		boostPower = new InAppProduct ();
		earningAmount = new InAppProduct ();

		SoundManager.MusicVolume = 1;
	}
	// Use this for initialization
	void Start ()
	{
		slider.SetActive (false);
		 
		StartCoroutine (delayHelp());

		// currentValue is a float but is loaded and saved as an int. The defaults are level 1, 120
		// mph, 6 Gs and $600/hr.
		topSpeed.level = PlayerPrefs.GetInt ("topSpeedLevel" , 1);
		topSpeed.currentValue = PlayerPrefs.GetInt ("topSpeedCurrentValue" , 120);
		topSpeed.cost = PlayerPrefs.GetInt ("topSpeedCost" , topSpeedCost);
		topSpeed.incrementValue = PlayerPrefs.GetInt ("topSpeedIncrement" , topSpeedIncrement);


		boostPower.level = PlayerPrefs.GetInt ("boostPowerLevel" , 1);
		boostPower.currentValue = PlayerPrefs.GetInt ("boostPowerCurrentValue" , 6);
		boostPower.cost = PlayerPrefs.GetInt ("boostPowerCost" , boostPowerCost);
		boostPower.incrementValue = PlayerPrefs.GetInt ("boostPowerIncrement" , boostPowerIncrement);



		earningAmount.level = PlayerPrefs.GetInt ("earningAmountLevel" , 1);
		earningAmount.currentValue = PlayerPrefs.GetInt ("earningAmountCurrentValue" , 600);
		earningAmount.cost = PlayerPrefs.GetInt ("earningAmountCost" , earningIncrementCost);
		earningAmount.incrementValue = PlayerPrefs.GetInt ("earningAmountIncrement" , earningAmountIncrement);

		// Entering the menu clears any score carried from the previous race.
		PlayerPrefs.SetInt ("runningScore" , 0);

		UpdateTotalMoney ();
		menuScreenActive (0);
		// menuScreenActive(0) has just hidden every other screen, so this holds whenever there are
		// four or more, and screens 2 and 3 end up shown beside screen 0 while their tabs keep the
		// inactive sprite.
		if (!menuScreens [2].gameObject.activeSelf && !menuScreens [3].gameObject.activeSelf) 
		{
			menuScreens [2].gameObject.SetActive (true);
			menuScreens [3].gameObject.SetActive (true);
		}

 
		// An empty name field is stored as "You"; otherwise the typed text is stored and then
		// shown on the player's label.
		if (UIManager.instance.playerNameField.text.Length == 0) 
		{
			PlayerPrefs.SetString ("PlayerName", "You");
		} 
		else 
		{
			PlayerPrefs.SetString ("PlayerName", UIManager.instance.playerNameField.text);
			print ("PlayerName : " + PlayerPrefs.GetString ("PlayerName"));
		}
		playerName = PlayerPrefs.GetString ("PlayerName");
		PlayerFacialExpressions.instance.playerNameText.text = playerName;

		// Boss levels start the player's position label at "2nd".
		if (GameManager.instance.isBossLevel) 
		{
			PlayerFacialExpressions.instance.playerPosText.text = "2nd";
		}

		UpdateMenuScreenButtons ();

		if (restartFlag) 
		{
			restartFlag = false;
			StartCoroutine (delayAndTap ());
		} 
		else 
		{
			StartCoroutine (LevelSelectionUImanager.instance.shutterUp ());
		}

 
	}

	IEnumerator delayAndTap()
	{
		yield return new WaitForSeconds (0.2f);
		onPlayClicked ();
	}

	IEnumerator delayHelp()
	{
		yield return new WaitForSeconds (0.5f);
		slider.SetActive (true);
	}

	/// <summary>
	/// Waits 0.25 s, slides the two covers apart over 0.6 s, and deactivates both 1 s later, once
	/// the tween has finished.
	/// </summary>
	IEnumerator shutterDown()
	{
		yield return new WaitForSeconds (0.25f);

		iTween.MoveTo (topCover.gameObject, iTween.Hash ("position", topCover.rectTransform.localPosition + new Vector3 (0, +1500, 0), "time", 0.6f, "isLocal", true, "easetype", iTween.EaseType.easeInCirc));
		iTween.MoveTo (bottomCover.gameObject, iTween.Hash ("position", topCover.rectTransform.localPosition + new Vector3 (0, -1800, 0), "time", 0.6f, "isLocal", true, "easetype", iTween.EaseType.easeInCirc));


		yield return new WaitForSeconds (1);

		topCover.gameObject.SetActive (false);
		bottomCover.gameObject.SetActive (false);
	}

	#region Bike Skills Methods

	/// <summary>
	/// Reads the saved "money" balance, defaulting to 0 when nothing has been saved yet.
	/// </summary>
	public void UpdateTotalMoney()
	{
		totalEarnings.text = "$" + PlayerPrefs.GetInt("money" , 0).ToString();
	}
	public void UpdateTopSpeed()
	{
		topSpeedLevel.text   = topSpeed.level.ToString ();
		topSpeedValue.text   = topSpeed.currentValue.ToString() + " mph";
		SpeedCost.text   	 = "$" + topSpeed.cost.ToString();
	}
	public void UpdateBoostPower()
	{
		boostPowerLevel.text  = boostPower.level.ToString ();
		// Boost is shown with one decimal, so a stored 16 reads "16.0 Gs".
		boostPowerValue.text  = boostPower.currentValue.ToString("0.0") + " Gs";
		boostCost.text 		  = "$" + boostPower.cost.ToString();
	}
	public void UpdateEarnings()
	{
		earningIncrementLevel.text   = earningAmount.level.ToString ();
		earningIncrementValue.text   = "$" + earningAmount.currentValue.ToString() + "/hr";
		incrementCost.text 		 	 = "$" + earningAmount.cost.ToString();
	}

	/// <summary>
	/// Sets the "help" flag, switches to gameplay, mutes effects and starts BgMusic4 unless music
	/// is already playing, then re-reads the name field, picking up edits made after Start.
	/// </summary>
	public void onPlayClicked()
	{
		PlayerPrefs.SetInt ("help" , 1);

		SceneViewManager.instance.switchToGameplay ();
			

		SoundManager.SoundVolume = 0;
		SoundManager.MusicVolume = 1;
		if (!SoundManager.instance.musicAudio.isPlaying) 
		{
			SoundManager.PlayMusic ("BgMusic4");
		}
		MovementController.isInPlayScene = true;

		if (UIManager.instance.playerNameField.text.Length == 0) 
		{
			PlayerPrefs.SetString ("PlayerName", "You");
		} 
		else 
		{
			PlayerPrefs.SetString ("PlayerName", UIManager.instance.playerNameField.text);
		}
		CheckPositionManager.instance.playerName = PlayerPrefs.GetString ("PlayerName");
		// Cut for the rank board as in CheckPositionManager.Start.
		if (CheckPositionManager.instance.playerName.Length > 8)
		{
			// A name longer than 8 characters keeps its first 6 plus "...", so "Speedster99"
			// becomes "Speeds...".
			CheckPositionManager.instance.playerName = CheckPositionManager.instance.playerName.Substring (0, 6) + "...";
		}
		// The player's slot comes right after the opponents: with 3 opponents the name goes to
		// index 3, so namesAsPerPositions needs more entries than opponents.
		RankPalletsManager.instance.namesAsPerPositions [CheckPositionManager.instance.opponents.Length] = CheckPositionManager.instance.playerName;
	}
		
	#endregion
			

	/// <summary>
	/// Only plays the button sound and logs; the two handlers below only log.
	/// </summary>
	public void removeAdsClicked()
	{
		SoundManager.PlaySfx ("button");
		print ("removeAds Button Clicked");

	}

	public void restoreInAppsClicked()
	{
		print ("restoreInApps Button Clicked");
	}
	public void helpClicked()
	{
		print ("Help Button Clicked");
	}

	public void musicSwitchClicked()
	{
	}
	public void soundSwitchClicked()
	{
	}
	#region MenuScreensMethods
	/// <summary>
	/// The four tab handlers map to screen indices 0 to 3.
	/// </summary>
	public void firstMenuButton()
	{
		menuScreenActive (0);
	}
	public void secondMenuButton()
	{
		menuScreenActive (1);
	}
	public void thirdMenuButton()
	{
		menuScreenActive (2);
	}
	public void fourthMenuButton()
	{
		menuScreenActive (3);
	}

	/// <summary>
	/// Shows the chosen screen with the active button sprite; the others are hidden and take the
	/// inactive sprite.
	/// </summary>
	private void menuScreenActive(int screenNumber)
	{
		for (int g = 0; g < menuScreens.Length; g++) // This will swich the  menu buttons on click
		{
			// An index outside the array matches no g, so every screen is hidden and every tab
			// takes its inactive sprite.
			if (g == screenNumber) 
			{
				menuScreens [g].gameObject.SetActive (true);
				menuScreens [g].transform.parent.GetComponent<Image> ().sprite = activeMenuButtons [g];
			}
			else 
			{
				menuScreens [g].gameObject.SetActive (false);
				menuScreens [g].transform.parent.GetComponent<Image> ().sprite = inActiveMenuButtons [g];
			}
		}
	}
	#endregion



	#region BuyMethods

	/// <summary>
	/// Persists level, value, cost and the unlock field after the shared purchase step, then
	/// refreshes the labels and plays the camera effect.
	/// </summary>
	public void buySpeed()
	{
		topSpeed = InAppPurchase (topSpeed);

		PlayerPrefs.SetInt ("topSpeedLevel" , topSpeed.level);
		PlayerPrefs.SetInt ("topSpeedCurrentValue" , (int)topSpeed.currentValue);
		PlayerPrefs.SetInt ("topSpeedCost" , topSpeed.cost);
		PlayerPrefs.SetInt ("topSpeedUnlocked" , topSpeed.unlockPercentage);
		UpdateTopSpeed ();

		CamController.instance.BuyFinishEffect ();
	}
		
	/// <summary>
	/// Same save sequence as buySpeed, but without the camera effect.
	/// </summary>
	public void buyBoost()
	{
		boostPower = InAppPurchase (boostPower);
		PlayerPrefs.SetInt ("boostPowerLevel" , boostPower.level);
		PlayerPrefs.SetInt ("boostPowerCurrentValue" , (int)boostPower.currentValue);
		PlayerPrefs.SetInt ("boostPowerCost" , boostPower.cost);
		PlayerPrefs.SetInt ("boostPowerUnlocked" , boostPower.unlockPercentage);
		UpdateBoostPower ();

	}

	public void buyEarningIncrement()
	{
		earningAmount = InAppPurchase (earningAmount);
		PlayerPrefs.SetInt ("earningAmountLevel" , earningAmount.level);
		PlayerPrefs.SetInt ("earningAmountCurrentValue" , (int)earningAmount.currentValue);
		PlayerPrefs.SetInt ("earningAmountCost" , earningAmount.cost);
		PlayerPrefs.SetInt ("earningAmountUnlocked" , earningAmount.unlockPercentage);
		UpdateEarnings ();

		CamController.instance.BuyFinishEffect ();
	}
	/// <summary>
	/// Example with the top-speed defaults (level 1, cost 10, increment 20, value 120): debits 10,
	/// then value 140, level 2, cost 10 + 2×100 = 210. The next buy debits 210 and sets cost 510.
	/// </summary>
	InAppProduct InAppPurchase(InAppProduct product)
	{
		ScoreManager.instance.debitEarnings (product.cost);
		product.currentValue += product.incrementValue;
		product.level++;
		product.cost  += product.level * 100;

		return product;
	}

	#endregion
	void LateUpdate()
	{
	}

	/// <summary>
	/// Credits the amount once and clears OffTimeCalculator's offlineMinutes along with earnedAmt.
	/// </summary>
	public void collectOfflineEarnings()
	{
		ScoreManager.instance.creditEarnings (earnedAmt);
		earnedAmt = 0;
		OffTimeCalculator.instance.offlineMinutes = 0;
		offlinePopUp.SetActive (false);
	}

	/// <summary>
	/// Only launches the video; any credit waits for OnRewarded.
	/// </summary>
	public void collectDoubleOfflineEarnings()
	{
		JCBridge.LaunchRewardVideoAd ();
	}
	/// <summary>
	/// Anything other than a Rewarded status discards the offline earnings entirely, not just the
	/// doubling.
	/// </summary>
	public void OnRewarded()
	{
		if (JCBridge.rewardVideoStatus == JCBridge.RewardVideoStatus.Rewarded) 
		{
			// A rewarded view credits twice the held amount; for example, 300 pays 600.
			ScoreManager.instance.creditEarnings (earnedAmt * 2);
			earnedAmt = 0;
			OffTimeCalculator.instance.offlineMinutes = 0;
			offlinePopUp.SetActive (false);
		}
		else 
		{
			rejectOfflineEarnings ();
		}


	}

	public void rejectOfflineEarnings()
	{
		earnedAmt = 0;
		OffTimeCalculator.instance.offlineMinutes = 0;
		offlinePopUp.SetActive (false);
	}

	/// <summary>
	/// Loads the scene at build index 1.
	/// </summary>
	public void playerSelectClicked()
	{
		SoundManager.PlaySfx ("button");
		SceneManager.LoadScene(1);
	}
	/// <summary>
	/// Refreshes the speed, boost and earnings labels on start.
	/// </summary>
	void UpdateMenuScreenButtons()
	{		
			// Sets the same three labels as UpdateTopSpeed, and the earnings lines below match
			// UpdateEarnings.
			topSpeedLevel.text   = topSpeed.level.ToString ();
			topSpeedValue.text   = topSpeed.currentValue.ToString() + " mph";
			SpeedCost.text   = "$" + topSpeed.cost.ToString();

			UpdateBoostPower ();


			earningIncrementLevel.text   = earningAmount.level.ToString ();
			earningIncrementValue.text   = "$" + earningAmount.currentValue.ToString() + "/hr";
			incrementCost.text = "$" + earningAmount.cost.ToString();

	}
}
