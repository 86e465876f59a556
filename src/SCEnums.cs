using UnityEngine;


public class SCEnums
{
	
}

/// <summary>
/// Store ids: each id is also the store's database file (1.sqlite, 2.sqlite, 3.sqlite) and its
/// "stores" row.
/// </summary>
public enum kGStoreId
{
	kGStoreIdSCVGObject = 1,
	kGStoreIdConfigs = 2,
	kGStoreIdOperations = 3
}

/// <summary>
/// Category ids of store 1 (grid objects); an item key is "1_category_item", e.g. "1_5_1" is a tree.
/// </summary>
public enum kGSCVGProductType
{
	kGSCVGProductTypeRoadsideShop = 1,
	kGSCVGProductTypeDecoration = 2,
	kGSCVGProductTypeFeaturedItems = 3,
	kGSCVGProductTypeAnimal = 4,
	kGSCVGProductTypeTrees = 5,
	kGSCVGProductTypeMakers = 6,
	kGSCVGProductTypeHabitant = 7,
	kGSCVGProductTypeObstacle = 8,
	kGSCVGProductTypePetHouse = 9,
	kGSCVGProductTypePetAnimal = 10,
	kGSCVGProductTypeStorage = 11,
	kGSCVGProductTypeExpansion = 12
}

/// <summary>
/// Category ids of store 2 (configuration items), e.g. "2_1_1" gems, "2_2_1" coins, "2_4_n" meta json.
/// </summary>
public enum kSCVGConfigurationType
{
	kSCVGConfigurationTypeInAppBucks = 1,
	kSCVGConfigurationTypeInAppCoins = 2,
	kSCVGConfigurationTypeQuest = 3,
	kSCVGConfigurationTypeMetaJson = 4,
	kSCVGConfigurationTypeGameConstants = 5,
	kSCVGConfigurationTypeOrderClient = 7,
	kSCVGConfigurationTypeNpcVisitor = 8,
	kSCVGConfigurationTypeGiftCatalog = 9,
	kSCVGConfigurationTypeDailyLogin = 10,
	kSCVGConfigurationTypeTickets = 11
}

/// <summary>
/// Category ids of store 3 (storable goods and tools), e.g. "3_2_1" a crop, "3_5_1" a tool.
/// </summary>
public enum kGOperationsCategoryType
{
	kGOperationsCategoryBarn = 1,
	kGOperationsCategoryCrops = 2,
	kGOperationsCategoryTreesOutputs = 3,
	kGOperationsCategoryAnimalsOutputs = 4,
	kGOperationsCategoryObstacle = 5
}

/// <summary>
/// Currency ids, as stored in the buy/sell buckets and price columns; 1 is gems and 2 coins.
/// </summary>
public enum kGPremiumItemType
{
	kItemNone = 0,
	kItemGem = 1,
	kItemCoin = 2,
	kItemVoucher = 3,
	kItemTickets = 4,
	kItemTrainPoints = 5,
	kItemStarterPack = 6
}

public enum kGStorageType
{
	kStorageBarn = 0,
	kStorageSilo = 1
}

/// <summary>
/// Language ids; the config's supported_languages map is keyed by these numbers.
/// </summary>
public enum kVGLangugaeCode
{
	kVGLangugaeCode_en = 0,
	kVGLangugaeCode_fr = 1,
	kVGLangugaeCode_it = 2,
	kVGLangugaeCode_de = 3,
	kVGLangugaeCode_es = 4,
	kVGLangugaeCode_ru = 5,
	kVGLangugaeCode_ko = 6,
	kVGLangugaeCode_hu = 7,
	kVGLangugaeCode_pt = 8,
	kVGLangugaeCode_ar = 9,
	kVGLangugaeCode_th = 10,
	kVGLangugaeCode_jp = 11,
	kVGLangugaeCode_zh_traditional = 12,
	kVGLangugaeCode_zh_hant = 13,
	kVGLangugaeCode_zh_simplified = 14
}

/// <summary>
/// Resource kinds; the number is the resource id of the item's resource info (1 images, 2 the folder).
/// </summary>
public enum kGResourceType
{
	kGResourceTypeThumb = 1,
	kGResourceTypeZip = 2,
	kGResourceTypeBundle = 3
}

