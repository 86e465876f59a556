using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CropTests
{
	const string Wheat = "3_2_1";

	static SCUIObject At(int x, int y)
	{
		return SCMainController.sharedMainController().getGridController().getUIObjectAtModelPoint(new GridPoint(x, y));
	}

	// The screen point over the middle of grid cell (x, y), as the touch camera sees it.
	static Vector2 ScreenPointOf(int x, int y)
	{
		float mx = x - 0.5f, my = y - 0.5f;
		GridManager grid = GridManager.instance;
		Vector3 world = new Vector3((mx - my) * grid.gridCellWidth / 2f, -(mx + my) * grid.gridCellHeight / 2f, 0f);
		return BitBenderGames.MobileTouchCamera.Instance.main.WorldToScreenPoint(world);
	}

	// What a tap on a plot does (SCMainController.singleTouchEventAtModelPoint, patch case): select it and open
	// its attribute window. The tap itself is not sent: the stand-in's opaque placeholder sprites make the
	// touch window's pixel test pick the top-most neighbour.
	static void Select(SCUIObject obj)
	{
		// A tap during the camera's move to the last selection is ignored, so the player waits for it.
		UnityPlayer.RunUntil(() => !BitBenderGames.FocusCameraOnItem.Instance.isCamTransitioning(), 300);
		SCMainController main = SCMainController.sharedMainController();
		obj.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateShowAttribute);
		main.selectedObject_ = obj;
		main.focusCameraOnTarget();
		main.handelClickOnObjects(obj);
		UnityPlayer.RunFrames(2);
	}

	static SCOperation Tool(string key)
	{
		return SCOperationFactory.Instance.BigWindowImages.Where(g => g.activeSelf).Select(g => g.GetComponent<SCOperation>())
			.FirstOrDefault(o => o != null && o.getKey() == key);
	}

	// Drags the tool from its cell over the grid cells given as x, y pairs and lets go.
	static void Drag(SCOperation tool, params int[] cells)
	{
		PointerEventData e = new PointerEventData(null) { position = BitBenderGames.MobileTouchCamera.Instance.main.WorldToScreenPoint(tool.transform.position) };
		tool.OnPointerDown(e);
		tool.OnBeginDrag(e);
		e.delta = new Vector2(10f, 10f);
		for (int i = 0; i < cells.Length; i += 2)
		{
			e.position = ScreenPointOf(cells[i], cells[i + 1]);
			tool.OnDrag(e);
		}
		tool.OnPointerUp(e);
		UnityPlayer.RunFrames(2);
	}

	static int Count(string key)
	{
		return SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey(key);
	}

	static string Saved(string persistent)
	{
		UnityPlayer.RunFrames(120);
		return File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt"));
	}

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
		Assert.Equal(seeds - 1, Count(Wheat));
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
		Drag(Tool(Constants.KEY_COLLECT_ACTION), 30, 35);
		// The end of the crop's harvest animation (its animation event SCCropCCB.harvestCropComplete).
		p1.OnApplicationEnd(4);
		UnityPlayer.RunFrames(2);

		Assert.Equal(wheat + 2, Count(Wheat));
		Assert.True(SCGameState.sharedGameState().getUser().getExperience() > xp);
		Assert.Equal(sc_kPatchState.sc_kPatchStateIdle, p1.getCurrentstate());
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
		Drag(Tool("3_1_1"), 30, 40, 30, 40);
		Assert.Equal(feed - 2, Count("3_1_1"));

		// The game reads the device clock (VGGameLoader.getServerTime): the hens' 6 s pass in real time.
		System.Threading.Thread.Sleep(6500);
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
		Drag(Tool(Constants.KEY_COLLECT_ACTION), 39, 35, 39, 35);

		Assert.Equal(apples + 2, Count("3_3_1"));
		Assert.Contains("\"count\":" + (apples + 2) + ",\"meta_id\":\"3_3_1\"", Saved(persistent));
	}
}
