/*
 * Gathers the keys, names and limits that the rest of the game uses to read data maps, saved
 * games, PlayerPrefs, analytics logs, animator states and language files, plus two checks of the
 * platform the game runs on. Every member is const or static, so the class is only ever read
 * through its name and needs no instance. Most values are const. The three static readonly fields
 * are the two store keys built from enum values and the visitor grid point, and they are fixed
 * when the class is first used. Nothing here changes while the game runs.
 */
using UnityEngine;

/// <summary>
/// Game-wide keys, names and limits. A key's string value is what the data files, the saved game
/// and PlayerPrefs hold, so a value changed here must be changed in the data too.
/// </summary>
public class Constants
{
	// Store keys ("store_category_item"). Tool items sit in store 3, category 5 (obstacle tools):
	// 3_5_1 dynamite, 3_5_2 axe, 3_5_3..3_5_5 barn upgrade items, 3_5_6..3_5_8 silo upgrade items.
	public const string STRING_NUT_STORE_KEY = "3_5_3";
	/// <summary>
	/// Keys are the store, category and item ids joined with underscores. This one is item 4 of
	/// store 3, category 5, the middle of the three barn upgrade items.
	/// </summary>
	public const string STRING_TWO4_STORE_KEY = "3_5_4";
	public const string STRING_TAPE_STORE_KEY = "3_5_5";
	/// <summary>
	/// Item 6 of the same category opens the silo group. That leaves items 3 to 5 for the barn and
	/// items 6 to 8 for the silo, with no key shared between the two groups.
	/// </summary>
	public const string STRING_NAIL_STORE_KEY = "3_5_6";
	public const string STRING_SCREW_STORE_KEY = "3_5_7";
	public const string STRING_PLYWOOD_STORE_KEY = "3_5_8";
	// The bread maker is the first maker of store 1, category 6 (makers).
	public const string KEY_BREAD_MAKER = "1_6_1";
	// Store-2 items whose category id is the configuration type's value.
	public static readonly string DAILY_LOGIN_ITEM_STORE_KEY = "2_" + (int)kSCVGConfigurationType.kSCVGConfigurationTypeDailyLogin + "_1";
	/// <summary>
	/// This cannot be const, because putting an int into a string is not a constant expression. So
	/// this key and the daily login key are static readonly and cannot serve as case labels in a
	/// switch. If the gift catalog type had the value 7, this key would read "2_7_1".
	/// </summary>
	public static readonly string STRING_VOUCHER_STORE_KEY = "2_" + (int)kSCVGConfigurationType.kSCVGConfigurationTypeGiftCatalog + "_1";
	// NPC visitor types are the items of the configuration store's NPC visitor category.
	public const int STRING_NPC_VISITORS_STORE_KEY = (int)kGStoreId.kGStoreIdConfigs;
	/// <summary>
	/// Unlike the joined string keys above, the store and the category are kept here as two
	/// separate ints. Casting an enum member to int is a constant expression, so both can be const.
	/// </summary>
	public const int STRING_NPC_VISITORS_CATEGORY_KEY = (int)kSCVGConfigurationType.kSCVGConfigurationTypeNpcVisitor;
	// Store-3 categories whose products the peddler may ask for, in the filter form read by
	// SCUtil.getUnlockedProductsTillLevelR.
	public const string APPLICABLE_CATEGORIES = "[{\"store_key\":3,\"category_key\":1},{\"store_key\":3,\"category_key\":2},{\"store_key\":3,\"category_key\":3},{\"store_key\":3,\"category_key\":4},{\"store_key\":3,\"category_key\":6}]";

	// Key of the operation button that collects instead of feeding or producing. It is never an
	// item key.
	public const string KEY_COLLECT_ACTION = "collect";

	// Offer, sale and pack map keys (config, gameUpdates offers and the saved pack models).
	public const string KEY_COINS = "coins";
	/// <summary>
	/// Same text as OFFER_PACK_GEMS, just as KEY_COINS matches OFFER_PACK_COINS, so either constant
	/// reads the same map entry.
	/// </summary>
	public const string KEY_GEMS = "gems";
	/// <summary>
	/// The text "price" is shared with STARTER_PACK_PRICE and OFFER_PACK_PRICE. Changing one of
	/// them alone would send its readers to a different entry from the others.
	/// </summary>
	public const string KEY_PRICE = "price";
	public const string KEY_PRICE_ORIGINAL = "original_price";
	public const string KEY_ITEM_KEYS = "item_keys";
	public const string KEY_ITEM_COUNT = "item_count";
	public const string KEY_OFFER_TYPE = "offer_type";
	/// <summary>
	/// Same text as MULTIPLIER_OFFER_STARTS, so both constants name one entry.
	/// </summary>
	public const string KEY_OFFER_STARTS = "offer_starts";
	/// <summary>
	/// This is spelled "is_enabled", while STARTER_PACK_IS_ENABLE below is "is_enable", which is a
	/// different entry. Each map must use the spelling its reader expects.
	/// </summary>
	public const string KEY_IS_ENABLED = "is_enabled";
	// Localised texts are read as "<key>_<langCode>" inside the map stored under the same key.
	public const string KEY_TEXT_DESCRIPTION = "description";
	/// <summary>
	/// Read the same way as the description: for language code "fr", the title is the "title_fr"
	/// entry inside the map stored under "title".
	/// </summary>
	public const string KEY_TEXT_TITLE = "title";
	public const string BUNDLE_ID = "bundle_id";
	/// <summary>
	/// Same text as BUNDLE_ID above and as the starter and offer pack bundle id keys, so all four
	/// read one entry.
	/// </summary>
	public const string KEY_BUNDLE_ID = "bundle_id";
	public const string OFFER_DURATION = "offer_duration";
	/// <summary>
	/// The eleven item keys differ only in the trailing number: the nth is "item_key_" followed by
	/// n, for n from 1 to 11.
	/// </summary>
	public const string ITEM_KEY1 = "item_key_1";
	public const string ITEM_KEY2 = "item_key_2";
	public const string ITEM_KEY3 = "item_key_3";
	public const string ITEM_KEY4 = "item_key_4";
	public const string ITEM_KEY5 = "item_key_5";
	public const string ITEM_KEY6 = "item_key_6";
	public const string ITEM_KEY7 = "item_key_7";
	public const string ITEM_KEY8 = "item_key_8";
	public const string ITEM_KEY9 = "item_key_9";
	public const string ITEM_KEY10 = "item_key_10";
	public const string ITEM_KEY11 = "item_key_11";
	public const string KEY_MEGA_SALE_PACK = "mega_sale_pack";
	public const string DAILY_LOGIN_PKG = "daily_login_pkg";

