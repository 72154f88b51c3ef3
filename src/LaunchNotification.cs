/*
 * A persistent singleton that shows two kinds of sliding alerts: a timed notification panel and an
 * unlock alert. The notification panel is raised by NotificationHandler for gameplay unlocks and
 * by TimeManager for consecutive-day streaks. The unlock alert works through a queue of player
 * indices. Awake keeps the first instance across scene loads and subscribes to the scene,
 * notification and streak events. When the scene that was active at launch loads again,
 * OnSceneLoaded rebinds the canvas camera and rebuilds the unlocked and locked lists from
 * PlayerPresfManager stats. The panel's slide-in, stay and slide-out are chained by iTween
 * oncomplete callbacks and end in OnCompleteNotification, which NotificationHandler uses to clear
 * its busy flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LaunchNotification : MonoBehaviour {
	/// <summary>
	/// When ticked, the first instance wipes every PlayerPrefs key in Awake before
	/// PlayerPresfManager.Init runs.
	/// </summary>
	public bool deletePrefs = false;
	public RectTransform notificationRectTransform;
	/// <summary>
	/// On-screen local position of the notification panel, captured in Start; the panel tweens
	/// between it and a spot above the screen.
	/// </summary>
	Vector3 acutalPos;
	/// <summary>
	/// Local position 1.2 screen heights above centre, so 1920 pixels high gives y=2304; both
	/// panels slide out to it.
	/// </summary>
	Vector3 outOfScreenPos;

	public Text notificationDisText;
	public Text notificationDayText;
	public Text unlockAlertDisText;
	public Text name_unlockAler_Text;

	public float alertLauchDur=1;
	public float stayDuration=1;

	/// <summary>
	/// Each event starts with an empty delegate so it can be invoked with no subscribers and no
	/// null check.
	/// </summary>
	public static event System.Action OnCompleteNotification = delegate{};
	public static event System.Action OnLaunchUnlockAlert = delegate{};
	public static event System.Action LaunchRewardAlert = delegate{};
	public static event System.Action OnPlayerChanged=delegate{};

	public Transform notificationspawnPoint;
	public Transform unlockSpawnPoint;

	public RectTransform unlockAlert;
	Vector3 unlockAlertActualPos;

	public PlayerList playerlist;

	public static LaunchNotification instance;
	public Canvas canvas ;

	GameObject plr;
	GameObject plrUnlockAlert;

	/// <summary>
	/// Zero-based indices into playerlist.players whose unlock alert is waiting; displayCount is
	/// the position of the next one to show.
	/// </summary>
	List<int> unlockPlayerIndex;
	List<int> lockedPlayersList;

	/// <summary>
	/// Static, and reset to 0 on every scene load and whenever the queue drains.
	/// </summary>
	static int displayCount=0;
	string launchNotificationSceneName;


	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		// Later copies destroy themselves, so only the first instance survives scene loads and
		// holds the event subscriptions.
		if(instance==null)
		{
			//Clear prefs
			if(deletePrefs)
			{
				PlayerPrefs.DeleteAll();
				print("Deleted Prefs");
			}
			instance=this;
			//Player pres initialisation
			PlayerPresfManager.Init(playerlist.players.Count);
			// Saved so ResetPlaneDistance can restore it after OnGamePaused sets it to 0.
			actualPlaneDistance = canvas.planeDistance;
			DontDestroyOnLoad(gameObject);

			unlockPlayerIndex=new List<int>();
			lockedPlayersList=new List<int>();

			unlockAlert.gameObject.SetActive(false);

			// The scene active at first Awake counts as the main screen; unlock checks in
			// OnSceneLoaded and CheckOnConsecutiveDay run only when it is active again.
			launchNotificationSceneName=SceneManager.GetActiveScene().name;

			notificationspawnPoint.gameObject.SetActive(false);
			unlockSpawnPoint.gameObject.SetActive(false);

			notificationRectTransform.gameObject.SetActive(false);
			unlockAlertActualPos=unlockAlert.localPosition;

			notificationRectTransform=notificationRectTransform.GetComponent<RectTransform>();
			outOfScreenPos=new Vector3(0, Screen.height*1.2f, 0);

			// Removed in OnDestroy, and only when this object is the instance.
			SceneManager.sceneLoaded += OnSceneLoaded;
			NotificationHandler.ShowGamePlayNotification+=OnShowGamePlayNotification;
			TimeManager.OnconsecutiveDay+=OnconsecutiveDayEvent;

		}
		else
		{
			Destroy(gameObject);
		}
	}
	void Start ()
	{
		notificationRectTransform = notificationRectTransform.GetComponent<RectTransform>();
		// Read in Start, then the panel is parked above the screen so ShowDialogue's first tween
		// slides it down into place.
		acutalPos=notificationRectTransform.localPosition;
		notificationRectTransform.localPosition =new Vector3(acutalPos.x,Screen.height*1.2f,acutalPos.z);
		outOfScreenPos=new Vector3(0, Screen.height*1.2f, 0);

		playerDataAdded=false;

		// ResetCounter zeroes countMainScreenEntry when the daily reward closes.
		DailyRewardHandler.OnRewardClosed +=ResetCounter;

		int counter=PlayerPrefs.GetInt("UnlockAlertCounter",4);
	}





	public void ShowDialogue(string dis)
	{
		// Slides the panel in with the text, then RetunBack slides it out.
		notificationDisText.text=dis;
		notificationRectTransform.gameObject.SetActive(true);
		if(notificationCamera!=null)
			notificationCamera.gameObject.SetActive(true);
		// The oncomplete callback is found by method name, so renaming RetunBack silently ends the
		// chain.
		iTween.MoveTo(notificationRectTransform.gameObject,iTween.Hash("position",acutalPos,"time",alertLauchDur,"easeType", iTween.EaseType.linear,"islocal",true,"oncomplete","RetunBack","oncompleteTarget",gameObject));
	}



	void RetunBack()
	{
		// The delay keeps the panel visible; with the defaults that is 1s in, 1s stay and 1s out,
		// 3s in all.
		iTween.MoveTo(notificationRectTransform.gameObject,iTween.Hash("position",outOfScreenPos,"time",alertLauchDur,"delay",stayDuration,"easeType", iTween.EaseType.linear,"islocal",true,"oncomplete","OnReturnBack","oncompleteTarget",gameObject));
	}
	void OnReturnBack()
	{


		notificationRectTransform.gameObject.SetActive(false);
		// The camera is hidden only when tracking hasn't been stopped and the camera isn't on the
		// MainScreen layer.
		if(notificationCamera!=null && !NotificationHandler.stopCheckingNotification && notificationCamera.gameObject.layer!=LayerMask.NameToLayer("MainScreen"))
		{notificationCamera.gameObject.SetActive(false);}
		// NotificationHandler resets isNotificationInProgress one second after this event.
		OnCompleteNotification();
		if(plr!=null)
			Destroy(plr.gameObject);

	}


	void OnconsecutiveDayEvent(int days)
	{

		string daysStr=string.Empty;
		// For example, 3 gives "3rd Consecutive Day..."; 0 or less gets no suffix.
		if(days==1)
			daysStr="st";
		else if(days==2)
			daysStr="nd";
		else if(days==3)
			daysStr="rd";
		else if(days>=4)
			daysStr="th";

		string notification=days+"" +daysStr+" Consecutive Day...";
		notificationDayText.gameObject.SetActive(true);
		notificationDayText.text=""+days;
		CheckOnConsecutiveDay();

		// The dialogue is shown only when NotificationHandler is idle. The value -1 marks a streak
		// notification, and NotificationHandler.OnSceneLoaded leaves -1 untouched.
		if(NotificationHandler.instance.isNotificationInProgress==0)
		{
			NotificationHandler.instance.isNotificationInProgress=-1;
			// Streak notifications show no character image.
			notificationRefImg.enabled=false;
			ShowDialogue(notification);
		}

	}

	public void DeactiveUnlockAlert()
	{
		// Stopping the slide-in first keeps the two tweens from fighting; DisableUnlockAlert runs
		// when the slide-out ends.
		iTween.Stop(unlockAlert.GetChild(0).gameObject);
		iTween.MoveTo(unlockAlert.GetChild(0).gameObject,iTween.Hash("position",outOfScreenPos,"time",0.2f,"easeType", iTween.EaseType.linear,"islocal",true,"oncomplete","DisableUnlockAlert","oncompleteTarget",gameObject));

	}


	public void LaunchUnlockAlert()
	{

		// isUnlockAlertInProgess works as a lock: 0 means idle, 1 means an alert is showing.
		// DisableUnlockAlert sets it back to 0 and moves to the next queued index; with nothing
		// queued it goes back to 0 at once.
		if(isUnlockAlertInProgess==0)
		{
			isUnlockAlertInProgess=1;
			OnLaunchUnlockAlert();
			int index=0;
			PlayerData playerData=null;
			if(plrUnlockAlert!=null)
				Destroy(plrUnlockAlert.gameObject);
			print("displayCount "+displayCount+"unlockPlayerIndex "+unlockPlayerIndex.Count);
			// Example: with unlockPlayerIndex [2,5] and displayCount 0, index becomes 3 and
			// playerData is players[2], since stats are keyed by index+1.
			if(unlockPlayerIndex.Count>displayCount )
			{
				print(alertRefImg);
				index=unlockPlayerIndex[displayCount]+1;
				playerData=playerlist.players[index-1];
				name_unlockAler_Text.text=playerData.playerName;

				unlockAlert.gameObject.SetActive(true);
				// The alert starts below the screen and rises to unlockAlertActualPos in 0.2s.
				unlockAlert.GetChild(0).localPosition=new Vector3(0,-Screen.height*1.2f,0);
				iTween.MoveTo(unlockAlert.GetChild(0).gameObject,iTween.Hash("position",unlockAlertActualPos,"time",0.2f,"easeType", iTween.EaseType.linear,"islocal",true));
				unlockAlertDisText.text=UnlockDiscription.GetUnlockDis(false,playerData._unlockType,playerData.valueToUnlock);
				plrUnlockAlert=Instantiate(playerData.gameObject,playerData.transform.position,playerData.transform.rotation);
				plrUnlockAlert.transform.SetParent(unlockSpawnPoint.parent.transform);
				plrUnlockAlert.transform.localPosition=unlockSpawnPoint.localPosition;
				plrUnlockAlert.transform.localScale=unlockSpawnPoint.localScale;
				// Advanced now so DisableUnlockAlert can tell whether any entries remain.
				displayCount++;
				PlayerPresfManager.Prefs_SetPlayerStats(index,(int)PlayerStatsEnum.PlayerStats.displayedUnlockedAlert);
				SetLayerRecursively(plrUnlockAlert);
				alertRefImg.texture= playerData.characterTexture;

			}
			else
				isUnlockAlertInProgess=0;
		}
	}

	void DisableUnlockAlert()
	{

		// The lock is released first so the chained LaunchUnlockAlert call passes its gate.
		isUnlockAlertInProgess=0;

		unlockAlert.gameObject.SetActive(false);

		if(unlockPlayerIndex.Count>displayCount )
		{
			LaunchUnlockAlert();
		}
		else
		{

			if(notificationCamera!=null && notificationCamera.gameObject.layer!=LayerMask.NameToLayer("MainScreen"))
			{notificationCamera.gameObject.SetActive(false);}


			// Once the queue is drained, the list and counter are cleared and NotificationHandler
			// may track again.
			unlockPlayerIndex.Clear();
			displayCount=0;
			NotificationHandler.stopCheckingNotification=false;
			if(plrUnlockAlert!=null)
				Destroy(plrUnlockAlert.gameObject);

			print("ad.....");

		}
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		//reset max plane distance
		ResetPlaneDistance();

		displayCount=0;

		// If several cameras are on the Notification or MainScreen layer, the last one in the
		// array wins.
		Camera[] camList=Camera.allCameras;

		for(int i=0;i<camList.Length;i++)
		{
			if( camList[i].gameObject.layer==LayerMask.NameToLayer("Notification") || camList[i].gameObject.layer==LayerMask.NameToLayer("MainScreen"))
			{

				canvas.worldCamera=camList[i];
				notificationCamera=camList[i];

				if(camList[i].gameObject.layer!=LayerMask.NameToLayer("MainScreen"))
				{notificationCamera.gameObject.SetActive(false);}

			}
		}
		// With a single camera, the canvas uses it and the camera is moved onto the Notification
		// layer.
		if(camList.Length==1)
		{

			canvas.worldCamera=camList[0];
			SetLayerRecursively(camList[0].gameObject);
		}
		// A non-null plr means a gameplay notification was mid-show at the scene change: the tween
		// is stopped, the panel parked and the character destroyed.
		if(plr!=null)
		{

			iTween.Stop(notificationRectTransform.gameObject);
			notificationRectTransform.localPosition =new Vector3(acutalPos.x,Screen.height*1.2f,acutalPos.z);
			notificationRectTransform.gameObject.SetActive(false);
			DestroyObject(plr.gameObject);
		}

		int streakProgress=0;

		if(launchNotificationSceneName==SceneManager.GetActiveScene().name)
		{
			countMainScreenEntry++;
			unlockPlayerIndex.Clear();
			lockedPlayersList.Clear();
			for(int i=0;i<playerlist.players.Count;i++)
			{
				// For a locked streak player, the ternary always yields Prefs_ConsecutiveDay
				// because the stat is already <=0. For example, a streak of 5 against
				// valueToUnlock 3 sets the stat to 1.
				if(playerlist.players[i]._unlockType==PlayerData.UnlockType.Unlock_with_X_consecutive_days && PlayerPresfManager.playersStatsValue[i+1]<=0)
				{
					streakProgress=PlayerPresfManager.playersStatsValue[i+1]<=0?PlayerPresfManager.Prefs_ConsecutiveDay:playerlist.players[i].valueToUnlock;
					if(streakProgress>=playerlist.players[i].valueToUnlock)
					{
						PlayerPresfManager.Prefs_SetPlayerStats(i+1,1);
					}
				}


				// A stat of 1 queues an alert and -1 records the player as locked; stats use key
				// i+1 while the lists hold i.
				if(PlayerPresfManager.playersStatsValue[i+1]==1)
				{
					unlockPlayerIndex.Add(i);
				}
				else if(PlayerPresfManager.playersStatsValue[i+1]==-1)
				{
					lockedPlayersList.Add(i);
				}
			}
			checkRewardAlert();
		}

	}

	void ResetCounter()
	{
		countMainScreenEntry=0;
	}

	void OnBgAnimationCompleted()
	{
		LaunchUnlockAlert();
		checkRewardAlert();
	}

	void checkRewardAlert()
	{
		// This fires only when no unlock is queued and the main screen has been entered at least
		// twice since ResetCounter: the first entry gives 1 (no), the second 2 (yes).
		if((unlockPlayerIndex.Count==0 && countMainScreenEntry>=2)){
			LaunchRewardAlert();
		}
	}

	IEnumerator LaunchUnlockAlertAfterDelay()
	{

		yield return new WaitForSeconds(1);
		// After one second, the alert launches only if one of these UI panels is active.
		if(LevelSelectionUImanager.instance.levelCompleteUI.activeSelf  || LevelSelectionUImanager.instance.levelFailedUI.activeSelf || LevelSelectionUImanager.instance.firstTimeUI.activeSelf || LevelSelectionUImanager.instance.offlineEarningsUI.activeSelf)
		{
			LaunchUnlockAlert();
		}
	}



	//Gameplay Notification

	void OnShowGamePlayNotification(PlayerData plrData,int indx)
	{
		notificationRefImg.texture=plrData.characterTexture;
		// The copy is destroyed in OnReturnBack, or in OnSceneLoaded if the scene changes first.
		plr=Instantiate(plrData.gameObject,plrData.transform.position,plrData.transform.rotation);
		SetLayerRecursively(plr);
		plr.transform.SetParent(notificationspawnPoint.parent.transform);
		plr.transform.localPosition=notificationspawnPoint.localPosition;
		plr.transform.localScale=notificationspawnPoint.localScale;
		string notification=UnlockDiscription.GetUnlockDis(false,plrData._unlockType,plrData.valueToUnlock);
		ShowDialogue(notification);

		notificationRefImg.enabled=true;
		notificationDayText.gameObject.SetActive(false);
		unlockPlayerIndex.Add(indx);


	}



	/// <summary>
	/// Puts the object and all its children on the "Notification" layer.
	/// </summary>
	void SetLayerRecursively(GameObject obj)
	{
		// Every descendant is relabelled so the Notification-layer camera renders the whole
		// hierarchy.
		obj.layer=LayerMask.NameToLayer("Notification");
		foreach( Transform child in obj.transform ) {
			SetLayerRecursively(child.gameObject);
		}
	}

	void CheckOnConsecutiveDay()
	{

		int streakProgress=0;
		if(launchNotificationSceneName==SceneManager.GetActiveScene().name)
		{
			for(int i=0;i<playerlist.players.Count;i++)
			{
				if(playerlist.players[i]._unlockType==PlayerData.UnlockType.Unlock_with_X_consecutive_days && PlayerPresfManager.playersStatsValue[i+1]<=0)
				{
					// The same streak rule as OnSceneLoaded, but here the index is queued and the
					// alert launched at once.
					streakProgress=PlayerPresfManager.playersStatsValue[i+1]<=0?PlayerPresfManager.Prefs_ConsecutiveDay:playerlist.players[i].valueToUnlock;
					if(streakProgress>=playerlist.players[i].valueToUnlock)
					{
						PlayerPresfManager.Prefs_SetPlayerStats(i+1,1);
						unlockPlayerIndex.Add(i);
					}
				}
			}
			LaunchUnlockAlert();

		}
	}

	public static bool dontLauncAlert=false;
	static int countMainScreenEntry=0;//This varible stores how many times player enter in main screen scene. It is needed to display reward alert on second time.
	int isUnlockAlertInProgess;//0=false,1=inprogress

	#region New

	public RawImage notificationRefImg;
	public RawImage alertRefImg;

	bool playerDataAdded;

	float actualPlaneDistance;
	Camera notificationCamera;
	void OnGamePaused(){
		// Restored on the next scene load by ResetPlaneDistance.
		canvas.planeDistance = 0;
	}

	void ResetPlaneDistance(){
		canvas.planeDistance = actualPlaneDistance;
	}
	#endregion

	void OnDestroy()
	{

		// Duplicates never subscribed, because Awake destroyed them, so only the kept instance
		// unsubscribes.
		if(instance==this)
		{
			TimeManager.OnconsecutiveDay-=OnconsecutiveDayEvent;
			SceneManager.sceneLoaded-=OnSceneLoaded;

			NotificationHandler.ShowGamePlayNotification-=OnShowGamePlayNotification;
				DailyRewardHandler.OnRewardClosed -=ResetCounter;

		}
	}

}