/// <summary>
/// Resource ids of an item's resource info: 1 the versioned resource, 2 the fixed "/2/" one.
/// </summary>
public enum kGResourcesVersionType
{
	kGResourcesVersionTypeMedium = 1,
	kGResourcesVersionTypeRTL = 2
}

public enum kVGResourceExtension
{
}

public enum kELSqliteDbstatusCode
{
	kELSqliteDbstatusCodeNone = 0,
	kELSqliteDbstatusCodeOk,
	kELSqliteDbstatusCodeUnknownError,
	kELSqliteDbstatusCodeDbNotFound,
	kELSqliteDbstatusCodeOpenDbFail,
	kELSqliteDbstatusCodeEmptyQueryString,
	kELSqliteDbstatusCodeNotSelectQuery,
	kELSqliteDbstatusCodeErrorMsgBySqlite,
	kELSqliteDbstatusCodePopulateException,
	kELSqliteDbstatusCodeInvalidData
}

/// <summary>
/// Object kinds, also the "type_" column of store-1 products.
/// </summary>
public enum sc_kObjectType
{
	sc_kObjectTypeNone = 0,
	sc_kObjectTypeTree = 1,
	sc_kObjectTypePatch = 2,
	sc_kObjectTypeAnimal = 3,
	sc_kObjectTypeHabitant = 4,
	sc_kObjectTypeMaker = 5,
	sc_kObjectTypeDecoration = 6,
	sc_kObjectTypeSpecialDecoration = 7,
	sc_kObjectTypeDecorationBarn = 8,
	sc_kObjectTypeDecorationStorage = 9,
	sc_kObjectTypeHome = 10,
	sc_kObjectTypeFeaturedItem = 11,
	sc_kObjectTypeExpansion = 12,
	sc_kObjectTypeExpansionBorder = 13,
	sc_kObjectTypeObstacle = 14,
	sc_kObjectTypeRoadSideShop = 15,
	sc_kObjectTypePetHouse = 16,
	sc_kObjectTypePets = 17,
	sc_kObjectTypePetBowl = 18,
	sc_kObjectTypeOrdersBoard = 19,
	sc_kObjectTypeTruck = 20,
	sc_kObjectTypeMailBox = 21,
	sc_kObjectTypeGiftShop = 22,
	sc_kObjectTypeEventBoard = 23,
	sc_kObjectTypeMoleMine = 24,
	sc_kObjectTypePeddler = 25,
	sc_kObjectTypeNPCVisitors = 26,
	sc_kObjectTypeTrainModel = 27,
	sc_kObjectTypeTrainOrders = 28,
	sc_kObjectTypeTrainHelpModel = 29,
	sc_kObjectTypeTreeRevival = 30,
	sc_kObjectTypeMakerOperation = 31,
	sc_kObjectTypeMakerOutput = 32,
	sc_kObjectTypeBarnItem = 33,
	sc_kObjectTypeSiloItem = 34,
	sc_kObjectTypeInventory = 35,
	sc_kObjectTypeShopSlot = 36,
	sc_kObjectTypeOrdersPopUp = 37,
	sc_kObjectTypeMolePopUp = 38,
	sc_kObjectTypeQuest = 39,
	sc_kObjectTypeNotification = 40,
	sc_kObjectTypeGiftBox = 41,
	sc_kObjectTypeMysteryBox = 42,
	sc_kObjectTypeEventModel = 43,
	sc_kObjectTypeSpecialOffer = 44,
	sc_kObjectTypeSpecialItemsSale = 45,
	sc_kObjectTypeOfferPackModel = 46,
	sc_kObjectTypeStarterPackModel = 47,
	sc_kObjectTypeMultiplierPackModel = 48,
	sc_kObjectTypeMegaSalePackModel = 49
}

/// <summary>
/// Second name for object kinds used by the timer window; kTrainRepairShopType is the train's
/// object kind, because createTimerWindow passes (int)sc_kObjectTypeTrainModel.
/// </summary>
public enum kGObjectType
{
	kTrainRepairShopType = sc_kObjectType.sc_kObjectTypeTrainModel
}

/// <summary>
/// "obstacle_type" column of store-1 obstacles.
/// </summary>
public enum sc_kObstacleType
{
	sc_kObstacleTypeCacti = 0,
	sc_kObstacleTypeRocks = 1
}

