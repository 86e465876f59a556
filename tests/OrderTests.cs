using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OrderTests
{
	static SCUser User()
	{
		return SCGameState.sharedGameState().getUser();
	}

	static int Stored(string key)
	{
		return SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey(key);
	}

	// Taps the orders board on the farm and selects the order at the given board position, as a tap on its cell does.
	internal static SCOrdersPopup OpenOrdersBoard(int position)
	{
		SCUIObject board = Object.FindObjectsOfType<SCUIFeaturedItem>().First(o => o.modelObject_ != null && o.getObjectType() == sc_kObjectType.sc_kObjectTypeOrdersBoard);
		SCMainController.sharedMainController().handelClickOnObjects(board);
		SCOrdersPopup popup = SCOrdersPopup.sharedOrderPopup();
		popup.refreshViews(position);
		return popup;
	}

	[Fact]
	public void ShippedOrderIsPaidWhenTheTruckReturns()
	{
		string persistent = Play.StartGame();
		// Level 3 starts with its preset orders: 1 = 2 wheat + 1 egg for 15 coins, 5 XP; 2 = 1 bread.
		SCTruckOrderManager orders = SCGameState.sharedGameState().getTruckOrderManager();
		SCOrdersModel order = (SCOrdersModel)orders.getOrdersMap().getValueForKey("1");
		Assert.Equal(15, order.getCoins());
		long coins = User().getCoins();
		long xp = User().getExperience();

		OpenOrdersBoard(1).shipOrderClicked();

		Assert.Equal(8, Stored("3_2_1"));
		Assert.Equal(1, Stored("3_4_2"));
		Assert.NotSame(order, orders.getOrdersMap().getValueForKey("1"));
		Assert.False(SCOrderTruck.sharedInstance().getIsTruckAvailable());
		Assert.Equal(15, orders.getTruckOrder().getCoins());

		Assert.True(UnityPlayer.RunUntil(() => SCOrderTruck.sharedInstance().getIsTruckAvailable(), 1200), "the truck did not come back");
		Assert.Equal(coins, User().getCoins());
		SCOrderTruck.sharedInstance().collectOrderReward();
		UnityPlayer.RunFrames(60);

		Assert.Equal(coins + 15, User().getCoins());
		Assert.Equal(xp + 5, User().getExperience());
		Assert.Equal(0, orders.getTruckOrder().getCoins());
		ELMap saved = ELJsonUtil.createELMapFromString(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt")));
		Assert.Equal(coins + 15, ((ELMap)((ELMap)saved.getValueForKey("data")).getValueForKey("user")).getIntValueForKey("coins", 0));
	}

	[Fact]
	public void OrderWithMissingItemsIsNotShipped()
	{
		Play.StartGame();
		SCTruckOrderManager orders = SCGameState.sharedGameState().getTruckOrderManager();
		SCOrdersModel order = (SCOrdersModel)orders.getOrdersMap().getValueForKey("2");
		Assert.Equal(0, Stored("3_1_3"));

		OpenOrdersBoard(2).shipOrderClicked();

		Assert.Same(order, orders.getOrdersMap().getValueForKey("2"));
		Assert.True(SCOrderTruck.sharedInstance().getIsTruckAvailable());
		Assert.Null(orders.getTruckOrder());
		// No list of the missing items over the orders board: SCResourceChecker shows it only when no popup is shown.
		Assert.IsType<SCOrdersPopup>(Farm.ShownPopUp());
	}

	[Fact]
	public void DeletedOrderWaitsOrIsBoughtNowWithGems()
	{
		Play.StartGame();
		SCTruckOrderManager orders = SCGameState.sharedGameState().getTruckOrderManager();
		SCOrdersModel order = (SCOrdersModel)orders.getOrdersMap().getValueForKey("2");
		long gems = User().getBucks();

		SCOrdersPopup popup = OpenOrdersBoard(2);
		popup.deleteOrderCliked();

		// The replacement waits level 3's Delete_Order_Time (10 s) unless 2 gems (Speedup_cost) bring it now.
		SCOrdersModel next = (SCOrdersModel)orders.getOrdersMap().getValueForKey("2");
		Assert.NotSame(order, next);
		Assert.InRange(next.getOrderRemainingTime(), 9, 10);
		Assert.Equal(2, next.getSpeedUpCost());
		popup.speedUpButtonPressed();
		Assert.False(next.getIsOrderDeleted());
		Assert.Equal(gems - 2, User().getBucks());

		// Deleted in its turn, that order's cell is greyed again while the next one waits.
		popup.deleteOrderCliked();
		Assert.True(Object.FindObjectsOfType<SCOrderItemMenuCell>().First(c => c.cellTag == 2)
			.GetComponentsInChildren<UnityEngine.UI.Image>(true).First(i => i.name == "orderItemDisabledSprite_").enabled);
	}

	[Fact]
	public void TicketIsBoughtWithGems()
	{
		string persistent = Play.StartGame();
		SCControlLayer.sharedControlLayer().TicketButtonPressed();
		SCTicketPopup popup = SCTicketPopup.getInstance();

		// 2_11_1 costs 2 gems; the farm has 50 gems and 5 of those tickets.
		popup.buyTicket1Pressed();
		UnityPlayer.RunFrames(60);

		Assert.Equal(6, User().getTicketsCountForMetaId("2_11_1"));
		Assert.Equal(48, User().getBucks());
		Assert.Equal("6", popup.ticket1Count_.text);
		ELMap saved = ELJsonUtil.createELMapFromString(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt")));
		ELMap user = (ELMap)((ELMap)saved.getValueForKey("data")).getValueForKey("user");
		Assert.Equal(6, ((ELMap)user.getValueForKey("tickets")).getIntValueForKey("2_11_1", 0));
		Assert.Equal(48, user.getIntValueForKey("bucks", 0));

		// Holding no other ticket, the fourth one's count shows in its own slot.
		foreach (string held in new[] { "2_11_1", "2_11_2", "2_11_3" })
			User().getTicketsMap().deleteValueForKey(held);
		popup.buyTicket4Pressed();
		Assert.Equal("1", popup.ticket4Count_.text);
		Assert.Equal("6", popup.ticket1Count_.text);
	}

	[Fact]
	public void TicketIsNotBoughtWithoutEnoughGems()
	{
		Play.StartGame();
		User().updateBucks(kGArithmaticOperationType.kGArithmaticSubtract, 40);
		SCControlLayer.sharedControlLayer().TicketButtonPressed();

		// 2_11_4 costs 15 gems; 10 are left.
		SCTicketPopup.getInstance().buyTicket4Pressed();

		Assert.Equal(0, User().getTicketsCountForMetaId("2_11_4"));
		Assert.Equal(10, User().getBucks());
	}
}
