/*
 * Drives the farm the way a player does through Farm's helpers. Each test starts a game and takes
 * the UI object at fixed grid cells. It selects that object, drags a tool from its window over one
 * or more cells, then checks stored counts, object state and the saved game text. The plots at
 * (30, 35) and (32, 35) start grown and those at (34, 35) and (36, 35) start empty, as each test's
 * first steps require. The coop is at (30, 40) and the apple tree at (39, 35). Saved runs frames
 * before reading the file, which is why the save checks come last.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Farm;

public class CropTests
{
	/// <summary>
	/// The same key serves as the crop's store key, the key of the planting tool found by Tool, and
	/// the key Count reads from storage.
	/// </summary>
	const string Wheat = "3_2_1";

	[Fact]
	public void PlantWheatOnAnEmptyPlot()
	{
		string persistent = Play.StartGame();
		SCUIPllowPatch p3 = (SCUIPllowPatch)At(34, 35);
		int seeds = Count(Wheat);

		Select(p3);
		Drag(Tool(Wheat), 34, 35);

		SCPllowPatch plot = (SCPllowPatch)p3.modelObject_;
		Assert.Equal(sc_kPatchState.sc_kPatchStateFilled, p3.getCurrentstate());
		Assert.Equal(Wheat, plot.getCropKey());
		Assert.True(plot.getHarvestTime() > 0);
		// Planting one plot uses one seed from the count read before the drag.
		Assert.Equal(seeds - 1, Count(Wheat));
		// The saved JSON must have the crop key right after the plot's client id p3; Saved runs
		// 120 frames before it reads the file.
		Assert.Contains("\"cid\":\"p3\",\"crop_id\":\"3_2_1\"", Saved(persistent));
	}

	[Fact]
	public void HarvestGrownWheatIntoTheSilo()
	{
		string persistent = Play.StartGame();
		SCUIPllowPatch p1 = (SCUIPllowPatch)At(30, 35);
		int wheat = Count(Wheat);
		long xp = SCGameState.sharedGameState().getUser().getExperience();

		Select(p1);
		// The collect tool is dragged over the single cell (30, 35), so only p1 is harvested.
		Drag(Tool(Constants.KEY_COLLECT_ACTION), 30, 35);
		// The harvest XP comes at the end of the crop's harvest animation.
		UnityPlayer.RunFrames(40);

		// Harvesting one grown plot adds 2 to the stored count.
		Assert.Equal(wheat + 2, Count(Wheat));
		Assert.True(SCGameState.sharedGameState().getUser().getExperience() > xp);
		Assert.Equal(sc_kPatchState.sc_kPatchStateIdle, p1.getCurrentstate());
		// [^}]* cannot cross a closing brace, so started_at 0 must end p1's own saved object.
		Assert.Matches("\"cid\":\"p1\"[^}]*\"started_at\":0}", Saved(persistent));
	}

	[Fact]
	public void WithoutTimeOrSeedsThePlotStaysAsItIs()
	{
		Play.StartGame();
		SCUIPllowPatch p1 = (SCUIPllowPatch)At(30, 35);
		SCUIPllowPatch p2 = (SCUIPllowPatch)At(32, 35);
		SCUIPllowPatch p3 = (SCUIPllowPatch)At(34, 35);
		SCUIPllowPatch p4 = (SCUIPllowPatch)At(36, 35);
		Select(p3);
		Drag(Tool(Wheat), 34, 35);
		long planted = ((SCPllowPatch)p3.modelObject_).getHarvestTime();

		// Not yet grown: the sickle swept on from a grown plot leaves the new crop growing.
		int wheat = Count(Wheat);
		Select(p1);
		// The drag passes (30, 35) and then (34, 35): p1 yields 2, and p3, planted just before,
		// keeps its state and harvest time.
		Drag(Tool(Constants.KEY_COLLECT_ACTION), 30, 35, 34, 35);
		Assert.Equal(wheat + 2, Count(Wheat));
		Assert.Equal(sc_kPatchState.sc_kPatchStateFilled, p3.getCurrentstate());
		Assert.Equal(planted, ((SCPllowPatch)p3.modelObject_).getHarvestTime());

		SCCentralStorageWrapper storage = SCCentralStorageWrapper.sharedStorageWrapper();
		// No seed left: the plot stays empty.
		storage.consumeItemForKey(Wheat, Count(Wheat));
		Select(p4);
		Drag(Tool(Wheat), 36, 35);
		Assert.Equal(sc_kPatchState.sc_kPatchStateIdle, p4.getCurrentstate());
		Assert.Equal(0L, ((SCPllowPatch)p4.modelObject_).getHarvestTime());
	}

	[Fact]
	public void AFullSiloRefusesTheHarvest()
	{
		Play.StartGame();
		SCUIPllowPatch p2 = (SCUIPllowPatch)At(32, 35);
		SCCentralStorageWrapper storage = SCCentralStorageWrapper.sharedStorageWrapper();
		// Fills storage to one below its available count, leaving 1 free place; the harvest of 2
		// does not fit, so the count is unchanged and the plot stays filled.
		storage.checkAndAddItem("3_2_2", SCStorageManager.sharedStorageManager().getAvailableStorageCount() - 1, Vector2.zero, false);
		int wheat = Count(Wheat);
		Select(p2);
		Drag(Tool(Constants.KEY_COLLECT_ACTION), 32, 35);
		Assert.Equal(wheat, Count(Wheat));
		Assert.Equal(sc_kPatchState.sc_kPatchStateFilled, p2.getCurrentstate());
	}

	[Fact]
	public void FeedTheHensAndCollectTheEggs()
	{
		string persistent = Play.StartGame();
		SCUIHabitant coop = (SCUIHabitant)At(30, 40);
		int feed = Count("3_1_1");
		int eggs = Count("3_4_2");

		Select(coop);
		// The cell is given twice, so OnDrag runs twice over the coop; the assert expects two
		// units of feed used.
		Drag(Tool("3_1_1"), 30, 40, 30, 40);
		Assert.Equal(feed - 2, Count("3_1_1"));

		// The game reads the device clock (VGGameLoader.getServerTime): the hens' 6 s pass in real time.
		System.Threading.Thread.Sleep(6500);
		// After the sleep, 120 frames let the game update the hens before the collect tool is
		// used.
		UnityPlayer.RunFrames(4 * 30);
		long xp = SCGameState.sharedGameState().getUser().getExperience();
		Select(coop);
		Drag(Tool(Constants.KEY_COLLECT_ACTION), 30, 40, 30, 40);
		Assert.Equal(eggs + 2, Count("3_4_2"));
		Assert.True(SCGameState.sharedGameState().getUser().getExperience() > xp);
		Assert.Contains("\"count\":" + (eggs + 2) + ",\"meta_id\":\"3_4_2\"", Saved(persistent));
	}

	[Fact]
	public void PickApplesFromTheTree()
	{
		string persistent = Play.StartGame();
		SCUITree tree = (SCUITree)At(39, 35);
		int apples = Count("3_3_1");

		Select(tree);
		// Two passes over the tree's cell; the stored count and the saved count both rise by 2.
		Drag(Tool(Constants.KEY_COLLECT_ACTION), 39, 35, 39, 35);

		Assert.Equal(apples + 2, Count("3_3_1"));
		Assert.Contains("\"count\":" + (apples + 2) + ",\"meta_id\":\"3_3_1\"", Saved(persistent));
	}
}
