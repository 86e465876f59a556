/// <summary>
/// Holds the game's shared constants as public static fields: a resource-name prefix, error codes,
/// dialog texts, retry and timing numbers, default values, and a long run of key strings. There is
/// no logic here; other code reads the fields by name, so at run time a field's value counts, not
/// its name. Several fields share one value, such as "count", "session_num", "achievements", "cid",
/// "status" and "created", so those fields address the same entry. Values mix snake_case, camelCase
/// and PascalCase and are matched exactly as written.
/// </summary>
public class GConstants
{
    /// <summary>
    /// kGStoreIdSCVGObject is 1, so this value is that store's id followed by the separator. A
    /// store-1 item key such as "1_5_1" begins with it.
    /// </summary>
    public static string G_GRID_PRODUCT_RESOURCE_1_NAME = "1_";
    
    
    /// <summary>
    /// Each KG_L_, KG_S_ and KG_GS_ value repeats its own field name. Renaming a field in code
    /// leaves the string unchanged unless the literal is edited as well.
    /// </summary>
    public static string KG_L_INVALID_META_DATA =  "KG_L_INVALID_META_DATA";
    public static string KG_L_CRITICAL = "KG_L_CRITICAL";
    public static string KG_S_CRITICAL = "KG_S_CRITICAL";
    public static string KG_GS_CRITICAL="KG_GS_CRITICAL";
    public static string KG_L_FAILED_CONTENTS =  "KG_L_FAILED_CONTENTS";
    /// <summary>
    /// These are fixed English button and dialog texts held as plain literals.
    /// </summary>
    public static string kG_OK_TEXT = "OK";
    public static string kG_CANCEL_TEXT = "Cancel";
    public static string kG_QUIT_TEXT = "Quit";
    public static string kG_RETRY_TEXT = "Retry";
    public static string kG_ERROR_TEXT = "Error !!!";
    /// <summary>
    /// These verbatim (@) literals contain no quotes or escapes, so they read the same as ordinary
    /// strings.
    /// </summary>
    public static string kG_LOW_CONNECTIVITY_MESSAGE = @"Problem with internet connection.";
    public static string kG_USER_STATE_PROBLEM_MESSAGE = @"Problem with user state. Please retry or Quit the game.";
    /// <summary>
    /// The post time is 10 and both the retry and refresh counts are 3. A change here reaches every
    /// reader of these fields.
    /// </summary>
    public static int kG_GAME_STATE_POST_TIME = 10;
    public static int kG_GAME_STATE_RETRY_COUNT = 3;
    public static int kG_GAME_STATE_REFRESH_COUNT = 3;
    
    
    /// <summary>
    /// The empty string and -1 serve as default values. Because -1 is not 0, a real zero count or
    /// id stays distinguishable from the default.
    /// </summary>
    public static string kG_DEFAULT_STRING_VAL = string.Empty;
    public static int kG_DEFAULT_INT_VAL = -1;
    /// <summary>
    /// The followed and bot statuses are 1 and 2, two distinct numbers.
    /// </summary>
    public static int kG_USER_STATUS_FOLLOWED = 1;
    public static int kG_USER_STATUS_BOT = 2;
    
