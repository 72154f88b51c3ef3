// Stand-in for the Unity engine: the UI components (plain state; buttons and toggles call their
// listeners), the event system's pointer interfaces, and the social platform with a local sign-in
// that succeeds and keeps scores and achievement progress in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Canvas : Behaviour { public float planeDistance = 100f; public Camera worldCamera; }
	public class CanvasGroup : Component { public float alpha = 1f; }
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		public Vector2 delta;
		public bool dragging;
		public GameObject pointerPress;
	}
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { }
	public interface IPointerExitHandler : IEventSystemHandler { }
	public interface IBeginDragHandler : IEventSystemHandler { }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	/// <summary>
	/// These graphics only hold their fields; nothing is laid out or drawn, unlike Unity's UI.
	/// </summary>
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}
	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		float fill = 1f;
		/// <summary>Clamped to 0..1, as the engine's image does.</summary>
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Texture mainTexture => texture;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group;
		bool on;
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (on && group != null) group.Notify(this);
				onValueChanged.Invoke(on);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		internal void Notify(Toggle t)
		{
			foreach (Toggle other in Object.FindObjectsOfType<Toggle>().Where(o => o.group == this && o != t)) other.isOn = false;
		}
	}

	public class InputField : Selectable
	{
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public Graphic placeholder;
		string value = "";
		public string text { get { return value; } set { this.value = value ?? ""; onValueChanged.Invoke(this.value); } }
	}

	public class Slider : Selectable
	{
		public float minValue, maxValue = 1f;
	}

	public class LayoutGroup : UIBehaviour { }
	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;
	}

	public class BaseMeshEffect : UIBehaviour { }
	public class Shadow : BaseMeshEffect
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
	}
	public class Outline : Shadow { }
}

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { Today, Week, AllTime }

	public interface IUserProfile { string userName { get; } string id { get; } }
	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool underage { get; }
	}
	public interface IScore
	{
		string leaderboardID { get; set; }
		long value { get; set; }
		int rank { get; }
	}
	public interface ILeaderboard
	{
		string id { get; set; }
		IScore[] scores { get; }
		void LoadScores(Action<bool> callback);
	}
	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		DateTime lastReportedDate { get; }
	}

	/// <summary>The local platform: sign-in always succeeds; scores and progress stay in memory and are read back.</summary>
	public class Local
	{
		internal static readonly List<IScore> Scores = new List<IScore>();
		internal static readonly Dictionary<string, double> Progress = new Dictionary<string, double>();
		internal static readonly LocalUser User = new LocalUser();

		/// <summary>A fresh platform: no one signed in, no scores, no progress (Engine.Reset).</summary>
		internal static void Clear() { Scores.Clear(); Progress.Clear(); User.signedIn = false; }

		internal class LocalUser : ILocalUser
		{
			internal bool signedIn;
			public string userName => "LocalUser";
			public string id => "0";
			public bool underage => false;
			public bool authenticated => signedIn;
			public void Authenticate(Action<bool> callback) { signedIn = true; callback?.Invoke(true); }
		}

		internal class Score : IScore
		{
			public string leaderboardID { get; set; }
			public long value { get; set; }
			public int rank => Scores.Where(s => s.leaderboardID == leaderboardID).OrderByDescending(s => s.value).ToList().IndexOf(this) + 1;
			public void ReportScore(Action<bool> callback) { Scores.Add(this); callback?.Invoke(true); }
			public override string ToString() => "Rank: '" + rank + "' Value: '" + value + "' Leaderboard: '" + leaderboardID + "'";
		}

		internal class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public IScore[] scores { get; private set; } = new IScore[0];
			public void LoadScores(Action<bool> callback)
			{
				scores = Scores.Where(s => s.leaderboardID == id).OrderByDescending(s => s.value).ToArray();
				callback?.Invoke(true);
			}
		}

		internal class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed => percentCompleted >= 100.0;
			public DateTime lastReportedDate { get; set; } = DateTime.Now;
		}
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ILocalUser localUser => Local.User;
		public static ILeaderboard CreateLeaderboard() => new Local.Leaderboard();
		public static IAchievement CreateAchievement() => new Local.Achievement();
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!Local.User.authenticated) { callback?.Invoke(false); return; }
			new Local.Score { leaderboardID = board, value = score }.ReportScore(callback);
		}
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!Local.User.authenticated) { callback?.Invoke(false); return; }
			Local.Progress[achievementID] = progress;
			callback?.Invoke(true);
		}
		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback?.Invoke(Local.Progress.Select(p => (IAchievement)new Local.Achievement { id = p.Key, percentCompleted = p.Value }).ToArray());
		}
		public static void LoadScores(string board, Action<IScore[]> callback)
		{
			callback?.Invoke(Local.Scores.Where(s => s.leaderboardID == board).OrderByDescending(s => s.value).ToArray());
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		/// <summary>Prints the board with its scores, best first.</summary>
		public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope)
		{
			// Unity opens Game Center's leaderboard screen here; this stub only logs the board,
			// ignores timeScope and lists every score reported during the run.
			Debug.Log("Leaderboard " + leaderboardID + ":");
			Social.LoadScores(leaderboardID, scores => { foreach (IScore s in scores) Debug.Log("  " + s.rank + ". " + s.value); });
		}
	}
}
