/*
 * Buys items from the shop by replaying the pointer events of a player's press and drag, then
 * checks the user's coins, gems and experience, the object placed on the grid, and the entries
 * saved under data, grid_objs. openShopCell opens a tab and finds the cell listing a key.
 * dragOntoFarm presses that cell, drags it and drops it at the screen point screenPointOverCell
 * computes for a grid cell. savedGridObjects parses the saved file down to one kind's array.
 * Further tests cover a coin shortfall, either paid with gems or refused, and the level filter on
 * offered items.
 */
using System.IO;
using System.Linq;
using BitBenderGames;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ShopTests
{
	// The screen point over the middle of a grid cell, as the drop of a shop drag reads it
	// (ShopCellItemDrag.OnEndDrag takes one off each axis).
	static Vector2 screenPointOverCell(int x, int y)
	{
		// Isometric projection of the cell centre: each step in x − y moves 64 world units
		// sideways, and each step in x + y moves 32 down. Cell (50,50) gives (0.5 − 0.5) × 64 = 0
		// and −(50.5 + 50.5) × 32 = −3232.
		Vector3 world = new Vector3(((x + 0.5f) - (y + 0.5f)) * 64f, -((x + 0.5f) + (y + 0.5f)) * 32f, 0f);
		// Goes through the touch camera's main camera, so the result depends on where that camera
		// currently looks.
		return MobileTouchCamera.Instance.main.WorldToScreenPoint(world);
	}

	// The shop's cell of a product on a tab, or null when the tab does not list it.
	static SCShopCell openShopCell(kGShopsCategoryType tab, string key)
	{
		SCControlLayer.sharedControlLayer().openShop(tab, string.Empty);
		// FirstOrDefault gives null when no cell on the tab carries the key, which the level test
		// relies on.
		return SCShopScene.Instance.GetComponentsInChildren<SCShopCell>().FirstOrDefault(c => c.currentItem != null && c.currentItem.getKey() == key);
	}

	// Presses the cell and drags its picture out onto a cell of the farm, as the player does.
	static void dragOntoFarm(SCShopCell cell, int x, int y)
	{
		// The select handler's pointer-down comes first, then begin, move and end of the drag, in
		// the order a player's input produces. Each event is built with no event system and
		// carries only a position and, once, a delta.
		cell.GetComponent<ShopCellItemSelect>().OnPointerDown(new PointerEventData(null));
		ShopCellItemDrag drag = cell.GetComponent<ShopCellItemDrag>();
		Vector2 over = cell.itemImage.transform.position;
		drag.OnBeginDrag(new PointerEventData(null) { position = over });
		drag.OnDrag(new PointerEventData(null) { position = over, delta = new Vector2(10f, 0f) });
		// Only the drop reads the target, as the screen point over the chosen grid cell.
		drag.OnEndDrag(new PointerEventData(null) { position = screenPointOverCell(x, y) });
		// 45 frames let the placement and any popup settle before the caller asserts.
		UnityPlayer.RunFrames(45);
	}

	static ELArray savedGridObjects(string persistent, string kind)
	{
		// Reads the file at once, without Saved's wait: the placement is already written by the
		// time dragOntoFarm returns.
		ELMap saved = ELJsonUtil.createELMapFromString(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt")));
		return (ELArray)((ELMap)((ELMap)saved.getValueForKey("data")).getValueForKey("grid_objs")).getValueForKey(kind);
	}

	[Fact]
	public void BuyADecorationAndPlaceIt()
	{
		string persistent = Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		long coins = user.getCoins();
		long xp = user.getExperience();

		dragOntoFarm(openShopCell(kGShopsCategoryType.kGDecorationsShop, "1_2_1"), 50, 50);

		// Decoration 1_2_1 costs 20 coins and gives 1 experience.
		Assert.Equal(coins - 20, user.getCoins());
		Assert.Equal(xp + 1, user.getExperience());
		SCUIObject placed = SCMainController.sharedMainController().getGridController().getUIObjectAtModelPoint(new GridPoint(50, 50));
		Assert.IsType<SCUIDecoration>(placed);
		Assert.Equal("1_2_1", placed.modelObject_.getStoreKey());
		// No proposed object is left, so the drop committed the item instead of leaving it pending
		// placement.
		Assert.Null(SCMainController.sharedMainController().proposedObject_);
		ELArray decorations = savedGridObjects(persistent, "decorations");
		// Matches any saved decoration with this key at 50,50, wherever it sits in the array.
		Assert.Contains(Enumerable.Range(0, decorations.count()).Select(i => (ELMap)decorations.getValueAtIndex(i)),
			d => d.getStringValueForKey("meta_id", "") == "1_2_1" && d.getIntValueForKey("pos_x", 0) == 50 && d.getIntValueForKey("pos_y", 0) == 50);
	}

	[Fact]
	public void BuyATreeAndPlaceIt()
	{
		string persistent = Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		long coins = user.getCoins();

		dragOntoFarm(openShopCell(kGShopsCategoryType.kGTreesShop, "1_5_1"), 52, 50);

		Assert.Equal(coins - 30, user.getCoins());
		Assert.IsType<SCUITree>(SCMainController.sharedMainController().getGridController().getUIObjectAtModelPoint(new GridPoint(52, 50)));
		ELArray trees = savedGridObjects(persistent, "trees");
		Assert.Contains(Enumerable.Range(0, trees.count()).Select(i => (ELMap)trees.getValueAtIndex(i)),
			t => t.getStringValueForKey("meta_id", "") == "1_5_1" && t.getIntValueForKey("pos_x", 0) == 52);
	}

	[Fact]
	public void BuyAMakerAndPlaceIt()
	{
		string persistent = Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		long coins = user.getCoins();

		dragOntoFarm(openShopCell(kGShopsCategoryType.kGMakersShop, "1_6_2"), 52, 50);

		Assert.Equal(coins - 20, user.getCoins());
		Assert.IsType<SCUIMaker>(SCMainController.sharedMainController().getGridController().getUIObjectAtModelPoint(new GridPoint(52, 50)));
		ELArray makers = savedGridObjects(persistent, "makers");
		Assert.Contains(Enumerable.Range(0, makers.count()).Select(i => (ELMap)makers.getValueAtIndex(i)),
			m => m.getStringValueForKey("meta_id", "") == "1_6_2" && m.getIntValueForKey("pos_x", 0) == 52);
	}

	[Fact]
	public void BuyAHenIntoItsCoop()
	{
		string persistent = Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		long coins = user.getCoins();
		SCHabitant coop = (SCHabitant)SCMainController.sharedMainController().getGridController().getUIObjectAtModelPoint(new GridPoint(30, 40)).getobjectModel();

		// The drop at 29,39, one cell off the coop's location 30,40, still puts the hen in the
		// coop, whose count goes from two to three.
		dragOntoFarm(openShopCell(kGShopsCategoryType.kGAnimalShop, "1_4_1"), 29, 39);

		Assert.Equal(coins - 10, user.getCoins());
		Assert.Equal(3, coop.getAnimalCount());
		ELMap saved = ELJsonUtil.createELMapFromString(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt")));
		Assert.Equal(3, ((ELArray)((ELMap)saved.getValueForKey("data")).getValueForKey("animals")).count());
	}

	[Fact]
	public void ShortOfCoinsTheItemIsNotPlaced()
	{
		Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		// Subtracting coins − 5 leaves exactly 5 coins, short of the 20 the decoration costs.
		user.updateCoins(kGArithmaticOperationType.kGArithmaticSubtract, (int)user.getCoins() - 5);
		long gems = user.getBucks();
		int decorations = Object.FindObjectsOfType<SCUIDecoration>().Length;

		// The player closes the shortfall popup; then, the gems gone meanwhile, presses its buy button.
		dragOntoFarm(openShopCell(kGShopsCategoryType.kGDecorationsShop, "1_2_1"), 50, 50);
		((SCResourceNeedPopUpLayer)Farm.ShownPopUp()).closeButtonPressed();
		UnityPlayer.RunFrames(5);
		Assert.Null(Farm.ShownPopUp());
		// Closing the shortfall popup spends no gems and drops the proposed object.
		Assert.Equal(gems, user.getBucks());
		Assert.Null(SCMainController.sharedMainController().proposedObject_);
		dragOntoFarm(openShopCell(kGShopsCategoryType.kGDecorationsShop, "1_2_1"), 50, 50);
		// Gems go to zero after the popup is up and before buy, so the purchase finds none and the
		// in-app popup opens instead.
		user.updateBucks(kGArithmaticOperationType.kGArithmaticSubtract, (int)gems);
		((SCResourceNeedPopUpLayer)Farm.ShownPopUp()).buyButtonPressed();
		UnityPlayer.RunFrames(5);
		Assert.IsType<SCInAppPopUp>(Farm.ShownPopUp());

		Assert.Equal(5, user.getCoins());
		Assert.Equal(0, user.getBucks());
		Assert.Null(SCMainController.sharedMainController().getGridController().getUIObjectAtModelPoint(new GridPoint(50, 50)));
		Assert.Null(SCMainController.sharedMainController().proposedObject_);
		// Nothing was placed: 5 coins and 0 gems remain, and the decoration count is unchanged.
		Assert.Equal(decorations, Object.FindObjectsOfType<SCUIDecoration>().Length);
	}

	[Fact]
	public void ShortOfCoinsBuyTheRestWithGemsAndPlaceIt()
	{
		string persistent = Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		// Leaves exactly 30 coins.
		user.updateCoins(kGArithmaticOperationType.kGArithmaticSubtract, (int)user.getCoins() - 30);
		long gems = user.getBucks();
		long xp = user.getExperience();

		// The bench costs 50 coins: the 20 missing cost one gem.
		dragOntoFarm(openShopCell(kGShopsCategoryType.kGDecorationsShop, "1_2_2"), 60, 50);
		((SCResourceNeedPopUpLayer)Farm.ShownPopUp()).buyButtonPressed();
		UnityPlayer.RunFrames(45);

		// All 30 coins and one gem are spent, and the bench gives 2 experience.
		Assert.Equal(0, user.getCoins());
		Assert.Equal(gems - 1, user.getBucks());
		Assert.Equal(xp + 2, user.getExperience());
		Assert.Equal("1_2_2", SCMainController.sharedMainController().getGridController().getUIObjectAtModelPoint(new GridPoint(60, 50)).modelObject_.getStoreKey());
		Assert.Null(SCMainController.sharedMainController().proposedObject_);
		ELArray saved = savedGridObjects(persistent, "decorations");
		Assert.Contains(Enumerable.Range(0, saved.count()).Select(i => (ELMap)saved.getValueAtIndex(i)),
			d => d.getStringValueForKey("meta_id", "") == "1_2_2" && d.getIntValueForKey("pos_x", 0) == 60 && d.getIntValueForKey("pos_y", 0) == 50);
	}

	[Fact]
	public void ItemsAboveThePlayersLevelAreNotOffered()
	{
		Play.StartGame();
		// The level is lowered before the shop opens. openShopCell reopens the tab for each
		// lookup, so both reads see level 2.
		SCGameState.sharedGameState().getUser().setLevel(2);

		Assert.NotNull(openShopCell(kGShopsCategoryType.kGDecorationsShop, "1_2_2"));
		Assert.Null(openShopCell(kGShopsCategoryType.kGDecorationsShop, "1_2_4"));
	}
}