    /// <summary>
    /// This is the first of the user-record keys. From here on, go by each value and not the field
    /// name, because several names and values disagree.
    /// </summary>
    public static string kG_KEY_CLIENT = "client";
    public static string kG_KEY_XP = "xp";
    public static string kG_KEY_LEVEL = "level";
    public static string kG_KEY_COINS = "coins";
    public static string kG_KEY_BUCKS = "bucks";
    public static string kG_KEY_VOUCHER = "voucher";
    public static string kG_KEY_VOUCHERS = "vouchers";
    public static string kG_KEY_LOGCOUNT = "log_count";
    public static string kG_KEY_VOUCHER_TIMESTAMP = "vouchers_ts";
    public static string kG_KEY_USER_ID = "user_id";
    public static string kG_KEY_EMAIL_ID = "email_id";
    public static string kG_KEY_FACEBOOK_ID = "facebook_id";
    public static string kG_KEY_HELPER_FACEBOOK_ID = "helper_facebook_id";
    public static string kG_KEY_FACEBOOK_NAME = "facebook_name";
    public static string kG_KEY_USER_NAME = "user_name";
    public static string kG_KEY_FARM_NAME = "farm_name";
    public static string kG_KEY_OBJ_MAX_ID = "obj_max_id";
    /// <summary>
    /// The purchase and deduction keys are single words with no underscores. The gem maximum uses
    /// "maxpurchasedgems", while its neighbours say "bucks" and "coins".
    /// </summary>
    public static string kG_KEY_OFFER_BUCKS = "offerbucks";
    public static string kG_KEY_OFFER_COINS = "offercoins";
    public static string kG_KEY_PURCHASED_BUCKS = "purchasedbucks";
    public static string kG_KEY_PURCHASED_COINS = "purchasedcoins";
    public static string kG_KEY_MAX_PURCHASED_GEMS = "maxpurchasedgems";
    public static string kG_KEY_MAX_PURCHASED_COINS = "maxpurchasedcoins";
    public static string kG_KEY_DEDUCTED_BUCKS = "deductedbucks";
    public static string kG_KEY_DEDUCTED_COINS = "deductedcoins";
    public static string kG_KEY_FOLLOW_COUNT = "follow_count";
    public static string kG_KEY_TOOL_GEN_COUNT = "tool_gen_count";
    public static string kG_KEY_TUTORIAL_STEP = "tutorial_step";
    public static string kG_KEY_TUTORIAL_SUB_STEP = "tutorial_substep";
    /// <summary>
    /// Each completion flag has its own key. The kTutorialStep numbers are spread over these two
    /// flag words.
    /// </summary>
    public static string kG_KEY_TUTORIAL_COMPLETION_FLAG = "tutorial_completion_flag";
    public static string kG_KEY_TUTORIAL_COMPLETION_FLAG2 = "tutorial_completion_flag2";
    public static string kG_KEY_RATED = "rated";
    public static string kG_KEY_RATE_COUNT = "rate_count";
    public static string kG_KEY_INAPP_COUNT = "inapp_count";
    public static string kG_KEY_RATE_POPUP_COUNT = "rate_popup_count";
    public static string kG_KEY_LAST_FREE_AD_USAGE = "last_free_ad_usage";
    /// <summary>
    /// kG_KEY_DAILY_LOGIN_USE_TIME is stored as "last_login_bonus_time", not under a name matching
    /// the field.
    /// </summary>
    public static string kG_KEY_DAILY_LOGIN_USE_TIME = "last_login_bonus_time";
    public static string kG_KEY_SOCIAL_UPDATE_TIMESTAMP = "social_update_ts";
    public static string kG_KEY_LAST_REWARDS_TIMESTAMP = "last_reward_ts";
    public static string kG_KEY_SOCIAL_MSG_TIME = "social_msgs_ts";
    
    /// <summary>
    /// "status" is also KG_KEY_SLOT_STATUS's value. "cid" is shared by kG_KEY_CLIENT_ID and
    /// kG_KEY_VOUCHER_CID.
    /// </summary>
    public static string KG_KEY_STATUS = "status";
    public static string KG_KEY_ARRIVAL_TIME = "arrival_time";
    public static string kG_KEY_SERVER_ID = "sid";
    public static string kG_KEY_CLIENT_ID = "cid";
    public static string kG_KEY_PLATFORM = "platform";
    /// <summary>
    /// kG_KEY_SESSION_NUM, kG_KEY_TRAIN_SESSION_NUM and kG_KEY_USER_SESSION_NUM are all
    /// "session_num". In one map they read and write the same entry.
    /// </summary>
    public static string kG_KEY_SESSION_NUM = "session_num";
    
    public static string kG_KEY_TREE_CID = "tree_cid";
    public static string kG_KEY_TRAIN_ORDER_CID = "train_order_cid";
    
