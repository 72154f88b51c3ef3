// The host's build of scene 0's retention parts: the notification canvas that survives loads (the
// day notice, the unlock alert, the streak and the unlock checks, the characters' PlayerList) and
// the daily reward panel.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static partial class FirstScene
{
	static void BuildNotifications()
	{
		GameObject root = Kit.Obj("LaunchNotification", null, typeof(RectTransform), typeof(Canvas));
		var ln = root.AddComponent<LaunchNotification>();
		root.AddComponent<TimeManager>();
		root.AddComponent<NotificationHandler>();
		ln.canvas = root.GetComponent<Canvas>();
		ln.playerlist = Characters.BuildPlayerList(root.transform);

		Transform note = Kit.UI("Notification", root.transform).transform;
		ln.notificationRectTransform = (RectTransform)note;
		ln.notificationDisText = Kit.Text("NotificationText", note);
		ln.notificationDayText = Kit.Text("NotificationDayText", note);
		ln.notificationRefImg = Kit.RawImage("NotificationImage", note);
		ln.notificationspawnPoint = Kit.Obj("NotificationSpawnPoint", note).transform;

		ln.unlockAlert = (RectTransform)Kit.UI("UnlockAlert", root.transform).transform;
		Transform panel = Kit.UI("UnlockAlertPanel", ln.unlockAlert).transform;
		ln.name_unlockAler_Text = Kit.Text("UnlockName", panel);
		ln.unlockAlertDisText = Kit.Text("UnlockMission", panel);
		ln.alertRefImg = Kit.RawImage("UnlockImage", panel);
		ln.unlockSpawnPoint = Kit.Obj("UnlockSpawnPoint", panel).transform;
		Kit.Button("CloseUnlockAlert", panel, ln.DeactiveUnlockAlert);
		Kit.Obj<MapBackgroundAnimation>("MapBackground");
	}

	/// <summary>The reward panel: a backdrop with the heading, the tile row and the flying coins text; the day tile is a prefab.</summary>
	static void BuildDailyReward()
	{
		Transform canvas = Kit.Obj("DailyRewardCanvas", null, typeof(RectTransform), typeof(Canvas)).transform;
		GameObject backdrop = Kit.UI("DailyReward", canvas, typeof(RawImage));
		Transform panel = Kit.UI("DailyRewardPanel", backdrop.transform).transform;
		var handler = backdrop.AddComponent<DailyRewardHandler>();
		handler.bg = (RectTransform)Kit.UI("Days", panel).transform;
		handler.heading = Kit.Text("DailyRewardHeading", backdrop.transform, "Daily Reward");
		handler.rewardText = Kit.Text("RewardCoins", backdrop.transform);

		GameObject tile = Kit.UI("Day", null, typeof(CanvasGroup));
		var day = tile.AddComponent<DailyReward>();
		day.text_day = Kit.Text("DayText", tile.transform);
		day.text_reward = Kit.Text("RewardText", tile.transform);
		day.star = (RectTransform)Kit.UI("Star", tile.transform).transform;
		day.done = Kit.RawImage("Done", tile.transform);
		Kit.Text("DoneText", day.done.transform);
		day.claim = (RectTransform)Kit.Button("Claim", tile.transform).transform;
		handler.reward = Kit.Prefab(tile).transform;
	}
}

/// <summary>
/// Stands in for the map background's animation clip and the event at its end: on each visit to
/// the map, once the clip has played, the surviving LaunchNotification gets OnBgAnimationCompleted.
/// </summary>
public class MapBackgroundAnimation : MonoBehaviour
{
	public float length = 2f;

	IEnumerator Start()
	{
		yield return new WaitForSeconds(length);
		LaunchNotification.instance.SendMessage("OnBgAnimationCompleted");
	}
}
