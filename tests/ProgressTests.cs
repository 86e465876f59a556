/*
 * Drives offline game starts through achievement claiming and tutorial steps, simulating taps and
 * drags and reading the saved JSON file back. Harvest selects a plot and drags the collect tool
 * over plots, which advances the "Wheat Farmer" quest and the tutorial's action counter. Claims go
 * through the quest cell opened from the farm house. A test that restarts calls UnityPlayer.Quit
 * and then starts again on the same persistent folder, so the only state that carries over is what
 * the game wrote there. Tutorial tests either copy a first-start save or rewrite a save's text
 * before the boot so that the game resumes at a chosen step.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Farm;

public class ProgressTests
{
	/// <summary>
	/// Every start here is offline, so nothing in these tests waits on the network.
	/// </summary>
	static string Start(string persistent = null)
	{
		return Play.StartGame(persistent, offline: true);
	}

	static SCUser User()
	{
		return SCGameState.sharedGameState().getUser();
	}

	static ELMap SavedData(string persistent)
	{
		// Runs 150 frames (five seconds at the 30 frames a second that the other waits assume)
		// before reading, so the file reflects the state after the last action.
		UnityPlayer.RunFrames(5 * 30);
		ELMap saved = ELJsonUtil.createELMapFromString(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt")));
		return (ELMap)saved.getValueForKey("data");
	}

	// Drags the tool of the given key from the open attribute window over the plots in the row y = 35 at the given x.
	static void DragOverPlots(string key, params int[] xs)
	{
		// Takes the first active window image whose SCOperation has the key; First throws if the
		// open window offers no such tool.
		SCOperation tool = SCOperationFactory.Instance.BigWindowImages.Where(g => g.activeSelf).Select(g => g.GetComponent<SCOperation>())
			.First(o => o != null && o.getKey() == key);
		// The press and the drag start at the tool's own screen position, as a finger lifting it
		// from the window would.
		PointerEventData e = new PointerEventData(null) { position = BitBenderGames.MobileTouchCamera.Instance.main.WorldToScreenPoint(tool.transform.position) };
		tool.OnPointerDown(e);
		tool.OnBeginDrag(e);
		// The delta is set before the OnDrag calls, so each of them carries movement.
		e.delta = new Vector2(10f, 10f);
		foreach (int x in xs)
		{
			// Each x moves the pointer to the cell (x, 35) in turn, so one drag can pass over
			// several plots.
			e.position = ScreenPointOf(x, 35);
			tool.OnDrag(e);
		}
		// The pointer is released over the last plot, and the two frames that follow let the game
		// process the drag.
		tool.OnPointerUp(e);
		UnityPlayer.RunFrames(2);
	}

	static void Harvest(params int[] xs)
	{
		// Selecting the first plot opens the window the tool comes from; xs must not be empty.
		Select(At(xs[0], 35));
		DragOverPlots(Constants.KEY_COLLECT_ACTION, xs);
	}

	// Taps the farm house, which opens the achievements.
	static SCQuestsPopUp OpenQuests()
	{
		// A click on the home object is the same call a tap on it makes.
		SCUIObject home = Object.FindObjectsOfType<SCUIFeaturedItem>().First(o => o.modelObject_ != null && o.getObjectType() == sc_kObjectType.sc_kObjectTypeHome);
		SCMainController.sharedMainController().handelClickOnObjects(home);
		UnityPlayer.RunFrames(30);
		// The 30 frames give the popup time to open before its static instance is returned.
		return SCQuestsPopUp.questsPopup;
	}

	static SCQuestsCell Cell(SCQuestsPopUp popup, string questName)
	{
		// Finds a cell by any of its texts equal to the quest name, such as its title; First
		// throws if no cell matches.
		return popup.scroller.GetComponentsInChildren<SCQuestsCell>().First(c => c.GetComponentsInChildren<UnityEngine.UI.Text>().Any(t => t.text == questName));
	}

	[Fact]
	public void HarvestedWheatCompletesAQuestStageWhoseRewardIsClaimed()
	{
		string persistent = Start();
		long gems = User().getBucks();

		// "Wheat Farmer" stage 1: harvest 2 wheat (5 XP, 2 gems); the start farm has two grown wheat fields.
		Harvest(30, 32);
		SCQuestModel quest = SCGameState.sharedGameState().getQuestManager().getModelForKey("2_3_1");
		// Two harvested plots meet stage 1's count of 2.
		Assert.Equal((int)sc_kQuestStatus.sc_kQuestStatusClaimable, quest.getStatus());
		// The achievement popup is checked only after these frames.
		UnityPlayer.RunFrames(10);
		SCAchievementCompletePopUp done = SCAchievementCompletePopUp.instance;
		Assert.Contains(done.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text == "Wheat Farmer 1");
		done.Close();
		UnityPlayer.RunFrames(10);

		SCQuestsPopUp popup = OpenQuests();
		Assert.Same(popup, ShownPopUp());
		SCQuestsCell cell = Cell(popup, "Wheat Farmer");
		// An active button in the cell is the visible claim button.
		Assert.Contains(cell.GetComponentsInChildren<UnityEngine.UI.Button>(), b => b.gameObject.activeSelf);
		long xp = User().getExperience();
		cell.claimButtonPressed();
		UnityPlayer.RunFrames(30);

		Assert.Equal(gems + 2, User().getBucks());
		Assert.Equal(xp + 5, User().getExperience());
		Assert.Equal(2, (int)quest.getStage());
		Assert.Equal((int)sc_kQuestStatus.sc_kQuestStatusInProgress, quest.getStatus());
		// The first saved achievement record is expected to be this quest, now at stage 2 with a
		// count of 2.
		ELMap saved = (ELMap)((ELArray)SavedData(persistent).getValueForKey("achievements")).getValueAtIndex(0);
		Assert.Equal("2_3_1", saved.getStringValueForKey("meta_id", ""));
		Assert.Equal(2, saved.getIntValueForKey("stage", 0));
		Assert.Equal(2, saved.getIntValueForKey("count", 0));
	}

	[Fact]
	public void AStageNotYetCompleteCannotBeClaimed()
	{
		Start();
		long gems = User().getBucks();

		// One plot gives 1 of the 2 needed, so the cell shows "1/2" and no active button.
		Harvest(30);
		SCQuestModel quest = SCGameState.sharedGameState().getQuestManager().getModelForKey("2_3_1");
		Assert.Equal((int)sc_kQuestStatus.sc_kQuestStatusInProgress, quest.getStatus());

		SCQuestsCell cell = Cell(OpenQuests(), "Wheat Farmer");
		Assert.Contains(cell.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text == "1/2");
		Assert.DoesNotContain(cell.GetComponentsInChildren<UnityEngine.UI.Button>(), b => b.gameObject.activeSelf);
		long xp = User().getExperience();
		// The claim is pressed anyway, and the test checks that gems, XP and stage stay unchanged.
		cell.claimButtonPressed();
		UnityPlayer.RunFrames(30);

		Assert.Equal(gems, User().getBucks());
		Assert.Equal(xp, User().getExperience());
		Assert.Equal(1, (int)quest.getStage());
	}

	[Fact]
	public void AClaimedRewardIsNotGivenTwiceNorAfterARestart()
	{
		string persistent = Start();
		Harvest(30, 32);
		SCAchievementCompletePopUp.instance.Close();
		UnityPlayer.RunFrames(10);
		SCQuestsCell cell = Cell(OpenQuests(), "Wheat Farmer");
		cell.claimButtonPressed();
		// Gems are read after the first claim, so a second payout would show as a difference.
		long gems = User().getBucks();
		cell.claimButtonPressed();
		// Waits 150 frames so the state after the claims is saved before the quit.
		UnityPlayer.RunFrames(5 * 30);
		Assert.Equal(gems, User().getBucks());
		UnityPlayer.Quit();

		Start(persistent);
		SCQuestModel quest = SCGameState.sharedGameState().getQuestManager().getModelForKey("2_3_1");
		Assert.Equal(2, (int)quest.getStage());
		Assert.Equal((int)sc_kQuestStatus.sc_kQuestStatusInProgress, quest.getStatus());
		// After the restart the stage-2 quest is still in progress, so a claim must pay nothing.
		Cell(OpenQuests(), "Wheat Farmer").claimButtonPressed();
		UnityPlayer.RunFrames(30);
		Assert.Equal(gems, User().getBucks());
	}

	// A new game: the saved state of a first start (tests/TutorialGameState.json: level 1, tutorial step 0, six grown
	// wheat plots at x = 30..40, y = 35, a chicken coop without hens) is in the persistent folder before the boot.
	static string StartNewGame(string persistent = null)
	{
		// Without a folder, the first-start save is copied in; with one, the save already there is
		// used, as after a restart or a prepared state.
		if (persistent == null)
		{
			persistent = Play.NewPersistentFolder();
			// The tests folder lies beside the assets folder, hence the ".." step.
			File.Copy(Path.Combine(UnityPlayer.FindAssetsFolder(), "..", "tests", "TutorialGameState.json"), Path.Combine(persistent, "SampleGameState.txt"));
		}
		Start(persistent);
		// The tutorial resumes a second after the farm is loaded, and its step shows two seconds later.
		UnityPlayer.RunFrames(4 * 30);
		return persistent;
	}

	static kTutorialStep Step()
	{
		return (kTutorialStep)User().getTutorialStep();
	}

	static void Next()
	{
		UnityPlayer.RunFrames(3 * 30);
	}

	/// <summary>
	/// The x values of the six plots in row 35.
	/// </summary>
	static readonly int[] Plots = { 30, 32, 34, 36, 38, 40 };

	[Fact]
	public void TheTutorialAdvancesThroughTheCropStepsAndResumesAfterARestart()
	{
		string persistent = StartNewGame();
		Assert.Equal(kTutorialStep.kTutorialWelcomeNote, Step());
		Assert.Same(SCTutorialMessageLayer.instance, ShownPopUp());
		SCTutorialMessageLayer.instance.okButtonPressed();
		Next();

		Assert.Equal(kTutorialStep.kTutorialCropsHarvestingVisual, Step());
		SCControlLayer.Instance.Tutorial_HarvestCrop.confirmButtonPressed();
		Next();

		Assert.Equal(kTutorialStep.kTutorialCropsHarvestingAction, Step());
		Assert.True(SCControlLayer.Instance.Tutorial_Racoon.GetComponentsInChildren<UnityEngine.UI.Text>().Any(t => t.text == "Tutorial crops harvesting action"));
		Harvest(Plots);
		Next();
		// Harvesting also completed the first stage of "Wheat Farmer"; the player closes its popup.
		SCAchievementCompletePopUp.instance.Close();

		Assert.Equal(kTutorialStep.kTutorialCropsSeedingVisual, Step());
		SCControlLayer.Instance.Tutorial_CommonPopUp.confirmButtonPressed();
		Next();

		Assert.Equal(kTutorialStep.kTutorialCropsSeedingAction, Step());
		Select(At(30, 35));
		DragOverPlots("3_2_1", Plots);
		Next();
		// One wheat is planted per seeded plot: six plots take 6 of the 12.
		Assert.Equal(12 - 6, SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey("3_2_1"));

		Assert.Equal(kTutorialStep.kTutorialCropsTakeTimeNote, Step());
		Assert.Same(SCTutorialMessageLayer.instance, ShownPopUp());
		// The wait lets the take-time step be saved before quitting, so the restart can resume at
		// it.
		UnityPlayer.RunFrames(5 * 30);
		UnityPlayer.Quit();

		StartNewGame(persistent);
		Assert.Equal(kTutorialStep.kTutorialCropsTakeTimeNote, Step());
		Assert.True(SCGameState.sharedGameState().getTutorialManager().isDone(kTutorialStep.kTutorialCropsSeedingAction));
		Assert.Same(SCTutorialMessageLayer.instance, ShownPopUp());
		SCTutorialMessageLayer.instance.okButtonPressed();
		Next();
		Assert.Equal(kTutorialStep.kTutorialCropsMultiplyVisual, Step());
	}

	[Fact]
	public void AnActionStepWaitsUntilItIsDoneItsCountOfTimes()
	{
		StartNewGame();
		SCTutorialMessageLayer.instance.okButtonPressed();
		Next();
		SCControlLayer.Instance.Tutorial_HarvestCrop.confirmButtonPressed();
		Next();

		// Five of the six plots leave the harvest step waiting, with its counter at 5 and the
		// message asking for 1 more.
		Harvest(30, 32, 34, 36, 38);
		Next();
		Assert.Equal(kTutorialStep.kTutorialCropsHarvestingAction, Step());
		Assert.Equal(5, User().getTutorialCounter());
		Assert.True(SCControlLayer.Instance.Tutorial_Racoon.GetComponentsInChildren<UnityEngine.UI.Text>().Any(t => t.text == "Harvest 1 more fields."));

		Harvest(40);
		Next();
		Assert.Equal(kTutorialStep.kTutorialCropsSeedingVisual, Step());
		// The counter starts again at 0 once the step advances.
		Assert.Equal(0, User().getTutorialCounter());
	}

	[Fact]
	public void TheOrderBoardStepsShowTheArrowAtTheTruckUntilTheNextStep()
	{
		// The farm saved at the orders board step (steps 0 to 24 done).
		string persistent = Play.NewPersistentFolder();
		// The game's bundled sample save is the base state here.
		string state = File.ReadAllText(Path.Combine(UnityPlayer.FindAssetsFolder(), "Resources", "SampleGameState.json"));
		// The flag 33554431 is 2^25 - 1, the low 25 bits set, one for each of steps 0 to 24.
		// Replace matches the exact text, spacing included, and leaves the state unchanged if it
		// does not match.
		state = state.Replace("\"tutorial_step\": 30", "\"tutorial_step\": 25").Replace("\"tutorial_completion_flag\": -1", "\"tutorial_completion_flag\": 33554431");
		File.WriteAllText(Path.Combine(persistent, "SampleGameState.txt"), state);
		StartNewGame(persistent);
		Assert.Equal(kTutorialStep.kTutorialOrderBoardTapAction, Step());
		// The truck arrow is a private instance field, so reflection reads it from the control
		// layer's tutorial arrow.
		GameObject truckArrow = (GameObject)typeof(SCTutorialArrow).GetField("Arrow_OrderBoard_Truck", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(SCControlLayer.Instance.Tutorial_Arrow);

		// Order 1 is shipped with the same board helper the order tests use.
		SCOrdersPopup board = OrderTests.OpenOrdersBoard(1);
		Assert.True(truckArrow.activeSelf);
		board.shipOrderClicked();
		Next();
		Assert.Equal(kTutorialStep.kTutorialOrderShipNote, Step());
		SCTutorialMessageLayer.instance.okButtonPressed();
		Next();

		Assert.Equal(kTutorialStep.kTutorialTruckReturnWaitAction, Step());
		// The arrow is shown only up to the ship step and is hidden by the truck-return step.
		Assert.False(truckArrow.activeSelf);
	}

	// The player drags the shop's hen onto the coop at (30, 40) (as in ShopTests).
	static void BuyAHen()
	{
		SCControlLayer.sharedControlLayer().openShop(kGShopsCategoryType.kGAnimalShop, string.Empty);
		// 1_4_1 is the hen's shop item; pressing its cell selects it before the drag begins.
		SCShopCell cell = SCShopScene.Instance.GetComponentsInChildren<SCShopCell>().First(c => c.currentItem != null && c.currentItem.getKey() == "1_4_1");
		cell.GetComponent<ShopCellItemSelect>().OnPointerDown(new PointerEventData(null));
		ShopCellItemDrag drag = cell.GetComponent<ShopCellItemDrag>();
		Vector2 over = cell.itemImage.transform.position;
		drag.OnBeginDrag(new PointerEventData(null) { position = over });
		drag.OnDrag(new PointerEventData(null) { position = over, delta = new Vector2(10f, 0f) });
		// The centre of cell (29, 39) is projected as (x - y) * 64, -(x + y) * 32. Here that gives
		// (-10 * 64, -69 * 32) = (-640, -2208), the same projection the feed drag below computes
		// from the grid's cell size.
		Vector3 world = new Vector3(((29 + 0.5f) - (39 + 0.5f)) * 64f, -((29 + 0.5f) + (39 + 0.5f)) * 32f, 0f);
		drag.OnEndDrag(new PointerEventData(null) { position = BitBenderGames.MobileTouchCamera.Instance.main.WorldToScreenPoint(world) });
		UnityPlayer.RunFrames(45);
	}

	[Fact]
	public void TheChickenStepsAdvanceOnBuyingAndFeedingHens()
	{
		// A new game saved after the crop steps (steps 0 to 7 done, at step 8).
		string persistent = Play.NewPersistentFolder();
		string state = File.ReadAllText(Path.Combine(UnityPlayer.FindAssetsFolder(), "..", "tests", "TutorialGameState.json"));
		// The flag 255 is 2^8 - 1, one bit for each finished step.
		state = state.Replace("\"tutorial_step\": 0", "\"tutorial_step\": 8").Replace("\"tutorial_completion_flag\": 0", "\"tutorial_completion_flag\": 255");
		File.WriteAllText(Path.Combine(persistent, "SampleGameState.txt"), state);
		StartNewGame(persistent);

		Assert.Equal(kTutorialStep.kTutorialChickenPurchaseVisual, Step());
		Assert.Contains(SCControlLayer.Instance.Tutorial_BuyChicken.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text == "10");
		SCControlLayer.Instance.Tutorial_BuyChicken.confirmButtonPressed();
		Next();

		Assert.Equal(kTutorialStep.kTutorialChickenPurchaseAction, Step());
		BuyAHen();
		BuyAHen();
		// Two hens leave the step waiting; the third advances it.
		Assert.Equal(kTutorialStep.kTutorialChickenPurchaseAction, Step());
		BuyAHen();
		Next();
		Assert.Equal(3, ((SCHabitant)At(30, 40).getobjectModel()).getAnimalCount());

		Assert.Equal(kTutorialStep.kTutorialChickenFeedVisual, Step());
		SCControlLayer.Instance.Tutorial_CommonPopUp.confirmButtonPressed();
		Next();

		Assert.Equal(kTutorialStep.kTutorialChickenFeedAction, Step());
		Select(At(30, 40));
		SCOperation feed = SCOperationFactory.Instance.BigWindowImages.Where(g => g.activeSelf).Select(g => g.GetComponent<SCOperation>()).First(o => o != null && o.getKey() == "3_1_1");
		PointerEventData e = new PointerEventData(null) { position = BitBenderGames.MobileTouchCamera.Instance.main.WorldToScreenPoint(feed.transform.position) };
		feed.OnPointerDown(e);
		feed.OnBeginDrag(e);
		e.delta = new Vector2(10f, 10f);
		float mx = 29.5f, my = 39.5f;
		// The feed is let go over the coop centre, (29.5, 39.5), using the grid's half-cell width
		// and height.
		e.position = BitBenderGames.MobileTouchCamera.Instance.main.WorldToScreenPoint(new Vector3((mx - my) * GridManager.instance.gridCellWidth / 2f, -(mx + my) * GridManager.instance.gridCellHeight / 2f, 0f));
		feed.OnDrag(e);
		feed.OnDrag(e);
		feed.OnPointerUp(e);
		Next();
		// Three hens are fed, so three of the six feed are used.
		Assert.Equal(6 - 3, SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey("3_1_1"));
		Assert.Equal(kTutorialStep.kTutorialSpeedUpEggAction, Step());
	}
}