    /// <summary>
    /// These values are "last_followed_time" and "last_liked_time". They are distinct from
    /// kG_KEY_FOLLOWER_TIME_MAP, which is "followed_time".
    /// </summary>
    public static string kG_KEY_FOLLWER_PARSE_TIME = "last_followed_time";
    public static string kG_KEY_LIKE_PARSE_TIME = "last_liked_time";
    
    public static string kG_KEY_USER_INVITE_CODE = "invite_code";
    public static string kG_KEY_REGISTRATION_DATE = "registration_date";
    public static string kG_KEY_FRIENDS_COUNT = "friends_count";
    public static string kG_KEY_FOLLOWERS_COUNT = "followers_count";
    public static string kG_KEY_DEAD_TREES_COUNT = "dead_trees_count";
    public static string kG_KEY_TRANSACTION_DATA = "transactions_data";
    public static string kG_KEY_MULTIPLICATION_FACTOR = "multi_factor";
   
    public static string kG_KEY_DISCOUNT = "discount";
    public static string kG_KEY_BUNDLE_ID = "bundle_id";
    public static string kG_KEY_OFFER_LAST_SEEN = "last_seen_at";
    public static string kG_KEY_OFFER_DURATION = "offer_duration";
    public static string kG_KEY_MASTER_EXPIRE_TIME = "master_expire_time";
    public static string kG_KEY_TEMPLATE_ID = "template_id";
    /// <summary>
    /// "position" is also KG_KEY_SLOT_POSITION's value.
    /// </summary>
    public static string kG_KEY_POSITION = "position";
    /// <summary>
    /// KG_KEY_COUNT and kG_KEY_COUNT differ only in the case of their names. C# keeps them as two
    /// fields, and both hold "count".
    /// </summary>
    public static string KG_KEY_COUNT = "count";
    public static string kG_KEY_META_ID = "meta_id";
    public static string kG_KEY_STAGE = "stage";
    public static string kG_KEY_POS_X = "pos_x";
    public static string kG_KEY_POS_Y = "pos_y";
    public static string kG_KEY_STORAGE_ID = "storage_id";
    public static string kG_KEY_COUNT = "count";
    public static string kG_KEY_STATE = "state";
    public static string kG_KEY_STARTED_AT = "started_at";
    /// <summary>
    /// The three boost-up keys are camelCase, unlike the snake_case keys around them. Ordinal
    /// string comparison is case-sensitive, so "boostupstarttime" would not match.
    /// </summary>
    public static string kG_KEY_BOOSTUP_START_AT = "boostUpStartTime";
    public static string kG_KEY_IS_BOOSTUP_ON = "isBoostUpON";
    public static string kG_KEY_BOOSTUP_FACTOR = "boostUpFactor";
    public static string kG_KEY_CREATED_AT = "created_at";
    public static string kG_KEY_MAKER_ID = "maker_id";
    public static string kG_KEY_ORDER_ID = "order_id";
    /// <summary>
    /// Only the stage key carries the prefix: the capacity key is plain "capacity" and the stage
    /// key is "curr_stage".
    /// </summary>
    public static string kG_KEY_CURR_CAPACITY = "capacity";
    public static string kG_KEY_CURR_STAGE = "curr_stage";
    public static string kG_KEY_UPGRADED_AT = "upgraded_at";
    public static string kG_KEY_ORIENTATION = "orientation";
    /// <summary>
    /// The premium and social slot indexes are stored as "cash_upgrade_stage" and
    /// "friends_upgrade_stage".
    /// </summary>
    public static string kG_KEY_PREMIUM_SLOT_UNLOCK_INDEX = "cash_upgrade_stage";
    public static string kG_KEY_SOCIAL_SLOT_UNLOCK_INDEX = "friends_upgrade_stage";
    
