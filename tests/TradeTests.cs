using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Farm;

public class TradeTests
{
	static string Start(string persistent = null)
	{
		return Play.StartGame(persistent, offline: true);
	}

	static SCUser User()
	{
		return SCGameState.sharedGameState().getUser();
	}

	static ELMap Saved(string persistent)
	{
		UnityPlayer.RunFrames(5 * 30);
		return (ELMap)ELJsonUtil.createELMapFromString(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt"))).getValueForKey("data");
	}

	[Fact]
	public void PeddlerSellsItsItemForCoins()
	{
		string persistent = Start();
		// The peddler is brought on the farm's load and rolls its order when it stands at its stall.
		SCPeddlerManager peddlers = SCPeddlerManager.getInstance();
		SCPeddlerModel order = peddlers.getPeddlerModel();
		string item = order.getItemId();
		int quantity = order.getQuantity();
		int price = order.getPrice();
		Assert.InRange(quantity, 1, 5);
		int stored = Count(item);
		long coins = User().getCoins();

		peddlers.getPeddler().handleTouch();
		SCPeddlerPopUp popup = Object.FindObjectOfType<SCPeddlerPopUp>();
		popup.buyButtonPressed();

		Assert.Equal(coins - price, User().getCoins());
		Assert.Equal(stored + quantity, Count(item));
		ELMap saved = Saved(persistent);
		Assert.Equal(coins - price, ((ELMap)saved.getValueForKey("user")).getIntValueForKey("coins", 0));
		Assert.Equal(order.getItemId(), ((ELMap)saved.getValueForKey("peddler")).getStringValueForKey("item_meta_id", ""));
	}

	[Fact]
	public void PeddlerPaidBeforeItsStayEndsIsNotSentOffAgainWhenItWouldHaveEnded()
	{
		Start();
		// It stays at its stall until 30 s after its arrival (peddler_stay_time); the trade sends it off with its next order.
		SCPeddlerManager peddlers = SCPeddlerManager.getInstance();
		float stayEnd = Time.time + (peddlers.getPeddlerModel().getArrivalTime() + 30 - VGGameLoader.sharedInstance().getServerTime());
		peddlers.getPeddler().handleTouch();
		Object.FindObjectOfType<SCPeddlerPopUp>().buyButtonPressed();
		long arrival = peddlers.getPeddlerModel().getArrivalTime();
		string lastItems = peddlers.getPeddlerModel().getLastItem() + "," + peddlers.getPeddlerModel().getSecondLastItem();

		UnityPlayer.RunUntil(() => Time.time > stayEnd + 2f, 1800);

		Assert.Equal(arrival, peddlers.getPeddlerModel().getArrivalTime());
		Assert.Equal(lastItems, peddlers.getPeddlerModel().getLastItem() + "," + peddlers.getPeddlerModel().getSecondLastItem());
	}

	[Fact]
	public void SpecialOrderBringsTheChosenItem()
	{
		Start();
		SCPeddlerManager peddlers = SCPeddlerManager.getInstance();
		peddlers.getPeddler().handleTouch();
		Object.FindObjectOfType<SCPeddlerPopUp>().specialOrderButtonPressed();
		SCPeddlerSpecialOrderPopUp special = SCPeddlerSpecialOrderPopUp.getInstance();
		SCPeddlerSpecialOrderCell first = Object.FindObjectsOfType<SCPeddlerSpecialOrderCell>().First(c => c.GetComponentInParent<EnhancedUI.EnhancedScroller.EnhancedScroller>() != null);
		first.leftItemPressed();
		long gems = User().getBucks();

		special.purchaseButtonPressed();
		special.removePopUp();

		// The first special order is free (free_special_order_count 1); the peddler goes to fetch the barn's first item, wheat.
		SCPeddlerModel order = peddlers.getPeddlerModel();
		Assert.True(order.getIsSpecialOrder());
		Assert.Equal("3_1_1", order.getItemId());
		Assert.Equal(0, peddlers.getFreeSpecialOrderAvailable());
		Assert.Equal(gems, User().getBucks());

		// The happy clip's end sends it off; it runs out, is back 5 s later with the wheat and sells it.
		SCPeddlerUI peddler = peddlers.getPeddler();
		int quantity = order.getQuantity();
		int wheat = Count("3_1_1");
		Assert.True(UnityPlayer.RunUntil(() => peddler.getNpcVisitorState() == sc_kNPCVisitorsState.sc_kNPCVisitorsStateWalking, 60), "the peddler did not leave");
		Assert.True(UnityPlayer.RunUntil(() => peddler != null && peddler.getNpcVisitorState() == sc_kNPCVisitorsState.sc_kNPCVisitorsStateIdle, 1500), "the peddler did not come back");
		peddler.handleTouch();
		((SCPeddlerPopUp)ShownPopUp()).buyButtonPressed();
		Assert.Equal(wheat + quantity, Count("3_1_1"));
	}

	[Fact]
	public void PeddlerWalksOffAtTheEndOfItsStayAndComesBack()
	{
		Start();
		SCPeddlerManager peddlers = SCPeddlerManager.getInstance();
		SCPeddlerUI peddler = peddlers.getPeddler();
		// It stays 30 s (peddler_stay_time), then walks off with its next order, due 5-10 s after its walk out
		// (the device's clock, which runs slower than the tests' frames).
		Assert.True(UnityPlayer.RunUntil(() => peddler.getNpcVisitorState() == sc_kNPCVisitorsState.sc_kNPCVisitorsStateWalking, 1500), "the peddler did not leave");
		SCPeddlerModel order = peddlers.getPeddlerModel();
		float due = Time.time + (order.getArrivalTime() - VGGameLoader.sharedInstance().getServerTime());

		Assert.True(UnityPlayer.RunUntil(() => peddler != null && peddler.getNpcVisitorState() == sc_kNPCVisitorsState.sc_kNPCVisitorsStateIdle, 4000), "the peddler did not come back");
		Assert.True(Time.time >= due, "the peddler came back before its arrival");
		peddler.handleTouch();
		Assert.IsType<SCPeddlerPopUp>(ShownPopUp());
	}

	[Fact]
	public void PeddlerOffersTrainOrderAndUnlockedItemsAbout15To85()
	{
		Start();
		SCPeddlerManager peddlers = SCPeddlerManager.getInstance();
		ELMap trainOrders = SCGameState.sharedGameState().getTrainOrdersManager().getOrdersMap();
		// A regular offer is one of the train's order items (weight 15) or one of the unlocked items but the last two
		// offered (85); only the latter can be off the train's orders, as often as such items are among them.
		double offTrain = 0, offTrainIfUnlocked = 0;
		for (int i = 0; i < 1000; i++)
		{
			ELArray unlocked = peddlers.getUnlockedItemsProbabilityMapR(User().getLevel(), new SCPeddlerJsonManager()).getAllKeysN();
			offTrainIfUnlocked += Enumerable.Range(0, unlocked.count()).Count(k => trainOrders.getValueForKey(unlocked.getStringValueAtIndex(k)) == null) / (double)unlocked.count();
			peddlers.getPeddler().updatePeddler();
			offTrain += trainOrders.getValueForKey(peddlers.getPeddlerModel().getItemId()) == null ? 1 : 0;
		}
		Assert.InRange(offTrain / offTrainIfUnlocked, 0.75, 0.95);
	}

	[Fact]
	public void PeddlerItemIsNotBoughtWithoutEnoughCoins()
	{
		Start();
		SCPeddlerManager peddlers = SCPeddlerManager.getInstance();
		SCPeddlerModel order = peddlers.getPeddlerModel();
		string item = order.getItemId();
		int stored = Count(item);
		User().updateCoins(kGArithmaticOperationType.kGArithmaticSubtract, (int)User().getCoins() - order.getPrice() + 1);

		peddlers.getPeddler().handleTouch();
		Object.FindObjectOfType<SCPeddlerPopUp>().buyButtonPressed();

		Assert.Equal(order.getPrice() - 1, User().getCoins());
		Assert.Equal(stored, Count(item));
		Assert.Equal(item, order.getItemId());
	}

	// Runs until an NPC visitor (other than the one given) has walked to the storage and asked for an item.
	static SCNpcVisitorUI ArrivedVisitor(SCNpcVisitorUI other = null)
	{
		SCNpcVisitorUI visitor = null;
		Assert.True(UnityPlayer.RunUntil(() => (visitor = Object.FindObjectsOfType<SCNpcVisitorUI>().FirstOrDefault(v => v != other && ((SCNpcVisitorModel)v.modelObject_).getItemId() != string.Empty)) != null, 1500), "no visitor came");
		return visitor;
	}

	[Fact]
	public void VisitorBuysTheItemItAsksFor()
	{
		string persistent = Start();
		// Visitors come 5-10 s apart (npc_constants) and walk in; each asks for a stocked item worth 5-20 coins.
		SCNpcVisitorUI visitor = ArrivedVisitor();
		SCNpcVisitorModel order = (SCNpcVisitorModel)visitor.modelObject_;
		string item = order.getItemId();
		// A visitor may ask for more than the farm holds (see DeclinedOrUnservedVisitorPaysNothing): here it has it.
		SCCentralStorageWrapper.sharedStorageWrapper().addItem(item, order.getQuantity());
		int stored = Count(item);
		long coins = User().getCoins();
		long xp = User().getExperience();

		visitor.handleTouch();
		Object.FindObjectOfType<SCVisitorLayer>().yesButtonPressed();

		Assert.Equal(stored - order.getQuantity(), Count(item));
		Assert.Equal(coins + order.getcoinRewarded(), User().getCoins());
		Assert.Equal(xp + 2, User().getExperience());
		ELMap saved = Saved(persistent);
		Assert.Equal(coins + order.getcoinRewarded(), ((ELMap)saved.getValueForKey("user")).getIntValueForKey("coins", 0));
	}

	[Fact]
	public void VisitorsAreGivenStandingPointsApart()
	{
		Start();
		// The six standing points are handed out one to each visitor until all are taken.
		SCNpcVisitorManager visitors = new SCNpcVisitorManager();
		string[] points = Enumerable.Range(0, 6).Select(i => visitors.getAvailaleNPCPosition(new SCNpcVisitorModel())).Select(p => p.x + "," + p.y).ToArray();
		Assert.Equal(6, points.Distinct().Count());
	}

	[Fact]
	public void DeclinedOrUnservedVisitorPaysNothing()
	{
		Start();
		long coins = User().getCoins();

		// No sends the visitor away unpaid; a new visitor is scheduled in its place.
		SCNpcVisitorUI declined = ArrivedVisitor();
		SCNpcVisitorModel order = (SCNpcVisitorModel)declined.modelObject_;
		int stored = Count(order.getItemId());
		declined.handleTouch();
		Object.FindObjectOfType<SCVisitorLayer>().noButtonPressed();
		Assert.Equal(stored, Count(order.getItemId()));
		Assert.Equal(coins, User().getCoins());
		ELArray visitors = SCGameState.sharedGameState().getNPCVisitorManager().getNPCVisitors();
		SCNpcVisitorModel next = Enumerable.Range(0, visitors.count()).Select(i => (SCNpcVisitorModel)visitors.getValueAtIndex(i)).First(v => v.getClientId() == order.getClientId());
		Assert.NotSame(order, next);
		Assert.Equal(string.Empty, next.getItemId());

		// Without the item, yes leaves the visitor waiting; no list of the missing items is shown over its popup.
		SCNpcVisitorUI visitor = ArrivedVisitor(declined);
		order = (SCNpcVisitorModel)visitor.modelObject_;
		SCCentralStorageWrapper.sharedStorageWrapper().consumeItemForKey(order.getItemId(), Count(order.getItemId()));
		stored = Count(order.getItemId());
		visitor.handleTouch();
		Object.FindObjectOfType<SCVisitorLayer>().yesButtonPressed();
		Assert.Equal(stored, Count(order.getItemId()));
		Assert.Equal(coins, User().getCoins());
		Assert.IsType<SCVisitorLayer>(ShownPopUp());
	}

	// The mine pays a gem reward (2_1_1) in gems, a coin reward (2_2_1) in coins and any other in storage.
	static long Owned(string item)
	{
		return item == "2_1_1" ? User().getBucks() : item == "2_2_1" ? User().getCoins() : Count(item);
	}

	static void TapMine()
	{
		SCGameState.sharedGameState().getMoleMineManager().handleTouchOnMoleMine(SCMainController.sharedMainController().sCUIMoleMine.transform.position);
	}

	[Fact]
	public void MineDigsWithDynamiteAndPaysAfterTheWait()
	{
		string persistent = Start();
		SCMoleMineModel mine = SCGameState.sharedGameState().getMoleMineManager().getMineModelObject();
		Assert.Equal(2, Count("3_5_1"));

		TapMine();
		SCMoleMinePopUp popup = Object.FindObjectOfType<SCMoleMinePopUp>();
		popup.plusButtonPressed();
		popup.minusButtonPressed();
		popup.confirmButtonPressed();

		// One dynamite: one reward from items_prob_map after 5 s (dynamite_and_cost_info).
		Assert.Equal(1, Count("3_5_1"));
		Assert.Equal(kMoleMineState.kMoleMineStateProcessing, mine.getMineState());
		string reward = mine.getRewardMeta().getAllKeysN().getStringValueAtIndex(0, "");
		string item = reward.Substring(0, reward.LastIndexOf('-'));
		int amount = mine.getRewardMeta().getIntValueForKey(reward, 0);
		long owned = Owned(item);

		System.Threading.Thread.Sleep(5200);
		TapMine();
		Assert.Equal(kMoleMineState.kMoleMineStateCompleted, mine.getMineState());
		TapMine();

		Assert.Equal(owned + amount, Owned(item));
		Assert.Equal(kMoleMineState.kMoleMineStateFree, mine.getMineState());
		ELMap saved = (ELMap)((ELMap)Saved(persistent).getValueForKey("grid_objs")).getValueForKey("mole_mine");
		Assert.Equal((int)kMoleMineState.kMoleMineStateFree, saved.getIntValueForKey("mine_state", 0));
	}

	[Fact]
	public void MineDoesNotStartWithTooLittleDynamite()
	{
		Start();
		SCMoleMineModel mine = SCGameState.sharedGameState().getMoleMineManager().getMineModelObject();

		TapMine();
		SCMoleMinePopUp popup = Object.FindObjectOfType<SCMoleMinePopUp>();
		popup.plusButtonPressed();
		popup.plusButtonPressed();
		popup.confirmButtonPressed();

		// Three asked for, two in the barn.
		Assert.Equal(2, Count("3_5_1"));
		Assert.Equal(kMoleMineState.kMoleMineStateFree, mine.getMineState());
		Assert.Same(popup, ShownPopUp());
	}

	[Fact]
	public void MineIsLockedBelowItsUnlockLevel()
	{
		// The start farm saved at level 2; the mine opens at level 3 (mine_constants unlock_level).
		string persistent = Play.NewPersistentFolder();
		string state = File.ReadAllText(Path.Combine(UnityPlayer.FindAssetsFolder(), "Resources", "SampleGameState.json"));
		File.WriteAllText(Path.Combine(persistent, "SampleGameState.txt"), state.Replace("\"level\": 3,", "\"level\": 2,"));
		Start(persistent);
		Assert.Equal(2, User().getLevel());

		TapMine();

		Assert.Equal(kMoleMineState.kMoleMineStateNone, SCGameState.sharedGameState().getMoleMineManager().getMineModelObject().getMineState());
		Assert.True(SCGameState.sharedGameState().getPopUpManager().canAdd());
		Assert.Contains(Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.text == "Unlocks at level 3");
	}

}