	/// <summary>
	/// Starter pack map keys. Their price and bundle_id texts equal the offer keys above, while
	/// discount_rate, discounted_price and is_enable appear only in this group.
	/// </summary>
	public const string STARTER_PACK_PRICE = "price";
	public const string STARTER_PACK_BUNDLE_ID = "bundle_id";
	public const string STARTER_PACK_DISCOUNT_RATE = "discount_rate";
	public const string STARTER_PACK_DISCOUNTED_PRICE = "discounted_price";
	/// <summary>
	/// start_at and expire_after are the same texts that the offer pack keys below use, so the two
	/// pack maps name these entries alike.
	/// </summary>
	public const string STARTER_PACK_START_AT = "start_at";
	public const string STARTER_PACK_EXPIRE_AFTER = "expire_after";
	public const string STARTER_PACK_IS_ENABLE = "is_enable";
	/// <summary>
	/// level_required is the same text as OFFER_PACK_KEY_LEVEL_REQUIRED.
	/// </summary>
	public const string STARTER_PACK_KEY_LEVEL_REQUIRED = "level_required";

	public const string OFFER_PACK_GEMS = "gems";
	public const string OFFER_PACK_COINS = "coins";
	/// <summary>
	/// The number sits in the middle here, as in item_1_key. These are therefore not the same
	/// entries as item_key_1 and the rest above, and a map written with one form is not read by the
	/// other.
	/// </summary>
	public const string OFFER_PACK_ITEM_1_KEY = "item_1_key";
	public const string OFFER_PACK_ITEM_2_KEY = "item_2_key";
	public const string OFFER_PACK_ITEM_3_KEY = "item_3_key";
	public const string OFFER_PACK_ITEM_4_KEY = "item_4_key";
	/// <summary>
	/// Five numbered item entries in this form, against eleven in the item_key_n form.
	/// </summary>
	public const string OFFER_PACK_ITEM_5_KEY = "item_5_key";
	public const string OFFER_PACK_PRICE = "price";
	public const string OFFER_PACK_BUNDLE_ID = "bundle_id";
	public const string OFFER_PACK_START_AT = "start_at";
	public const string OFFER_PACK_EXPIRE_AFTER = "expire_after";
	public const string OFFER_PACK_KEY_LEVEL_REQUIRED = "level_required";

	public const string MULTIPLIER_FACTOR = "multiplier_factor";
	public const string MULTIPLIER_OFFER_STARTS = "offer_starts";
	/// <summary>
	/// offer_ends appears only here. The general offer keys have offer_duration but no end entry.
	/// </summary>
	public const string MULTIPLIER_OFFER_ENDS = "offer_ends";

	// PlayerPrefs keys.
	public const string STARTER_PACK_KEY_STATUS = "starter_pack_status";
	/// <summary>
	/// PlayerPrefs is one key space for the whole app, so each of these texts must differ from
	/// every other key written to it. Renaming one leaves the value stored under the old text
	/// unread.
	/// </summary>
	public const string OFFER_PACK_KEY_STATUS = "offer_pack_status";
	public const string MULTIPLIER_KEY_STATUS = "multiplier_status";
	public const string KEY_MEGA_SALE_STATUS = "mega_sale_status";
	public const string KEY_WINTER_SALE_STATUS = "winter_sale_status";
	public const string KEY_OFFER_WALL_GEM_COUNT = "offer_wall_gem_count";
	public const string G_KEY_FIRSTLAUNCH_TIME = "first_launch_time";

	// In-app transaction map keys.
	public const string KEY_TRANSACTION_DATA_ID = "transaction_id";
	/// <summary>
	/// Paired with transaction_id as two entries of the same transaction map.
	/// </summary>
	public const string KEY_TRANSACTION_DATA_STATE = "transaction_state";

	// Saved game keys (user and peddler maps).
	public const string kG_KEY_SHOW_DOUBLE_SPIN = "show_double_spin";
	public const string KG_KEY_IS_SPECIAL_ORDER = "is_special_order";
	public const string KG_KEY_Free_SPECIAL_ORDER_CONSUMED = "free_special_order_consumed";
	public const string KG_KEY_SECOND_LAST_ITEM = "second_last_item";
	public const string KG_KEY_LAST_ITEM = "last_item";

