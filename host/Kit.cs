// The host's scene-building helpers: objects, UI elements, buttons wired as the scene would wire
// them, prefabs, and blank placeholders for the art (textures, sprites, clips, materials).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Kit
{
	/// <summary>A game object under a parent (null: the scene root) with the given components.</summary>
	public static GameObject Obj(string name, Transform parent = null, params Type[] components)
	{
		var go = new GameObject(name, components);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>A game object with one component, returned.</summary>
	public static T Obj<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	public static GameObject Obj(string name, Transform parent, Vector3 localPosition, params Type[] components)
	{
		GameObject go = Obj(name, parent, components);
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>A UI element (with a RectTransform) under a parent.</summary>
	public static GameObject UI(string name, Transform parent, params Type[] components)
	{
		var all = new Type[components.Length + 1];
		all[0] = typeof(RectTransform);
		components.CopyTo(all, 1);
		return Obj(name, parent, all);
	}

	public static Text Text(string name, Transform parent, string text = "")
	{
		Text t = UI(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Image(string name, Transform parent, Sprite sprite = null)
	{
		Image i = UI(name, parent).AddComponent<Image>();
		i.sprite = sprite ?? Sprite(name);
		return i;
	}

	public static RawImage RawImage(string name, Transform parent)
	{
		RawImage i = UI(name, parent).AddComponent<RawImage>();
		i.texture = Tex(name);
		return i;
	}

	/// <summary>A button whose onClick calls the handler, as the scene's inspector would wire it.</summary>
	public static Button Button(string name, Transform parent, UnityAction onClick = null)
	{
		GameObject go = UI(name, parent);
		go.AddComponent<Image>().sprite = Sprite(name);
		Button b = go.AddComponent<Button>();
		b.targetGraphic = go.GetComponent<Image>();
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	/// <summary>Marks a built hierarchy as a prefab: never active, never found, only copied by Instantiate.</summary>
	public static GameObject Prefab(GameObject go)
	{
		return Engine.MakePrefab(go);
	}

	/// <summary>Sets a serialized private field, as the scene's inspector does.</summary>
	public static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
	}

	public static Texture2D Tex(string name) { return new Texture2D { name = name }; }
	public static Sprite Sprite(string name) { return new Sprite { name = name, texture = Tex(name) }; }
	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	public static Material Mat(string name) { return new Material { name = name }; }
}
