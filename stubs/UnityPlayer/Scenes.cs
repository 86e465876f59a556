// The start's knowledge of the game's three scenes: which root components each holds, and the few scene values
// (set in Unity's editor) that the code needs. Serialized fields left empty here get the stand-in's blank
// placeholders (PlayerLoopStandIn.AddSceneComponent).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		PlayerLoopStandIn.RegisterScene(0, "Splash", BuildSplash);
		PlayerLoopStandIn.RegisterScene(1, "Loading", BuildLoading);
		PlayerLoopStandIn.RegisterScene(2, "Game", BuildGame);

		// The farm's animation clips whose end events the code waits for: an obstacle's removal, a withered tree's chop,
		// a crop's harvest (its stage 4), a pet's sequence, and the peddler's happy or sad clip after a trade, which
		// sends it off. A pet's animator loops its default state, Standing, and each loop's end ends the sequence that the
		// pet's animation node names (SCAnimalAnimationUI.changeState: "Eating", "Sitting", ...), Standing while it names none.
		PlayerLoopStandIn.RegisterClipEvent("isRemoving", 1f, "removeObstacleFromGrid", false);
		PlayerLoopStandIn.RegisterClipEvent(Constants.REMOVE_WITHERED_TREE_TAG, 1f, "completedAnimationSequenceNamed", true);
		PlayerLoopStandIn.RegisterClipEvent("stage", 4, 1f, "harvestCropComplete");
		PlayerLoopStandIn.RegisterDefaultState(typeof(SCUIPet), "Standing");
		PlayerLoopStandIn.RegisterClipEvent("Standing", 1f, "completedAnimationSequenceNamed", pet =>
		{
			string sequence = pet.GetComponent<SCAnimalAnimationUI>().getCurrentState();
			return sequence == string.Empty ? "Standing" : sequence;
		});
		PlayerLoopStandIn.RegisterClipEvent(SCPeddlerUI.HAPPY, 1f, "characterGoing", false);
		PlayerLoopStandIn.RegisterClipEvent(SCPeddlerUI.SAD, 1f, "characterGoing", false);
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
		language.languages = new string[] { "English", "Français" };
		language.languageCodes = new string[] { "en", "fr" };

		LoadingHandler loading = Root<LoadingHandler>();
		loading.languageSelectPopup = languagePopup;
		Root<LoadingCloud_Manager>();
		GameObject clouds = new GameObject("LoadingClouds");
		PlayerLoopStandIn.AddSceneComponent<UnityEngine.UI.Image>(clouds);
		PlayerLoopStandIn.AddSceneComponent<Env_LoadingClouds>(clouds);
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
		// else the plain feed shipped in StreamingAssets, which offers no pack).
		string feed = Setting("FARM_EVENT_FEED_URL", "file://" + Application.streamingAssetsPath + "/EventBundles.json");
		UnityEngine.Object.FindObjectOfType<SC_EventInAppPopup>().jsonUrl = feed;
		// The event bundle button reads the same feed and its picture (the setting FARM_EVENT_IMAGE_URL, else
		// button.png in the persistent folder).
		GameObject eventBundle = new GameObject("EventBundleDownloader");
		PlayerLoopStandIn.AddSceneComponent<SpriteRenderer>(eventBundle);
		EventBundleDownloader bundle = PlayerLoopStandIn.AddSceneComponent<EventBundleDownloader>(eventBundle);
		bundle.jsonUrl = feed;
		bundle.url = Setting("FARM_EVENT_IMAGE_URL", "file://" + Application.persistentDataPath + "/button.png");

		// The config's download addresses (json_link, recovery_json_url) are the publisher's; runs point them at this
		// machine: the settings FARM_UPDATES_URL / FARM_RECOVERY_URL, else files in the persistent folder (absent unless
		// a test writes them).
		const System.Reflection.BindingFlags configField = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
		typeof(VGGameConfig).GetField("jsonLink_", configField).SetValue(VGGameConfig.sharedInstance(), Setting("FARM_UPDATES_URL", "file://" + Application.persistentDataPath + "/updates/gameUpdates.json"));
		typeof(VGGameConfig).GetField("recoveryURL", configField).SetValue(VGGameConfig.sharedInstance(), Setting("FARM_RECOVERY_URL", "file://" + Application.persistentDataPath + "/recovery/"));

		// Runtime state that the scene holds empty.
		SCMainController main = UnityEngine.Object.FindObjectOfType<SCMainController>();
		main.selectedObject_ = null;
		main.proposedObject_ = null;
		main.selectedOperation_ = null;

		BuildOrderCells(UnityEngine.Object.FindObjectOfType<SCOrdersPopup>(), main.ordersBoardPrefab);
		SCAttributeWindow window = GameObject.Find("SCAttributeWindow").GetComponent<SCAttributeWindow>();
		UseSceneObject(window);
		UseSceneObject(camera.GetComponent<BitBenderGames.MobileTouchCamera>());
		UseSceneObject(camera.GetComponent<BitBenderGames.TouchInputController>());
		UseSceneObject(camera.GetComponent<BitBenderGames.FocusCameraOnItem>());
		BuildAttributeWindowCells(window, GameObject.Find("SCOperationFactory").GetComponent<SCOperationFactory>());

		// The free-gems man: the main controller's freeGemsMan, whose sprite (the tap area) and FreeGems (which gets the tap's message) are on its own object.
		freeGems.GetComponent<FreeGems_Character>().freeGemsCharacter = freeGems;
		PlayerLoopStandIn.AddSceneComponent<SpriteRenderer>(freeGems).sprite = Sprite.Create(new Texture2D(64, 96), new Rect(0f, 0f, 64f, 96f), new Vector2(0.5f, 0f));
		main.freeGemsMan = freeGems;

		// The peddler's animator is on the peddler itself, which its clips' events reach.
		SCPeddlerUI peddler = UnityEngine.Object.FindObjectOfType<SCPeddlerManager>().peddler_;
		peddler.GetComponent<SCWalkAnimationUI>().anim = peddler.gameObject.AddComponent<Animator>();

		// The daily bonus raccoon: its tap area is on the character that walks (dailyBonusCharParent), which is hidden
		// until the main controller finds the day's bonus, and is the object the main controller hides after the spin.
		SCRacoon racoon = UnityEngine.Object.FindObjectOfType<SCRacoon>();
		racoon.thisCollider.transform.SetParent(racoon.dailyBonusCharParent, false);
		racoon.dailyBonusCharParent.gameObject.SetActive(false);
		main.dailyLoginBonusRacoonPrefeb = racoon.dailyBonusCharParent.gameObject;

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
		// The popups' panels are hidden until SCPopUpManager shows them (the blank placeholders below the fill depth have none).
		foreach (SCBasePopUp popUp in UnityEngine.Object.FindObjectsOfType<SCBasePopUp>())
		{
			if (popUp.PopupGUI != null)
			{
				popUp.PopupGUI.SetActive(false);
			}
		}

		// The shop's cell prefab takes the press on a cell and its drag onto the farm.
		SCShopCell shopCell = UnityEngine.Object.FindObjectOfType<SCShopScene>().cellViewPrefab;
		shopCell.gameObject.AddComponent<ShopCellItemSelect>().shopcell = shopCell;
		shopCell.gameObject.AddComponent<ShopCellItemDrag>().shopcell = shopCell;

		// The expansion/upgrade popup's confirm button.
		SCStorageUpgradePopUp upgrade = UnityEngine.Object.FindObjectOfType<SCStorageUpgradePopUp>();
		((UnityEngine.UI.Button)typeof(SCStorageUpgradePopUp).GetField("confirmButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(upgrade)).onClick.AddListener(upgrade.confirmButtonPressed);

		// The lists that the news panel, the quests and the two offer popups give their scroller at Start lie in their
		// (hidden) panels.
		foreach (SCBasePopUp listPopUp in new SCBasePopUp[] { UnityEngine.Object.FindObjectOfType<SCCustomOfferLayer>(), UnityEngine.Object.FindObjectOfType<SCQuestsPopUp>(), UnityEngine.Object.FindObjectOfType<SCOfferPopup>(), UnityEngine.Object.FindObjectOfType<SCCustomOfferPopUp>() })
		{
			((Component)listPopUp.GetType().GetField("scroller").GetValue(listPopUp)).transform.SetParent(listPopUp.PopupGUI.transform, false);
		}

		// The obstacle prefabs: the animation wrapper drives the Animator on the obstacle itself.
		foreach (GameObject obstacle in new GameObject[] { main.obsStoneOnePrefab, main.obsStoneTwoPrefab, main.obsTreeOnePrefab, main.obsTreeTwoPrefab })
		{
			obstacle.GetComponent<SCObstacleUI>().anim = obstacle.GetComponent<Animator>();
		}

		// The attribute window's output slots (a maker's slots but the main one), and the long-tap progress sprite.
		List<SCOutputSprite> outputs = new List<SCOutputSprite>();
		for (int i = 0; i < 5; i++)
		{
			outputs.Add(PlayerLoopStandIn.AddSceneComponent<SCOutputSprite>(Child("OutputSlot" + i, window.transform)));
		}
		typeof(SCAttributeWindow).GetField("outputSpriesList", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, outputs);
		GameObject selection = new GameObject("SelectionSprite");
		selection.AddComponent<RectTransform>();
		selection.SetActive(false);
		typeof(SCMainController).GetField("selectionSprite_", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, selection);

		// The field patch prefab holds no crop: SCUIPllowPatch makes its crop object on the first planting.
		PlayerLoopStandIn.LeaveEmpty(typeof(SCUIPllowPatch), "_crop");

		BuildScenery();
	}

	// The farm's scenery: the sea that SCMainController asks about taps (SCUISea.instance) with its boat, ripples,
	// crabs, fish, waves, birds and butterflies; the screen-sized backgrounds, a depth-sorted sprite, a border tile,
	// a sorted mesh, a rotating flare, an effect that stops itself, and the fade that the story popup runs.
	static void BuildScenery()
	{
		GameObject sea = new GameObject("Sea");
		PlayerLoopStandIn.AddSceneComponent<SpriteRenderer>(sea);
		PlayerLoopStandIn.AddSceneComponent<SCUISea>(sea).contentNode_ = new SpriteRenderer[] { sea.GetComponent<SpriteRenderer>() };
		PlayerLoopStandIn.AddSceneComponent<WaterBoat>(new GameObject("WaterBoat"));

		GameObject crab = new GameObject("Crab");
		new GameObject("CrabBody").transform.SetParent(crab.transform, false);
		PlayerLoopStandIn.AddSceneComponent<SpriteRenderer>(crab);
		PlayerLoopStandIn.AddSceneComponent<Animator>(crab);
		PlayerLoopStandIn.AddSceneComponent<Env_CrabAnimation>(crab);
		PlayerLoopStandIn.AddSceneComponent<Env_CrabManager>(new GameObject("Crabs")).allCrabs = new SpriteRenderer[] { crab.GetComponent<SpriteRenderer>() };

		GameObject fish = new GameObject("Fish");
		PlayerLoopStandIn.AddSceneComponent<Animation>(fish);
		PlayerLoopStandIn.AddSceneComponent<Env_Fish>(fish);
		GameObject wave = new GameObject("Wave");
		PlayerLoopStandIn.AddSceneComponent<Animation>(wave);
		PlayerLoopStandIn.AddSceneComponent<Env_WaveAnimation>(wave);
		Root<Env_Bird>().birdFlyTime = 3f;
		Root<Env_Butterfly>();

		GameObject background = new GameObject("Background");
		PlayerLoopStandIn.AddSceneComponent<SpriteRenderer>(background).sprite = Resources.Load<Sprite>("Background");
		PlayerLoopStandIn.AddSceneComponent<BgScaleToScreenSize>(background);
		GameObject ground = new GameObject("Ground");
		PlayerLoopStandIn.AddSceneComponent<SpriteRenderer>(ground).sprite = Resources.Load<Sprite>("Ground");
		PlayerLoopStandIn.AddSceneComponent<ScaleWidthToScreenWidth>(ground);
		Root<SpriteOrder>();
		Root<BorderScript>();
		GameObject mesh = new GameObject("TileMapMesh");
		PlayerLoopStandIn.AddSceneComponent<MeshRenderer>(mesh);
		PlayerLoopStandIn.AddSceneComponent<MeshRendererSortingLayer>(mesh);
		Root<RotateFlareHolder>();
		GameObject effect = new GameObject("Effect");
		PlayerLoopStandIn.AddSceneComponent<ParticleSystem>(effect);
		PlayerLoopStandIn.AddSceneComponent<CFX_AutoStopLoopedEffect>(effect);

		GameObject fade = new GameObject("Fade");
		PlayerLoopStandIn.AddSceneComponent<UnityEngine.UI.Image>(fade);
		PlayerLoopStandIn.AddSceneComponent<Fade>(fade);
	}

	static string Setting(string name, string otherwise)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? otherwise : value;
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

	// The scene holds one of these, and every field of its type in the scene names it: the blank placeholders
	// made for such fields are taken out before they wake.
	static void UseSceneObject<T>(T sceneObject) where T : Component
	{
		foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			for (Type t = behaviour.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					T value = field.FieldType == typeof(T) ? field.GetValue(behaviour) as T : null;
					if (value != null && value != sceneObject)
					{
						value.gameObject.SetActive(false);
						field.SetValue(behaviour, sceneObject);
					}
				}
			}
		}
	}

	// The attribute window as laid out in the scene: its animation, and the honeycomb: combs of five cells, a page toggle per comb (an
	// image whose first child is the selected mark), and the factory's cells, each on its background cell with an
	// item image, a lock image and a count label inside a badge.
	static void BuildAttributeWindowCells(SCAttributeWindow window, SCOperationFactory factory)
	{
		// Its opening animation sits on the window's own object.
		window.gameObject.AddComponent<Animation>();
		const int combCount = 3;
		GameObject[] combs = new GameObject[combCount];
		GameObject[] toggles = new GameObject[combCount];
		for (int i = 0; i < combCount; i++)
		{
			combs[i] = Child("Comb" + i, window.MainComb.transform);
			toggles[i] = Child("CombToggle" + i, window.transform);
			toggles[i].AddComponent<UnityEngine.UI.Image>();
			Child("Selected", toggles[i].transform);
		}
		typeof(SCAttributeWindow).GetField("COMBS", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, combs);
		typeof(SCAttributeWindow).GetField("COMBS_TOGGLES", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, toggles);
		factory.BigWindowImages = new List<GameObject>();
		for (int i = 0; i < combCount * 5; i++)
		{
			GameObject background = Child("BGCell" + i, combs[i / 5].transform);
			GameObject cell = Child("Cell" + i, background.transform);
			cell.AddComponent<RectTransform>();
			SCOperationsReff reff = cell.AddComponent<SCOperationsReff>();
			reff.BGCell = background.AddComponent<UnityEngine.UI.Image>();
			reff.itemImage = Child("Item", cell.transform).AddComponent<UnityEngine.UI.Image>();
			reff.LockImage = Child("Lock", cell.transform).AddComponent<UnityEngine.UI.Image>();
			reff.countLabel = Child("Count", Child("CountBadge", cell.transform).transform).AddComponent<UnityEngine.UI.Text>();
			factory.BigWindowImages.Add(cell);
		}
	}

	static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}
}
