/*
 * Runs makers, the barn's sale window and the barn upgrade through the same calls the game's UI
 * makes, then checks storage counts, the user's coins and experience, and the saved state file.
 * Each test boots offline on a fresh folder. Maker finds a placed maker by client id, and DropOn
 * plays the drop of a product icon on it. Saved waits for the periodic write before reading the
 * file. Count reads the shared storage wrapper, so it sees the same stock the game spends from.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProductionTests
{
	// Offline, so the HUD's offer-feed download does not go out to the network on every call.
	static string Start()
	{
		return Play.StartGame(offline: true);
	}

	/// <summary>
	/// Uses First, so a client id that no maker in the scene carries throws instead of returning
	/// null.
	/// </summary>
	internal static SCUIMaker Maker(string clientId)
	{
		return Object.FindObjectsOfType<SCUIMaker>().First(m => m.getobjectModel().getClientId() == clientId);
	}

	static int Count(string key)
	{
		return SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(key);
	}

	/// <summary>
	/// Returns the raw JSON text, so callers check it by substring rather than by parsed values.
	/// </summary>
	static string Saved(string persistent)
	{
		// The game writes its state every second, and at the latest every fourth second without a user change.
		UnityPlayer.RunFrames(5 * 30);
		return File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt"));
	}

	// The player drags the product's icon from the maker's window and drops it on the maker.
	internal static void DropOn(SCUIMaker maker, string productKey)
	{
		// A bare GameObject named after the product carries the operation, and nothing here
		// destroys it.
		SCMakerOperation operation = new GameObject(productKey).AddComponent<SCMakerOperation>();
		operation.setKey(productKey);
		// The controller's selection and the operation's collided object are both set before
		// handleTouchEnd, matching what a real drag leaves set when it ends over the maker.
		SCMainController.sharedMainController().selectedObject_ = maker;
		operation.collidedObject = maker;
		operation.handleTouchEnd(maker.transform.position);
	}

	[Fact]
	public void BakeryTurnsWheatIntoBreadAndTheBreadIsCollected()
	{
		string persistent = Start();
		SCUIMaker bakery = Maker("m1");
		long xp = SCGameState.sharedGameState().getUser().getExperience();

		DropOn(bakery, "3_1_3");

		// 3_2_1 falls from its starting 10 to 7, so one run of 3_1_3 takes three.
		Assert.Equal(7, Count("3_2_1"));
		Assert.Equal("3_1_3", ((SCMakerOperationModel)bakery.getMakerOperations().getValueAtIndex(0)).getMetaId());
		Assert.Contains("\"meta_id\":\"3_1_3\"", Saved(persistent));

		// 8 seconds at 30 frames a second lets the run finish. Its operation then leaves the list
		// and one output waits.
		UnityPlayer.RunFrames(8 * 30);
		Assert.Equal(0, bakery.getMakerOperations().count());
		Assert.Equal(1, bakery.getMakerOutPuts().count());

		// A click on the maker moves the waiting output into storage and grants 3 experience.
		bakery.handelClickOnObject();

		Assert.Equal(1, Count("3_1_3"));
		Assert.Equal(0, bakery.getMakerOutPuts().count());
		Assert.Equal(xp + 3, SCGameState.sharedGameState().getUser().getExperience());
		Assert.Contains("\"3_1_3\"", Saved(persistent));
	}

	[Fact]
	public void NothingStartsWithoutTheInputsOrAFreeSlot()
	{
		Start();
		SCUIMaker bakery = Maker("m1");
		SCUIMaker mill = Maker("m2");

		// With four 3_2_2 removed the mill lacks its input. No run starts, and the list of
		// operations is still null rather than empty.
		SCCentralStorageWrapper.sharedStorageWrapper().consumeItemForKey("3_2_2", 4);
		DropOn(mill, "3_1_1");
		Assert.Null(mill.getMakerOperations());
		Assert.Equal(10, Count("3_2_1"));

		// Three drops but two slots: 10 − 2 × 3 = 4 of 3_2_1 remain, and the third drop is
		// refused.
		DropOn(bakery, "3_1_3");
		DropOn(bakery, "3_1_3");
		DropOn(bakery, "3_1_3");
		Assert.Equal(2, bakery.getMakerOperations().count());
		Assert.Equal(4, Count("3_2_1"));
	}

	[Fact]
	public void TheLastWheatGoesIntoBreadUnaskedWhileWheatGrows()
	{
		Start();
		SCUIMaker bakery = Maker("m1");
		SCCentralStorageWrapper storage = SCCentralStorageWrapper.sharedStorageWrapper();

		// Wheat grows on the two plots loaded with it.
		storage.consumeItemForKey("3_2_1", Count("3_2_1") - 3);
		Farm.Select(bakery);
		DropOn(bakery, "3_1_3");
		// No confirmation is asked for: wheat still growing on plots means spending the last of it
		// needs no question.
		Assert.Null(Farm.ShownPopUp());
		Assert.Equal(0, Count("3_2_1"));

		// Both harvested (the harvest completes an achievement), and wheat planted on a third plot.
		Farm.Select(Farm.At(30, 35));
		// One drag from 30,35 to 32,35 harvests both planted plots.
		Farm.Drag(Farm.Tool(Constants.KEY_COLLECT_ACTION), 30, 35, 32, 35);
		SCAchievementCompletePopUp.instance.Close();
		Farm.Select(Farm.At(34, 35));
		Farm.Drag(Farm.Tool("3_2_1"), 34, 35);
		// Each harvested plot yields 2, wheat's output count, and one is planted: 0 + 2 + 2 − 1 =
		// 3.
		Assert.Equal(3, Count("3_2_1"));
		DropOn(bakery, "3_1_3");
		Assert.Null(Farm.ShownPopUp());
		Assert.Equal(0, Count("3_2_1"));

		// No corn grows: using the last corn asks first.
		storage.consumeItemForKey("3_2_2", Count("3_2_2") - 2);
		DropOn(Maker("m2"), "3_1_2");
		Assert.IsType<SCUseLastCrop>(Farm.ShownPopUp());
		// The popup holds back the spend, so both 3_2_2 stay until the player answers.
		Assert.Equal(2, Count("3_2_2"));
	}

	[Fact]
	public void ChickenFeedIsSoldFromTheBarn()
	{
		string persistent = Start();
		SCUIStorage barn = Object.FindObjectsOfType<SCUIStorage>().First(s => s.getobjectModel().getClientId() == "3");
		long coins = SCGameState.sharedGameState().getUser().getCoins();

		// The click opens the storage popup, whose Instance the sale layer below is built on.
		SCMainController.sharedMainController().handelClickOnObjects(barn);
		Assert.True(SCGameState.sharedGameState().getPopUpManager().isShowingPopup());
		SCItemSaleLayer sale = SCItemSaleLayer.getInstance(SCStoragePopUp.Instance, "3_1_1");
		sale.increaseItemCountPressed();
		sale.confirmSalePressed();

		Assert.Equal(2, Count("3_1_1"));
		Assert.Equal(coins + 4 * 3, SCGameState.sharedGameState().getUser().getCoins());
		Assert.Contains("\"coins\":" + (coins + 12), Saved(persistent));
	}

	[Fact]
	public void TheSaleCountStopsAtWhatTheBarnHolds()
	{
		Start();
		long coins = SCGameState.sharedGameState().getUser().getCoins();
		SCItemSaleLayer sale = SCItemSaleLayer.getInstance(SCStoragePopUp.Instance, "3_4_2");
		UnityEngine.UI.Button more = sale.GetComponentsInChildren<UnityEngine.UI.Button>(true).First(b => b.name == "btnIncreaseCount_");
		Assert.True(more.interactable);

		// After one press the chosen count equals the two held, so the increase button is greyed.
		sale.increaseItemCountPressed();

		Assert.False(more.interactable);
		// A press on the greyed button adds none.
		sale.menuTouchBegan(more);
		sale.confirmSalePressed();
		// Two sold: stock reaches 0 and coins rise by twice the default sell price.
		Assert.Equal(0, Count("3_4_2"));
		Assert.Equal(coins + 2 * ((SCVGStorageOperationProduct)VGObject.getObjectForKey("3_4_2")).getDefaultSellPrice(), SCGameState.sharedGameState().getUser().getCoins());
	}

	static SCStorage Barn(string persistent)
	{
		SCUIStorage barn = Object.FindObjectsOfType<SCUIStorage>().First(s => s.getobjectModel().getClientId() == "3");
		// The upgrade popup exists only after upgradeButtonPressed, so the three calls must run in
		// this order.
		SCMainController.sharedMainController().handelClickOnObjects(barn);
		SCStoragePopUp.Instance.upgradeButtonPressed();
		SCStorageUpgradePopUp.instance.confirmButtonPressed();
		return (SCStorage)barn.getobjectModel();
	}

	[Fact]
	public void BarnIsUpgradedWithItsUpgradeItems()
	{
		string persistent = Start();

		SCStorage barn = Barn(persistent);

		// Capacity goes from 50 to 75, and the one each of 3_5_3, 3_5_4 and 3_5_5 is spent.
		Assert.Equal(75, barn.getCurrentCapacity());
		Assert.Equal(0, Count("3_5_3") + Count("3_5_4") + Count("3_5_5"));
		Assert.Contains("\"capacity\":75", Saved(persistent));
	}

	[Fact]
	public void BarnStaysWithoutItsUpgradeItems()
	{
		string persistent = Start();
		SCCentralStorageWrapper.sharedStorageWrapper().consumeItemForKey("3_5_4", 1);

		SCStorage barn = Barn(persistent);

		// With one 3_5_4 missing, the confirm leaves capacity at 50 and spends nothing, so 3_5_3
		// stays at 1.
		Assert.Equal(50, barn.getCurrentCapacity());
		Assert.Equal(1, Count("3_5_3"));
	}
}