    public static string kG_KEY_CROP_ID = "crop_id";
    public static string KG_KEY_LAST_FEED_TIME = "last_feed_time";
    public static string KG_KEY_LAST_XP_COLLECTION_TIME = "last_xp_collection_time";
    public static string KG_KEY_EAT_FLAG = "eat_flag";
    public static string KG_KEY_HABITATE_CID = "habitat_id";
    public static string KG_KEY_TREES_HARVEST_COUNT="harvest_count";
    /// <summary>
    /// KG_KEY_MAKER_SLOTS and kG_KEY_SHOP_SLOTS_COUNT both hold "available_slots".
    /// </summary>
    public static string KG_KEY_MAKER_SLOTS = "available_slots";
    public static string kG_KEY_TIME_SLOTS = "time_slots";
    public static string kG_KEY_TIME = "time";
    public static string kG_KEY_AVATAR_TYPE = "avatarType";
    public static string kG_KEY_CUSTOMER_MESSAGE = "customerMessage";
    public static string kG_KEY_ITEM_META_ID = "item_meta_id";
    /// <summary>
    /// "client_id" is separate from kG_KEY_CLIENT ("client") and from the "cid" keys.
    /// </summary>
    public static string kG_KEY_ORDER_CLIENT_ID = "client_id";
    public static string kG_KEY_COINS_REWARD = "coins_reward";
    public static string kG_KEY_XPS_REWARD = "xp_reward";
    public static string kG_KEY_ORDER_NAME = "order_name";
    public static string kG_KEY_SPEED_UP_COST = "speedup_cost";
    public static string kG_KEY_ORDER_ITEMS = "order_items";
    public static string KG_KEY_SLOT_POSITION = "position";
    /// <summary>
    /// Item quantities here use "quantity", while G_KEY_ITEMS_QTY uses the short "qty".
    /// </summary>
    public static string KG_KEY_ITEM_QUANTITY = "quantity";
    public static string KG_KEY_SLOT_ITEM_PRICE = "price";
    public static string KG_KEY_SLOT_ITEM_LEVEL = "unlock_level";
    public static string KG_KEY_SLOT_STATUS = "status";
    public static string KG_KEY_SLOT_BUYER_NAME = "buyer_name";
    public static string KG_KEY_SLOT_BUYER_FACEBOOK_ID = "buyer_facebook_id";
    public static string KG_KEY_SLOT_BUYER_KEY = "buyer_id";
    
    public static string kG_KEY_LAST_IMG_REPLACED_LEVEL = "last_img_replaced_level";
    public static string kG_KEY_DISPLAY_ORDER = "display_order";
    public static string kG_KEY_IS_FACEBOOK_CONNECTED = "is_facebook_connected";
    
    /// <summary>
    /// There is one type key and one colour key for each of three cars, numbered 1 to 3. A fourth
    /// car would need both keys added.
    /// </summary>
    public static string kG_KEY_CAR1_TYPE = "car1_type";
    public static string kG_KEY_CAR2_TYPE = "car2_type";
    public static string kG_KEY_CAR3_TYPE = "car3_type";
    public static string kG_KEY_CAR1_COLOR = "car1_color";
    public static string kG_KEY_CAR2_COLOR = "car2_color";
    public static string kG_KEY_CAR3_COLOR = "car3_color";

    public static string KG_KEY_ARRIVED_AT = "arrived_at";
    public static string kG_KEY_DEPARTED_AT = "departed_at";
    public static string kG_KEY_REWARD_XPS = "reward_xps";
    public static string kG_KEY_REWARD_COINS = "reward_coins";
    public static string kG_KEY_HELP_USED_COUNT = "help_used_count";

    public static string kG_KEY_REWARD_VOUCHERS = "reward_vouchers";
    public static string kG_KEY_HELPING_USER_ID = "helping_user_id";
    public static string kG_KEY_HELPING_USER_NAME = "helping_user_name";

    public static string kG_KEY_TRAIN_POINTS = "train_points";
    public static string kG_KEY_TRAIN_CARS_MAP = "train_cars_map";