/// <summary>
/// Tutorial steps. The number is the saved "tutorial_step" and the bit in the completion flags
/// (0-31 in the first word, 33-63 in the second), so the ids are fixed.
/// </summary>
public enum kTutorialStep
{
	kTutorialNone = -1,
	kTutorialWelcomeNote = 0,
	kTutorialCropsHarvestingVisual = 1,
	kTutorialCropsHarvestingAction = 2,
	kTutorialFirstWheatHarvestAction = 2,
	kTutorialCropsSeedingVisual = 3,
	kTutorialCropsSeedingAction = 4,
	kTutorialSecondWheatHarvestAction = 4,
	kTutorialCropsTakeTimeNote = 5,
	kTutorialCropsMultiplyVisual = 6,
	kTutorialExploreNote = 7,
	kTutorialChickenPurchaseVisual = 8,
	kTutorialChickenPurchaseAction = 9,
	kTutorialChickenFeedVisual = 10,
	kTutorialChickenFeedAction = 11,
	kTutorialFirstChickenFeedAction = 11,
	kTutorialSpeedUpEggAction = 12,
	kTutorialEggCollectVisual = 13,
	kTutorialEggCollectAction = 14,
	kTutorialSecondChickenFeedAction = 14,
	kTutorialBreadMakingNote = 15,
	kTutorialBuyBreadMakerAction = 16,
	kTutorialSpeedUpMakerConsAction = 17,
	kTutorialBreadMakingVisual = 18,
	kTutorialRemoveCoverAction = 19,
	kTutorialBreadMakingAction = 20,
	kTutorialBreadOvenAction = 20,
	kTutorialSpeedUpBreadAction = 21,
	kTutorialTruckArrivalStart = 22,
	kTutorialTruckArrivalNote = 23,
	kTutorialOrderBoardInfoNote = 24,
	kTutorialOrderBoardTapAction = 25,
	kTutorialOrderShipNote = 26,
	kTutorialTruckReturnWaitAction = 27,
	kTutorialTruckCollectAction = 28,
	kTutorialThankYouNote = 29,
	kTutorialDailyLoginNote = 30,
	kTutorialIntroductionStory = 31,
	kTutorialGuestUserNote = 32,
	kTutorialGiftCatalogIntroNote = 33,
	kTutorialRegistrationNote = 34,
	kTutorialRegistrationRemainderNote = 35,
	kTutorialShopIntroductionNote = 36,
	kTutorialShopPriceAndQuantityNote = 37,
	kTutorialShopPostSaleNote = 38,
	kTutorialNewspaperAdIntroNote = 39,
	kTutorialSocialIntroFriendNote = 40,
	kTutorialSocialIntroFollowerNote = 41,
	kTutorialNeigbourLikeAndFollowNote = 42,
	kTutorialAchievementIntroNote = 43,
	kTutorialTrainOrderIntroNote = 44,
	kTutorialTrainOrderDone = 45,
	kTutorialDeadTreeIntroNote = 46,
	kTutorialOrderBoradHoldAction = 47,
	kTutorialMoleMineIntro = 48,
	kTutorialPeddlerIntro = 49,
	kTutorialTrainIntroNPC = 50,
	kTutorialTrainIntroStation = 51,
	kTutorialTrainTutorialDone = 52,
	kTutorialBarnSiloItemSaleNote = 54
}

/// <summary>
/// Saved as "mine_state"; 0 (None) is read as a free mine.
/// </summary>
public enum kMoleMineState
{
	kMoleMineStateNone = 0,
	kMoleMineStateFree = 1,
	kMoleMineStateProcessing = 2,
	kMoleMineStateCompleted = 3
}

/// <summary>
/// Saved as "train_repair_status"; a saved 0 is treated like kgTrainInitial. The kgTrain* ints of
/// Constants carry the same numbers.
/// </summary>
public enum kGTrainRepairModeType
{
	kgTrainRepairModeNone = 0,
	kgTrainInitial = 1,
	kgTrainLocked = 2,
	kgTrainReadyToRepair = 3,
	kgTrainRepairing = 4,
	kgTrainRepaired = 5,
	kgTrainCalled = 6
}

