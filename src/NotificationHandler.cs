using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NotificationHandler : MonoBehaviour {

	public static event System.Action<PlayerData,int> ShowGamePlayNotification=delegate{};
	int current_X_Value=0;
	[HideInInspector]public int isNotificationInProgress=0;//0=false,1=inprogress
	public static bool stopCheckingNotification=false;
	public static NotificationHandler instance;
	bool trackingInProgress;//tells recursive call of tracking is in progress or not.

	void Awake ()
	{
		if(instance==null)
		{
			instance=this;
			SceneManager.sceneLoaded+=OnSceneLoaded;
		}
		else
		{

			return;
		}
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{

		if(!trackingInProgress)
		{
			InvokeRepeating("TrackStatus",1,1);
			trackingInProgress=true;
		}

		stopCheckingNotification=false;

		if(isNotificationInProgress!=-1)
		{
			isNotificationInProgress=0;
		}
	}

	void Start ()
	{
		LaunchNotification.OnCompleteNotification+=OnCompleteNotificationEvent;

	}


	/// <summary>
	/// Tracks the status of different player behaviour and update its current status value.
	/// </summary>
	void TrackStatus()
	{
		// Slot 0 is skipped in both loops here. Stats are stored at player index + 1.
		if(PlayerList.instance!=null)
		{
			// Runs once per second from InvokeRepeating: reads each player's counter into
			// current_X_Value and checks it against the player's unlock value.
			for(int i=1;i<PlayerList.instance.players.Count;i++)
			{
				//check stoped from other scene
				if(!stopCheckingNotification)
				{
					switch(PlayerList.instance.players[i]._unlockType)
					{
					case PlayerData.UnlockType.Jump_X_times:
						current_X_Value=GameStatistics.Jump_X_times;
						break;
					case PlayerData.UnlockType.Die_X_Times:
						current_X_Value=GameStatistics.Die_X_Times;
						break;
					case PlayerData.UnlockType.Five_Levels_Passed:
						current_X_Value=GameStatistics.Five_Levels_Passed;
						break;
					case PlayerData.UnlockType.Hit_Obstacles_X_Times:
						current_X_Value=GameStatistics.Hit_Obstacles_X_Times;
						break;
					case PlayerData.UnlockType.Hit_Opponents_X_Times:
						current_X_Value=GameStatistics.Hit_Opponents_X_Times;
						break;
					case PlayerData.UnlockType.Perfect_Levels_X_Times:
						current_X_Value=GameStatistics.Perfect_Levels_X_Times;
						break;
					case PlayerData.UnlockType.Reach_X3_Speed_X_Times:
						current_X_Value=GameStatistics.Reach_X3_Speed_X_Times;
						break;
					case PlayerData.UnlockType.Reach_X5_Speed_X_Times:
						current_X_Value=GameStatistics.Reach_X5_Speed_X_Times;
						break;
					case PlayerData.UnlockType.Reach_X7_Speed_X_Times:
						current_X_Value=GameStatistics.Reach_X7_Speed_X_Times;
						break;
					case PlayerData.UnlockType.Earn_Money_X_Times:
						current_X_Value=GameStatistics.Earn_Money_X_Times;
						break;
					case PlayerData.UnlockType.Unlock_with_X_consecutive_days:
						current_X_Value=PlayerPresfManager.playersStatsValue[i+1]<=0?PlayerPresfManager.Prefs_ConsecutiveDay:PlayerList.instance.players[i].valueToUnlock;
						break;
					}
					CheckPlayerStats(i);
				}

			}
		}
	}



	/// <summary>
	/// Unlocks only money- and opponent-based players immediately. Each successful check sets
	/// isNotificationInProgress to 1, so at most one unlock happens per call.
	/// </summary>
	public void ImediateTrackStatus()
	{
		for(int i=1;i<PlayerList.instance.players.Count;i++)
		{

			if(PlayerList.instance.players[i]._unlockType==PlayerData.UnlockType.Earn_Money_X_Times)
			{
				current_X_Value=GameStatistics.Earn_Money_X_Times;

				CheckPlayerStats(i);
			}
			else if(PlayerList.instance.players[i]._unlockType==PlayerData.UnlockType.Hit_Opponents_X_Times)
			{
				current_X_Value=GameStatistics.Hit_Opponents_X_Times;

				CheckPlayerStats(i);
			}

		}
	}


	/// <summary>
	/// Checks the player stats and launch unlock alert of required.
	/// </summary>
	/// <param name="i">The index player data</param>
	void CheckPlayerStats(int i)
	{
		// Only players that are still locked (stat of 0 or lower) qualify, and only when no
		// notification is showing; -1 in isNotificationInProgress also blocks this.
		if(PlayerPresfManager.playersStatsValue[i+1]<=0 && isNotificationInProgress==0 )
		{
			if(current_X_Value>=PlayerList.instance.players[i].valueToUnlock)
			{
				isNotificationInProgress=1;
				print("current_X_Value  "+current_X_Value+"  i "+ i);
				UnlockNewPlayer(i);
			}

		}
	}


	/// <summary>
	/// this function is called when new player is unlocked
	/// </summary>
	public void UnlockNewPlayer(int indx)
	{

		print("UnlockNewPlayer "+indx);
		// Raises the event before saving the stat, so handlers still see the player as locked.
		ShowGamePlayNotification(PlayerList.instance.players[indx],indx);
		PlayerPresfManager.Prefs_SetPlayerStats(indx+1,1);

	}


	/// <summary>
	/// OnCompleteNotificationEvent is called when launch notification animation is completed
	/// </summary>
	void OnCompleteNotificationEvent()
	{
			StartCoroutine(	ResetNotification());
	}

	/// <summary>
	/// The one-second gap keeps a new notification from starting on the same frame the previous one
	/// closes.
	/// </summary>
	IEnumerator ResetNotification()
	{
		yield return new WaitForSeconds(1f);
		isNotificationInProgress=0;
	}




	void OnDestroy()
	{
		LaunchNotification.OnCompleteNotification-=OnCompleteNotificationEvent;
		if(instance==this)
		{
			SceneManager.sceneLoaded-=OnSceneLoaded;
		}
	}
}
