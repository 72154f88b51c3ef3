// The host's start: reads the settings, loads scene 0 and plays the commands read from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		GameHost.Setup(Environment.GetEnvironmentVariable("GAME_PREFS") ?? "playerprefs.txt");
		string language = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
		if (!string.IsNullOrEmpty(language))
			Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language, true);
		if (Environment.GetEnvironmentVariable("GAME_ONLINE") == "0")
			Application.internetReachability = NetworkReachability.NotReachable;
		GameHost.Start();
		string line;
		while ((line = Console.ReadLine()) != null && GameHost.Command(line)) { }
		GameHost.Quit();
	}
}
