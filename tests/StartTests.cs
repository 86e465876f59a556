/*
 * Checks start-up: the scene order from Splash through Loading to Game with the first-run language
 * prompt, the loaded config and product data, the starting farm placed on the grid, and a coin
 * change written to the state file and read back after a restart on the same folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void ScenesFollowFromSplashToGame()
	{
		// Boots directly rather than through Play.StartGame, which would answer the language popup
		// itself.
		UnityPlayer.Boot(Play.NewPersistentFolder());
		UnityPlayer.RunFrames(2);
		Assert.Equal("Splash", UnityPlayer.ActiveScene);
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.ActiveScene == "Loading", 200));
		// A first run asks for a language before loading.
		SelectLanguagePopup language = Object.FindObjectOfType<SelectLanguagePopup>();
		// Two more frames before the popup is checked as active.
		UnityPlayer.RunFrames(2);
		Assert.True(language.gameObject.activeInHierarchy);
		language.Done();
		// Done with no other choice made stores en as the selected language.
		Assert.Equal("en", PlayerPrefs.GetString("USER_SELECTED_LANGUAGE"));
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.ActiveScene == "Game", 600));
	}

	[Fact]
	public void ConfigAndStoresLoadAtStart()
	{
		Play.StartGame();

		// The config's stores hold 1, 2 and 3 at indices 0 to 2. A missing index would read as the
		// fallback 0.
		Assert.Equal(new[] { 1, 2, 3 }, new[] { 0, 1, 2 }.Select(i => VGLoadUtil.getConfigObj().getStores().getIntValueAtIndex(i, 0)));
		SCVGCropProduct wheat = Assert.IsType<SCVGCropProduct>(VGObject.getObjectForKey("3_2_1"));
		Assert.Equal("Wheat", wheat.getName());
		Assert.Equal(2, wheat.getOutputCount());
		SCVGMakerProduct mill = Assert.IsType<SCVGMakerProduct>(VGObject.getObjectForKey("1_6_2"));
		Assert.Equal(6, mill.getTotalSlots());
		// The mill has 6 slots in all, of which 2 are open at first.
		Assert.Equal(2, mill.getAvailableSlots());
		SCVGInAppItem gems = Assert.IsType<SCVGInAppItem>(VGObject.getObjectForKey("2_1_1"));
		Assert.Equal(10, gems.getPoints());
		Assert.Equal("com.farm.gems10", gems.getBundleIdentifier());
	}

	[Fact]
	public void SavedFarmIsOnTheGrid()
	{
		Play.StartGame();

		SCUser user = SCGameState.sharedGameState().getUser();
		Assert.Equal(3, user.getLevel());
		Assert.Equal(500, user.getCoins());
		Assert.Equal(50, user.getBucks());
		string[] placed = UnityPlayer.FarmObjects().Select(o => o.modelObject_)
			.Select(m => m.getStoreKey() + "@" + m.getLocation().x + "," + m.getLocation().y).ToArray();
		Assert.Contains("1_11_1@30,30", placed);   // barn
		Assert.Contains("1_11_2@34,30", placed);   // silo
		Assert.Contains("1_2_5@30,35", placed);    // a planted plot
		Assert.Contains("1_5_1@39,35", placed);    // apple tree
		Assert.Contains("1_7_1@30,40", placed);    // chicken coop
		Assert.Contains("1_6_1@35,40", placed);    // bakery
		Assert.Contains("1_3_2@43,30", placed);    // orders board
		SCObject tree = UnityPlayer.FarmObjects().Select(o => o.modelObject_).First(m => m.getStoreKey() == "1_5_1");
		Assert.Equal(sc_kObjectType.sc_kObjectTypeTree, tree.getObjectType());
	}

	[Fact]
	public void ChangeIsSavedAndSurvivesRestart()
	{
		string persistent = Play.StartGame();
		SCGameState.sharedGameState().getUser().updateCoins(kGArithmaticOperationType.kGArithmaticAdd, 123);
		// 60 frames give the game time to write its state before Quit.
		UnityPlayer.RunFrames(60);
		UnityPlayer.Quit();
		Assert.True(File.Exists(Path.Combine(persistent, "SampleGameState.txt")));

		Play.StartGame(persistent);
		// The starting 500 coins plus 123 come back as 623 from the same folder.
		Assert.Equal(623, SCGameState.sharedGameState().getUser().getCoins());
	}
}
