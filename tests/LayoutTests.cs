/*
 * Tests obstacles, the farm expansion, moving, turning, storing and deleting decorations, and tool
 * drops from harvests. Unlike CropTests it goes through the game's own touch entry points. Tap
 * sends singleTouchEventAtModelPoint and DragOnto plays the pointer events on the tool. LongPress,
 * DragTo and TapGround raise the camera's TouchInputController events, and PressCell clicks a
 * manipulation window cell. Start loads the game offline. Count and Saved here replace Farm's:
 * storage comes from sharedStorageWrapper(true) and the file is read after 150 frames.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Farm;

public class LayoutTests
{
	static string Start()
	{
		return Play.StartGame(offline: true);
	}

	static Vector2 OnScreen(SCUIObject target)
	{
		// Projects the object's world position through the touch camera; taps, long presses and
		// drags all use this as their screen point.
		return BitBenderGames.MobileTouchCamera.Instance.main.WorldToScreenPoint(target.transform.position);
	}

	static int Count(string key)
	{
		// A member of the class is found before the using static import, so calls here use this
		// version with true rather than Farm.Count.
		return SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(key);
	}

	static string Saved(string persistent)
	{
		// 150 frames, more than Farm.Saved's 120, pass before the file is read.
		UnityPlayer.RunFrames(5 * 30);
		return File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt"));
	}

	// The player taps a farm object; its attribute window shows the tool for it.
	static SCOperation Tap(int x, int y)
	{
		// The object's own cell is used as the touched cell.
		return Tap(At(x, y), new GridPoint(x, y));
	}

	// The touched cell decides which objects are near enough to take the tap (the placeholder art is opaque everywhere).
	static SCOperation Tap(SCUIObject target, GridPoint touched)
	{
		SCMainController.sharedMainController().singleTouchEventAtModelPoint(touched, OnScreen(target));
		// Ten frames let the attribute window open before its tools are searched.
		UnityPlayer.RunFrames(10);
		// FindObjectsOfType gives no set order, so the result is definite only when one active
		// keyed tool exists; null when none does.
		return Object.FindObjectsOfType<SCOperation>().FirstOrDefault(o => o.getKey() != string.Empty && o.gameObject.activeInHierarchy);
	}

	// Drags the tool from the window over the object and lets go.
	static void DragOnto(SCOperation tool, SCUIObject target)
	{
		// from is the tool's transform position used as a screen point as is, while over is
		// projected through the camera; the single OnDrag carries their difference as delta.
		Vector2 from = tool.transform.position;
		Vector2 over = OnScreen(target);
		tool.OnPointerDown(new PointerEventData(null) { position = from });
		tool.OnBeginDrag(new PointerEventData(null) { position = from });
		tool.OnDrag(new PointerEventData(null) { position = over, delta = over - from });
		tool.OnEndDrag(new PointerEventData(null) { position = over });
		tool.OnPointerUp(new PointerEventData(null) { position = over });
	}

	[Fact]
	public void DynamiteClearsTheStone()
	{
		string persistent = Start();
		SCUIObject stone = At(30, 45);
		SCOperation dynamite = Tap(30, 45);
		Assert.Equal("3_5_1", dynamite.getKey());

		DragOnto(dynamite, stone);
		// Right after the drop the stone is being removed; the 45 frames below let the removal
		// finish before the checks.
		Assert.Equal(sc_kObstacleState.sc_kObstacleStateRemoving, ((SCUIObstacle)stone).getCurrentState());
		UnityPlayer.RunFrames(45);

		Assert.Equal(1, Count("3_5_1"));
		Assert.Null(At(30, 45));
		Assert.DoesNotContain("\"o1\"", Saved(persistent));

		// A reload of the farm leaves it cleared.
		SCMainController.sharedMainController().Reload();
		// One frame runs after Reload, then up to 600 frames wait for the Game scene to be active;
		// the 30 after that pass before the cell is read again.
		UnityPlayer.RunFrames(1);
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.ActiveScene == "Game", 600));
		UnityPlayer.RunFrames(30);
		Assert.Null(At(30, 45));
	}

	[Fact]
	public void TheAxeFellsTheOldTreeButNotTheStone()
	{
		Start();
		SCUIObject oldTree = At(36, 45);
		SCOperation axe = Tap(36, 45);
		Assert.Equal("3_5_2", axe.getKey());

		// The axe does nothing to a stone.
		SCUIObject stone = At(30, 45);
		// The collision is called directly, with no drag, to get the axe's result on the stone.
		Assert.Equal(kGOperationCollisionResult.kCollisionFail, ((SCUIObstacle)stone).handleCollisionOnObject(axe));

		DragOnto(axe, oldTree);
		UnityPlayer.RunFrames(45);

		Assert.Equal(1, Count("3_5_2"));
		Assert.Null(At(36, 45));
		// Felling the old tree leaves the stone at (30, 45) in place.
		Assert.NotNull(At(30, 45));
	}

	[Fact]
	public void WithoutDynamiteTheStoneStays()
	{
		Start();
		// Removes 2 of the dynamite key before the tap, which this test uses to leave none.
		SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey("3_5_1", 2);
		SCUIObject stone = At(30, 45);

		// Tap still returns the window's tool; the drop then leaves the stone in its normal state
		// and a popup is shown.
		DragOnto(Tap(30, 45), stone);
		UnityPlayer.RunFrames(45);

		Assert.Equal(sc_kObstacleState.sc_kObstacleStateNormal, ((SCUIObstacle)stone).getCurrentState());
		Assert.Same(stone, At(30, 45));
		Assert.True(SCGameState.sharedGameState().getPopUpManager().isShowingPopup());
	}

	[Fact]
	public void TheAxeChopsAWitheredTree()
	{
		string persistent = Start();
		SCUIObject withered = At(45, 45);
		SCOperation axe = Tap(45, 45);
		Assert.Equal("3_5_2", axe.getKey());

		DragOnto(axe, withered);
		UnityPlayer.RunFrames(45);

		Assert.Equal(1, Count("3_5_2"));
		Assert.Null(At(45, 45));
		Assert.DoesNotContain("\"t2\"", Saved(persistent));
	}

	static SCUIExpansion Expansion()
	{
		// Found by its model's store key rather than by cell; null once the expansion is gone,
		// which is how the tests see it opened.
		return Object.FindObjectsOfType<SCUIExpansion>().FirstOrDefault(e => e.modelObject_ != null && e.modelObject_.getStoreKey() == "1_12_1");
	}

	// The player taps the expansion, and later the popup's confirm button.
	static SCStorageUpgradePopUp TapExpansion()
	{
		// (4, 28) is passed as the touched cell, and the screen point comes from the expansion
		// found by its store key.
		SCMainController.sharedMainController().singleTouchEventAtModelPoint(new GridPoint(4, 28), OnScreen(Expansion()));
		UnityPlayer.RunFrames(10);
		// Returns the popup's static instance; TheExpansionIsLockedBelowItsLevel ignores it and
		// asks the popup manager instead.
		return SCStorageUpgradePopUp.instance;
	}

	static void Confirm(SCStorageUpgradePopUp popup)
	{
		// Searches inactive children too, and clicks the button named confirmButton directly.
		popup.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "confirmButton").OnPointerClick(new PointerEventData(null));
		UnityPlayer.RunFrames(10);
	}

	[Fact]
	public void DeedsExpandTheFarm()
	{
		string persistent = Start();
		SCUser user = SCGameState.sharedGameState().getUser();
		// Level 2 and one fewer of key 3_5_10 set up the missing-deed case.
		user.setLevel(2);
		SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey("3_5_10", 1);
		long gems = user.getBucks();
		SCStorageUpgradePopUp popup = TapExpansion();

		// A missing deed keeps the expansion locked until it is bought with gems (2 each).
		Confirm(popup);
		Assert.NotNull(Expansion());
		// After the first Confirm leaves the expansion in place, the price button pays for the
		// missing part and the second Confirm removes the expansion.
		popup.increasePriceButton1pressed();
		Assert.Equal(gems - 2, user.getBucks());
		Confirm(popup);

		Assert.Null(Expansion());
		// After expanding, the counts of keys 3_5_9, 3_5_10 and 3_5_11 sum to 0.
		Assert.Equal(0, Count("3_5_9") + Count("3_5_10") + Count("3_5_11"));
		Assert.DoesNotContain("\"e1\"", Saved(persistent));
	}

	[Fact]
	public void TheExpansionIsLockedBelowItsLevel()
	{
		Start();
		// At level 1 the tap must open no popup and the expansion stays.
		SCGameState.sharedGameState().getUser().setLevel(1);

		TapExpansion();

		Assert.False(SCGameState.sharedGameState().getPopUpManager().isShowingPopup());
		Assert.NotNull(Expansion());
	}

	static Vector3 ScreenAtCell(int x, int y)
	{
		// Unlike Farm.ScreenPointOf, this projects the position SCSettings gives for the grid
		// point, with no half-cell offset.
		return BitBenderGames.MobileTouchCamera.Instance.main.WorldToScreenPoint(SCSettings.GetPositionAtGridPoint(new GridPoint(x, y)));
	}

	static BitBenderGames.TouchInputController Touch()
	{
		// The controller sits on the touch camera's object; the helpers below call its Raise
		// methods instead of sending device touches.
		return BitBenderGames.MobileTouchCamera.Instance.GetComponent<BitBenderGames.TouchInputController>();
	}

	// The player presses on the object until it lifts; its manipulation window opens.
	static void LongPress(SCUIObject target)
	{
		Touch().RaiseFingerDown(OnScreen(target));
		// Full progress (1) right after finger down makes a finished long press.
		Touch().RaiseLongTapProgress(1f);
		UnityPlayer.RunFrames(10);
	}

	// Drags the lifted object so that it lands on cell (x, y) and lets go.
	static void DragTo(SCUIObject target, int x, int y)
	{
		// A single drag update from the object's screen point to the target cell with zero delta,
		// then a stop at that cell.
		Touch().RaiseDragUpdate(OnScreen(target), ScreenAtCell(x, y), Vector3.zero);
		Touch().RaiseDragStop(ScreenAtCell(x, y), Vector3.zero);
		UnityPlayer.RunFrames(10);
	}

	// A tap on open ground confirms the object where it stands.
	static void TapGround()
	{
		// Cell (20, 20) is used as the open ground.
		Touch().RaiseFingerDown(ScreenAtCell(20, 20));
		Touch().RaiseInputClick(ScreenAtCell(20, 20), false, false);
		Touch().RaiseFingerUp();
		UnityPlayer.RunFrames(10);
	}

	// Taps one of the manipulation window's cells.
	static void PressCell(sc_kManipulationType type)
	{
		// operationType_ is private, so it is read by reflection; First throws if no active cell
		// has that type.
		SCManipulationOperation cell = Object.FindObjectsOfType<SCManipulationOperation>().First(c => c.gameObject.activeInHierarchy && (sc_kManipulationType)typeof(SCManipulationOperation).GetField("operationType_", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(c) == type);
		cell.OnPointerDown(new PointerEventData(null) { position = cell.transform.position });
		cell.OnPointerUp(new PointerEventData(null) { position = cell.transform.position });
		UnityPlayer.RunFrames(10);
	}

	// The player drags the item's shop cell onto cell (x, y) of the farm (as in ShopTests).
	static void TakeFromShop(string key, int x, int y)
	{
		SCControlLayer.sharedControlLayer().openShop(kGShopsCategoryType.kGDecorationsShop, string.Empty);
		SCShopCell cell = SCShopScene.Instance.GetComponentsInChildren<SCShopCell>().First(c => c.currentItem != null && c.currentItem.getKey() == key);
		cell.GetComponent<ShopCellItemSelect>().OnPointerDown(new PointerEventData(null));
		ShopCellItemDrag drag = cell.GetComponent<ShopCellItemDrag>();
		Vector2 over = cell.itemImage.transform.position;
		drag.OnBeginDrag(new PointerEventData(null) { position = over });
		drag.OnDrag(new PointerEventData(null) { position = over, delta = new Vector2(10f, 0f) });
		// Projects the cell's centre with fixed 64 and 32 factors instead of GridManager's cell
		// size; for (50, 50) this gives world (0, -3232).
		Vector3 world = new Vector3(((x + 0.5f) - (y + 0.5f)) * 64f, -((x + 0.5f) + (y + 0.5f)) * 32f, 0f);
		drag.OnEndDrag(new PointerEventData(null) { position = BitBenderGames.MobileTouchCamera.Instance.main.WorldToScreenPoint(world) });
		// 45 frames let the item be placed before the farm is checked.
		UnityPlayer.RunFrames(45);
	}

	static ELMap SavedObject(string persistent, string kind, string cid)
	{
		// Walks data, then grid_objs, then the given kind, and returns the entry whose cid
		// matches, or null when none does.
		ELMap saved = ELJsonUtil.createELMapFromString(Saved(persistent));
		ELArray objects = (ELArray)((ELMap)((ELMap)saved.getValueForKey("data")).getValueForKey("grid_objs")).getValueForKey(kind);
		return Enumerable.Range(0, objects.count()).Select(i => (ELMap)objects.getValueAtIndex(i)).FirstOrDefault(o => o.getStringValueForKey("cid", "") == cid);
	}

	[Fact]
	public void LongPressMovesTheFlowerPot()
	{
		string persistent = Start();
		SCUIObject pot = At(43, 35);

		LongPress(pot);
		// The long press makes the pot the proposed object, and TapGround clears it again.
		Assert.Same(pot, SCMainController.sharedMainController().proposedObject_);
		DragTo(pot, 48, 36);
		TapGround();

		Assert.Null(SCMainController.sharedMainController().proposedObject_);
		Assert.Null(At(43, 35));
		Assert.Same(pot, At(48, 36));
		ELMap saved = SavedObject(persistent, "decorations", "d1");
		// getIntValueForKey falls back to 0 when the key is missing, which would also fail here.
		Assert.Equal(48, saved.getIntValueForKey("pos_x", 0));
		Assert.Equal(36, saved.getIntValueForKey("pos_y", 0));
	}

	[Fact]
	public void AMoveOntoAnotherObjectIsRefused()
	{
		Start();
		SCUIObject pot = At(43, 35);

		LongPress(pot);
		DragTo(pot, 39, 35);
		TapGround();

		// (39, 35) holds the tree, so the drop is refused and the pot keeps x = 43.
		Assert.Same(pot, At(43, 35));
		Assert.IsType<SCUITree>(At(39, 35));
		Assert.Equal(43, pot.getObjectLocation().x);
	}

	[Fact]
	public void TheBenchTurnsClockwise()
	{
		string persistent = Start();
		SCUIObject bench = At(47, 30);

		LongPress(bench);
		PressCell(sc_kManipulationType.sc_rotate);
		TapGround();

		// One rotate gives RearLeft; the save holds the orientation as an int, and -1 is the
		// fallback if it is missing.
		Assert.Equal(sc_kObjectOrientation.sc_kObjectOrientationRearLeft, bench.modelObject_.getOrientation());
		Assert.Equal((int)sc_kObjectOrientation.sc_kObjectOrientationRearLeft, SavedObject(persistent, "decorations", "d2").getIntValueForKey("orientation", -1));
	}

	// The cells of the grid that hold the object, as "x,y".
	static string[] CellsOf(SCUIObject obj)
	{
		// Scans x and y over 0 to 70, 71 each, so 5041 lookups; matches come in x then y order,
		// which is the order the asserts expect.
		return Enumerable.Range(0, 71).SelectMany(x => Enumerable.Range(0, 71).Where(y => At(x, y) == obj).Select(y => x + "," + y)).ToArray();
	}

	[Fact]
	public void TheTurnedBenchHoldsItsTurnedCellsAlsoAfterAMove()
	{
		Start();
		SCUIObject bench = At(47, 30);

		LongPress(bench);
		PressCell(sc_kManipulationType.sc_rotate);
		TapGround();
		// Turned, the bench covers two cells along y at x = 47; moved to (52, 33), it keeps that
		// shape at (52, 32) and (52, 33).
		Assert.Equal(new[] { "47,29", "47,30" }, CellsOf(bench));

		LongPress(bench);
		DragTo(bench, 52, 33);
		TapGround();
		Assert.Equal(new[] { "52,32", "52,33" }, CellsOf(bench));
	}

	[Fact]
	public void APlotOffersNoDelete()
	{
		Start();

		// Pressed on the plots' back row, clear of the makers in front of them.
		Touch().RaiseFingerDown(ScreenPointOf(33, 34));
		Touch().RaiseLongTapProgress(1f);
		UnityPlayer.RunFrames(10);

		Assert.IsType<SCUIPllowPatch>(SCMainController.sharedMainController().proposedObject_);
		// No active manipulation cell may have the delete type.
		Assert.DoesNotContain(Object.FindObjectsOfType<SCManipulationOperation>(), c => c.gameObject.activeInHierarchy && (sc_kManipulationType)typeof(SCManipulationOperation).GetField("operationType_", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(c) == sc_kManipulationType.sc_delete);
	}

	[Fact]
	public void ThePotGoesIntoTheInventoryAndBackOut()
	{
		string persistent = Start();
		SCUser user = SCGameState.sharedGameState().getUser();
		SCUIObject pot = At(43, 35);

		LongPress(pot);
		// The move cell takes the pot off the grid, puts one 1_2_1 into the inventory and drops d1
		// from the save.
		PressCell(sc_kManipulationType.sc_move);

		Assert.Null(At(43, 35));
		Assert.Equal(1, SCGameState.sharedGameState().getInventoryManager().getInventoryCountForItem("1_2_1"));
		Assert.Null(SavedObject(persistent, "decorations", "d1"));

		long coins = user.getCoins();
		// Placing it back from the shop costs no coins and brings the inventory count back to 0.
		TakeFromShop("1_2_1", 50, 50);

		Assert.Equal(coins, user.getCoins());
		Assert.Equal(0, SCGameState.sharedGameState().getInventoryManager().getInventoryCountForItem("1_2_1"));
		Assert.IsType<SCUIDecoration>(At(50, 50));
	}

	[Fact]
	public void AFullInventoryTakesNoMore()
	{
		Start();
		SCInventoryManager inventory = SCGameState.sharedGameState().getInventoryManager();
		// 99 of another item are added first; after that, the move cell leaves the pot in place
		// and stores none of it.
		inventory.addItemForKey("1_2_3", 99, Vector2.zero);
		SCUIObject pot = At(43, 35);

		LongPress(pot);
		PressCell(sc_kManipulationType.sc_move);

		Assert.Same(pot, At(43, 35));
		Assert.Equal(0, inventory.getInventoryCountForItem("1_2_1"));
	}

	[Fact]
	public void ThePotIsDeleted()
	{
		string persistent = Start();
		SCUIObject pot = At(43, 35);

		LongPress(pot);
		PressCell(sc_kManipulationType.sc_delete);
		// The delete asks for confirmation, which is answered by calling the button handler
		// directly.
		SCDeleteObjectConfirm.instance.confirmButtonPressed();
		UnityPlayer.RunFrames(10);

		Assert.Null(At(43, 35));
		Assert.Equal(0, SCGameState.sharedGameState().getInventoryManager().getInventoryCountForItem("1_2_1"));
		Assert.Null(SavedObject(persistent, "decorations", "d1"));
	}

	// Every tool the drops can give: dynamite, axe, the storage upgrade parts and the deeds.
	static int Tools()
	{
		// Range(1, 11) yields 1 through 11, so this sums keys 3_5_1 to 3_5_11.
		return Enumerable.Range(1, 11).Sum(i => Count("3_5_" + i));
	}

	// The player harvests the ripe apple tree with the collect tool of its window.
	static void HarvestTheAppleTree()
	{
		// Touched above the tree, clear of the feed mill behind it.
		SCUIObject tree = At(39, 35);
		SCOperation collect = Tap(tree, new GridPoint(38, 33));
		Assert.Equal(Constants.KEY_COLLECT_ACTION, collect.getKey());
		DragOnto(collect, tree);
		// 60 frames let the harvest finish before counts are read.
		UnityPlayer.RunFrames(60);
	}

	[Fact]
	public void TheLastStepOfTheCountdownDropsATool()
	{
		Start();
		SCUser user = SCGameState.sharedGameState().getUser();
		// A countdown of 1 makes this harvest the last step.
		user.updateToolGenerationCount(1);
		int tools = Tools();
		int apples = Count("3_3_1");

		HarvestTheAppleTree();

		Assert.Equal(apples + 2, Count("3_3_1"));
		Assert.Equal(tools + 1, Tools());
		// A new countdown: tg_sub_count + [0, tg_z_range) + level * tg_level_multiplier.
		int level = user.getLevel();
		// For example, at level 3 the new count must fall in 56 to 75.
		Assert.InRange(user.getToolGenerationCount(), 50 + level * 2, 50 + 19 + level * 2);
	}

	[Fact]
	public void BeforeTheLastStepNoToolDrops()
	{
		Start();
		SCUser user = SCGameState.sharedGameState().getUser();
		user.updateToolGenerationCount(5);
		int tools = Tools();

		HarvestTheAppleTree();

		Assert.Equal(tools, Tools());
		// One harvest steps 5 down to 4 and drops nothing.
		Assert.Equal(4, user.getToolGenerationCount());
	}
}
