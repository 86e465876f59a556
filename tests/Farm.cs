// What the job tests do the way a player does it: find what is on a grid cell, select it, drag a tool over cells,
// count what is stored, read the saved game.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Farm
{
	public static SCUIObject At(int x, int y)
	{
		return SCMainController.sharedMainController().getGridController().getUIObjectAtModelPoint(new GridPoint(x, y));
	}

	// The screen point over the middle of grid cell (x, y), as the touch camera sees it.
	public static Vector2 ScreenPointOf(int x, int y)
	{
		float mx = x - 0.5f, my = y - 0.5f;
		GridManager grid = GridManager.instance;
		Vector3 world = new Vector3((mx - my) * grid.gridCellWidth / 2f, -(mx + my) * grid.gridCellHeight / 2f, 0f);
		return BitBenderGames.MobileTouchCamera.Instance.main.WorldToScreenPoint(world);
	}

	// What a tap on a plot does (SCMainController.singleTouchEventAtModelPoint, patch case): select it and open
	// its attribute window. The tap itself is not sent: the stand-in's opaque placeholder sprites make the
	// touch window's pixel test pick the top-most neighbour.
	public static void Select(SCUIObject obj)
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

	public static SCOperation Tool(string key)
	{
		return SCOperationFactory.Instance.BigWindowImages.Where(g => g.activeSelf).Select(g => g.GetComponent<SCOperation>())
			.FirstOrDefault(o => o != null && o.getKey() == key);
	}

	// Drags the tool from its cell over the grid cells given as x, y pairs and lets go.
	public static void Drag(SCOperation tool, params int[] cells)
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

	// The popup that SCPopUpManager shows on top, or null: what the player sees.
	public static SCBasePopUp ShownPopUp()
	{
		SCPopUpManager manager = SCGameState.sharedGameState().getPopUpManager();
		SCPopUpContainer stack = (SCPopUpContainer)typeof(SCPopUpManager).GetField("popUpStack", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(manager);
		return stack.getCount() > 0 ? stack.getHead() : null;
	}

	public static int Count(string key)
	{
		return SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey(key);
	}

	public static string Saved(string persistent)
	{
		UnityPlayer.RunFrames(120);
		return File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt"));
	}
}