/// <summary>
/// Play modes. The game state starts in sc_kGameModeNormal (0) and only visiting a neighbour
/// changes it, so the other names of the own-farm mode are the same value; code that tests
/// "mode == 0" means the own farm.
/// </summary>
public enum sc_kGameMode
{
	sc_kGameModeNormal = 0,
	sc_kGameMode_Normal = sc_kGameModeNormal,
	sc_kGameModeMain = sc_kGameModeNormal,
	sc_kGameModeFarm = sc_kGameModeNormal,
	sc_kGameModeMyFarm = sc_kGameModeNormal,
	sc_kGameModeMyWorld = sc_kGameModeNormal,
	sc_kGameModeStory = sc_kGameModeNormal,
	kSCGameModePlay = sc_kGameModeNormal,
	kGameModeOffline = sc_kGameModeNormal,
	kTrainMode = sc_kGameModeNormal,
	GameMode_Puzzle = sc_kGameModeNormal,
	sc_kGameModeVisitingNeighbor = 1,
	kGamePlayModeTutorial = 2
}

public enum EmailResult
{
	SUCCESS = 0,
	FAILURE = 1
}

public enum RewardedVideoResult
{
	VIDEO_COMPLETE = 0,
	VIDEO_ABORTED = 1,
	VIDEO_ERROR = 2,
	VIDEO_UNAVAILABLE = 3
}

/// <summary>
/// Reward of a rewarded video; the numbers are the currency ids of kGPremiumItemType.
/// </summary>
public enum VideoRewards
{
	GEMS = 1,
	COINS = 2
}

public enum helpRequestTag
{
	helpRequestTagNone = 0,
	helpRequestTagAsk = 1,
	helpRequestTagHelp = 2,
	helpRequestTagDelete = 3,
	helpRequestTagSendGift = 4,
	helpRequestTagCancelAllHelps = 5
}

public enum kArrowAnimationType
{
	kArrowPointing = 0
}

public enum kAttributeWindowComponentType
{
	kComponentFirstOperation = 0,
	kComponentSpeedUpButton = 1
}

public enum kAttributeWindowType
{
	none = 0,
	kOperationWindow = 1,
	kManipulationWindow = 2
}

public enum kBezierEffectType
{
	kBezierEffectTypeNone = 0,
	kBezierEffectTypeCoin = 1,
	kBezierEffectTypeBuck = 2,
	kBezierEffectTypeXp = 3,
	kBezierEffectTypeBarn = 4,
	kBezierEffectTypeSilo = 5,
	kBezierEffectTypeDeco = 6,
	kBezierEffectTypeTrainPoint = 7,
	kBezierEffectTypeTrainTicket = 8,
	kBezierEffectTypeEventPoint = 9
}

/// <summary>
/// Saved by name (ToString) under the offer pack status keys.
/// </summary>
public enum kcOfferPackStatus
{
	kcOfferPackStatusPurchased = 1
}

public enum kControlMenuButtonsEnabled
{
	kEnableNone = 0,
	kEnableShopButtonOnly = 1,
	kEnableAllButtons = 2
}

public enum kCustomItemPopUpType
{
	kCustomPopUpTypeNone = 0,
	kCustomPopUpTypeRewardedVideo = 1
}

public enum kDailyLoginInAppType
{
	inAppTypeNone = 0,
	inAppTypeNewTurn = 1,
	inAppTypeDoubleBounus = 2
}

/// <summary>
/// Device platform id saved as the user's "platform"; its ToString keys the rate-us map.
/// </summary>
public enum kELDevicePlatform
{
}

public enum kELRequestMethod
{
}

public enum kGArithmaticOperationType
{
	kGArithmaticAdd = 0,
	kGArithmaticSubtract = 1
}

public enum kGOperationCollisionResult
{
	kCollisionFail = 0,
	kCollisionSuccess = 1,
	kCollisionDone = 2,
	kCollisionResourceLow = 3,
	kCollisionResourceOverFlow = 4
}

/// <summary>
/// Shop tabs; the tab names (ToString) are used as keys of the shop badge counts.
/// </summary>
public enum kGShopsCategoryType
{
	Invalid = 0,
	kGRecentlyOpenedShop = 1,
	kGPatchShop = 2,
	kGTreesShop = 3,
	kGAnimalShop = 4,
	kGHabitantsShop = 5,
	kGMakersShop = 6,
	kGDecorationsShop = 7
}