	// Keys of the peddler constants (store-2 game constants row, peddler_constants JSON).
	public const string STRING_KEY_PEDDLER_STAY_TIME = "peddler_stay_time";
	/// <summary>
	/// The interval and the quantity each come as a min and a max entry with the same suffix, so a
	/// range needs both entries.
	/// </summary>
	public const string STRING_KEY_MIN_TIME_INTERVAL = "min_time_interval";
	public const string STRING_KEY_MAX_TIME_INTERVAL = "max_time_interval";
	public const string STRING_KEY_MIN_QUANTITY = "min_quantity";
	public const string STRING_KEY_MAX_QUANTITY = "max_quantity";
	public const string STRING_KEY_UNLOCK_LEVEL = "unlock_level";
	/// <summary>
	/// The constants row holds free_special_order_count. The saved peddler map holds
	/// free_special_order_consumed, under KG_KEY_Free_SPECIAL_ORDER_CONSUMED above, so the two
	/// never share an entry.
	/// </summary>
	public const string STRING_KEY_FREE_SPECIAL_ORDER_COUNT = "free_special_order_count";
	public const string STRING_KEY_SPECIAL_ORDER_COST = "special_order_cost";
	public const string STRING_KEY_SPECIAL_ORDER_MIN_PRICE_FACTOR = "special_order_min_price_factor";

	// File names inside the resource folders of the meta JSON items 2_4_10 and 2_4_7.
	public const string STRING_LEVEL_PEDDLER_COINS_JSON = "levelPeddlerCoins.json";
	/// <summary>
	/// A bare file name with no folder part, like the peddler file above.
	/// </summary>
	public const string STRING_LEVEL_TRAIN_ORDERS_COINS_JSON = "levelTrainOrdersCoins.json";

	// Analytics event ids and log map keys.
	public const string ANALYTICS_LOG_EVID_INAPPCOINS = "inapp_coins:";
	/// <summary>
	/// The trailing colon sets these ids apart from ones like npc_ui_open. If a product id p is
	/// appended, the logged id reads "inapp_coins:p".
	/// </summary>
	public const string ANALYTICS_LOG_EVID_INAPPGEMS = "inapp_gems:";
	/// <summary>
	/// inapp_gems2 is its own id. It differs from inapp_gems by more than the colon, so the two are
	/// logged separately.
	/// </summary>
	public const string ANALYTICS_LOG_EVID_INAPPGEMS2 = "inapp_gems2:";
	public const string ANALYTICS_LOG_EVID_INAPPSTARTERPACK = "inapp_starter_pack:";
	public const string ANALYTICS_LOG_EVID_NPCUIOPEN = "npc_ui_open";
	public const string ANALYTICS_LOG_EVID_NPCFULFILL = "npc_fulfill";
	public const string ANALYTICS_LOG_EVID_NPCDECLINE = "npc_decline";
	public const string ANALYTICS_LOG_EVID_SHOPTREE = "shop_tree";
	/// <summary>
	/// tree_harvest ends with a colon, while shop_tree above does not.
	/// </summary>
	public const string ANALYTICS_LOG_EVID_TREEHARVEST = "tree_harvest:";
	/// <summary>
	/// The train repair ids carry no colon and no EVID in their constant names, but they are event
	/// ids all the same.
	/// </summary>
	public const string ANALYTICS_LOG_TRAINREPAIRUI = "train_repair_ui";
	public const string ANALYTICS_LOG_TRAINREPAIRUSE = "train_repair_use";
	public const string ANALYTICS_LOG_TRAINREPAIRSHORTCUTUSE = "train_repair_shortcut_use";
	public const string ANALYTICS_LOG_TRAINREPAIRSPEEDUPOFFER = "train_repair_speedup_offer";
	public const string ANALYTICS_LOG_TRAINREPAIRSPEEDUPUSE = "train_repair_speedup_use";
	/// <summary>
	/// From here on the texts are keys inside a log map, not event ids.
	/// </summary>
	public const string ANALYTICS_LOG_LEVEL = "level";
	public const string ANALYTICS_LOG_ACT_DATE = "act_date";
	public const string ANALYTICS_LOG_REG_DATE = "reg_date";
	public const string ANALYTICS_LOG_GEM_BALANCE = "gem_balance";
	public const string ANALYTICS_LOG_COIN_BALANCE = "coin_balance";
	public const string ANALYTICS_LOG_PLAYER_ID = "player_id";
	public const string ANALYTICS_LOG_XP_REWARD = "xp_reward";
	/// <summary>
	/// The reward keys are separate entries for XP and coins, so a log map can hold both at once.
	/// </summary>
	public const string ANALYTICS_LOG_COINS_REWARD = "coins_reward";

	// Tree animator state names. Removing a withered tree plays REMOVE_WITHERED_TREE_TAG, and its
	// completion comes back under the same name.
	public const string GROWING_ANIMATION = "growing";
	/// <summary>
	/// Animator state names must match the animator's states text for text. "growing" and "grown"
	/// are two different states.
	/// </summary>
	public const string GROWN_ANIMATION = "grown";
	public const string WITHERED_ANIMATION = "withered";
	public const string COLLECTING_FRUITS_ANIMATION = "collecting_fruits";
	/// <summary>
	/// Its completion comes back under this same text, so a completion handler compares the
	/// reported name against this constant, not against one of the state names above.
	/// </summary>
	public const string REMOVE_WITHERED_TREE_TAG = "remove_withered";
	/// <summary>
	/// TrainEngine is capitalised, unlike the animator names above. String comparison is
	/// case-sensitive, so "trainengine" would not match.
	/// </summary>
	public const string TRAIN_ENGINE_TAG = "TrainEngine";

