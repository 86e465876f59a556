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

		// The train's move animation flag, its three cars and the train orders popup's nine order cells (three orders for each of three cars).
		// (Awake runs after the scene is built, so each SCUITrain gets them; the first one to wake is kept.)
		foreach (SCUITrain train in UnityEngine.Object.FindObjectsOfType<SCUITrain>())
		{
			train.animCondition = "isMoving";
			train.trainCarArray = new SpriteRenderer[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject car = new GameObject("TrainCar" + i);
				car.transform.SetParent(train.transform, false);
				train.trainCarArray[i] = car.AddComponent<SpriteRenderer>();
				PlayerLoopStandIn.AddSceneComponent<SCTrainCar>(car);
			}
		}
		SCTrainOrdersPopUp trainOrders = UnityEngine.Object.FindObjectOfType<SCTrainOrdersPopUp>();
		trainOrders.ordersMenuArray_ = new SCTrainOrderItemMenuCell[9];
		GameObject trainOrderCells = new GameObject("TrainOrderCells");
		trainOrderCells.transform.SetParent(trainOrders.transform, false);
		for (int i = 0; i < 9; i++)
		{
			GameObject cell = new GameObject("TrainOrderCell" + i);
			cell.transform.SetParent(trainOrderCells.transform, false);
			trainOrders.ordersMenuArray_[i] = PlayerLoopStandIn.AddSceneComponent<SCTrainOrderItemMenuCell>(cell);
			trainOrders.ordersMenuArray_[i].popupRef = trainOrders;
		}
		// The train popups' panels are hidden until SCPopUpManager shows them.
		foreach (SCBasePopUp trainPopUp in new SCBasePopUp[] { trainOrders, UnityEngine.Object.FindObjectOfType<SCTrainNextOrdersPopUp>(), UnityEngine.Object.FindObjectOfType<SCTrainRepairPopUp>(), UnityEngine.Object.FindObjectOfType<SCTrainCastConfirmPopUp>() })
		{
			trainPopUp.PopupGUI.SetActive(false);
		}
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