public enum kGTrainRepairAnalyticsType
{
	kgTrainRepairOpen = 0,
	kgTrainRepairSpendCoins = 1,
	kgTrainSpeedUpWindowOpen = 2,
	kgTrainSpeedUpUsed = 3,
	kgTrainShortCutWindowOpen = 4,
	kgTrainShortCutUsed = 5
}

/// <summary>
/// "offer_type" of an in-app offer; a missing type reads 0 (none).
/// </summary>
public enum kInAppOfferType
{
	kOfferTypeNone = 0,
	kOfferTypeSale = 1,
	kOfferTypeBonus = 2
}

public enum kInformationView
{
	kDescriptiveView = 0,
	kIngrediantsView = 1,
	kMessageView = 2
}

/// <summary>
/// Compared with a quest model's status: an active quest is one in progress
/// (sc_kQuestStatusInProgress).
/// </summary>
public enum kNotificationStatus
{
	kNotificationStatusActive = 1
}

public enum kProbablityFeature
{
	kProbablityFeatureNone = 0,
	kProbablityFeatureMoleMine = 1,
	kProbablityFeatureMysteryBox = 2,
	kProbablityFeatureTrainTickets = 3
}

/// <summary>
/// "action_type" of a saved user action.
/// </summary>
public enum kSCActionType
{
	kSCActionTypeCopyPaste = 1
}

/// <summary>
/// Offer type ("offer_type") of a custom offer; custom offers default to 1 and mega sales to 2.
/// Shares its numbers with OfferType.
/// </summary>
public enum kSCOfferType
{
	kSCOfferDiscount = 1,
	kSCOfferTypeMegaSale = 2
}

/// <summary>
/// Offer types ("offer_type") that come with their own artwork; numbers apart from kSCOfferType
/// and from 4, which is never listed.
/// </summary>
public enum OfferType
{
	OfferTypeSuperCrops = 3,
	OfferTypeGold = 5,
	OfferTypeWoodPack = 6
}

public enum kSCSponsorPayRequest
{
}

/// <summary>
/// Saved transaction state ("transaction_state", read as a number string, "0" when absent).
/// </summary>
public enum kSCTransactionState
{
	kSCTransactionStateNone = 0,
	kSCTransactionStatePending = 1,
	kSCTransactionStateInvalid = 2
}

public enum kSCustomItemType
{
}

public enum kSelectedColumn
{
	kColumn1 = 0,
	kColumn2 = 1,
	kColumn3 = 2
}

public enum kServerCallState
{
	kServerCallStateNotInitiated = 0,
	kServerCallStateInprogress = 1
}

public enum kTutorialArrowContainerType
{
	kContainerMainScene = 0,
	kContainerAttributeWindow = 1,
	kContainerAttributeFinishNow = 2,
	kContainerOrdersBoard = 3
}

public enum kUserMessageActionEvent
{
	kActionClosePopUp = 0,
	kActionForceClose = 1,
	kActionShowLoadingPopUp = 2
}

/// <summary>
/// Loader states in the order the loader passes them.
/// </summary>
public enum kVGGameLoaderState
{
	kVGGameLoaderState_None = 0,
	kVGGameLoaderState_GetConfig = 1,
	kVGGameLoaderState_DownloadStores = 2,
	kVGGameLoaderState_ParseStores = 3,
	kVGGameLoaderState_Connect = 4,
	kVGGameLoaderState_SocialConnect = 5,
	kVGGameLoaderState_PortGame = 6,
	kVGGameLoaderState_Completed = 7
}

public enum sc_kAnimalOperationType
{
	sc_kAnimalOperation_input = 0,
	sc_kAnimalOperation_output = 1
}

public enum sc_kAnimalState
{
	sc_kAnimalStateIdle = 0,
	sc_kAnimalStateHungry = 1,
	sc_kAnimalStateProductive = 2
}

/// <summary>
/// "animal_type" of animals, pens, pets and pet houses. Farm animals follow their store-1 item
/// order (hen "1_4_1" ... goat "1_4_5").
/// </summary>
public enum sc_kAnimalType
{
	sc_kAnimalTypeNone = 0,
	sc_kAnimalTypeHen = 1,
	sc_kAnimalTypeCow = 2,
	sc_kAnimalTypePig = 3,
	sc_kAnimalTypeSheep = 4,
	sc_kAnimalTypeGoat = 5,
	sc_kAnimalTypeCat = 6,
	sc_kAnimalTypeDog = 7,
	sc_kAnimalTypeHorse = 8
}