	// Pet sound clips, full resource paths.
	public const string KGAME_SOUND_PET_CAT = "Sounds/pet_cat";
	/// <summary>
	/// Each path is "Sounds/" followed by the clip name, with no file extension.
	/// </summary>
	public const string KGAME_SOUND_PET_DOG = "Sounds/pet_dog";
	public const string KGAME_SOUND_PET_HORSE = "Sounds/pet_horse";
	public const string KGAME_SOUND_PET_FETCH = "Sounds/pet_fetch";

	// Layer names of the tutorial steps.
	public const string TUTORIAL_MESSAGE_LAYER = "TutorialMessageLayer";
	/// <summary>
	/// Layer names use PascalCase, unlike the snake_case keys elsewhere, and must be given exactly
	/// as written.
	/// </summary>
	public const string TUTORIAL_RACOON = "TutorialRacoon";
	public const string TUTORIAL_CROPS_SEEDING = "TutorialCropsSeeding";
	public const string TUTORIAL_CROPS_MULTIPLY = "TutorialCropsMultiply";
	public const string TUTORIAL_CHICKEN_PURCHASE = "TutorialChickenPurchase";
	public const string TUTORIAL_CHICKEN_FEEDING = "TutorialChickenFeeding";
	public const string TUTORIAL_EGG_COLLECT = "TutorialEggCollect";
	public const string TUTORIAL_BREAD_MAKER = "TutorialBreadMaker";

	// Counts and limits.
	// Count returned for a key that has no product behind it; a count badge hides on it.
	public const int FLAG_COUNT_NON_PRODUCT_ITEM = -1;
	// Unlock level assumed for an item without meta data when sorting (lowest level) and when
	// deciding whether a seed is unlocked (never).
	public const int FLAG_COUNT_MIN_UNLOCKLEVEL = 1;
	/// <summary>
	/// With these defaults, an item without meta data sorts as level 1, ahead of an item unlocked
	/// at level 3. The seed check uses 9999, which keeps such a seed locked at any player level
	/// below 9999.
	/// </summary>
	public const int FLAG_COUNT_MAX_UNLOCKLEVEL = 9999;
	// Number of still-locked items shown as previews in a crop or maker list.
	public const int ITEM_UNLOCK_COUNT_BUFFER = 1;
	public const int QUEST_TOTAL_STAGES = 3;
	/// <summary>
	/// One gem or fifty coins for a watched rewarded video. These are two separate amounts, not a
	/// rate between gems and coins.
	/// </summary>
	public const int REWARDED_VIDEO_GEMS = 1;
	public const int REWARDED_VIDEO_COINS = 50;
	// A gem balance above this is treated as broken and reset to 0.
	public const long MAX_BUCKS_LIMIT = 10000000L;

	// Train repair states, as ints, for code that holds the state as an int.
	public const int kgTrainLocked = (int)kGTrainRepairModeType.kgTrainLocked;
	/// <summary>
	/// Each is const because an enum member cast to int is a constant expression. The ints take the
	/// enum's own values, so their order on these lines says nothing about their numbers.
	/// </summary>
	public const int kgTrainInitial = (int)kGTrainRepairModeType.kgTrainInitial;
	public const int kgTrainReadyToRepair = (int)kGTrainRepairModeType.kgTrainReadyToRepair;
	public const int kgTrainRepairing = (int)kGTrainRepairModeType.kgTrainRepairing;
	public const int kgTrainRepaired = (int)kGTrainRepairModeType.kgTrainRepaired;
	public const int kgTrainCalled = (int)kGTrainRepairModeType.kgTrainCalled;

	// Grid cell where NPC visitors appear: the first point of their coming path.
	public static readonly GridPoint characterGenerationGridPoint = new GridPoint(66, 120);

