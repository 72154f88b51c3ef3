// Test helper: a fresh game for each test (fresh PlayerPrefs store, the engine cleared, the game's
// static state back to its first-load values), driven the way the host drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>Sets up the host with an empty store in memory; the caller may fill PlayerPrefs before Start.</summary>
	public static void Fresh()
	{
		ResetStatics(typeof(GameManager).Assembly);
		ResetStatics(typeof(JCBridge).Assembly);
		GameHost.Setup(null);
		Debug.Output = null;
		Application.systemLanguage = SystemLanguage.English;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	/// <summary>Fresh, then loads scene 0 as the player does at launch.</summary>
	public static void Start()
	{
		Fresh();
		GameHost.Start();
	}

	// The runtime runs a type initializer only once, so the values it gave are recorded when the
	// test assembly loads and put back for each test: arrays and lists copied, other objects made anew.
	static readonly Dictionary<FieldInfo, object> firstLoad = new Dictionary<FieldInfo, object>();

	[ModuleInitializer]
	internal static void RecordFirstLoad()
	{
		foreach (Assembly assembly in new[] { typeof(GameManager).Assembly, typeof(JCBridge).Assembly })
			foreach (Type t in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
			{
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) firstLoad[f] = Copy(f.GetValue(null));
			}
	}

	static void ResetStatics(Assembly assembly)
	{
		foreach (var pair in firstLoad.Where(p => p.Key.DeclaringType.Assembly == assembly))
			pair.Key.SetValue(null, Copy(pair.Value));
	}

	static object Copy(object v)
	{
		if (v is Array a) return a.Clone();
		if (v is System.Collections.IList list) return Activator.CreateInstance(v.GetType(), list);
		if (v == null || v is string || v is Delegate || v.GetType().GetConstructor(Type.EmptyTypes) == null) return v;
		return Activator.CreateInstance(v.GetType());
	}
}