public enum sc_kExpansionBorder
{
	sc_kExpansionBorderTop = 0,
	sc_kExpansionBorderLeft = 1,
	sc_kExpansionBorderRight = 2,
	sc_kExpansionBorderBottom = 3
}

/// <summary>
/// Neighbour cells of a fence: the value is the cell's index in the 3x3 window around it
/// (row * 3 + column), so top is (x, y-1) and bottom (x, y+1).
/// </summary>
public enum sc_kFencePosition
{
	sc_kFencePositionNone = 0,
	sc_kFencePositionTop = 1,
	sc_kFencePositionLeft = 3,
	sc_kFencePositionRight = 5,
	sc_kFencePositionBottom = 7
}

/// <summary>
/// Fence piece, saved as "fence_type"; the number is also the sprite file name in the fence's
/// folder ("1" is the plain piece, the decoration's own first image). -1 (not saved) means plain.
/// </summary>
public enum sc_kFenceTexture
{
	sc_kFenceTextureSimpleNone = -1,
	sc_kFenceTextureSimple = 1,
	sc_kFenceTextureRight = 2,
	sc_kFenceTextureBottom = 3,
	sc_kFenceTextureRightBottom = 4
}

public enum sc_kHabitantState
{
	sc_kHabitantStateEmpty = 0,
	sc_kHabitantStateFilled = 1,
	sc_kHabitantStateOutputReady = 2,
	sc_kHabitantStateReadyToBuy = 3
}

/// <summary>
/// Error of a help request; 0 is no error.
/// </summary>
public enum sc_kHelpRequestErrorCode
{
	sc_kHelpRequestErrorCodeObjectNotFound = 1,
	sc_kHelpRequestAlreadyProcessed = 2,
	sc_kHelpRequestTrainAlreadyProcessed = 3,
	sc_kHelpRequestTrainOrderExpired = 4
}

/// <summary>
/// Saved as "help_status".
/// </summary>
public enum sc_kHelpType
{
	sc_kHelpTypeNone = 0,
	sc_kHelpTypeHelpRequired = 1,
	sc_kHelpTypeHelped = 2,
	sc_kHelpTypeReceived = 3,
	sc_kHelpTypeGiftSent = 4
}

/// <summary>
/// Maker "state": 1 while under construction (then 2 and 3 as SCUIMaker sets them).
/// </summary>
public enum sc_kMakerState
{
	sc_kMakerStateUnderConstruction = 1
}

public enum sc_kManipulationType
{
	sc_move = 0,
	sc_rotate = 1,
	sc_delete = 2
}

public enum sc_kNPCVisitorPosition
{
	sc_kNPCVisitorPositionNone = 0,
	sc_kNPCVisitorPositionNew = 1,
	sc_kNPCVisitorPositionArrived = 2
}

public enum sc_kNPCVisitorsOrderTradeType
{
	sc_kNPCVisitorsOrderTradeAccept = 0,
	sc_kNPCVisitorsOrderTradeDecline = 1
}

/// <summary>
/// Saved as the NPC visitor's "status"; a missing status is none.
/// </summary>
public enum sc_kNPCVisitorsOrderType
{
	sc_kNPCVisitorsOrderTypeNone = 0,
	sc_kNPCVisitorsOrderTypeSuccess = 1,
	sc_kNPCVisitorsOrderTypeFailed = 2
}

public enum sc_kNPCVisitorsState
{
	sc_kNPCVisitorsStateIdle = 0,
	sc_kNPCVisitorsStateWalking = 1
}

public enum sc_kNPCVisitorsStatus
{
	sc_kNPCVisitorsStatusNone = 0,
	sc_kNPCVisitorsStatusIdle = 1,
	sc_kNPCVisitorsStatusBusy = 2
}

