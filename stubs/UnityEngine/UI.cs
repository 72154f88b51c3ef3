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
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour { public RenderMode renderMode; public float planeDistance = 100f; public int sortingOrder; public Camera worldCamera; }
	public class CanvasGroup : Component { public float alpha = 1f; public bool interactable = true; public bool blocksRaycasts = true; }
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		public Vector2 position, delta, pressPosition;
		public int pointerId, clickCount = 1;
		public bool dragging;
		public GameObject pointerPress, pointerDrag;
	}
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject go) { currentSelectedGameObject = go; }
	}
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;
		public RectTransform rectTransform => transform as RectTransform;
		public Canvas canvas => GetComponentInParent<Canvas>();
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color = new Color(color.r, color.g, color.b, alpha); }
		public void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) { color = target; }
		public void SetAllDirty() { }
	}
	public class MaskableGraphic : Graphic { public bool maskable = true; }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool resizeTextForBestFit;
		public float preferredWidth => text.Length * fontSize * 0.5f;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite;
		public Sprite overrideSprite;
		public Type type;
		public FillMethod fillMethod;
		float fill = 1f;
		/// <summary>Clamped to 0..1, as the engine's image does.</summary>
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
		public bool preserveAspect;
		public void SetNativeSize() { }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0, 0, 1, 1);
		public Texture mainTexture => texture;
		public void SetNativeSize() { }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		public void Select() { }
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
		public Graphic graphic;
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
		public bool allowSwitchOff;
		internal void Notify(Toggle t)
		{
			foreach (Toggle other in Object.FindObjectsOfType<Toggle>().Where(o => o.group == this && o != t)) other.isOn = false;
		}
		public void SetAllTogglesOff() { foreach (Toggle o in Object.FindObjectsOfType<Toggle>().Where(o => o.group == this)) o.isOn = false; }
	}

	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public int characterLimit;
		public Text textComponent;
		public Graphic placeholder;
		string value = "";
		public string text { get { return value; } set { this.value = value ?? ""; onValueChanged.Invoke(this.value); } }
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue, maxValue = 1f;
		public bool wholeNumbers;
		float v;
		public float value { get { return v; } set { float n = Mathf.Clamp(value, minValue, maxValue); if (n == v) return; v = n; onValueChanged.Invoke(v); } }
		public float normalizedValue { get { return maxValue > minValue ? (v - minValue) / (maxValue - minValue) : 0; } set { this.value = minValue + (maxValue - minValue) * value; } }
	}

	public class Scrollbar : Selectable { public float value; public float size; }

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public bool horizontal = true, vertical = true;
		public Vector2 normalizedPosition;
		public float horizontalNormalizedPosition, verticalNormalizedPosition;
		public Vector2 velocity;
		public void StopMovement() { velocity = Vector2.zero; }
	}

	public class LayoutGroup : UIBehaviour { }
	public class GridLayoutGroup : LayoutGroup
	{
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;
		public Constraint constraint;
		public int constraintCount = 2;
	}
	public class HorizontalLayoutGroup : LayoutGroup { public float spacing; }
	public class VerticalLayoutGroup : LayoutGroup { public float spacing; }
	public class ContentSizeFitter : UIBehaviour { }
	public class LayoutElement : UIBehaviour { public float preferredWidth, preferredHeight; }
	public class Mask : UIBehaviour { public bool showMaskGraphic = true; }

	public class BaseMeshEffect : UIBehaviour { }
	public class Shadow : BaseMeshEffect
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
		public Vector2 effectDistance = new Vector2(1, -1);
		public bool useGraphicAlpha = true;
	}
	public class Outline : Shadow { }

	public class CanvasScaler : UIBehaviour { public Vector2 referenceResolution = new Vector2(1080, 1920); }
	public class GraphicRaycaster : UIBehaviour { }
}

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { Today, Week, AllTime }
	public enum UserScope { Global, FriendsOnly }

	public interface IUserProfile { string userName { get; } string id { get; } bool isFriend { get; } }
	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		bool underage { get; }
	}
	public interface IScore
	{
		string leaderboardID { get; set; }
		long value { get; set; }
		string userID { get; }
		int rank { get; }
		void ReportScore(Action<bool> callback);
	}
	public interface ILeaderboard
	{
		string id { get; set; }
		IScore[] scores { get; }
		TimeScope timeScope { get; set; }
		void LoadScores(Action<bool> callback);
	}
	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		DateTime lastReportedDate { get; }
		void ReportProgress(Action<bool> callback);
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
			public bool isFriend => false;
			public bool underage => false;
			public bool authenticated => signedIn;
			public void Authenticate(Action<bool> callback) { signedIn = true; callback?.Invoke(true); }
		}

		internal class Score : IScore
		{
			public string leaderboardID { get; set; }
			public long value { get; set; }
			public string userID => User.id;
			public int rank => Scores.Where(s => s.leaderboardID == leaderboardID).OrderByDescending(s => s.value).ToList().IndexOf(this) + 1;
			public void ReportScore(Action<bool> callback) { Scores.Add(this); callback?.Invoke(true); }
			public override string ToString() => "Rank: '" + rank + "' Value: '" + value + "' Leaderboard: '" + leaderboardID + "'";
		}

		internal class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public TimeScope timeScope { get; set; } = TimeScope.AllTime;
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
			public void ReportProgress(Action<bool> callback) { Social.ReportProgress(id, percentCompleted, callback); }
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
			Debug.Log("Leaderboard " + leaderboardID + ":");
			Social.LoadScores(leaderboardID, scores => { foreach (IScore s in scores) Debug.Log("  " + s.rank + ". " + s.value); });
		}
	}
}
