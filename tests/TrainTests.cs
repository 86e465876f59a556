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

	static ELMap SavedData(string persistent)
	{
		return (ELMap)ELJsonUtil.createELMapFromString(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt"))).getValueForKey("data");
	}

	// The saved train's station time is long over, so the start sends in the next train: it arrives after its
	// move time (15 s of the real clock that the game's server time follows).
	static void WaitForTrainAtStation()
	{
		Assert.True(UnityPlayer.RunUntil(() =>
		{
			Thread.Sleep(30);
			return Train().getTrainArrivalTime() < 0 && !Train().isTrainMoving();
		}, 1500), "the train did not arrive");
	}

	// Taps the train at the station, as SCTrainStation/SCTrainCar do on a touch.
	static SCTrainOrdersPopUp TapTrain()
	{
		Train().showTrainOrders(new GridPoint(-5, -5));
		return SCTrainOrdersPopUp.getInstance();
	}

	static SCTrainOrderModel[] Orders()
	{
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
		Assert.Equal(2, Train().getTrainObject().getTrainSessionNum());
		WaitForTrainAtStation();
		SCTrainOrdersPopUp popup = TapTrain();
		long coins = User().getCoins();
		long xp = User().getExperience();
		int orderCoins = 0;

		foreach (SCTrainOrderModel order in Orders())
		{
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(order.getMetaId(), order.getItemCount());
			int stored = SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey(order.getMetaId());
			popup.ordersMenuArray_[int.Parse(order.getOrderId())].OnPointerDown(null);
			popup.orderFillButtonPressed();
			Assert.Equal(sc_kTrainOrderState.sc_kTrainOrderStateFilled, order.getOrderState());
			Assert.Equal(stored - order.getItemCount(), SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey(order.getMetaId()));
			orderCoins += order.getRewardCoins();
		}
		Assert.Equal(coins + orderCoins, User().getCoins());

		popup.shipButtonPressed();
		UnityPlayer.RunFrames(150);

		Assert.Equal(3, Train().getTrainObject().getTrainSessionNum());
		Assert.Equal(sc_kTrainOrderState.sc_kTrainOrderStateNormal, Train().getTrainOrderForId("0").getOrderState());
	}
}