/// <summary>
/// Saved as "orientation" (-1 or missing = none, read as front-left). Numbered in the order a
/// rotation walks them; back-right is the rear-right facing.
/// </summary>
public enum sc_kObjectOrientation
{
	sc_kObjectOrientationNone = -1,
	sc_kObjectOrientationFrontLeft = 0,
	sc_kObjectOrientationRearLeft = 1,
	sc_kObjectOrientationRearRight = 2,
	sc_kObjectOrientationBackRight = sc_kObjectOrientationRearRight,
	sc_kObjectOrientationFrontRight = 3
}

public enum sc_kObjectTouchState
{
	sc_kObjectTouchStatIdle = 0,
	sc_kObjectTouchStateHighlighted = 1,
	sc_kObjectTouchStateSelect = 2,
	sc_kObjectTouchStateShowAttribute = 3,
	sc_kObjectTouchStateReadyToMove = 4,
	sc_kObjectTouchStateMoving = 5
}

public enum sc_kObstacleState
{
	sc_kObstacleStateNormal = 0,
	sc_kObstacleStateRemoving = 1
}

public enum sc_kOrderOperationType
{
}

/// <summary>
/// Plot states. A plot is idle (empty) or filled (seeded); "fully grown" is filled and ripe, and
/// "all" is only a filter. Empty and SeedGrown are the tutorial's names for idle and fully grown.
/// </summary>
public enum sc_kPatchState
{
	sc_kPatchStateIdle = 0,
	sc_kPatchStateEmpty = sc_kPatchStateIdle,
	sc_kPatchStateFilled = 1,
	sc_kPatchStateFullyGrown = 2,
	sc_kPatchStateSeedGrown = sc_kPatchStateFullyGrown,
	sc_kPatchStateAll = 3
}

public enum sc_kPeddlerOrderTradeType
{
	sc_kPeddlerOrderTradeNone = 0,
	sc_kPeddlerOrderTradeAccept = 1,
	sc_kPeddlerOrderTradeDecline = 2,
	sc_kPeddlerOrderTradeSpecial = 3
}

public enum sc_kPeddlerStatus
{
	sc_kPeddlerStatusNone = 0,
	sc_kPeddlerStatusIdle = 1,
	sc_kPeddlerStatusBusy = 2
}

/// <summary>
/// Pet actions; the keys of a pet's "action_table" are these numbers.
/// </summary>
public enum sc_kPetActionType
{
	sc_kPetActionTypeStand = 0,
	sc_kPetActionTypeWalk = 1,
	sc_kPetActionTypeRun = 2,
	sc_kPetActionTypeSit = 3,
	sc_kPetActionTypeSleep = 4,
	sc_kPetActionTypeKnead = 5,
	sc_kPetActionTypeSniff = 6,
	sc_kPetActionTypeEat = 7
}

/// <summary>
/// Bowl slot of a pet house. A bowl's id is the house id, "_" and the slot's name, and its last
/// character is read back as the slot number, so the slots are 1, 2 and 3.
/// </summary>
public enum sc_kPetBowl
{
	sc_kPetBowlNone = 0,
	sc_kPetBowl1 = 1,
	sc_kPetBowl2 = 2,
	sc_kPetBowl3 = 3
}

/// <summary>
/// Saved as the bowl's "state" (missing = 1, empty).
/// </summary>
public enum sc_kPetBowlStatus
{
	sc_kPetBowlStatusEmpty = 1,
	sc_kPetBowlStatusFilled = 2
}

public enum sc_kPetDestination
{
	sc_kPetDestinationRestingArea = 0,
	sc_kPetDestinationPlayingArea = 1
}

public enum sc_kPllowOperationType
{
	sc_crop = 0,
	sc_Knife = 1
}

public enum sc_kPostDataStatus
{
	sc_kPostDataStatusNone = 0,
	sc_kPostDataStatusInProgress = 1,
	sc_kPostDataStatusCantPost = 2,
	sc_kPostDataStatusDataNotAvailable = 3
}

