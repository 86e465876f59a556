// The start's command line: ./run.sh [--frames N] [--seconds S] [--persistent DIR]
// Persistent data (the saved farm, PlayerPrefs, the store copies) goes to DIR, by default the setting
// FARM_PERSISTENT_DIR or .tmp/persistent in the repo.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int frames = 900;
		double seconds = 120;
		string persistent = Environment.GetEnvironmentVariable("FARM_PERSISTENT_DIR");
		if (string.IsNullOrEmpty(persistent))
		{
			persistent = Path.Combine(Path.GetDirectoryName(UnityPlayer.FindAssetsFolder()), ".tmp", "persistent");
		}
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--frames": frames = int.Parse(args[i + 1]); break;
				case "--seconds": seconds = double.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture); break;
				case "--persistent": persistent = args[i + 1]; break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}

		UnityPlayer.Boot(persistent);
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 0; i < frames && !PlayerLoopStandIn.QuitRequested && clock.Elapsed.TotalSeconds < seconds; i++)
		{
			UnityPlayer.RunFrames(1);
			// A first run asks for a language: the player answers with the first one, as a tap would.
			SelectLanguagePopup language = UnityEngine.Object.FindObjectOfType<SelectLanguagePopup>();
			if (language != null && language.gameObject.activeInHierarchy)
			{
				language.Done();
			}
		}
		Console.WriteLine("scene: " + UnityPlayer.ActiveScene + ", frames run: " + Time.frameCount);
		if (UnityPlayer.ActiveScene == "Game")
		{
			Console.Write("farm loaded: " + UnityPlayer.FarmSummary());
		}
		UnityPlayer.Quit();
		return 0;
	}
}
