// Stand-in for the Unity engine: time, saved preferences, logging, input, screen, application,
// scene management, physics settings and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameStep = 1f / 60f;
		static float scale = 1f, fixedStep = 0.02f, scaledTime, fixedTimeValue, unscaled;
		static bool inFixed;

		internal static void Reset() { scale = 1f; fixedStep = 0.02f; scaledTime = 0; fixedTimeValue = 0; unscaled = 0; inFixed = false; }
		/// <summary>
		/// Unlike Unity, where frame times vary, every frame here lasts exactly FrameStep (1/60 s),
		/// so realtimeSinceStartup and unscaledDeltaTime count frames rather than measure
		/// wall-clock time; 60 calls make one second.
		/// </summary>
		internal static void Advance() { scaledTime += FrameStep * scale; unscaled += FrameStep; }
		internal static void BeginFixed() { fixedTimeValue += fixedStep; inFixed = true; }
		internal static void EndFixed() { inFixed = false; }

		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static float deltaTime => inFixed ? fixedStep : FrameStep * scale;
		public static float smoothDeltaTime => deltaTime;
		public static float unscaledDeltaTime => FrameStep;
		public static float time => inFixed ? fixedTimeValue : scaledTime;
		public static float realtimeSinceStartup => unscaled;
		public static float fixedTime => fixedTimeValue;
		public static float fixedDeltaTime { get { return fixedStep; } set { fixedStep = Math.Max(0.0001f, value); } }
	}

	/// <summary>Saved preferences, kept in a plain text file with one "type key=value" line per key.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		/// <summary>Points the store at a file (null: memory only) and reads what it holds.</summary>
		public static void Use(string file)
		{
			values.Clear();
			path = file;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int space = line.IndexOf(' '), eq = line.IndexOf('=');
				if (space < 0 || eq < space) continue;
				string type = line.Substring(0, space), key = line.Substring(space + 1, eq - space - 1), v = line.Substring(eq + 1);
				if (type == "int") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (type == "float") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v.Replace("\\n", "\n");
			}
		}

		public static void Save()
		{
			if (path == null) return;
			File.WriteAllLines(path, values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p =>
				(p.Value is int ? "int " : p.Value is float ? "float " : "string ") + p.Key + "=" +
				(p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : p.Value is string s ? s.Replace("\n", "\\n") : Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		/// <summary>Where the log lines go (the host's console by default).</summary>
		public static TextWriter Output = Console.Out;
		static void Write(string prefix, object message)
		{
			Output?.WriteLine(prefix + (message ?? "Null"));
		}
		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}

	public enum KeyCode { None = 0, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	/// <summary>The host plays a phone with no keyboard: keys and axes read as idle; touches come through the event system.</summary>
	public static class Input
	{
		/// <summary>
		/// Every read gives an idle answer here (0 or false), whereas Unity reports the real keys,
		/// buttons and axes.
		/// </summary>
		public static float GetAxis(string axisName) => 0f;
		public static bool GetKey(KeyCode key) => false;
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetButton(string buttonName) => false;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 by 1920 pixels, while Unity reports the real display size.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
		Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hindi
	}
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>The phone's language and connection, set by the host from its settings.</summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Always true here, whatever machine runs the host, unlike Unity, which reports false on
		/// desktop.
		/// </summary>
		public static bool isMobilePlatform => true;
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>Addresses opened, in order (the host prints each).</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		/// <summary>
		/// Nothing is opened, unlike Unity, which hands the address to the system; the call is only
		/// recorded and printed.
		/// </summary>
		public static void OpenURL(string url) { OpenedURLs.Add(url); Console.WriteLine("OpenURL: " + url); }
		public static int loadedLevel => SceneManager.GetActiveScene().buildIndex;
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static void LoadLevelAdditive(string name) { SceneManager.LoadScene(name, LoadSceneMode.Additive); }
	}

	public static class Handheld
	{
		public static int VibrationCount { get; private set; }
		/// <summary>
		/// Only counts calls here; Unity makes the device vibrate.
		/// </summary>
		public static void Vibrate() { VibrationCount++; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Notification", "Player", "Opponent", "Boss" };
		public int value;
		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public class ScriptableObject : Object
	{
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToList()) a(arg); }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		readonly int handle;
		public Scene(int handle, string name, int buildIndex) { this.handle = handle; this.name = name; this.buildIndex = buildIndex; }
		public string name { get; }
		public int buildIndex { get; }
		public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
		public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
		public override bool Equals(object o) => o is Scene s && s == this;
		public override int GetHashCode() => handle;
	}

	public static class SceneManager
	{
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
		internal static void ClearEvents() { sceneLoaded = null; }
		internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
		{
			try { sceneLoaded?.Invoke(scene, mode); }
			catch (Exception e) { Engine.Errors.Add(e); Debug.LogError(e); }
		}

		public static int sceneCountInBuildSettings => Engine.SceneCount;
		public static Scene GetActiveScene() => Engine.ActiveScene;
		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Engine.RequestLoad(sceneBuildIndex, mode); }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			int index = Engine.SceneIndex(sceneName);
			if (index < 0) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings"); return; }
			Engine.RequestLoad(index, mode);
		}
	}
}