/// <summary>
/// Quest actions; a quest item's "type" column holds one of these numbers (0 matches none).
/// </summary>
public enum sc_kQuestAction
{
	sc_kQuestActionCropHarvest = 1,
	sc_kQuestActionCropSeed = 2,
	sc_kQuestActionTreeHarvest = 3,
	sc_kQuestActionAnimalHarvest = 4,
	sc_kQuestActionTruckOrders = 5,
	sc_kQuestActionMakerPlacing = 6,
	sc_kQuestActionExpandFarm = 7,
	sc_kQuestActionSellToNPCvisitors = 8,
	sc_kQuestActionCoinsSpendPlacingDecorations = 9,
	sc_kQuestActionDailyLoginBonus = 10,
	sc_kQuestActionCollectOreFromMine = 11,
	sc_kQuestActionTrainOrderCoinsCollect = 12,
	sc_kQuestActionTrainPointsCollect = 13,
	sc_kQuestActionConsecutiveTrainOrders = 14,
	sc_kQuestActionBuyPets = 15,
	sc_kQuestActionFeedPets = 16
}

/// <summary>
/// Quest stage, saved as "stage" (0 or missing is read as stage 1).
/// </summary>
public enum sc_kQuestStage
{
	sc_kQuestStage1 = 1
}

/// <summary>
/// Saved as the quest's "status". A new quest model starts at 1, which is in progress. A
/// time-based quest whose time ran out without progress is completed, which is the reset-count
/// state that the next action restarts.
/// </summary>
public enum sc_kQuestStatus
{
	sc_kQuestStatusNone = 0,
	sc_kQuestStatusInProgress = 1,
	sc_kQuestStatusClaimable = 2,
	sc_kQuestStatusClaimed = 3,
	sc_kQuestStatusFinished = 4,
	sc_kQuestStatusAvailable = 5,
	sc_kQuestStatusResetCount = 6,
	sc_kQuestStatusCompleted = sc_kQuestStatusResetCount
}

public enum sc_kRemoveOperationType
{
	sc_kRemoveOperationTypeDelete = 0,
	sc_kRemoveOperationTypeInventory = 1
}

public enum sc_kTouchType
{
	sc_kTouchTypeGLReadPixel = 0
}

/// <summary>
/// Train car colour, saved as "carColor" (0 to 3).
/// </summary>
public enum sc_kTrainCarsColorType
{
	sc_kCarColor0 = 0
}

/// <summary>
/// Train car kind, saved as "carType" and read from store-3 "train_order_car_type_"; cars 0, 1 and
/// 2 start as animal product, crop/fruit and maker cars.
/// </summary>
public enum sc_kTrainCarsType
{
	sc_kNone = 0,
	sc_kAnimalProductCar = 1,
	sc_kCropFruitCar = 2,
	sc_kMakerCar = 3
}

public enum sc_kTrainMoveType
{
	sc_kNoMoveAwayFromStation = 0,
	sc_kTowardsStation = 1,
	sc_kNoMoveOnStation = 2,
	sc_kAwayFromStation = 3
}

/// <summary>
/// Saved as a train order's "state". The player's own orders come first: the own train popup
/// shows the states up to help-requested and hides the later ones, which are neighbours' orders.
/// </summary>
public enum sc_kTrainOrderState
{
	sc_kTrainOrderStateNormal = 0,
	sc_kTrainOrderStateFilled = 1,
	sc_kTrainOrderStateHelpFilled = 2,
	sc_kTrainOrderStateMutualFilled = 3,
	sc_kTrainOrderStateExpired = 4,
	sc_kTrainOrderStateHelpRequested = 5,
	sc_kTrainOrderStateToBeHelped = 6,
	sc_kTrainOrderStateHelped = 7
}

public enum sc_kTreeState
{
	sc_kTreeStateSeed = 0,
	sc_kTreeStateGrowing = 1,
	sc_kTreeStateFullyGrown = 2,
	sc_kTreeStateCollectingFruits = 3,
	sc_kTreeStateWithered = 4,
	sc_kTreeStateRemoving = 5
}

/// <summary>
/// Request tags of the train order server calls.
/// </summary>
public enum sc_kVG
{
	VGSCALL_MASK_TRAIN_ORDER_EXPIRE = 1,
	VGSCALL_MASK_TRAIN_ORDER_FILL = 2,
	VGSCALL_MASK_TRAIN_ORDER_HELP = 4
}

/// <summary>
/// Drawing offsets: a pet house sorts like the other pens (5041), its pets on the animal layer.
/// </summary>
public enum sc_ZIndex
{
	sc_kZIndexPetHouse = 5041,
	sc_kZIndexPetLayer = 10082
}

public enum tagSpriteState
{
	kSpriteStateUngrabbed = 0,
	kSpriteStateGrabbed = 1
}