    /// <summary>
    /// This is the third field holding "session_num".
    /// </summary>
    public static string kG_KEY_TRAIN_SESSION_NUM = "session_num";
    public static string kG_KEY_REWARD_TRAIN_POINTS = "reward_train_points";
    public static string kG_KEY_TRAIN_REPAIR_START_TIME = "train_repair_start_time";
    public static string kG_KEY_TRAIN_REPAIR_STATUS = "train_repair_status";

    /// <summary>
    /// kG_KEY_BOX_TYPE is the generic "type", so it matches any record whose kind is stored under
    /// "type".
    /// </summary>
    public static string kG_KEY_BOX_TYPE = "type";
    public static string kG_KEY_ITEMS = "items";
    public static string kG_KEY_ITEM_COUNT = "item_count";
    public static string kG_KEY_OPEN_COUNT = "open_count";
    public static string kG_KEY_SPAWN_TIME = "time_to_spawn";
    public static string kG_KEY_BOX_PLACEMENT = "box_placed_on";
    /// <summary>
    /// Message counters and ids each come as a single key and a list key.
    /// </summary>
    public static string kG_KEY_USER_MESSAGE_COUNT = "message_counter";
    public static string kG_KEY_USER_MESSAGE_COUNT_LIST = "message_counter_list";
    public static string kG_KEY_USER_MESSAGE_ID = "message_id";
    public static string kG_KEY_USER_MESSAGE_IDS_LIST = "message_ids_list";
    public static string kG_KEY_SERVER_VOUCHERS = "server_vouchers";
    
    public static string kG_KEY_ORDER_INDEX = "order_index";
    public static string kG_KEY_USER = "user";
    public static string kG_KEY_USER_STATS = "user_stats";
    public static string kG_KEY_USER_INFO = "user_info";
    public static string kG_KEY_GIFT_CARDS = "gift_cards";
    /// <summary>
    /// "created" is shared with kG_KEY_CREATED.
    /// </summary>
    public static string kG_KEY_USER_CREATED = "created";
    public static string kG_KEY_USER_UPDATED = "updated";
    
    /// <summary>
    /// "platform" is shared with kG_KEY_PLATFORM.
    /// </summary>
    public static string kG_KEY_USER_PLATFORM = "platform";
    public static string kG_KEY_USER_DEVICE_TOKEN = "device_token";
    public static string kG_KEY_USER_SESSION_NUM = "session_num";
    public static string kG_KEY_USER_LANGUAGE_CODE = "language";
    public static string kG_KEY_USER_GAME_VERSION = "game_version";
    
