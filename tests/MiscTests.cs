/*
 * Runs whole game sessions through Play and UnityPlayer to check behaviour that spans scenes and
 * restarts. It covers sound and language settings, reloads, quitting, the update feed with its
 * offers and reward codes, save recovery, local reminders, the rate-us and cross-promotion popups,
 * issue reports and event-bundle pictures. Many tests keep the persistent folder that StartGame
 * returns, act on the game's shared singletons, quit, then start again on that folder to see what
 * was stored. Helpers write feed and recovery files into the folder before a start, read private
 * UI fields by reflection, and capture the console around steps whose printed output is checked.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiscTests
{
	[Fact]
	public void MusicAndSoundSwitchedOffStayOffAfterARestart()
	{
		// The returned persistent folder is kept so that the second start reads the same save and
		// prefs.
		string persistent = Play.StartGame();
		SCSettingLayer settings = SCSettingLayer.sharedSettingsPopup(false);
		// One press each turns music and sound off; the volume check shows that the audio source
		// is actually muted, not only flagged.
		settings.musicButtonPressed();
		settings.soundButtonPressed();
		Assert.False(SoundManager.sharedSoundManager().isBackgroundMusicOn());
		Assert.False(SoundManager.sharedSoundManager().isSoundOn());
		Assert.Equal(0f, SoundManager.sharedSoundManager().GetComponent<AudioSource>().volume);
		// The session is quit so that the next start has to read both switches back from the
		// folder.
		UnityPlayer.Quit();

		// After the restart both switches are still off, and toggling music on again shows that
		// the restored state can still be changed.
		Play.StartGame(persistent);
		Assert.False(SoundManager.sharedSoundManager().isBackgroundMusicOn());
		Assert.False(SoundManager.sharedSoundManager().isSoundOn());
		Assert.Equal(0f, SoundManager.sharedSoundManager().GetComponent<AudioSource>().volume);
		SoundManager.sharedSoundManager().toggleBackGroundMusic();
		Assert.True(SoundManager.sharedSoundManager().isBackgroundMusicOn());
	}

	// The intro replayed from the story popup, then a reload, each go through the Loading scene back to the same farm.
	[Fact]
	public void ReplayingTheIntroOrReloadingBringsBackTheFarm()
	{
		Play.StartGame();
		// The summary and the wheat count are taken before leaving, so that each return can be
		// compared with them.
		string farm = FarmWithoutPetPlaces();
		int wheat = Farm.Count("3_2_1");
		StringWriter printed = new StringWriter();
		TextWriter console = System.Console.Out;
		// Output from both trips is captured for the EXCEPTION check after the finally; the
		// finally puts the real writer back even if an assert inside fails.
		System.Console.SetOut(printed);
		try
		{
			SCGameStoryPopup.getInstance().YesPressed();
			// Replaying the intro is waited for through RunUntil, while Reload below reaches
			// Loading within a single frame.
			Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.ActiveScene == "Loading", 60));
			Assert.Equal(0, PlayerPrefs.GetInt("Story"));
			BackOnTheFarm(farm, wheat);

			SCMainController.sharedMainController().Reload();
			UnityPlayer.RunFrames(1);
			Assert.Equal("Loading", UnityPlayer.ActiveScene);
			BackOnTheFarm(farm, wheat);
		}
		finally
		{
			System.Console.SetOut(console);
		}
		Assert.DoesNotContain("EXCEPTION", printed.ToString());

		// Taps on the farm work: wheat is planted on the empty plot.
		Farm.Select(Farm.At(34, 35));
		Farm.Drag(Farm.Tool("3_2_1"), 34, 35);
		Assert.Equal("3_2_1", ((SCPllowPatch)Farm.At(34, 35).modelObject_).getCropKey());
		Assert.Equal(wheat - 1, Farm.Count("3_2_1"));
	}

	// The farm's objects and places; the pets walk about.
	static string FarmWithoutPetPlaces()
	{
		// Pet positions are cut out because pets move between snapshots; for example "Pets cat at
		// (3,4)" becomes "Pets cat".
		return System.Text.RegularExpressions.Regex.Replace(UnityPlayer.FarmSummary(), @"(Pets \S+) at \(\d+,\d+\)", "$1");
	}

	static void BackOnTheFarm(string farm, int wheat)
	{
		// After the Game scene appears, 900 more frames run so that the farm is fully rebuilt
		// before it is compared with the snapshot.
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.ActiveScene == "Game", 600));
		UnityPlayer.RunFrames(30 * 30);
		Assert.Equal(farm, FarmWithoutPetPlaces());
		Assert.Equal(wheat, Farm.Count("3_2_1"));
		// coinsCountLabel is a private instance field of the control layer, so it is read by
		// reflection; the fresh sample farm shows 500.
		Text coins = (Text)typeof(SCControlLayer).GetField("coinsCountLabel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(SCControlLayer.sharedControlLayer());
		Assert.Equal("500", coins.text);
	}

	[Fact]
	public void QuitEndsThePlayerButNoKeepsPlaying()
	{
		Play.StartGame();
		SCGameQuit quit = Object.FindObjectOfType<SCGameQuit>();
		// Passing false must leave QuitRequested unset; only true sets it.
		quit.OnClickButtonAction(false);
		Assert.False(PlayerLoopStandIn.QuitRequested);
		quit.OnClickButtonAction(true);
		Assert.True(PlayerLoopStandIn.QuitRequested);
	}

	[Fact]
	public void ChangeLanguageInTheSettingsRenamesTheGoodsAndTheTexts()
	{
		string persistent = Play.StartGame();
		SCControlLayer.sharedControlLayer().openSettingsLayer();
		SCSettingLayer settings = SCSettingLayer.sharedSettingsPopup(false);
		// One step right from the starting language, then confirm, selects French, as the asserts
		// below show.
		settings.languageRightPressed();
		settings.changeLanguageButtonPressed();

		Assert.Equal(kVGLangugaeCode.kVGLangugaeCode_fr, VGGameLoader.sharedInstance().getLangugeCodeNum());
		Assert.Equal("Blé", VGObject.getObjectForKey("3_2_1").getName());
		Assert.Equal("Paramètres", ELLocaleManager.EL_LOCAL_VALUE_CHAR("SETTINGS_TITLE"));
		// Frames run before quitting; the restart then expects French texts from the stored choice
		// alone.
		UnityPlayer.RunFrames(30);
		UnityPlayer.Quit();

		Play.StartGame(persistent);
		Assert.Equal("Blé", VGObject.getObjectForKey("3_2_1").getName());
		Assert.Equal("Musique", ELLocaleManager.EL_LOCAL_VALUE_CHAR("MUSIC_LABEL"));
	}

	// The farm keeps its tickets and versions too, in the save and after a restart.
	[Fact]
	public void FrenchChosenOnTheFirstRunIsTheGameLanguage()
	{
		// A new, empty folder has no save, so the boot shows the language picker in the Loading
		// scene.
		string persistent = Play.NewPersistentFolder();
		UnityPlayer.Boot(persistent);
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.ActiveScene == "Loading", 200));
		// Two frames let the picker appear before it is looked up.
		UnityPlayer.RunFrames(2);
		SelectLanguagePopup language = Object.FindObjectOfType<SelectLanguagePopup>();
		language.Right();
		language.Done();
		// The loading text is already French before the Game scene is reached.
		Assert.Equal("Chargement...", ELLocaleManager.EL_LOCAL_VALUE_CHAR("LOADING"));
		// The wait also requires a loaded user, because the ticket count below is read from it.
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.ActiveScene == "Game" && SCGameState.sharedGameState().getUser() != null, 600));
		UnityPlayer.RunFrames(5);
		Assert.Equal(kVGLangugaeCode.kVGLangugaeCode_fr, VGGameLoader.sharedInstance().getLangugeCodeNum());
		Assert.Equal("Pomme", VGObject.getObjectForKey("3_3_1").getName());
		Assert.Equal(5, SCGameState.sharedGameState().getUser().getTicketsCountForMetaId("2_11_1"));
		UnityPlayer.Quit();
		// The save file is parsed directly: data.user must hold the 2_11_1 tickets, jsonV 1 and
		// game_version 1.
		ELMap user = (ELMap)((ELMap)ELJsonUtil.createELMapFromString(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt"))).getValueForKey("data")).getValueForKey("user");
		Assert.Equal(5, ((ELMap)user.getValueForKey("tickets")).getIntValueForKey("2_11_1", 0));
		Assert.Equal(1, user.getIntValueForKey("jsonV", 0));
		Assert.Equal(1f, user.getFloatValueForKey("game_version", 0f));

		Play.StartGame(persistent);
		Assert.Equal("Pomme", VGObject.getObjectForKey("3_3_1").getName());
		Assert.Equal(5, SCGameState.sharedGameState().getUser().getTicketsCountForMetaId("2_11_1"));

		// A farm written over the save, with no language stored or picked, keeps its tickets.
		persistent = Play.NewPersistentFolder();
		string farm = File.ReadAllText(Path.Combine(UnityPlayer.FindAssetsFolder(), "Resources", "SampleGameState.json"));
		// Stripping the language entry from the sample state gives a save with no stored language;
		// with no picker used, the 5 tickets must still load.
		File.WriteAllText(Path.Combine(persistent, "SampleGameState.txt"), farm.Replace("\"language\": \"en\",", ""));
		Play.StartGame(persistent);
		Assert.Equal(5, SCGameState.sharedGameState().getUser().getTicketsCountForMetaId("2_11_1"));
	}

	[Fact]
	public void AnUnsupportedDeviceLanguageFallsBackToEnglish()
	{
		// German is set only for the start and reset to English in the finally, so later tests see
		// English even if the start throws.
		PlayerLoopStandIn.SystemLanguage = SystemLanguage.German;
		try
		{
			Play.StartGame();
		}
		finally
		{
			PlayerLoopStandIn.SystemLanguage = SystemLanguage.English;
		}
		Assert.Equal(kVGLangugaeCode.kVGLangugaeCode_en, VGGameLoader.sharedInstance().getLangugeCodeNum());
		Assert.Equal("Wheat", VGObject.getObjectForKey("3_2_1").getName());
		// The settings offer only the supported languages: the arrow stops at French.
		SCSettingLayer settings = SCSettingLayer.sharedSettingsPopup(false);
		// Two presses right would pass French if more languages followed it; French being chosen
		// shows that the list ends there.
		settings.languageRightPressed();
		settings.languageRightPressed();
		settings.changeLanguageButtonPressed();
		Assert.Equal(kVGLangugaeCode.kVGLangugaeCode_fr, VGGameLoader.sharedInstance().getLangugeCodeNum());
	}

	// The update feed, where the player points the config's json_link (a file in the persistent folder).
	const string Feed = @"{""version"": 2.0, ""news_ver"": 1, ""offer_ver"": 1, ""news"": {},
		""offers"": [{""gems"": 50, ""coins"": 100, ""price"": 1.99, ""original_price"": 3.99, ""offer_type"": 1, ""description"": {""description_en"": ""Big pack""}, ""bundle_id"": ""com.farm.pack1""}],
		""rewards"": [{""code"": ""WELCOME"", ""2_1_1"": 5, ""des"": {""des_en"": ""Welcome gift""}}]}";

	/// <summary>
	/// The feed goes into updates/gameUpdates.json of a new folder; the game's download copies it
	/// to the folder root, where the tests look for it.
	/// </summary>
	static string FolderWithFeed(string feed)
	{
		string persistent = Play.NewPersistentFolder();
		Directory.CreateDirectory(Path.Combine(persistent, "updates"));
		File.WriteAllText(Path.Combine(persistent, "updates", "gameUpdates.json"), feed);
		return persistent;
	}

	// The HUD's first use runs the update check (SCMainController.loadObjects ends with it).
	static string StartWithHud(string persistent)
	{
		// A null folder lets StartGame pick a new one, and either way the folder used is returned;
		// touching the control layer and running 10 frames give the update check time to finish.
		persistent = Play.StartGame(persistent);
		SCControlLayer.sharedControlLayer();
		UnityPlayer.RunFrames(10);
		return persistent;
	}

	[Fact]
	public void TheUpdateFeedBringsOffersAndRewardsAndAsksForANewerVersion()
	{
		// The feed's version 2.0 is above the game's, so an update is required and its popup is
		// shown; the feed's single offer is loaded into the offer manager.
		string persistent = StartWithHud(FolderWithFeed(Feed));

		Assert.True(File.Exists(Path.Combine(persistent, "gameUpdates.json")));
		Assert.Equal(1, SCGameState.sharedGameState().getCustomOfferManager().getOffersData().count());
		Assert.True(SCControlLayer.sharedControlLayer().isUpdateRequired());
		Assert.True(SCGameState.sharedGameState().getPopUpManager().isShowingPopup());

		StringWriter printed = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(printed);
		// The platform is Android only while the button is pressed; the printed OpenURL line shows
		// that the Android store link was chosen.
		PlayerLoopStandIn.Platform = RuntimePlatform.Android;
		try
		{
			SCUpdateGamePopup.instance_.UpdateGame();
		}
		finally
		{
			PlayerLoopStandIn.Platform = RuntimePlatform.LinuxPlayer;
			System.Console.SetOut(console);
		}
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", printed.ToString());

		// The feed's reward code, entered in the reward popup.
		SCJsonManager.sharedSCJsonManager().loadDataFromJson();
		long gems = SCGameState.sharedGameState().getUser().getBucks();
		SCRewardCodePopup popup = SCRewardCodePopup.getInstance();
		Typed(popup, "WELCOME");
		popup.EnterCodeClicked();
		Assert.Equal(gems + 5, SCGameState.sharedGameState().getUser().getBucks());
	}

	[Fact]
	public void NoFeedOrAFeedAtTheGameVersionAsksForNoUpdate()
	{
		// No feed: the download fails and the game goes on.
		string persistent = StartWithHud(null);
		// With no feed nothing is copied to the folder root, no update is required, and the farm
		// still loads.
		Assert.False(File.Exists(Path.Combine(persistent, "gameUpdates.json")));
		Assert.False(SCControlLayer.sharedControlLayer().isUpdateRequired());
		Assert.NotEmpty(UnityPlayer.FarmObjects());

		// Replacing 2.0 with 1.0 puts the feed at the game's version, so no update and no popup
		// follow.
		persistent = StartWithHud(FolderWithFeed(Feed.Replace("2.0", "1.0")));
		Assert.True(File.Exists(Path.Combine(persistent, "gameUpdates.json")));
		Assert.False(SCControlLayer.sharedControlLayer().isUpdateRequired());
		Assert.False(SCGameState.sharedGameState().getPopUpManager().isShowingPopup());

		// The feed is fetched once a day: a newer feed is not fetched at the next start.
		UnityPlayer.Quit();
		// Version 2.0 is written back into the source file, yet the next start still finds no
		// update required.
		File.WriteAllText(Path.Combine(persistent, "updates", "gameUpdates.json"), Feed);
		StartWithHud(persistent);
		Assert.False(SCControlLayer.sharedControlLayer().isUpdateRequired());
	}

	// The news panel lists the feed's offers.
	[Fact]
	public void TheNewsPanelListsTheFeedsOffers()
	{
		// The first offer gains item_keys, and a second offer is placed before it, so the panel
		// must list two cells.
		StartWithHud(FolderWithFeed(Feed.Replace("2.0", "1.0").Replace(@"""offer_type""", @"""item_keys"": [""2_2_1""], ""offer_type""")
			.Replace(@"""offers"": [", @"""offers"": [{""gems"": 10, ""price"": 0.99, ""item_keys"": [""2_1_1""], ""bundle_id"": ""com.farm.pack2""}, ")));

		SCControlLayer.sharedControlLayer().newsPanelBtnClicked();
		UnityPlayer.RunFrames(2);

		// IsType fails unless the shown popup is the offer layer; its scroller's cells are then
		// counted.
		SCCustomOfferLayer panel = Assert.IsType<SCCustomOfferLayer>(Farm.ShownPopUp());
		Assert.Equal(2, panel.scroller.GetComponentsInChildren<SCCustomOfferCell>().Length);
	}

	// What the player types into a popup's code field.
	static void Typed(Component popup, string text)
	{
		((UnityEngine.UI.InputField)popup.GetType().GetField("InputField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(popup)).text = text;
	}

	// The recovery files, where the player points the config's recovery_json_url (a folder in the persistent folder).
	static void WriteRecovery(string persistent, string code, long coins)
	{
		// The sample state with its 500 coins replaced, for example by 4242, is UTF-8 encoded,
		// then Base64 encoded, and written as recovery/CODE.txt.
		string state = File.ReadAllText(Path.Combine(UnityPlayer.FindAssetsFolder(), "Resources", "SampleGameState.json")).Replace("\"coins\": 500", "\"coins\": " + coins);
		Directory.CreateDirectory(Path.Combine(persistent, "recovery"));
		File.WriteAllText(Path.Combine(persistent, "recovery", code + ".txt"), System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(state)));
	}

	static void Recover(string code)
	{
		// Typing the code and pressing change starts the download; 150 frames give it time before
		// the quit.
		SCRecoverGamePopUp popup = SCRecoverGamePopUp.getInstance();
		Typed(popup, code);
		popup.changeButtonClicked();
		UnityPlayer.RunFrames(5 * 30);
		UnityPlayer.Quit();
	}

	[Fact]
	public void ARecoveryCodeBringsBackTheLostFarmAtTheNextStart()
	{
		string persistent = Play.StartGame();
		WriteRecovery(persistent, "FARM42", 4242);

		Recover("FARM42");

		// isFileDownloaded_ is static, so it can still be read after the quit.
		Assert.True(SCRecoverGamePopUp.isFileDownloaded_);
		Play.StartGame(persistent);
		Assert.Equal(4242, SCGameState.sharedGameState().getUser().getCoins());
		// The restarted farm uses the recovered state: 4242 coins and an object with store key
		// 1_11_1.
		Assert.Contains(UnityPlayer.FarmObjects(), o => o.modelObject_.getStoreKey() == "1_11_1");
	}

	[Fact]
	public void AWrongOrEmptyRecoveryCodeLeavesTheFarmAsItIs()
	{
		string persistent = Play.StartGame();
		WriteRecovery(persistent, "FARM42", 4242);

		// FARM41 has no file, so nothing is downloaded and the coins stay at the sample 500.
		Recover("FARM41");
		Assert.False(SCRecoverGamePopUp.isFileDownloaded_);
		Play.StartGame(persistent);
		Assert.Equal(500, SCGameState.sharedGameState().getUser().getCoins());

		// An empty code is refused in the same way.
		Recover("");
		Assert.False(SCRecoverGamePopUp.isFileDownloaded_);
		Play.StartGame(persistent);
		Assert.Equal(500, SCGameState.sharedGameState().getUser().getCoins());
	}

	[Fact]
	public void RemindersAreScheduledWhenThePlayerLeavesAndClearedOnReturn()
	{
		Play.StartGame();
		// Nothing is scheduled while the game is running.
		Assert.Empty(SCLocalNotification.getScheduledNotifications());
		// The bakery starts bread, as in ProductionTests.
		SCUIMaker bakery = Object.FindObjectsOfType<SCUIMaker>().First(m => m.getobjectModel().getClientId() == "m1");
		SCMakerOperation operation = new GameObject("3_1_3").AddComponent<SCMakerOperation>();
		operation.setKey("3_1_3");
		// The bakery is selected and set as the collided object before the touch ends, so the
		// bread is started there.
		SCMainController.sharedMainController().selectedObject_ = bakery;
		operation.collidedObject = bakery;
		operation.handleTouchEnd(bakery.transform.position);

		// Pausing schedules the reminders: id 7777 after 604800 seconds (7 × 24 × 60 × 60) and id
		// 1111 for the bread with a positive delay.
		PlayerLoopStandIn.SendApplicationPause(true);

		var reminders = SCLocalNotification.getScheduledNotifications();
		Assert.Contains(reminders, n => n.id == 7777 && n.delaySeconds == 7 * 24 * 60 * 60 && n.message == "Notification come back and play");
		Assert.Contains(reminders, n => n.id == 1111 && n.message == "Bread Notification is ready" && n.delaySeconds > 0);

		// Resuming clears every scheduled reminder.
		PlayerLoopStandIn.SendApplicationPause(false);
		Assert.Empty(SCLocalNotification.getScheduledNotifications());
	}

	// The scenes' scenery components run their frames without error.
	[Fact]
	public void TheSceneryRunsItsFramesWithoutError()
	{
		StringWriter printed = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(printed);
		try
		{
			Play.StartGame();
			// 750 frames give every scenery script many updates inside the captured output.
			UnityPlayer.RunFrames(25 * 30);
		}
		finally
		{
			System.Console.SetOut(console);
		}
		string[] scenery = { "SCUISea", "WaterBoat", "Env_", "BgScaleToScreenSize", "ScaleWidthToScreenWidth", "SpriteOrder", "BorderScript",
			"MeshRendererSortingLayer", "RotateFlareHolder", "CFX_AutoStopLoopedEffect", "LoadingCloud_Manager", "Fade" };
		foreach (string name in scenery)
		{
			// A stack line of the form "at Name" in the output would mean that component threw.
			Assert.DoesNotContain("at " + name, printed.ToString());
		}
		// Each check confirms that a component ran: the looped effect has stopped, the flare
		// holder has rotated, and the mesh's sorting layer was set.
		Assert.False(Object.FindObjectOfType<CFX_AutoStopLoopedEffect>().GetComponent<ParticleSystem>().isPlaying);
		Assert.NotEqual(Quaternion.identity, Object.FindObjectOfType<RotateFlareHolder>().transform.rotation);
		Assert.Equal("Tile Map", Object.FindObjectOfType<MeshRendererSortingLayer>().GetComponent<MeshRenderer>().sortingLayerName);
	}

	[Fact]
	public void RatingTheGameStopsTheRateUsQuestionEvenAfterARestart()
	{
		string persistent = Play.StartGame();
		SCPopUpManager popups = SCGameState.sharedGameState().getPopUpManager();
		SCControlLayer.sharedControlLayer().showRateUsPopup();
		Assert.True(popups.isShowingPopup());
		// Later closes the popup without rating, so it can be shown again.
		SC_RateUsPopup.getInstance().laterButtonPressed();
		Assert.False(popups.isShowingPopup());

		SCControlLayer.sharedControlLayer().showRateUsPopup();
		SC_RateUsPopup.getInstance().rateButtonPressed();
		// Rating sets the has-rated stat to 1, and the frames before quitting let it be saved.
		Assert.Equal(1, SCGameState.sharedGameState().getUserStats().getHasUserRated());
		UnityPlayer.RunFrames(5 * 30);
		UnityPlayer.Quit();

		Play.StartGame(persistent);
		SCControlLayer.sharedControlLayer().showRateUsPopup();
		// After the restart, asking for the popup shows nothing.
		Assert.False(SCGameState.sharedGameState().getPopUpManager().isShowingPopup());
	}

	[Fact]
	public void AnIssueReportCarriesTheSavedGameEncoded()
	{
		string persistent = Play.StartGame();
		UnityPlayer.RunFrames(5 * 30);
		// The expected result is EncodedGameState.txt holding the Base64 of the UTF-8 text of the
		// saved state file.
		SCGameState.sharedGameState().getRateUsManager().sendReportIssueEmail(null);
		string encoded = File.ReadAllText(Path.Combine(persistent, "EncodedGameState.txt"));
		Assert.Equal(File.ReadAllText(Path.Combine(persistent, "SampleGameState.txt")), System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded)));
	}

	[Fact]
	public void CrossPromotionOpensAndCloses()
	{
		Play.StartGame();
		SCControlLayer.sharedControlLayer().openCrossPromotionPopup();
		Assert.True(SCGameState.sharedGameState().getPopUpManager().isShowingPopup());
		SC_CrossPromotionPopup.getInstance().playButtonPressed();
		Assert.False(SCGameState.sharedGameState().getPopUpManager().isShowingPopup());
	}

	[Fact]
	public void TheEventBundleButtonShowsThePictureFromThisMachine()
	{
		string persistent = Play.NewPersistentFolder();
		// The event feed marks World1's Kitchen2 to show its pack.
		File.WriteAllText(Path.Combine(persistent, "EventBundles.json"), "{\"World1\": {\"Kitchen2\": {\"ShowPack\": \"true\"}}}");
		byte[] png = new byte[33];
		new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, 0, 32 }.CopyTo(png, 0);
		File.WriteAllBytes(Path.Combine(persistent, "button.png"), png);

		// The feed URL points at the local file only for the start and is cleared in the finally,
		// so other tests do not see it.
		System.Environment.SetEnvironmentVariable("FARM_EVENT_FEED_URL", "file://" + Path.Combine(persistent, "EventBundles.json"));
		try
		{
			Play.StartGame(persistent);
		}
		finally
		{
			System.Environment.SetEnvironmentVariable("FARM_EVENT_FEED_URL", null);
		}

		// The picture shown by the downloader must be the one loaded from button.png, judged by
		// its texture size.
		Sprite picture = Object.FindObjectOfType<EventBundleDownloader>().GetComponent<SpriteRenderer>().sprite;
		Assert.Equal(64, picture.texture.width);
		Assert.Equal(32, picture.texture.height);
	}
}
