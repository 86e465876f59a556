/*
 * xUnit tests drive the train through the shared game state: each starts a game, brings the train
 * to the needed state (waiting for it at the station, or setting its repair status), calls the
 * popups' button handlers directly as taps would, then checks coins, gems, XP, tickets, storage
 * counts, session numbers and the saved game file. The helpers read the user, the train order
 * manager and storage counts from the same singletons that the popups change. Order matters: the
 * train must be tapped so the right popup is shown before its buttons are pressed, and SavedData
 * must run frames before it reads the file.
 */
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class TrainTests
{
	static SCUser User()
	{
		return SCGameState.sharedGameState().getUser();
	}

	static SCTrainOrderManager Train()
	{
		return SCGameState.sharedGameState().getTrainOrdersManager();
	}

	static int Stored(string key)
	{
		return SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey(key);
	}

	static int Tickets()
	{
		// Sums the four ticket meta ids, so a reward counts whichever kind of ticket it is.
		return User().getTicketsCountForMetaId("2_11_1") + User().getTicketsCountForMetaId("2_11_2") + User().getTicketsCountForMetaId("2_11_3") + User().getTicketsCountForMetaId("2_11_4");
	}

	static ELMap SavedData(string persistent)
	{
		// The frames give the game a chance to write its state before the file is read; only its
		// "data" map is returned.
		UnityPlayer.RunFrames(150);
		return (ELMap)ELJsonUtil.createELMapFromString(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt"))).getValueForKey("data");
	}

	// The saved train's station time is long over, so the start sends in the next train, which arrives after its
	// move time (15 s of the real clock that the game's server time follows).
	static void WaitForTrainAtStation()
	{
		Assert.True(UnityPlayer.RunUntil(() =>
		{
			// Sleeping on each poll lets real time pass, which the arrival follows; the train
			// counts as at the station once its arrival time is negative and it has stopped
			// moving.
			Thread.Sleep(30);
			return Train().getTrainArrivalTime() < 0 && !Train().isTrainMoving();
		}, 1500), "the train did not arrive");
	}

	// A tap on the station or a car, as SCTrainStation/SCTrainCar.handleSingleTouchEvent pass it on.
	static void TapTrain()
	{
		Train().showTrainOrders(new GridPoint(-5, -5));
	}

	// Taps an order's cell in the train orders popup.
	static void SelectOrder(SCTrainOrdersPopUp popup, SCTrainOrderModel order)
	{
		// The order id is parsed as the index into ordersMenuArray_, so ids "0" to "8" must line
		// up with the cell positions.
		popup.ordersMenuArray_[int.Parse(order.getOrderId())].OnPointerDown(null);
	}

	static SCTrainOrderModel[] Orders()
	{
		// Assumes nine orders with ids "0" to "8", matching the nine saved train_orders checked
		// below.
		SCTrainOrderModel[] orders = new SCTrainOrderModel[9];
		for (int i = 0; i < 9; i++)
		{
			orders[i] = Train().getTrainOrderForId(i.ToString());
		}
		return orders;
	}

	[Fact]
	public void FilledTrainIsShippedForItsRewards()
	{
		string persistent = Play.StartGame();
		// The start farm's train is in session 2; shipping it moves the train to session 3.
		Assert.Equal(2, Train().getTrainObject().getTrainSessionNum());
		WaitForTrainAtStation();
		TapTrain();
		SCTrainOrdersPopUp popup = SCTrainOrdersPopUp.getInstance();
		Assert.True(popup.PopupGUI.activeSelf);
		long coins = User().getCoins();
		long xp = User().getExperience();
		int tickets = Tickets();
		int orderCoins = 0;
		int orderXp = 0;

		foreach (SCTrainOrderModel order in Orders())
		{
			// Adding the order's items first means the fill cannot fail for lack of stock, and
			// reading stored after the add isolates the fill's deduction: 2 stored plus 3 added
			// gives 5, then 2 after the fill.
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(order.getMetaId(), order.getItemCount());
			int stored = Stored(order.getMetaId());
			SelectOrder(popup, order);
			popup.orderFillButtonPressed();
			Assert.Equal(sc_kTrainOrderState.sc_kTrainOrderStateFilled, order.getOrderState());
			Assert.Equal(stored - order.getItemCount(), Stored(order.getMetaId()));
			orderCoins += order.getRewardCoins();
			orderXp += order.getRewardXps();
		}
		// Coins are checked before shipping, which shows that each fill pays out at once; XP is
		// checked only after shipping, together with the train's own XP.
		Assert.Equal(coins + orderCoins, User().getCoins());
		int trainXp = Train().getTrainObject().getTrainOrderRewardXps();

		popup.shipButtonPressed();

		// 10 base points (train_base_points), one ticket (tickets_reward_count) and the train's XP.
		Assert.InRange(SCGameState.sharedGameState().getUserStats().getTrainPoints(), 10, 11);
		Assert.Equal(tickets + 1, Tickets());
		Assert.Equal(xp + orderXp + trainXp, User().getExperience());
		Assert.Equal(3, Train().getTrainObject().getTrainSessionNum());
		Assert.Equal(sc_kTrainOrderState.sc_kTrainOrderStateNormal, Train().getTrainOrderForId("0").getOrderState());
		// The next arrival counts down from about the 20 s arrival interval, so 18 to 20 leaves
		// room for a little time to pass.
		Assert.InRange(Train().getTrainArrivalTime(), 18, 20);
		ELMap saved = SavedData(persistent);
		Assert.Equal(3, ((ELMap)saved.getValueForKey("train")).getIntValueForKey("session_num", 0));
		ELArray savedOrders = (ELArray)saved.getValueForKey("train_orders");
		Assert.Equal(9, savedOrders.count());
		// The last order (index 8) is saved with session 3, which shows that the orders were
		// renewed for the new train.
		Assert.Equal(3, ((ELMap)savedOrders.getValueAtIndex(8)).getIntValueForKey("session_num", 0));
		Assert.Equal(coins + orderCoins, ((ELMap)saved.getValueForKey("user")).getIntValueForKey("coins", 0));
		Assert.InRange(((ELMap)saved.getValueForKey("user_info")).getIntValueForKey("train_points", 0), 10, 11);
	}

	[Fact]
	public void OrderWithoutItemsIsNotFilledAndAnIncompleteTrainShipsOnlyWhenConfirmed()
	{
		Play.StartGame();
		WaitForTrainAtStation();
		TapTrain();
		SCTrainOrdersPopUp popup = SCTrainOrdersPopUp.getInstance();
		SCTrainOrderModel order = Train().getTrainOrderForId("0");
		// The whole stored count is consumed, so the order's item is at zero and the fill must be
		// refused.
		SCCentralStorageWrapper.sharedStorageWrapper().consumeItemForKey(order.getMetaId(), Stored(order.getMetaId()));
		long coins = User().getCoins();

		SelectOrder(popup, order);
		popup.orderFillButtonPressed();

		Assert.Equal(sc_kTrainOrderState.sc_kTrainOrderStateNormal, order.getOrderState());
		Assert.Equal(coins, User().getCoins());

		// Shipping with no order filled asks first; the train leaves only on confirmation, with no rewards.
		int tickets = Tickets();
		popup.shipButtonPressed();
		Assert.True(SCTrainCastConfirmPopUp.getInstance().PopupGUI.activeSelf);
		// The session number stays 2 while the confirmation is open, so the train has not left
		// yet.
		Assert.Equal(2, Train().getTrainObject().getTrainSessionNum());

		SCTrainCastConfirmPopUp.getInstance().confirmButtonPressed();

		Assert.Equal(3, Train().getTrainObject().getTrainSessionNum());
		Assert.True(Train().isTrainMoving());
		Assert.Equal(tickets, Tickets());
		// No train points are awarded because no order was filled.
		Assert.Equal(0, SCGameState.sharedGameState().getUserStats().getTrainPoints());
	}

	[Fact]
	public void HelpAskedOnAnOrderIsShownAndSaved()
	{
		string persistent = Play.StartGame();
		WaitForTrainAtStation();
		TapTrain();
		SCTrainOrdersPopUp popup = SCTrainOrdersPopUp.getInstance();
		SCTrainOrderModel order = Train().getTrainOrderForId("4");
		SelectOrder(popup, order);

		popup.askForHelpButtonPressed();

		Assert.Equal(sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested, order.getOrderState());
		// Both the train's help-used count and the manager's count of open requests go to 1 for
		// the single request.
		Assert.Equal(1, Train().getTrainObject().getHelpUsedOrderCount());
		Assert.Equal(1, Train().getCurrentlyRequestedOrderCount());
		Assert.True(popup.ordersMenuArray_[4].exclaimationMark_.enabled);
		ELMap saved = SavedData(persistent);
		Assert.Equal(1, ((ELMap)saved.getValueForKey("train")).getIntValueForKey("help_used_count", 0));
		ELArray savedOrders = (ELArray)saved.getValueForKey("train_orders");
		Assert.Equal((int)sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested, ((ELMap)savedOrders.getValueAtIndex(4)).getIntValueForKey("state", -1));

		// Help asked on a second order is a request of its own: each order keeps its own.
		SelectOrder(popup, Train().getTrainOrderForId("5"));
		popup.askForHelpButtonPressed();
		SCTrainOrdersHelpManager helps = Train().getTrainOrdersHelpManager(false);
		// With ?. a missing help model makes the assertion fail on null instead of throwing.
		Assert.Equal("4", helps.getTrainHelpModelByOrderId("4")?.getClientID());
		Assert.Equal("5", helps.getTrainHelpModelByOrderId("5")?.getClientID());
	}

	[Fact]
	public void StationIsRepairedForCoinsAndThenCallsTheTrain()
	{
		string persistent = Play.StartGame();
		// The state the train repair tutorial leaves the station in.
		Train().setTrainRepairStatus(kGTrainRepairModeType.kgTrainReadyToRepair, false, 0);
		TapTrain();
		SCTrainRepairPopUp popup = SCTrainRepairPopUp.getInstance();
		Assert.True(popup.PopupGUI.activeSelf);
		Assert.Equal("50", popup.priceLabel.text);

		popup.repairButtonPressed();

		// repair_cost_coins 50; train_repair_time 10 s.
		Assert.Equal(450, User().getCoins());
		Assert.Equal(kGTrainRepairModeType.kgTrainRepairing, Train().getTrainRepairStatus());
		Assert.Equal((int)kGTrainRepairModeType.kgTrainRepairing, ((ELMap)SavedData(persistent).getValueForKey("train")).getIntValueForKey("train_repair_status", 0));
		// Each poll sleeps 30 ms, so the 10 s repair can run on the real clock.
		Assert.True(UnityPlayer.RunUntil(() =>
		{
			Thread.Sleep(30);
			return Train().getTrainRepairStatus() == kGTrainRepairModeType.kgTrainRepaired;
		}, 1000), "the repair did not end");

		TapTrain();

		// Tapping the repaired station calls the train, which starts session 3.
		Assert.Equal(kGTrainRepairModeType.kgTrainCalled, Train().getTrainRepairStatus());
		Assert.Equal(3, Train().getTrainObject().getTrainSessionNum());
	}

	[Fact]
	public void StationIsNotRepairedWithoutEnoughCoins()
	{
		Play.StartGame();
		Train().setTrainRepairStatus(kGTrainRepairModeType.kgTrainReadyToRepair, false, 0);
		// 500 - 460 leaves 40 coins, which is under the 50 repair cost, so the repair must not
		// start.
		User().updateCoins(kGArithmaticOperationType.kGArithmaticSubtract, 460);
		TapTrain();

		SCTrainRepairPopUp.getInstance().repairButtonPressed();

		Assert.Equal(40, User().getCoins());
		Assert.Equal(kGTrainRepairModeType.kgTrainReadyToRepair, Train().getTrainRepairStatus());
	}

	[Fact]
	public void NextTrainIsCalledEarlyForGems()
	{
		Play.StartGame();
		// The train is still on its way: a tap shows the next orders, and the shortcut's gems scale with the wait
		// left (train_shortcut_cost 2 for the whole train_arrival_interval of 20 s).
		long wait = Train().getTrainArrivalTime();
		Assert.InRange(wait, 11, 15);
		TapTrain();
		SCTrainNextOrdersPopUp popup = SCTrainNextOrdersPopUp.getInstance();
		Assert.True(popup.PopupGUI.activeSelf);

		popup.purchaseButtonPressed();

		// The cost is ceil(wait / 20 * 2) gems. A wait of 14 s gives ceil(1.4) = 2, so 50 gems
		// drop to 48; any wait from 11 to 15 s costs 2.
		Assert.Equal(50 - (int)System.Math.Ceiling(wait / 20.0 * 2), User().getBucks());
		// Once called, the arrival time reads close to the 15 s move time.
		Assert.InRange(Train().getTrainArrivalTime(), 13, 15);
		// The frames give the popup time to close once the purchase is made.
		UnityPlayer.RunFrames(40);
		Assert.False(popup.PopupGUI.activeSelf);
		Assert.True(Train().isTrainMoving());
	}

	[Fact]
	public void TrainIsLockedBelowItsUnlockLevel()
	{
		Play.StartGame();
		User().setLevel(2);
		Assert.False(Train().isTrainOrdersEnabled());

		TapTrain();

		Assert.False(SCTrainOrdersPopUp.getInstance().PopupGUI.activeSelf);
		Assert.False(Object.FindObjectOfType<SCTrainNextOrdersPopUp>().PopupGUI.activeSelf);
		// statusLabel is a non-public instance field, so it is read through reflection to check
		// the bubble's text.
		UnityEngine.UI.Text bubble = (UnityEngine.UI.Text)typeof(SCMainController).GetField("statusLabel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(SCMainController.sharedMainController());
		Assert.Equal("Unlocks at level 3", bubble.text);
	}
}
