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

	// Taps the raccoon (its tap area), as the player does, which opens the daily spin wheel.
	static SCDailyLoginSpin tapRacoon()
	{
		SCRacoon racoon = Object.FindObjectOfType<SCRacoon>();
		Vector2 pixel = Camera.main.WorldToScreenPoint(racoon.thisCollider.transform.position);
		SCMainController.sharedMainController().singleTouchEventAtModelPoint(new GridPoint(65, 30), pixel);
		return Object.FindObjectOfType<SCDailyLoginSpin>();
	}

	[Fact]
	public void SpinTheDailyWheelOnceADay()
	{
		string persistent = Play.StartGame();
		SCDailyLoginSpin wheel = tapRacoon();
		Assert.Same(wheel, Farm.ShownPopUp());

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

		// Closed after the day's spin, the wheel hides the raccoon: it takes no tap, and it stays hidden after a restart.
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
		UnityPlayer.RunFrames(15);
		tapRacoon();
		Assert.Null(Farm.ShownPopUp());
		UnityPlayer.Quit();
		Play.StartGame(persistent);
		Assert.False(Object.FindObjectOfType<SCRacoon>().dailyBonusCharParent.gameObject.activeInHierarchy);
	}

	// The settings layer loads the update file (written here as the download would) with its reward codes;
	// then the player types a code into the redeem popup and presses enter.
	static void redeem(string persistent, string code)
	{
		File.WriteAllText(Path.Combine(persistent, "gameUpdates.json"),
			"{\"version\":1,\"rewards\":[{\"code\":\"FARM20\",\"2_1_1\":20,\"2_2_1\":100,\"des\":{\"des_en\":\"Twenty gems\"}}]}");
		SCControlLayer.sharedControlLayer().openSettingsLayer();
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(false);
		SCRewardCodePopup popup = SCRewardCodePopup.getInstance();
		SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(popup);
		privateField<UnityEngine.UI.InputField>(popup, "InputField").text = code;
		popup.EnterCodeClicked();
		UnityPlayer.RunFrames(70);
	}

	static string toastTitle()
	{
		return privateField<UnityEngine.UI.Text>(Object.FindObjectOfType<MessageBox>(), "TitleText").text;
	}

	[Fact]
	public void RedeemARewardCode()
	{
		string persistent = Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		long gems = user.getBucks();
		long coins = user.getCoins();

		redeem(persistent, "FARM20");

		Assert.Equal("Success", toastTitle());
		Assert.Equal(gems + 20, user.getBucks());
		Assert.Equal(coins + 100, user.getCoins());
		Assert.True(SCGameState.sharedGameState().getUserStats().isRewardedAlready("FARM20"));
	}

	[Fact]
	public void ARewardCodeIsGivenOnceAndUnknownOrEmptyCodesAreRefused()
	{
		string persistent = Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		redeem(persistent, "FARM20");
		long gems = user.getBucks();

		foreach (string code in new[] { "FARM20", "NOSUCHCODE", string.Empty })
		{
			privateField<UnityEngine.UI.Text>(Object.FindObjectOfType<MessageBox>(), "TitleText").text = string.Empty;
			redeem(persistent, code);
			Assert.Equal("Failure", toastTitle());
			Assert.Equal(gems, user.getBucks());
		}
	}

	// The feed mill's chicken feed (3_1_1) needs corn, which the barn no longer holds: dropping it from the mill's window
	// onto the mill shows the list of what is short.
	static SCResourceNeedPopUpLayer millShortOfCorn(out SCUIMaker mill)
	{
		mill = ProductionTests.Maker("m2");
		SCCentralStorageWrapper.sharedStorageWrapper().consumeItemForKey("3_2_2", Farm.Count("3_2_2"));
		Farm.Select(mill);
		ProductionTests.DropOn(mill, "3_1_1");
		return Assert.IsType<SCResourceNeedPopUpLayer>(Farm.ShownPopUp());
	}

	[Fact]
	public void ShortItemsAreBoughtWithGems()
	{
		Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		long gems = user.getBucks();

		SCUIMaker mill;
		SCResourceNeedPopUpLayer shortList = millShortOfCorn(out mill);
		int cost = int.Parse(privateField<UnityEngine.UI.Text>(shortList, "gemsCostLabel").text);
		Assert.True(cost > 0);
		shortList.buyButtonPressed();
		UnityPlayer.RunFrames(10);

		// The corn bought goes into the feed, which the mill then makes.
		Assert.Equal(gems - cost, user.getBucks());
		Assert.Equal(0, Farm.Count("3_2_2"));
		Assert.Equal(1, mill.getMakerOperations().count());
	}

	[Fact]
	public void ShortOfGemsTheGemStoreOpens()
	{
		Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		user.updateBucks(kGArithmaticOperationType.kGArithmaticSubtract, (int)user.getBucks());

		SCUIMaker mill;
		millShortOfCorn(out mill).buyButtonPressed();
		UnityPlayer.RunFrames(10);

		Assert.Equal(0, user.getBucks());
		Assert.Null(mill.getMakerOperations());
		Assert.Same(SCInAppPopUp.instance_, Farm.ShownPopUp());
	}

	[Fact]
	public void WatchAVideoForFreeGems()
	{
		Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		long gems = user.getBucks();

		// The player taps the free-gems man; the video is watched to its end and two gems come a second later.
		Vector3 man = FreeGems_Character.instance.freeGemsCharacter.GetComponent<SpriteRenderer>().bounds.center;
		SCMainController.sharedMainController().singleTouchEventAtModelPoint(SCSettings.getPointAt(man), Camera.main.WorldToScreenPoint(man));
		UnityPlayer.RunFrames(45);

		Assert.Equal(gems + 2, user.getBucks());
	}

	[Fact]
	public void WatchAVideoFromTheEarnPopup()
	{
		Play.StartGame();
		SCUser user = SCGameState.sharedGameState().getUser();
		long gems = user.getBucks();

		SCControlLayer.sharedControlLayer().openGemInAppPopup();
		SCInAppPopUp.instance_.showOfferWallPressed();
		SCEarnCurrencyPopUp.instance_.showRewardedVideo((int)VideoRewards.GEMS);
		UnityPlayer.RunFrames(5);

		Assert.Equal(gems + Constants.REWARDED_VIDEO_GEMS, user.getBucks());
	}

	[Fact]
	public void WatchAVideoToSpeedUpTheBakery()
	{
		Play.StartGame();
		SCUIMaker bakery = Object.FindObjectsOfType<SCUIMaker>().First(m => m.getobjectModel().getClientId() == "m1");
		SCMakerOperation bread = new GameObject("3_1_3").AddComponent<SCMakerOperation>();
		bread.setKey("3_1_3");
		SCMainController main = SCMainController.sharedMainController();
		main.selectedObject_ = bakery;
		bread.collidedObject = bakery;
		bread.handleTouchEnd(bakery.transform.position);

		// The player taps the baking bakery, which opens its window, and presses the video button there.
		bakery.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateShowAttribute);
		main.focusCameraOnTarget();
		SCAttributeWindow.Instance.RewardedVideoButtonPressed();
		UnityPlayer.RunFrames(45);

		Assert.Equal(0, bakery.getMakerOperations().count());
		Assert.Equal(1, bakery.getMakerOutPuts().count());
	}

	[Fact]
	public void BuyTheStarterPack()
	{
		// A saved game whose starter pack offer (20 gems, 500 coins, 2 axes) started now and runs a day.
		string persistent = Play.NewPersistentFolder();
		long now = System.DateTime.Now.Ticks / 10000000;
		string pack = "\"starter_pack_model\": {\"title\": \"Starter Pack\", \"cid\": \"starter_pack_1\", \"price\": 1.99, \"bundle_id\": \"com.farm.starterpack\", "
			+ "\"discount_rate\": 50, \"discounted_price\": 0.99, \"start_at\": " + now + ", \"expire_after\": 86400, "
			+ "\"item_keys\": [\"2_1_1\", \"2_2_1\", \"3_5_1\"], \"item_count\": [20, 500, 2]},";
		string seed = File.ReadAllText(Path.Combine(UnityPlayer.FindAssetsFolder(), "Resources", "SampleGameState.json"));
		File.WriteAllText(Path.Combine(persistent, "SampleGameState.txt"), seed.Replace("\"data\": {", "\"data\": {" + pack));
		Play.StartGame(persistent);
		SCUser user = SCGameState.sharedGameState().getUser();
		long gems = user.getBucks();
		long coins = user.getCoins();
		int axes = SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey("3_5_1");

		// Unpaid, the pack gives nothing; paid, its contents come in.
		SCControlLayer.sharedControlLayer().showStarterPackOfferPopup();
		SCOfferPopup.instance.buyOffer();
		Assert.Equal(gems, user.getBucks());
		BillingStandIn.SetPaysForTest(true);
		try
		{
			SCOfferPopup.instance.buyOffer();
		}
		finally
		{
			BillingStandIn.SetPaysForTest(false);
		}
		UnityPlayer.RunFrames(30);

		Assert.Equal(gems + 20, user.getBucks());
		Assert.Equal(coins + 500, user.getCoins());
		Assert.Equal(axes + 2, SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey("3_5_1"));
	}
}
