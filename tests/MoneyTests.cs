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
}
