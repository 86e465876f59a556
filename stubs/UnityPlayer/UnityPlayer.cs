// The start: does Unity's part of running the game on the stand-in engine (stubs/UnityEngine) and no more.
// It sets the Application paths, registers the game's three scenes (Scenes.cs), loads scene 0 and runs frames.
// Like a new process, each Boot starts the game's static state afresh. What Unity would do on its own
// (the splash animation's event) the player does here; what a person would do (a tap) is left to the caller.
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class UnityPlayer
{
	// Seconds of game time the splash animation runs before its event changes the scene.
	public const float SplashSeconds = 2f;

	static float splashStartedAt_;
	static bool splashDone_;

	// The repo's Assets folder, found upward from the program's folder.
	public static string FindAssetsFolder()
	{
		string dir = AppDomain.CurrentDomain.BaseDirectory;
		while (dir != null)
		{
			string assets = Path.Combine(dir, "Assets");
			if (Directory.Exists(Path.Combine(assets, "Resources")))
			{
				return assets;
			}
			dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
		}
		throw new DirectoryNotFoundException("Assets/Resources not found above " + AppDomain.CurrentDomain.BaseDirectory);
	}

	public static void Boot(string persistentDataPath)
	{
		Boot(FindAssetsFolder(), persistentDataPath);
	}

	public static void Boot(string dataPath, string persistentDataPath)
	{
		Directory.CreateDirectory(persistentDataPath);
		ResetGameStatics();
		PlayerLoopStandIn.Reset();
		PlayerLoopStandIn.SetPaths(dataPath, persistentDataPath);
		Scenes.Register();
		splashDone_ = false;
		splashStartedAt_ = Time.time;
		SceneManager.LoadScene(0);
	}

	public static string ActiveScene
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	// Runs n frames, or fewer when the game quits.
	public static void RunFrames(int n)
	{
		for (int i = 0; i < n && !PlayerLoopStandIn.QuitRequested; i++)
		{
			RunFrame();
		}
	}

	// Runs frames until the condition holds; false when it didn't within maxFrames.
	public static bool RunUntil(Func<bool> condition, int maxFrames)
	{
		for (int i = 0; i < maxFrames && !PlayerLoopStandIn.QuitRequested; i++)
		{
			if (condition())
			{
				return true;
			}
			RunFrame();
		}
		return condition();
	}

	static void RunFrame()
	{
		PlayerLoopStandIn.RunFrame();
		if (!splashDone_ && SceneManager.GetActiveScene().buildIndex == 0 && Time.time - splashStartedAt_ >= SplashSeconds)
		{
			// The splash animation's event.
			splashDone_ = true;
			SplashManager_PKE splash = UnityEngine.Object.FindObjectOfType<SplashManager_PKE>();
			if (splash != null)
			{
				splash.ChangeScene();
			}
		}
	}

	// The farm objects that are on the grid now, by kind, with their model and place.
	public static SCUIObject[] FarmObjects()
	{
		return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(UnityEngine.Object.FindObjectsOfType<SCUIObject>(), o => o.modelObject_ != null));
	}

	public static string FarmSummary()
	{
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		SCGameState state = SCGameState.sharedGameState();
		if (state != null && state.getUser() != null)
		{
			SCUser user = state.getUser();
			text.AppendLine("user: level " + user.getLevel() + ", xp " + user.getExperience() + ", coins " + user.getCoins() + ", gems " + user.getBucks());
		}
		int borders = 0;
		foreach (SCUIObject o in FarmObjects())
		{
			SCObject model = o.modelObject_;
			if (model.getObjectType() == sc_kObjectType.sc_kObjectTypeExpansionBorder)
			{
				borders++;
				continue;
			}
			text.AppendLine("  " + model.getObjectType() + " " + model.getStoreKey() + " at (" + model.getLocation().x + "," + model.getLocation().y + ")");
		}
		text.AppendLine("  and " + borders + " expansion border pieces");
		return text.ToString();
	}

	// Ends the run as the device would: the game is paused and told it quits.
	public static void Quit()
	{
		PlayerLoopStandIn.SendApplicationPause(true);
		PlayerLoopStandIn.SendApplicationQuit();
	}

	// A new process starts with every static of the game and of its plugins (e.g. the SDKs' event hubs) at its initial value.
	static void ResetGameStatics()
	{
		foreach (Type type in typeof(SCMainController).Assembly.GetTypes().Concat(typeof(IronSourceEvents).Assembly.GetTypes()))
		{
			if (type.IsGenericTypeDefinition)
			{
				continue;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
				{
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
			}
			if (type.TypeInitializer != null)
			{
				type.TypeInitializer.Invoke(null, null);
			}
		}
	}
}
