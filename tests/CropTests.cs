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

	// Drags the tool from its cell onto grid cell (x, y) and lets go.
	static void Drag(SCOperation tool, int x, int y)
	{
		PointerEventData e = new PointerEventData(null) { position = BitBenderGames.MobileTouchCamera.Instance.main.WorldToScreenPoint(tool.transform.position) };
		tool.OnPointerDown(e);
		tool.OnBeginDrag(e);
		e.position = ScreenPointOf(x, y);
		e.delta = new Vector2(10f, 10f);
		tool.OnDrag(e);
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
}