	// Localisation keys (the English file holds a text for each value).
	public const string KG_L_INAPP_PRODUCT_LOAD_FAILED = "KG_L_INAPP_PRODUCT_LOAD_FAILED";
	/// <summary>
	/// Language file keys. Only the text is looked up, so a constant's name may differ from its
	/// value: LOCALIZE_KEYTEXT_INVALID_CODE below, for example, holds text_invalid_code.
	/// </summary>
	public const string DAILY_BONUS_MESSAGE_FREE = "daily_bonus_message_free";
	public const string DAILY_BONUS_WATCH_AD_MSG_COIN_AWARDED = "daily_bonus_watch_ad_msg_coin_awarded";
	public const string DAILY_BONUS_WATCH_AD_MSG_GEM_AWARDED = "daily_bonus_watch_ad_msg_gem_awarded";
	public const string DAILY_BONUS_WATCH_AD_MSG_NO_VIDEO = "daily_bonus_watch_ad_msg_no_video";
	public const string DAILY_BONUS_WATCH_AD_MSG_TRY_AGAIN = "daily_bonus_watch_ad_msg_try_again";
	/// <summary>
	/// The name lacks the _KEY_ part that the neighbouring names have, but only the value text
	/// counts in a lookup.
	/// </summary>
	public const string LOCALIZE_KEYTEXT_INVALID_CODE = "text_invalid_code";
	public const string LOCALIZE_KEY_ACHIEVEMENTS = "achievements";
	public const string LOCALIZE_KEY_ANIMAL_CHICKEN = "animal_chicken";
	public const string LOCALIZE_KEY_ANIMAL_COW = "animal_cow";
	public const string LOCALIZE_KEY_ANIMAL_GOAT = "animal_goat";
	public const string LOCALIZE_KEY_ANIMAL_MAX_LIMIT = "animal_max_limit";
	public const string LOCALIZE_KEY_ANIMAL_PIG = "animal_pig";
	public const string LOCALIZE_KEY_ANIMAL_SHEEP = "animal_sheep";
	public const string LOCALIZE_KEY_BOOST = "boost";
	public const string LOCALIZE_KEY_BOOSTING = "boosting";
	public const string LOCALIZE_KEY_CONGRATULATIONS_TEXT = "congratulations_text";
	/// <summary>
	/// Matched letter for letter against the language file, so a value stays spelled exactly as
	/// written here.
	/// </summary>
	public const string LOCALIZE_KEY_FEATURE_UNDER_MAINTAINANCE = "feature_under_maintainance";
	public const string LOCALIZE_KEY_FEATURE_UNLOCK_AT_LEVEL = "feature_unlock_at_level";
	public const string LOCALIZE_KEY_FINISH_NOW = "finish_now";
	/// <summary>
	/// free_coins and text_free_coins are two distinct keys, as are free_gems and text_free_gems
	/// further down.
	/// </summary>
	public const string LOCALIZE_KEY_FREE_COINS = "free_coins";
	public const string LOCALIZE_KEY_FREE_GEMS = "free_gems";
	public const string LOCALIZE_KEY_GAME_NAME = "game_name";
	public const string LOCALIZE_KEY_GET_COINS = "get_coins";
	public const string LOCALIZE_KEY_GET_GEMS = "get_gems";
	public const string LOCALIZE_KEY_GET_NOW = "get_now";
	public const string LOCALIZE_KEY_GROW_INSTANTLY = "grow_instantly";
	public const string LOCALIZE_KEY_HUNGRY = "hungry";
	public const string LOCALIZE_KEY_MESSAGE_TREE_WATERED = "message_tree_watered";
	public const string LOCALIZE_KEY_MINE_POPUP_DESC = "mine_popup_desc";
	public const string LOCALIZE_KEY_MINE_POPUP_TITLE = "mine_popup_title";
	public const string LOCALIZE_KEY_MINE_UNLOCK_BUBBLE_MESSAGE = "mine_unlock_bubble_message";
	public const string LOCALIZE_KEY_MOLE_MINE_NAME_TEXT = "mole_mine_name_text";
	public const string LOCALIZE_KEY_NEWS_PANEL_POPUP_TITLE = "news_panel_popup_title";
	public const string LOCALIZE_KEY_NOTIFICATION_ANIMALS_MISSING = "notification_animals_missing";
	public const string LOCALIZE_KEY_NOTIFICATION_COME_BACK_AND_PLAY = "notification_come_back_and_play";
	public const string LOCALIZE_KEY_NOTIFICATION_IS_READY_TEXT = "notification_is_ready_text";
	public const string LOCALIZE_KEY_NOTIFICATION_READY_FOR_HARVEST = "notification_ready_for_harvest";
	public const string LOCALIZE_KEY_NOT_ENOUGH_TICKETS = "not_enough_tickets";
	public const string LOCALIZE_KEY_NO_MORE_UPGRADE_AVAILABLE = "no_more_upgrade_available";
	public const string LOCALIZE_KEY_NO_ORDER_AVAILABLE = "no_order_available";
	public const string LOCALIZE_KEY_ORDERS = "orders";
	public const string LOCALIZE_KEY_ORDER_DELETE_LABEL = "order_delete_label";
	public const string LOCALIZE_KEY_ORDER_GO_NOW_LABEL = "order_go_now_label";
	/// <summary>
	/// peddler_intro and peddler_intro_text are spelled with "peddler", while the keys that follow
	/// use "pedler". Each is looked up exactly as written, not through a shared prefix.
	/// </summary>
	public const string LOCALIZE_KEY_PEDDLER_INTRO = "peddler_intro";
	public const string LOCALIZE_KEY_PEDDLER_INTRO_TEXT = "peddler_intro_text";
	public const string LOCALIZE_KEY_PEDLER_BACK_TEXT = "pedler_back_text";
	public const string LOCALIZE_KEY_PEDLER_DAILOG_TEXT = "pedler_dailog_text";
	/// <summary>
	/// The dialog texts are three keys, the first without a number and the others ending in 2 and
	/// 3.
	/// </summary>
	public const string LOCALIZE_KEY_PEDLER_DAILOG_TEXT2 = "pedler_dailog_text2";
	public const string LOCALIZE_KEY_PEDLER_DAILOG_TEXT3 = "pedler_dailog_text3";
	public const string LOCALIZE_KEY_PEDLER_DESCRIPTION_TEXT = "pedler_description_text";
	public const string LOCALIZE_KEY_PEDLER_FREE_TEXT = "pedler_free_text";
	public const string LOCALIZE_KEY_PEDLER_NO_NEED = "pedler_no_need";
	public const string LOCALIZE_KEY_PEDLER_PURCHASE_BUTTON_TEXT = "pedler_purchase_button_text";
	public const string LOCALIZE_KEY_PEDLER_SPECIAL_ORDER = "pedler_special_order";
	public const string LOCALIZE_KEY_PEDLER_STATUS_TEXT = "pedler_status_text";
	public const string LOCALIZE_KEY_PEDLER_TIMER_TEXT = "pedler_timer_text";
	public const string LOCALIZE_KEY_PLACE_IN_PENS = "place_in_pens";
	public const string LOCALIZE_KEY_PRODUCTION_QUEUE_FULL = "production_queue_full";
	public const string LOCALIZE_KEY_READY_TO_COLLECT = "ready_to_collect";
	/// <summary>
	/// _1 and _2 are two separate texts under one shared stem.
	/// </summary>
	public const string LOCALIZE_KEY_RESOURCE_NEEDED_COIN_SHORT_MESSAGE_1 = "resource_needed_coin_short_message_1";
	public const string LOCALIZE_KEY_RESOURCE_NEEDED_COIN_SHORT_MESSAGE_2 = "resource_needed_coin_short_message_2";
	public const string LOCALIZE_KEY_SETTING_FIX_ISSUE_LABEL = "setting_fix_issue_label";
	public const string LOCALIZE_KEY_SETTING_REDEEM_CODE_LABEL = "setting_redeem_code_label";
	public const string LOCALIZE_KEY_TEXT_BUY_NOW_ONE_LINE = "text_buy_now_one_line";
	public const string LOCALIZE_KEY_TEXT_CUSTOM_ITEM_DETAIL_DOUBLE_OFFER = "text_custom_item_detail_double_offer";
	public const string LOCALIZE_KEY_TEXT_CUSTOM_ITEM_DETAIL_FREE_ITEM = "text_custom_item_detail_free_item";
	public const string LOCALIZE_KEY_TEXT_CUSTOM_ITEM_TITLE_DOUBLE_OFFER = "text_custom_item_title_double_offer";
	public const string LOCALIZE_KEY_TEXT_FREE_COINS = "text_free_coins";
	public const string LOCALIZE_KEY_TEXT_FREE_GEMS = "text_free_gems";
	/// <summary>
	/// A two-line variant kept as its own key beside text_free_gems.
	/// </summary>
	public const string LOCALIZE_KEY_TEXT_FREE_GEMS_TWO_LINE = "text_free_gems_two_line";
	public const string LOCALIZE_KEY_TEXT_NO = "text_no";
	public const string LOCALIZE_KEY_TEXT_NOT_NOW = "text_not_now";
	public const string LOCALIZE_KEY_TEXT_REDEEM_CODE_DESC = "text_redeem_code_desc";
	public const string LOCALIZE_KEY_TEXT_REWARD_POPUP_PLACE_HOLDER = "text_reward_popup_place_holder";
	public const string LOCALIZE_KEY_TEXT_SELL = "text_sell";
	public const string LOCALIZE_KEY_TEXT_WATCH_VIDEO = "text_watch_video";
	public const string LOCALIZE_KEY_TEXT_YES = "text_yes";
	public const string LOCALIZE_KEY_THANK_YOU_TITLE = "thank_you_title";
	public const string LOCALIZE_KEY_TIME_BONUS_TEXT = "time_bonus_text";
	/// <summary>
	/// The train_orders_ keys below use the plural, while the train_order_ keys further on use the
	/// singular. Each spelling is a different key.
	/// </summary>
	public const string LOCALIZE_KEY_TRAIN_ORDERS_ALL_FILLED = "train_orders_all_filled";
	public const string LOCALIZE_KEY_TRAIN_ORDERS_ARRIVE_MESG = "train_orders_arrive_mesg";
	public const string LOCALIZE_KEY_TRAIN_ORDERS_ASK_FOR_HELP = "train_orders_ask_for_help";
	public const string LOCALIZE_KEY_TRAIN_ORDERS_CAST_OFF_BUTTON_MESG = "train_orders_cast_off_button_mesg";
	public const string LOCALIZE_KEY_TRAIN_ORDERS_CAST_OFF_MESG = "train_orders_cast_off_mesg";
	public const string LOCALIZE_KEY_TRAIN_ORDERS_CAST_OFF_TITLE = "train_orders_cast_off_title";
	public const string LOCALIZE_KEY_TRAIN_ORDERS_LEAVE_MESG = "train_orders_leave_mesg";
	public const string LOCALIZE_KEY_TRAIN_ORDERS_SHIPMENT_MESG = "train_orders_shipment_mesg";
	public const string LOCALIZE_KEY_TRAIN_ORDERS_SHORT_CUT_BUTTON_MESG = "train_orders_short_cut_button_mesg";
	public const string LOCALIZE_KEY_TRAIN_ORDERS_TITLE = "train_orders_title";
	public const string LOCALIZE_KEY_TRAIN_ORDER_ALREADY_FILLED = "train_order_already_filled";
	public const string LOCALIZE_KEY_TRAIN_ORDER_NO_HELP_ORDER_AVIALABLE = "train_order_no_help_order_avialable";
	public const string LOCALIZE_KEY_TRAIN_ORDER_SELECT_HELP_ORDER = "train_order_select_help_order";
	public const string LOCALIZE_KEY_TRAIN_REPAIR_MESSAGE = "train_repair_message";
	public const string LOCALIZE_KEY_TRAIN_REPAIR_TITLE = "train_repair_title";
	public const string LOCALIZE_KEY_TRAIN_START_REPAIRING_TEXT = "train_start_repairing_text";
	public const string LOCALIZE_KEY_TRAIN_STATION_TEXT = "train_station_text";
	/// <summary>
	/// Tutorial texts. Their values start with "tutorial_", while the layer names above use
	/// PascalCase without underscores, so the two sets never collide.
	/// </summary>
	public const string LOCALIZE_KEY_TUTORIAL_ACHIEVEMENT_INTRO = "tutorial_achievement_intro";
	public const string LOCALIZE_KEY_TUTORIAL_BARNSILO_ITEM_SALE = "tutorial_barnsilo_item_sale";
	public const string LOCALIZE_KEY_TUTORIAL_BREAD_MAKER_TITLE = "tutorial_bread_maker_title";
	public const string LOCALIZE_KEY_TUTORIAL_BREAD_MAKING_ACTION = "tutorial_bread_making_action";
	public const string LOCALIZE_KEY_TUTORIAL_BREAD_MAKING_NOTE = "tutorial_bread_making_note";
	public const string LOCALIZE_KEY_TUTORIAL_BREAD_SPEED_UP_ACTION = "tutorial_bread_speed_up_action";
	public const string LOCALIZE_KEY_TUTORIAL_BUY_BREAD_MAKER_ACTION = "tutorial_buy_bread_maker_action";
	public const string LOCALIZE_KEY_TUTORIAL_CHICKEN_BUY_ITEM_DESC = "tutorial_chicken_buy_item_desc";
	public const string LOCALIZE_KEY_TUTORIAL_CHICKEN_BUY_ITEM_NAME = "tutorial_chicken_buy_item_name";
	public const string LOCALIZE_KEY_TUTORIAL_CHICKEN_FEED_ACTION = "tutorial_chicken_feed_action";
	public const string LOCALIZE_KEY_TUTORIAL_CHICKEN_FEED_MORE_MESSAGE = "tutorial_chicken_feed_more_message";
	public const string LOCALIZE_KEY_TUTORIAL_CHICKEN_FEED_TITLE = "tutorial_chicken_feed_title";
	public const string LOCALIZE_KEY_TUTORIAL_CHICKEN_PURCHASE_ACTION = "tutorial_chicken_purchase_action";
	public const string LOCALIZE_KEY_TUTORIAL_CHICKEN_PURCHASE_MORE_MESSAGE = "tutorial_chicken_purchase_more_message";
	/// <summary>
	/// The one_more, two_more and plain more messages are three separate keys.
	/// </summary>
	public const string LOCALIZE_KEY_TUTORIAL_CHICKEN_PURCHASE_ONE_MORE_MESSAGE = "tutorial_chicken_purchase_one_more_message";
	public const string LOCALIZE_KEY_TUTORIAL_CHICKEN_PURCHASE_TITLE = "tutorial_chicken_purchase_title";
	public const string LOCALIZE_KEY_TUTORIAL_CHICKEN_PURCHASE_TWO_MORE_MESSAGE = "tutorial_chicken_purchase_two_more_message";
	public const string LOCALIZE_KEY_TUTORIAL_CROPS_HARVESTING_ACTION = "tutorial_crops_harvesting_action";
	public const string LOCALIZE_KEY_TUTORIAL_CROPS_HARVESTING_TITLE = "tutorial_crops_harvesting_title";
	public const string LOCALIZE_KEY_TUTORIAL_CROPS_HARVEST_MORE_MESSAGE = "tutorial_crops_harvest_more_message";
	public const string LOCALIZE_KEY_TUTORIAL_CROPS_MULTIPLY_TITLE = "tutorial_crops_multiply_title";
	public const string LOCALIZE_KEY_TUTORIAL_CROPS_SEEDING_ACTION = "tutorial_crops_seeding_action";
	public const string LOCALIZE_KEY_TUTORIAL_CROPS_SEEDING_TITLE = "tutorial_crops_seeding_title";
	public const string LOCALIZE_KEY_TUTORIAL_CROPS_SEED_MORE_MESSAGE = "tutorial_crops_seed_more_message";
	/// <summary>
	/// A note key, not an action or title key, although it belongs to the crops steps.
	/// </summary>
	public const string LOCALIZE_KEY_TUTORIAL_CROPS_TAKETIME_NOTE = "tutorial_crops_taketime_note";
	public const string LOCALIZE_KEY_TUTORIAL_DAILY_LOGIN_NOTE = "tutorial_daily_login_note";
	public const string LOCALIZE_KEY_TUTORIAL_DEAD_TREE_INTRO = "tutorial_dead_tree_intro";
	public const string LOCALIZE_KEY_TUTORIAL_EGG_COLLECT_ACTION = "tutorial_egg_collect_action";
	public const string LOCALIZE_KEY_TUTORIAL_EGG_COLLECT_MORE_MESSAGE = "tutorial_egg_collect_more_message";
	public const string LOCALIZE_KEY_TUTORIAL_EGG_COLLECT_TITLE = "tutorial_egg_collect_title";
	public const string LOCALIZE_KEY_TUTORIAL_EXPLORE_FARM_NOTE = "tutorial_explore_farm_note";
	public const string LOCALIZE_KEY_TUTORIAL_GIFT_CATALOG_INTRO = "tutorial_gift_catalog_intro";
	public const string LOCALIZE_KEY_TUTORIAL_GUEST_USER_NOTE = "tutorial_guest_user_note";
	public const string LOCALIZE_KEY_TUTORIAL_MOLE_MINE_INTRO = "tutorial_mole_mine_intro";
	public const string LOCALIZE_KEY_TUTORIAL_NEWSPAPER_AD_INTRO = "tutorial_newspaper_ad_intro";
	public const string LOCALIZE_KEY_TUTORIAL_ORDER_BOARD_INFO_NOTE = "tutorial_order_board_info_note";
	public const string LOCALIZE_KEY_TUTORIAL_ORDER_BOARD_TAP_ACTION = "tutorial_order_board_tap_action";
	public const string LOCALIZE_KEY_TUTORIAL_ORDER_SHIP_NOTE = "tutorial_order_ship_note";
	public const string LOCALIZE_KEY_TUTORIAL_REGISTRATION_INTRO = "tutorial_registration_intro";
	public const string LOCALIZE_KEY_TUTORIAL_REGISTRATION_REAMAINDER = "tutorial_registration_reamainder";
	public const string LOCALIZE_KEY_TUTORIAL_REMOVE_MAKER_COVER_ACTION = "tutorial_remove_maker_cover_action";
	public const string LOCALIZE_KEY_TUTORIAL_SHOP_ADJUST_PRICE = "tutorial_shop_adjust_price";
	public const string LOCALIZE_KEY_TUTORIAL_SHOP_INTRO = "tutorial_shop_intro";
	public const string LOCALIZE_KEY_TUTORIAL_SHOP_POST_SALE = "tutorial_shop_post_sale";
	public const string LOCALIZE_KEY_TUTORIAL_SOCIAL_FOLLOWER_INTRO = "tutorial_social_follower_intro";
	public const string LOCALIZE_KEY_TUTORIAL_SOCIAL_FRIEND_INTRO = "tutorial_social_friend_intro";
	public const string LOCALIZE_KEY_TUTORIAL_SPEEDUP_MAKER_CONSTRUCTION_ACTION = "tutorial_speedup_maker_construction_action";
	public const string LOCALIZE_KEY_TUTORIAL_SPEED_UP_EGG_ACTION = "tutorial_speed_up_egg_action";
	public const string LOCALIZE_KEY_TUTORIAL_SPEED_UP_MORE_MESSAGE = "tutorial_speed_up_more_message";
	public const string LOCALIZE_KEY_TUTORIAL_SPEED_UP_ONE_MORE_MESSAGE = "tutorial_speed_up_one_more_message";
	public const string LOCALIZE_KEY_TUTORIAL_SPEED_UP_TWO_MORE_MESSAGE = "tutorial_speed_up_two_more_message";
	public const string LOCALIZE_KEY_TUTORIAL_THANK_YOU_NOTE = "tutorial_thank_you_note";
	public const string LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO = "tutorial_train_orders_intro";
	public const string LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO_CONTINUED = "tutorial_train_orders_intro_continued";
	public const string LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO_RACOON = "tutorial_train_orders_intro_racoon";
	public const string LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO_RACOON_REPAIR = "tutorial_train_orders_intro_racoon_repair";
	public const string LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO_RACOON_REPAIRING = "tutorial_train_orders_intro_racoon_repairing";
	public const string LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO_RACOON_TRAIN_CALLED = "tutorial_train_orders_intro_racoon_train_called";
	public const string LOCALIZE_KEY_TUTORIAL_TRUCK_ARRIVAL_NOTE = "tutorial_truck_arrival_note";
	public const string LOCALIZE_KEY_TUTORIAL_TRUCK_COLLECT_ACTION = "tutorial_truck_collect_action";
	public const string LOCALIZE_KEY_TUTORIAL_TRUCK_RETURN_WAIT_ACTION = "tutorial_truck_return_wait_action";
	public const string LOCALIZE_KEY_TUTORIAL_VISITING_LIKE = "tutorial_visiting_like";
	public const string LOCALIZE_KEY_TUTORIAL_WELCOME_NOTE = "tutorial_welcome_note";
	/// <summary>
	/// update_required and update_to_coninue are two keys, each looked up exactly as spelled here.
	/// </summary>
	public const string LOCALIZE_KEY_UPDATE_REQUIRED = "update_required";
	public const string LOCALIZE_KEY_UPDATE_TO_CONINUE = "update_to_coninue";
	public const string LOCALIZE_KEY_VIEW_STORY_DESCRIPTION_TEXT = "view_story_description_text";
	public const string LOCALIZE_KEY_VIEW_STORY_TITLE_TEXT = "view_story_title_text";
	public const string LOCALIZE_KEY_VISITOR_NO_BUTTON_TEXT = "visitor_no_button_text";
	public const string LOCALIZE_KEY_VISITOR_STATUS_LABEL = "visitor_status_label";
	public const string LOCALIZE_KEY_VISITOR_WAIT_BUTTON_TEXT = "visitor_wait_button_text";
	public const string LOCALIZE_KEY_VISITOR_YES_BUTTON_TEXT = "visitor_yes_button_text";
	/// <summary>
	/// Last of the language keys. A new key added here needs a matching text in the English file,
	/// as the note at the top of this group requires.
	/// </summary>
	public const string LOCALIZE_KEY_WAIT_OR_GET = "wait_or_get";

	/// <summary>
	/// Application.platform reports the platform of the running player. In the Unity Editor it
	/// reports an editor platform, so this returns false there even when the build target is
	/// Android.
	/// </summary>
	public static bool IsAndroidDevice()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	/// <summary>
	/// IPhonePlayer stands for every iOS device, iPads included. This check and the Android one are
	/// never both true, and both are false in the Editor and on desktop players.
	/// </summary>
	public static bool IsIOSDevice()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}
}
