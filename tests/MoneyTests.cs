using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MoneyTests
{
	static string savedUser(string persistent)
	{
		UnityPlayer.RunFrames(150);
		ELMap saved = ELJsonUtil.createELMapFromString(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt")));
		return ELJsonUtil.getStringFromMap((ELMap)((ELMap)saved.getValueForKey("data")).getValueForKey("user"));
	}

	// Opens the gem store and presses the first pack (Pile of Gems, 10 gems), as the player does.
	static void pressFirstGemPack()
	{
		SCControlLayer.sharedControlLayer().openGemInAppPopup();
		SCInAppCell cell = SCInAppPopUp.instance_.scroller.GetComponentsInChildren<SCInAppCell>().First();
		cell.cellIcon_PointerDown(1);
		cell.cellIcon_PointerUp();
		UnityPlayer.RunFrames(5);
	}

	[Fact]
	public void BuyGemsInTheStore()
	{
		string persistent = Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		long gems = user.getBucks();

		BillingStandIn.SetPaysForTest(true);
		try
		{
			pressFirstGemPack();
		}
		finally
		{
			BillingStandIn.SetPaysForTest(false);
		}

		Assert.Equal(gems + 10, user.getBucks());
		Assert.Contains("\"bucks\":" + (gems + 10), savedUser(persistent));
	}

	[Fact]
	public void AnUnpaidPurchaseAwardsNothing()
	{
		Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		long gems = user.getBucks();
		long coins = user.getCoins();

		pressFirstGemPack();

		Assert.Equal(gems, user.getBucks());
		Assert.Equal(coins, user.getCoins());
	}

	static T privateField<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
	}

	// How much of a wheel reward the user holds: gems, coins or the item in storage.
	static long holding(string metaKey)
	{
		SCUser user = SCGameState.sharedGameState().getUser();
		if (metaKey == "2_1_1")
		{
			return user.getBucks();
		}
		if (metaKey == "2_2_1")
		{
			return user.getCoins();
		}
		return SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey(metaKey);
	}

	// Taps the raccoon, as the player does, which opens the daily spin wheel.
	static SCDailyLoginSpin tapRacoon()
	{
		SCRacoon racoon = Object.FindObjectOfType<SCRacoon>();
		Vector2 pixel = Camera.main.WorldToScreenPoint(racoon.thisCollider.bounds.center);
		SCMainController.sharedMainController().singleTouchEventAtModelPoint(new GridPoint(65, 30), pixel);
		return Object.FindObjectOfType<SCDailyLoginSpin>();
	}

	[Fact]
	public void SpinTheDailyWheelOnceADay()
	{
		Play.StartGame();
		SCDailyLoginSpin wheel = tapRacoon();
		Assert.True(wheel.gameObject.activeInHierarchy);

		ELArray slots = privateField<ELArray>(wheel, "itemsForGrid_");
		var before = Enumerable.Range(0, slots.count()).Select(i => slots.getStringValueAtIndex(i, string.Empty))
			.Select(k => k.Substring(0, k.LastIndexOf('_'))).Distinct().ToDictionary(k => k, k => holding(k));

		// The wheel spins for about fifteen seconds, then awards the slot it stops on.
		wheel.startAction();
		UnityPlayer.RunFrames(600);
		string won = privateField<string>(wheel, "rewardMetaKey_");
		Assert.Equal(before[won] + privateField<int>(wheel, "rewardItemCount_"), holding(won));
		wheel.CollectReward();
		UnityPlayer.RunFrames(30);
		Assert.NotEqual(0UL, SCGameState.sharedGameState().getUserStats().getDailyLoginUseTime());

		// A second spin the same day is a purchase, which the unpaid store refuses.
		long gems = SCGameState.sharedGameState().getUser().getBucks();
		long coins = SCGameState.sharedGameState().getUser().getCoins();
		wheel.startAction();
		UnityPlayer.RunFrames(600);
		Assert.Equal(won, privateField<string>(wheel, "rewardMetaKey_"));
		Assert.Equal(gems, SCGameState.sharedGameState().getUser().getBucks());
		Assert.Equal(coins, SCGameState.sharedGameState().getUser().getCoins());
	}
}