    public static string kG_KEY_USER_FRIEND_INCENTIVES_REWARDED="friend_incentive_rewarded";
    public static string kG_KEY_USER_FRIEND_INVITE_COUNT="user_current_invite_count";
    /// <summary>
    /// These two invite keys start their values with "config_", although their field names say
    /// USER.
    /// </summary>
    public static string KG_KEY_USER_INVITE_THRESHOLD = "config_invite_threshold";
    public static string KG_KEY_USER_INVITE_REWARD = "config_invite_reward";
    
    
    /// <summary>
    /// These are the collection keys for parts of the farm. Several values are short and differ
    /// from their names: roadside shops are "shop", pets "pet", the train model "train".
    /// </summary>
    public static string kG_KEY_AWARDS = "awards";
    public static string kG_KEY_TRUCK = "truck";
    public static string KG_KEY_TOPPER_INFO = "topper_info";
    public static string kG_KEY_EVENT_MODEL="event_model";
    public static string kG_KEY_ORDERS = "orders";
    public static string kG_KEY_PET_BOWLS = "pet_house_bowl";
    public static string kG_KEY_TRAIN_ORDERS = "train_orders";
    public static string kG_KEY_TRAIN_MODEL = "train";
    public static string kG_KEY_GRID_OBJECTS = "grid_objs";
    public static string kG_KEY_TREES = "trees";
    public static string kG_KEY_DECORATIONS = "decorations";
    public static string kG_KEY_DECORATIONS_FENCE_TYPE = "fence_type";
    public static string kG_KEY_FEATURED_ITEMS = "featured_items";
    public static string kG_KEY_ROADSIDESHOPS = "shop";
    public static string kG_KEY_HABITATS = "habitats";
    public static string kG_KEY_PETHOUSES = "pet_houses";
    public static string kG_KEY_PATCHES = "patches";
    public static string kG_KEY_BARN = "barn";
    public static string kG_KEY_MAKERS = "makers";
    public static string kG_KEY_SILO = "silo";
    public static string kG_KEY_SHOP_SLOTS_COUNT = "available_slots";
    public static string kG_KEY_SHOP_ITEMS = "shop_items";
    public static string kG_KEY_SHOP_ID = "shop_id";
    public static string kG_KEY_SHOP_SELLER_ID = "seller_id";
    public static string kG_KEY_OBSTACLES = "obstacles";
    public static string kG_KEY_PETS = "pet";
    public static string kG_KEY_ANIMALS = "animals";
    public static string kG_KEY_ANIMAL_ID = "animal_id";
    public static string kG_KEY_ANIMAL_NUM = "animal_num";
    public static string kG_KEY_SILO_ITEMS = "silo_items";
    public static string kG_KEY_BARN_ITEMS = "barn_items";
    public static string kG_KEY_MAKER_OUTPUTS = "maker_outputs";
	public static string kG_KEY_SOCIAL_IS_LIKED = "is_liked";
    public static string kG_KEY_SOCIAL_FOLLOWERS = "followers";
    public static string kG_KEY_SOCIAL_FOLLOWING = "following";
    public static string kG_KEY_SOCIAL_FRIENDS = "friends";
    public static string kG_KEY_FACEBOOK_FRIENDS = "fb_friends";
    public static string kG_KEY_FACEBOOK_USING_FRIENDS = "using_fb";
    public static string kG_KEY_SOCIAL_HELPERS = "helpers";
    /// <summary>
    /// kG_KEY_ACHIEVEMENTS and kG_KEY_QUEST both hold "achievements", so the two names address one
    /// collection.
    /// </summary>
    public static string kG_KEY_ACHIEVEMENTS = "achievements";
    public static string kG_KEY_MYSTERY_BOX = "mystery_box";
    public static string kG_KEY_SPECIAL_OFFER = "special_offer";
    public static string kG_KEY_SPECIAL_OFFER_LIST = "special_offer_list";

    public static string kG_KEY_SPECIAL_ITEM_SALE = "special_item_sale";

    public static string kG_KEY_SPECIAL_ITEM_LIST = "special_item_list";

    public static string kG_KEY_MAKER_OPERATIONS = "maker_operations";
    /// <summary>
    /// The mail box is stored under "newspaper".
    /// </summary>
    public static string kG_KEY_MAIL_BOX = "newspaper";
    public static string kG_KEY_MESSAGES = "messages";
    public static string kG_KEY_QUEST = "achievements";
    public static string kG_KEY_EXPANSION = "expansions";
    public static string kG_KEY_INVENTORY = "inventory";
    public static string kG_KEY_REWARD_ITEMS = "rewards";
    public static string kG_KEY_NPC_VISITORS = "npc_visitors";
    public static string KG_KEY_PEDDLER="peddler";
    public static string kG_KEY_NOTIFICATIONS = "local_notifications";
    public static string kG_KEY_GIFT_BOXES = "gift_boxes";
    public static string kG_KEY_MOLE_MINE = "mole_mine";
	public static string kG_KEY_FOLLOWER_TIME_MAP = "followed_time";
    public static string kG_KEY_OFFER_PACK_MODEL = "offer_pack_model";
    public static string kG_KEY_STARTER_PACK_MODEL = "starter_pack_model";
    
    public static string KG_KEY_OZ_DISCOUNT_MODEL = "oz_discount_model";
    /// <summary>
    /// The multiplier pack value is spelled "muliplier_pack", and that spelling is what is matched.
    /// </summary>
    public static string KG_KEY_MULTIPLIER_PACK = "muliplier_pack";
    
