/*
 * Tests spending gems on the bakery, a plot and the station: a third output slot, a boost,
 * finishing bread or wheat, and the repair timer. It also checks the cases where gems are missing
 * or the level is too low. Bakery picks the maker with client id m1. Select opens its attribute
 * window as a tap would and returns it, so each test calls a button handler on that window
 * directly. StartBread queues bread without a drag, and Saved waits 150 frames before reading the
 * file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MakerTests
{
	// Offline, so the HUD's offer-feed download does not go out to the network on every call.
	static string Start()
	{
		return Play.StartGame(offline: true);
	}

	static SCUIMaker Bakery()
	{
		// First throws if no maker has client id m1.
		return Object.FindObjectsOfType<SCUIMaker>().First(m => m.getobjectModel().getClientId() == "m1");
	}

	static SCUser User()
	{
		return SCGameState.sharedGameState().getUser();
	}

	static string Saved(string persistent)
	{
		UnityPlayer.RunFrames(5 * 30);
		return File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt"));
	}

	// A tap on the object: it is selected and its attribute window opens (as in CropTests).
	static SCAttributeWindow Select(SCUIObject obj)
	{
		// Waits up to 300 frames for the camera to stop moving.
		UnityPlayer.RunUntil(() => !BitBenderGames.FocusCameraOnItem.Instance.isCamTransitioning(), 300);
		SCMainController main = SCMainController.sharedMainController();
		obj.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateShowAttribute);
		main.selectedObject_ = obj;
		main.focusCameraOnTarget();
		main.handelClickOnObjects(obj);
		UnityPlayer.RunFrames(2);
		return SCAttributeWindow.Instance;
	}

	// The bakery starts bread: the bread icon dropped on it (as in ProductionTests).
	static void StartBread(SCUIMaker bakery)
	{
		// A new object with an SCMakerOperation keyed 3_1_3 acts as the bread icon; both
		// selectedObject_ and collidedObject point at the bakery before the touch ends at its
		// position.
		SCMakerOperation operation = new GameObject("3_1_3").AddComponent<SCMakerOperation>();
		operation.setKey("3_1_3");
		SCMainController.sharedMainController().selectedObject_ = bakery;
		operation.collidedObject = bakery;
		operation.handleTouchEnd(bakery.transform.position);
	}

	[Fact]
	public void AThirdSlotIsBoughtWithGems()
	{
		string persistent = Start();
		SCUIMaker bakery = Bakery();
		long gems = User().getBucks();

		Select(bakery).outputSlotBuyPressed();

		// The bakery goes from 2 slots to 3 for 5 gems.
		Assert.Equal(3, bakery.getAvailableSlots());
		Assert.Equal(gems - 5, User().getBucks());
		Assert.Contains("\"available_slots\":3", Saved(persistent));
	}

	[Fact]
	public void NoSlotWithoutTheGems()
	{
		Start();
		SCUIMaker bakery = Bakery();
		// Subtracts bucks minus 4, leaving exactly 4: with 30 gems, 26 are taken. That is one
		// short of the 5 the slot costs above.
		User().updateBucks(kGArithmaticOperationType.kGArithmaticSubtract, (int)User().getBucks() - 4);

		Select(bakery).outputSlotBuyPressed();

		Assert.Equal(2, bakery.getAvailableSlots());
		Assert.Equal(4, User().getBucks());
	}

	static bool Shown(SCAttributeWindow window, string part)
	{
		// Searches inactive transforms too and returns the named part's own active flag; First
		// throws if the name is missing.
		return window.GetComponentsInChildren<Transform>(true).First(t => t.name == part).gameObject.activeSelf;
	}

	[Fact]
	public void ABoostedBakeryQueuesBreadAtTheBoostFactor()
	{
		string persistent = Start();
		SCUIMaker bakery = Bakery();
		SCMaker model = bakery.getMakerModel();
		long gems = User().getBucks();
		SCAttributeWindow window = Select(bakery);
		Assert.True(Shown(window, "boostUpButton"));

		window.boostUpButtonPressed();

		Assert.Equal(gems - 2, User().getBucks());
		Assert.True(model.isMakerBoosting());
		Assert.True(model.isBoostUpOn());
		StartBread(bakery);
		// Bread queued after the boost is on gets boost factor 2.
		Assert.Equal(2, ((SCMakerOperationModel)bakery.getMakerOperations().getValueAtIndex(0)).getBoostUpFactor());
		Assert.Contains("\"isBoostUpON\":true", Saved(persistent));
	}

	[Fact]
	public void NoBoostBelowItsLevel()
	{
		Start();
		// At level 2 the boost window part stays hidden.
		User().setLevel(2);

		Assert.False(Shown(Select(Bakery()), "boostUpWindow"));
	}

	[Fact]
	public void BreadIsFinishedWithAGem()
	{
		string persistent = Start();
		SCUIMaker bakery = Bakery();
		StartBread(bakery);
		long gems = User().getBucks();

		Select(bakery).speedUpButtonPressed();

		Assert.Equal(gems - 1, User().getBucks());
		// One gem moves the bread from the queue (0 left) to the outputs (1).
		Assert.Equal(0, bakery.getMakerOperations().count());
		Assert.Equal(1, bakery.getMakerOutPuts().count());
		Assert.Contains("\"bucks\":" + (gems - 1), Saved(persistent));
	}

	[Fact]
	public void WheatIsGrownWithAGem()
	{
		Start();
		SCUIPllowPatch p3 = (SCUIPllowPatch)SCMainController.sharedMainController().getGridController().getUIObjectAtModelPoint(new GridPoint(34, 35));
		// Plants directly through the collision handler with null as the operation and the crop
		// key as text, with no drag.
		p3.handleCollisionOnObject(sc_kPllowOperationType.sc_crop, null, "3_2_1");
		SCPllowPatch plot = (SCPllowPatch)p3.modelObject_;
		Assert.False(plot.isFullyGrown());
		long gems = User().getBucks();

		Select(p3).speedUpButtonPressed();

		Assert.Equal(gems - 1, User().getBucks());
		Assert.True(plot.isFullyGrown());
	}

	[Fact]
	public void NothingIsFinishedWithoutTheGems()
	{
		Start();
		SCUIMaker bakery = Bakery();
		StartBread(bakery);
		// Subtracts all current bucks, leaving 0.
		User().updateBucks(kGArithmaticOperationType.kGArithmaticSubtract, (int)User().getBucks());

		Select(bakery).speedUpButtonPressed();

		Assert.Equal(1, bakery.getMakerOperations().count());
		// With nothing finished, the outputs collection is null rather than empty.
		Assert.Null(bakery.getMakerOutPuts());
	}

	// A tap on a queued slot shows what it makes.
	[Fact]
	public void AQueuedSlotShowsItsItem()
	{
		Start();
		SCUIMaker bakery = Bakery();
		StartBread(bakery);
		StartBread(bakery);

		SCAttributeWindow window = Select(bakery);
		UnityEngine.UI.Text name = SCInformationBox.Instance.GetComponentsInChildren<UnityEngine.UI.Text>(true).First(t => t.name == "ingrediantItemNameLabel");
		// Before the slot is tapped, the label does not show Bread.
		Assert.NotEqual("Bread", name.text);

		window.outputSlotTouched(0);

		Assert.Equal("Bread", name.text);
	}

	// The timer window: the station's repair (as in TrainTests) finished with gems.
	[Fact]
	public void TheStationRepairIsFinishedWithGems()
	{
		Start();
		SCTrainOrderManager train = SCGameState.sharedGameState().getTrainOrdersManager();
		// Marks the station ready to repair, opens its orders at (-5, -5) and presses repair on
		// the popup that appears.
		train.setTrainRepairStatus(kGTrainRepairModeType.kgTrainReadyToRepair, false, 0);
		train.showTrainOrders(new GridPoint(-5, -5));
		SCTrainRepairPopUp.getInstance().repairButtonPressed();
		long gems = User().getBucks();
		// The speed-up price is read after the repair has started and must be positive, so the gem
		// check below shows a real charge.
		int cost = (int)train.getTrainRepairTimeBasedSpeedUpCost();
		Assert.True(cost > 0);
		// showTrainOrders is called again while the repair runs, before the timer window's button
		// is pressed.
		train.showTrainOrders(new GridPoint(-5, -5));

		SCMainController.sharedMainController().timerWindow_.speedUpButtonPressed();
		UnityPlayer.RunFrames(2);

		Assert.Equal(gems - cost, User().getBucks());
		Assert.Equal(kGTrainRepairModeType.kgTrainRepaired, train.getTrainRepairStatus());
	}
}
