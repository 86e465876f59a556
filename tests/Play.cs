// Starts the game the way the player program does, on a fresh persistent folder per test.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static string NewPersistentFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "farmtest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// Boots into the Game scene and runs until the saved farm is on the grid. Offline, the HUD's offer-feed download
	// does not go out to the network.
	public static string StartGame(string persistent = null, bool offline = false)
	{
		persistent = persistent ?? NewPersistentFolder();
		PlayerLoopStandIn.InternetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityPlayer.Boot(persistent);
		bool inGame = UnityPlayer.RunUntil(() =>
		{
			SelectLanguagePopup language = UnityEngine.Object.FindObjectOfType<SelectLanguagePopup>();
			if (language != null && language.gameObject.activeInHierarchy)
			{
				language.Done();
			}
			return UnityPlayer.ActiveScene == "Game" && SCMainController.sharedMainController() != null;
		}, 2000);
		Assert.True(inGame, "the Game scene was not reached");
		UnityPlayer.RunFrames(5);
		return persistent;
	}
}
