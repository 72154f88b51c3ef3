// The host: in place of the engine's player and the scene files it registers the game's scenes
// (each built in code when it is loaded), runs the frame loop and passes the player's input on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameHost
{
	/// <summary>The number of level scenes ("Level1".."LevelN", build index 4 on).</summary>
	public const int LevelCount = 5;
	/// <summary>The boss level among them.</summary>
	public const int BossLevel = 4;

	/// <summary>Clears the engine, points PlayerPrefs at a file (null: a fresh store in memory) and registers the scenes.</summary>
	public static void Setup(string prefsFile)
	{
		Engine.Reset();
		PlayerPrefs.Use(prefsFile);
		UnityEngine.Random.InitState(1);
		Engine.RegisterScene("FirstScene", FirstScene.Build);
		Engine.RegisterScene("PlayerSelection", PlayerSelectionScene.Build);
		Engine.RegisterScene("ChooseLanguage", ChooseLanguageScene.Build);
		Engine.RegisterScene(ConstantVariables.Gameplay_Essentials_Scene_Name, GameplayEssentialsScene.Build);
		for (int n = 1; n <= LevelCount; n++)
		{
			int level = n;
			Engine.RegisterScene("Level" + level, () => LevelScene.Build(level));
		}
	}

	/// <summary>Loads build index 0, as the player does at launch.</summary>
	public static void Start()
	{
		Engine.LoadNow(0, LoadSceneMode.Single, true);
	}

	public static void Wait(float seconds) { Engine.Run(seconds); }

	/// <summary>The active object of that name; "Parent/Child" names a child of an active object.</summary>
	public static GameObject Find(string name)
	{
		int slash = name.IndexOf('/');
		if (slash < 0) return GameObject.Find(name);
		GameObject root = GameObject.Find(name.Substring(0, slash));
		Transform child = root != null ? root.transform.Find(name.Substring(slash + 1)) : null;
		return child != null && child.gameObject.activeInHierarchy ? child.gameObject : null;
	}

	/// <summary>Taps the active object of that name: its Button, Toggle, OnMouseDown or pointer handlers; then one frame runs.</summary>
	public static bool Tap(string name)
	{
		GameObject go = Find(name);
		if (go == null) return false;
		var data = new PointerEventData { pointerPress = go };
		Button button = go.GetComponent<Button>();
		Toggle toggle = go.GetComponent<Toggle>();
		foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
		foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
		foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
		if (button != null && button.interactable && button.enabled) button.onClick.Invoke();
		if (toggle != null && toggle.interactable && toggle.enabled) toggle.isOn = !toggle.isOn;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Engine.Call(mb, "OnMouseDown");
		Engine.Step();
		return true;
	}

	/// <summary>Drags on the active touchpad: pointer down, one drag of that delta, a frame, pointer up.</summary>
	public static bool Drag(float dx, float dy)
	{
		IDragHandler pad = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().OfType<IDragHandler>()
			.FirstOrDefault(h => h is Touchpad || h is TouchpadVertical);
		if (pad == null) return false;
		var data = new PointerEventData { delta = new Vector2(dx, dy), dragging = true };
		(pad as IPointerDownHandler)?.OnPointerDown(data);
		pad.OnDrag(data);
		Engine.Step();
		(pad as IPointerUpHandler)?.OnPointerUp(data);
		return true;
	}

	/// <summary>The rider: the active object that carries the MovementController.</summary>
	public static GameObject Rider => MovementController.instance != null ? MovementController.instance.gameObject : null;

	/// <summary>
	/// The rider (or the object named by) touches the named object: Enter, a frame, then Stay, a frame.
	/// Each of the toucher's colliders touches it (the object is told once for each of them, so it sees
	/// every tag the toucher carries) and the toucher's body is told once.
	/// </summary>
	public static bool Touch(string name, string by = null)
	{
		GameObject target = Find(name);
		GameObject toucher = by == null ? Rider : Find(by);
		if (target == null || toucher == null) return false;
		foreach (TouchKind kind in new[] { TouchKind.Enter, TouchKind.Stay })
		{
			TouchParts(toucher, target, kind);
			Engine.Step();
		}
		return true;
	}

	public static void TouchParts(GameObject rider, GameObject target, TouchKind kind)
	{
		Collider targetCollider = target.GetComponent<Collider>();
		bool bodyTold = false;
		foreach (Collider part in rider.GetComponentsInChildren<Collider>())
		{
			if (!part.enabled) continue;
			bool trigger = part.isTrigger || (targetCollider != null && targetCollider.isTrigger);
			string msg = (trigger ? "OnTrigger" : "OnCollision") + kind;
			Send(target, msg, trigger ? (object)part : new Collision(part.gameObject, part));
			object aboutTarget = trigger ? (object)targetCollider : new Collision(target, targetCollider);
			if (trigger && targetCollider == null) continue;
			if (part.gameObject != rider) Send(part.gameObject, msg, aboutTarget);
			if (!bodyTold) { Send(rider, msg, aboutTarget); bodyTold = true; }
		}
	}

	static void Send(GameObject go, string message, object arg)
	{
		if (go == null || !go.activeInHierarchy) return;
		Engine.Send(go, message, arg);
	}

	/// <summary>The active scene, the money, the level and the active texts.</summary>
	public static string Show()
	{
		var lines = new List<string>
		{
			"scene: " + SceneManager.GetActiveScene().name,
			"money: " + PlayerPrefs.GetInt("money"),
			"level: " + PlayerPrefs.GetInt("currentLevel", 1) + " (playing " + PlayerPrefs.GetInt("playingLevel", 1) + ")"
		};
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			if (!string.IsNullOrEmpty(t.text)) lines.Add("  " + t.name + ": " + t.text.Replace("\n", " "));
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
			if (!string.IsNullOrEmpty(t.text)) lines.Add("  " + t.name + ": " + t.text.Replace("\n", " "));
		return string.Join("\n", lines);
	}

	public static void Quit() { Engine.Quit(); }

	/// <summary>Runs one command line; returns false on quit.</summary>
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = string.Join(" ", w.Skip(1));
		switch (w[0])
		{
			case "wait": Wait(w.Length > 1 ? float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture) : 1f); break;
			case "tap": if (!Tap(arg)) Console.WriteLine("no active object named " + arg); break;
			case "drag":
				float dx = float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture);
				float dy = w.Length > 2 ? float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture) : 0f;
				if (!Drag(dx, dy)) Console.WriteLine("no active touchpad");
				break;
			case "touch": if (w.Length < 2 || !Touch(w[1], w.Length > 2 ? w[2] : null)) Console.WriteLine("no rider or no active object named " + arg); break;
			case "show": Console.WriteLine(Show()); break;
			case "quit": return false;
			default: Console.WriteLine("commands: wait S | tap NAME | drag DX [DY] | touch NAME [BY] | show | quit"); break;
		}
		return true;
	}
}
