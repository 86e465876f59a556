// The start's knowledge of the game's three scenes: which root components each holds, and the few scene values
// (set in Unity's editor) that the code needs. Serialized fields left empty here get the stand-in's blank
// placeholders (PlayerLoopStandIn.AddSceneComponent).
using System;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		PlayerLoopStandIn.RegisterScene(0, "Splash", BuildSplash);
		PlayerLoopStandIn.RegisterScene(1, "Loading", BuildLoading);
		PlayerLoopStandIn.RegisterScene(2, "Game", BuildGame);

		// The farm's animation clips whose end events the code waits for: an obstacle's removal, a withered tree's chop.
		PlayerLoopStandIn.RegisterClipEvent("isRemoving", 1f, "removeObstacleFromGrid", false);
		PlayerLoopStandIn.RegisterClipEvent(Constants.REMOVE_WITHERED_TREE_TAG, 1f, "completedAnimationSequenceNamed", true);
	}

	static T Root<T>() where T : Component
	{
		return PlayerLoopStandIn.AddSceneComponent<T>(new GameObject(typeof(T).Name));
	}

	static void BuildSplash()
	{
		GameObject splash = new GameObject("Splash");
		PlayerLoopStandIn.AddSceneComponent<SplashScreen>(splash);
		PlayerLoopStandIn.AddSceneComponent<SplashManager_PKE>(splash);
	}

	static void BuildLoading()
	{
		// The language popup starts hidden; LoadingHandler shows it on a first run.
		GameObject languagePopup = new GameObject("SelectLanguagePopup");
		languagePopup.SetActive(false);
		SelectLanguagePopup language = PlayerLoopStandIn.AddSceneComponent<SelectLanguagePopup>(languagePopup);
		language.languages = new string[] { "English" };
		language.languageCodes = new string[] { "en" };

		LoadingHandler loading = Root<LoadingHandler>();
		loading.languageSelectPopup = languagePopup;
		Root<LoadingCloud_Manager>();
		GameObject fade = new GameObject("Fade");
		PlayerLoopStandIn.AddSceneComponent<UnityEngine.UI.Image>(fade);
		PlayerLoopStandIn.AddSceneComponent<Fade>(fade);
	}

	// The Game scene's roots. Order matters as in a scene file only through Awake, which runs for all of them
	// after the scene is built.
	static readonly Type[] GameRoots =
	{
		typeof(SCMainController), typeof(SCControlLayer), typeof(SCDownloadHelper), typeof(SCGameStateHandler),
		typeof(SCPeddlerManager), typeof(GridManager),
		typeof(SCAttributeWindow), typeof(SCInformationBox), typeof(SCCropOperationController), typeof(SCTutorialArrow),
		typeof(SCHand_TutorialActions), typeof(SCTrainStation), typeof(SCUITrain), typeof(SCMoleMine), typeof(SCRacoon),
		typeof(IronSourceAdHelper), typeof(SCParticlesManager), typeof(SCShopScene), typeof(SCOperationFactory),
		typeof(InAppPurchaser), typeof(RewardedVideoAdManager), typeof(BezierAnimationHandler), typeof(SCTutorialRacoon),
		typeof(SCTimerWindow), typeof(SCBezierEffectControlLayer), typeof(SC_MineWorker),
		// Popups that set their shared instance in Awake.
		typeof(MessageBox), typeof(SCAchievementCompletePopUp), typeof(SCAlertLayer), typeof(SCCustomOfferLayer),
		typeof(SCCustomOfferPopUp), typeof(SCDailyLoginSpin), typeof(SCDeleteObjectConfirm), typeof(SCEarnCurrencyPopUp),
		typeof(SCGameQuit), typeof(SCGameStoryPopup), typeof(SCInAppPopUp), typeof(SCItemSaleLayer), typeof(SCLevelUpPopup),
		typeof(SCMoleMineIntroPopUp), typeof(SCMoleMinePopUp), typeof(SCNotEnoughCurrencyPopUp), typeof(SCOfferPopup),
		typeof(SCOrdersPopup), typeof(SCPeddlerPopUp), typeof(SCPeddlerSpecialOrderPopUp), typeof(SCQuestsPopUp),
		typeof(SCRecoverGamePopUp), typeof(SCResourceNeedPopUpLayer), typeof(SCRewardCodePopup), typeof(SCSettingLayer),
		typeof(SCStorageFullPopUpLayer), typeof(SCStoragePopUp), typeof(SCStorageUpgradePopUp), typeof(SCTicketPopup),
		typeof(SCTrainCastConfirmPopUp), typeof(SCTrainNextOrdersPopUp), typeof(SCTrainOrdersPopUp), typeof(SCTrainRepairPopUp),
		typeof(SCTutorialMessageLayer), typeof(SCUpdateGamePopup), typeof(SCUpgradeStorageConfirm), typeof(SCUseLastCrop),
		typeof(SCVisitorLayer), typeof(SC_CrossPromotionPopup), typeof(SC_EventInAppPopup), typeof(SC_RateUsPopup),
		typeof(SC_RewardAfterGameUpdate), typeof(SCCustomItemPopUp),
	};

	static void BuildGame()
	{
		// The touch camera comes first: CCLayerPanZoom's Awake reads MobileTouchCamera.Instance.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		PlayerLoopStandIn.AddSceneComponent<Camera>(camera);
		PlayerLoopStandIn.AddSceneComponent<BitBenderGames.MobileTouchCamera>(camera);
		PlayerLoopStandIn.AddSceneComponent<BitBenderGames.FocusCameraOnItem>(camera);
		PlayerLoopStandIn.AddSceneComponent<BitBenderGames.TouchInputController>(camera);

		foreach (Type type in GameRoots)
		{
			PlayerLoopStandIn.AddSceneComponent(new GameObject(type.Name), type);
		}

		// After SCMainController: its Start loads the stores that CCLayerPanZoom's Start reads.
		Root<CCLayerPanZoom>();

		GameObject sound = new GameObject("SoundManager");
		PlayerLoopStandIn.AddSceneComponent<AudioSource>(sound);
		PlayerLoopStandIn.AddSceneComponent<SoundManager>(sound);

		GameObject freeGems = new GameObject("FreeGems_Character");
		PlayerLoopStandIn.AddSceneComponent<UnityEngine.Rendering.SortingGroup>(freeGems);
		PlayerLoopStandIn.AddSceneComponent<FreeGems>(freeGems);
		PlayerLoopStandIn.AddSceneComponent<FreeGems_Character>(freeGems);

		// The event feed's address is a scene value; runs point it at this machine (the setting FARM_EVENT_FEED_URL,
		// else a file in the persistent folder, absent unless a test writes it).
		string feed = Environment.GetEnvironmentVariable("FARM_EVENT_FEED_URL");
		if (string.IsNullOrEmpty(feed))
		{
			feed = "file://" + Application.persistentDataPath + "/EventBundles.json";
		}
		UnityEngine.Object.FindObjectOfType<SC_EventInAppPopup>().jsonUrl = feed;

		// Runtime state that the scene holds empty.
		SCMainController main = UnityEngine.Object.FindObjectOfType<SCMainController>();
		main.selectedObject_ = null;
		main.proposedObject_ = null;
		main.selectedOperation_ = null;

		BuildOrderCells(UnityEngine.Object.FindObjectOfType<SCOrdersPopup>(), main.ordersBoardPrefab);

		// The attribute window: the controller's window is the scene's one (not a blank of its own), with its combs.
		BuildAttributeWindow(main);

		// The expansion/upgrade popup's confirm button.
		SCStorageUpgradePopUp upgrade = UnityEngine.Object.FindObjectOfType<SCStorageUpgradePopUp>();
		((UnityEngine.UI.Button)typeof(SCStorageUpgradePopUp).GetField("confirmButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(upgrade)).onClick.AddListener(upgrade.confirmButtonPressed);

		// The obstacle prefabs: the animation wrapper drives the Animator on the obstacle itself.
		foreach (GameObject obstacle in new GameObject[] { main.obsStoneOnePrefab, main.obsStoneTwoPrefab, main.obsTreeOnePrefab, main.obsTreeTwoPrefab })
		{
			obstacle.GetComponent<SCObstacleUI>().anim = obstacle.GetComponent<Animator>();
		}
	}

	// Three combs of five operation cells (each cell in its background cell, with its count badge), a toggle per comb, the maker's extra
	// output slots (its slots but the main one), and the long-tap progress sprite on the canvas.
	static void BuildAttributeWindow(SCMainController main)
	{
		SCAttributeWindow window = System.Array.Find(UnityEngine.Object.FindObjectsOfType<SCAttributeWindow>(), w => w != main.attributeWindow_);
		main.attributeWindow_.gameObject.SetActive(false);
		main.attributeWindow_ = window;
		window.gameObject.AddComponent<Animation>();
		window.mobileTouchCamera.gameObject.SetActive(false);
		window.mobileTouchCamera = UnityEngine.Object.FindObjectOfType<BitBenderGames.MobileTouchCamera>();
		window.touchInputController.gameObject.SetActive(false);
		window.touchInputController = window.mobileTouchCamera.GetComponent<BitBenderGames.TouchInputController>();
		const System.Reflection.BindingFlags field = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
		GameObject[] combs = new GameObject[3];
		GameObject[] toggles = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			combs[i] = new GameObject("Comb" + i);
			combs[i].transform.SetParent(window.transform, false);
			toggles[i] = new GameObject("CombToggle" + i);
			toggles[i].AddComponent<UnityEngine.UI.Image>();
			toggles[i].transform.SetParent(window.transform, false);
			new GameObject("Selected").transform.SetParent(toggles[i].transform, false);
		}
		typeof(SCAttributeWindow).GetField("COMBS", field).SetValue(window, combs);
		typeof(SCAttributeWindow).GetField("COMBS_TOGGLES", field).SetValue(window, toggles);
		System.Collections.Generic.List<SCOutputSprite> outputs = new System.Collections.Generic.List<SCOutputSprite>();
		for (int i = 0; i < 5; i++)
		{
			outputs.Add(PlayerLoopStandIn.AddSceneComponent<SCOutputSprite>(new GameObject("OutputSlot" + i)));
		}
		typeof(SCAttributeWindow).GetField("outputSpriesList", field).SetValue(window, outputs);
		SCOperationFactory factory = UnityEngine.Object.FindObjectOfType<SCOperationFactory>();
		factory.BigWindowImages = new System.Collections.Generic.List<GameObject>();
		for (int i = 0; i < 15; i++)
		{
			GameObject background = new GameObject("CellBG" + i);
			background.transform.SetParent(combs[i / 5].transform, false);
			GameObject cell = new GameObject("Cell" + i);
			cell.transform.SetParent(background.transform, false);
			cell.AddComponent<RectTransform>();
			SCOperationsReff reff = cell.AddComponent<SCOperationsReff>();
			reff.BGCell = background.AddComponent<UnityEngine.UI.Image>();
			GameObject badge = new GameObject("Count");
			badge.transform.SetParent(cell.transform, false);
			GameObject label = new GameObject("CountLabel");
			label.transform.SetParent(badge.transform, false);
			reff.countLabel = label.AddComponent<UnityEngine.UI.Text>();
			PlayerLoopStandIn.FillSerializedFields(reff);
			factory.BigWindowImages.Add(cell);
		}
		GameObject selection = new GameObject("SelectionSprite");
		selection.AddComponent<RectTransform>();
		selection.SetActive(false);
		typeof(SCMainController).GetField("selectionSprite_", field).SetValue(main, selection);
	}

	// The orders popup's six order cells and six item cells, and the orders board prefab's six pages (the most orders
	// a level has).
	static void BuildOrderCells(SCOrdersPopup popup, GameObject ordersBoardPrefab)
	{
		System.Collections.Generic.List<SCOrderItemMenuCell> cells = new System.Collections.Generic.List<SCOrderItemMenuCell>();
		System.Collections.Generic.List<SCOrderItem> items = new System.Collections.Generic.List<SCOrderItem>();
		SpriteRenderer[] pages = new SpriteRenderer[6];
		for (int i = 0; i < 6; i++)
		{
			cells.Add(PlayerLoopStandIn.AddSceneComponent<SCOrderItemMenuCell>(new GameObject("OrderCell" + i)));
			items.Add(PlayerLoopStandIn.AddSceneComponent<SCOrderItem>(new GameObject("OrderItem" + i)));
			pages[i] = new GameObject("OrderPage" + i).AddComponent<SpriteRenderer>();
			pages[i].transform.SetParent(ordersBoardPrefab.transform, false);
		}
		const System.Reflection.BindingFlags field = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
		typeof(SCOrdersPopup).GetField("ordersMenuArray", field).SetValue(popup, cells);
		typeof(SCOrdersPopup).GetField("orderItemsArray", field).SetValue(popup, items);
		typeof(SCOrdersBoard).GetField("orderPages", field).SetValue(ordersBoardPrefab.GetComponent<SCOrdersBoard>(), pages);
	}
}