    public static string KG_KEY_MAKER_OPERATION_ID = "mo_id";
    public static string kG_KEY_MESSAGE = "message";
    public static string kG_KEY_WAITING_TIME = "waiting_time";
    public static string kG_KEY_CURRENT_TIME = "current_time";
    public static string kG_KEY_USED_TIME = "used_time";
    public static string kG_KEY_OPERATION_TIME = "operation_time";
    public static string kG_KEY_OPERATION_TYPE = "operation_type";
    public static string kG_KEY_NIGHT_TIME = "night_time";
    public static string kG_KEY_NOTIFICATION_TYPE = "notification_type";
    public static string kG_KEY_DATE = "date";
    /// <summary>
    /// These keys name the sections of a payload: "put_data", "delete_data" and "social_data".
    /// </summary>
    public static string kG_KEY_PUT_DATA = "put_data";
    public static string kG_KEY_DELETE_DATA = "delete_data";
    public static string kG_KEY_SOCIAL_DATA = "social_data";
    public static string kG_KEY_CURRENT_TRUCK_DELIVERIES = "current_truck_deliveries";
    public static string kG_KEY_TRUCK_DELIVERY_TIME = "last_truck_delivery_time";
    public static string kG_KEY_MOST_TRUCK_DELIVERIES = "most_truck_deliveries";
    public static string kG_KEY_MOST_PLAYER_VISITS = "most_player_visits";
    public static string kG_KEY_CURRENT_PLAYER_VISITS = "current_player_visits";
    public static string kG_KEY_LAST_PLAYER_VISIT_TIME = "last_player_visit_time";
    public static string kG_KEY_MAX_SHOP_REVENUE = "max_shop_revenue";
    public static string kG_KEY_CURRENT_SHOP_REVENUE = "current_shop_revenue";
    public static string kG_KEY_LAST_SHOP_REVENUE_TIME = "last_shop_revenue_time";
    public static string kG_KEY_LIKES_COUNT = "likes_count";
    public static string kG_KEY_DATA = "data";
    public static string kG_KEY_ACTION_DATA = "actions";
    public static string kG_KEY_SERVER_UPDATES = "server_updates";
    
    /// <summary>
    /// Item entries use the short pair "key" and "qty".
    /// </summary>
    public static string G_KEY_ITEMS_KEY = "key";
    public static string G_KEY_ITEMS_QTY = "qty";
    /// <summary>
    /// kG_KEY_FOLLOWER_NAME holds "user_name", the same value as kG_KEY_USER_NAME.
    /// </summary>
    public static string kG_KEY_FOLLOWER_NAME = "user_name";
    public static string kG_KEY_NAME = "name";
    public static string kG_KEY_IS_BOT = "is_bot";
    public static string kG_KEY_IS_NEEDY = "help_required";
    public static string kG_KEY_ID = "id";
    public static string kG_KEY_UID = "uid";
    /// <summary>
    /// The picture keys differ: "pic_square" and "picture" are two separate entries.
    /// </summary>
    public static string kG_KEY_PICTURE = "pic_square";
    public static string kG_KEY_FB_PICTURE = "picture";
    public static string kG_KEY_URL = "url";
	public static string kG_KEY_TREE_REVIVAL = "tree_revival";

