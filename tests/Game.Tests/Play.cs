// Test helper: a fresh game for each test (fresh PlayerPrefs store, the engine cleared, the game's
// static state back to its first-load values), driven the way the host drives it.
using System;
using System.Linq;
using System.Reflection;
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
		Debug.Lines.Clear();
		Application.systemLanguage = SystemLanguage.English;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	/// <summary>Fresh, then loads scene 0 as the player does at launch.</summary>
	public static void Start()
	{
		Fresh();
		GameHost.Start();
	}

	static void ResetStatics(Assembly assembly)
	{
		foreach (Type t in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			try { t.TypeInitializer?.Invoke(null, null); } catch (TargetInvocationException) { }
		}
	}
}
