/*
 * Checks level-ups from XP awards. Each test gives XP straight through the level controller and
 * runs 45 frames. It then compares level, leftover XP, coins and gems with the values read before;
 * the first test also checks the shown popup and the saved user record.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static ELMap savedUser(string persistent)
	{
		ELMap saved = ELJsonUtil.createELMapFromString(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt")));
		// Unlike the Saved helpers in the other tests, this runs no frames before reading the
		// file.
		return (ELMap)((ELMap)saved.getValueForKey("data")).getValueForKey("user");
	}

	[Fact]
	public void XpAwardLevelsUpWithRewardsAndPopup()
	{
		string persistent = Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		long coins = user.getCoins();
		long gems = user.getBucks();

		// Level 3 needs 75 XP; 80 leaves 5 towards level 4.
		SCLevelController.sharedSCLevelController().updateExperienceLevel(80, Vector3.zero);
		UnityPlayer.RunFrames(45);

		Assert.Equal(4, user.getLevel());
		Assert.Equal(5, user.getExperience());
		// Reaching level 4 adds 80 coins and 1 gem.
		Assert.Equal(coins + 80, user.getCoins());
		Assert.Equal(gems + 1, user.getBucks());
		SCLevelUpPopup popup = SCLevelUpPopup.instance;
		Assert.Same(popup, Farm.ShownPopUp());
		// Collects every Text under the popup's scroller to look for the reward labels.
		string[] cells = System.Array.ConvertAll(popup.scroller.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text);
		Assert.Contains("Flower Pot x 1", cells);
		Assert.Contains("Wooden Fence x 10", cells);
		ELMap saved = savedUser(persistent);
		Assert.Equal(4, saved.getIntValueForKey("level", 0));
		Assert.Equal(coins + 80, saved.getIntValueForKey("coins", 0));
	}

	[Fact]
	public void XpAcrossTwoLevelsPaysBothLevels()
	{
		Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		long coins = user.getCoins();
		long gems = user.getBucks();

		// 75 for level 3, 120 for level 4, 10 over.
		SCLevelController.sharedSCLevelController().updateExperienceLevel(205, Vector3.zero);
		UnityPlayer.RunFrames(45);

		Assert.Equal(5, user.getLevel());
		Assert.Equal(10, user.getExperience());
		// Two levels pay both rewards: 80 + 100 coins and 1 + 1 gems.
		Assert.Equal(coins + 80 + 100, user.getCoins());
		Assert.Equal(gems + 1 + 1, user.getBucks());
	}
}