    public static string kG_KEY_HELP_STATUS = "help_status";
    public static string kG_KEY_HELPER_NAME = "helper_name";
    /// <summary>
    /// The tree revival status is stored as "revive_count".
    /// </summary>
    public static string kG_KEY_TREE_REVIVAL_STATUS = "revive_count";
    public static string kG_KEY_HELPER_ID = "helper_id";
    public static string kG_KEY_HELPED_ID = "helped_uid";
    public static string kG_KEY_TRAIN_ORDER_UPDATES = "train_orders_updates";
    public static string kG_KEY_GAME_MESSAGES = "game_messages";
    /// <summary>
    /// The in-app offer key is PascalCase, "InAppOfferConfig", unlike most other keys.
    /// </summary>
    public static string kG_KEY_INAPP_OFFERS = "InAppOfferConfig";
    public static string kG_KEY_RATE_US_MAP = "rate_us_map";
    /// <summary>
    /// The value is spelled "items_probablity_map", and lookups match that spelling.
    /// </summary>
    public static string kG_KEY_ITEMS_PROB_MAP = "items_probablity_map";
    public static string kG_KEY_SPONSOR_PAY_OFFERS = "sponsor_pay_offers";
    public static string kG_KEY_DECORATION_SALE = "decoration_items_sale";
    public static string kG_KEY_NOTIFY = "notify";
    public static string kG_KEY_SENDER_ID = "sender_id";
    public static string kG_KEY_SENDER_NAME = "sender_name";
    public static string kG_KEY_AWARDED_ITEMS = "award_items";
    public static string kG_KEY_UPDATED_AT = "updated_at";
    public static string kG_KEY_AWARD_TYPE = "award_type";
    
    public static string kG_KEY_SENDER_TYPE = "sender_type";
    public static string kG_KEY_AMOUNT = "amount";
    /// <summary>
    /// kG_KEY_VOUCHER_AMOUNT shares "amount" with kG_KEY_AMOUNT, and kG_KEY_VOUCHER_CID shares
    /// "cid".
    /// </summary>
    public static string kG_KEY_VOUCHER_AMOUNT = "amount";
    public static string kG_KEY_VOUCHER_CID = "cid";
    /// <summary>
    /// The bare "ts" is distinct from "vouchers_ts" and "social_update_ts".
    /// </summary>
    public static string kG_KEY_TIME_STAMP = "ts";
    public static string kG_KEY_RECEIVER_ID = "receiver_id";
    
    public static string kG_KEY_MINE_STATE = "mine_state";
    public static string kG_KEY_MINE_REWARD_META = "reward_meta_id";
    public static string kG_KEY_MINE_START_TIME = "mine_start_time";
    public static string kG_KEY_MINE_DYNAMITE_COUNT = "mine_dynamite_count";
    public static string kG_KEY_NEW_LIKED_COUNT = "new_liked_count";
    public static string kG_KEY_FOLLOWER_NOTIFICATION = "new_followed_count";
    public static string kG_KEY_HAS_MORE_FOLLOWER = "has_more_follower";
    public static string kG_KEY_SPECIAL_OFFER_ARRAY = "special_offer_array";
    public static string KG_KEY_IS_SPECIAL_ORDER = "is_special_order";
    public static string KG_KEY_Free_SPECIAL_ORDER_CONSUMED = "free_special_order_consumed";
    public static string KG_KEY_SECOND_LAST_ITEM = "second_last_item";
    public static string KG_KEY_LAST_ITEM = "last_item";

/// <summary>
/// Only the id, points and status keys start their values with "event_". The actions count and
/// reward status are plain "actions_count" and "reward_status".
/// </summary>
public static string KG_KEY_EVENT_ID = "event_id";
public static string KG_KEY_EVENT_POINTS = "event_points";
public static string KG_KEY_EVENT_STATUS = "event_status";
public static string KG_KEY_EVENT_ACTIONS_COUNT = "actions_count";
public static string KG_KEY_EVENT_REWARD_STATUS = "reward_status";

/// <summary>
/// The factor key is camelCase. Its integer default, 1, is declared two lines below.
/// </summary>
public static string kG_KEY_CROP_EVENT_PROCESSING_FACTOR = "eventProcessingTimeFactor";
public static string kG_KEY_CROP_ASSOCIATED_EVENT_ID = "associated_event_id";
public static int kG_DEFAULT_VALUE_CROP_EVENT_PROCESSING_FACTOR = 1;
public static string kG_KEY_CREATED = "created";
public static string kG_KEY_LAST_GEM_PURCHASED = "last_gem_purchase";
public static string kG_KEY_TICKETS = "tickets";
}
