/*
 * Holds shared constants for loader status codes, string keys for server responses and config,
 * parse separator characters, and the names of persisted time values. All are static fields rather
 * than const or readonly, so any code can reassign them at run time.
 */
using UnityEngine;

public class VGConstants
{
    /// <summary>
    /// Zero means no status; the update and error codes run from 1 to 8 below.
    /// </summary>
    public static int VG_LOADER_STATUS_CODE_NONE = 0;
    public static string kG_KEY_JSON_VERSION = "jsonV";

    /// <summary>
    /// Separator characters for delimited data: '|' between records, ',' between fields, and
    /// underscore, space and colon for finer parts, with '/' as the escape sign.
    /// </summary>
    public static char VG_PARSE_RECORD_SAPERTOR = '|';
    public static char VG_PARSE_FIELD_SEPERATOR = ',';
    public static char VG_PARSE_UNDER_SCORE_SEPERATOR = '_';
    public static char VG_PARSE_SPACE_SEPERATOR = ' ';
    public static char VG_PARSE_COLON_SEPERATOR = ':';
    public static char VG_PARSE_ESCAPE_SIGN = '/';

    //update status codes
    public static int VG_LOADER_STATUS_CODE_OPTIONAL_UPDATE = 1;
    public static int VG_LOADER_STATUS_CODE_FORCE_UPDATE = 2;
    public static int VG_LOADER_STATUS_CODE_META_DATA_ERROR = 3;
    public static int VG_LOADER_STATUS_CODE_USER_STATE_ERROR = 4;
    public static int VG_LOADER_STATUS_CODE_GAME_CLOSE = 5;
    public static int VG_LOADER_STATUS_CODE_CONFIG_FAILED = 6;
    public static int VG_LOADER_STATUS_CODE_STATE_TRANS_FAILED = 7;
    public static int VG_LOADER_STATUS_CODE_GAMESTATE_MISMATCH = 8;
    /// <summary>
    /// The only status code outside the 0 to 8 sequence.
    /// </summary>
    public static int VG_LOADER_STATUS_CODE_QUOTA_EXCEED = 1015;

    //new keys for response parsing
    public static string VG_KEY_REQUIRED = "Required";
    /// <summary>
    /// Capitalised top-level section names of a response.
    /// </summary>
    public static string VG_KEY_RESPONSE = "Response";
    public static string VG_KEY_SCORES = "Scores";
    public static string VG_KEY_GLOBAL_CONFIG = "GlobalConfig";
    public static string VG_KEY_GAME_CONFIG = "GameConfig";
    public static string VG_KEY_CUSTOM_CONFIG = "CustomConfig";
    public static string VG_KEY_EVENT_CONFIG = "EventConfig";
    public static string VG_KEY_STORES = "Stores";
    public static string VG_KEY_UPDATE_DB = "UpdateDB";

    /// <summary>
    /// Lower-case keys for status fields and device identifiers.
    /// </summary>
    public static string VG_KEY_STATUS = "status";
    public static string VG_KEY_STATUS_CODE = "statusCode";
    public static string VG_KEY_STATUS_MSG = "statusMsg";
    public static string VG_KEY_DEVICE_TOKEN = "deviceToken";
    public static string VG_KEY_DEVICE_IMEI = "imei";
    public static string VG_KEY_DEVICE_PLATFORM = "X-GVS-DEVICE-PLATFORM";

    public static string VG_KEY_ID = "id";
    public static string VG_KEY_COUNTRY = "country";
    public static string VG_KEY_NAME = "name";

    public static string VG_KEY_LEVEL = "level";
    public static string VG_KEY_VERSION = "version";
    public static string VG_KEY_FILE = "file";

    public static string VG_KEY_TIME = "time";
    public static string VG_KEY_QUANTITY = "qty";
    public static string VG_KEY_MAX = "max";

    public static string VG_KEY_SCORE = "score";
    public static string VG_KEY_SCORE_TYPE = "scoreType";

    public static string VG_KEY_USER_INVITE_CODE = "inviteCode";
    public static string VG_KEY_PERCENTAGE = "percentage";
    public static string VG_KEY_REWARDS = "rewards";
    public static string VG_KEY_LOOTED_QUANTITY = "loot";

    public static string VG_KEY_URL_STORE = "storeu;rl";
    /// <summary>
    /// Config key names for store, resource and storage locations, analytics modes, and
    /// version-update or close-game messaging.
    /// </summary>
    public static string VG_KEY_URL_RESOURCE = "resourceurl";
    public static string VG_KEY_URL_STORAGE = "storage_path";
    public static string VG_KEY_ANALYTICS_MODE = "analyticsmode";
    public static string VG_KEY_CURRENCY_ANALYTICS_MODE = "currency_analyticsmode";
    public static string VG_KEY_FORCE_UPDATE = "forceupdate";
    public static string VG_KEY_ITUNES_URL = "gameurl";
    public static string VG_KEY_GOOGLE_PLAY_URL = "gameurl2";
    public static string VG_KEY_VERSION_UPDATE_TEXT = "versionupdatetext";
    public static string VG_KEY_CLOSE_GAME = "close_game";
    public static string VG_KEY_GAME_CLOSE_TEXT = "game_close_msg";
    public static string VG_KEY_LAST_FORCEUPDATE_VERSION = "last_forceupdate_version";

    public static int VG_TOP_LAYER_TAG = 10000;
    /// <summary>
    /// Plain integer thresholds; no unit is attached in this class.
    /// </summary>
    public static int VG_KEY_FIXABLE_THRESHOLD = 180;
    public static int VG_KEY_LOCAL_TIME_THRESHOLD = 90;
    /// <summary>
    /// Persistence key names for the server time difference, the server time and the client-saved
    /// time; changing them means values stored under the old names are no longer read back.
    /// </summary>
    public static string VG_KEY_SRV_TIME_DIFF_PERSIST_KEY = "xrdif30fg";
    public static string VG_KEY_SRV_TIME_PERSIST_KEY = "gsg3f244f";
    public static string VG_KEY_CLIENT_SAVED_TIME = "2adfj234jl";
    public static string k_L_RESPONSE_CODE_PREFIX = "k_L_RESPONSE_CODE_";

    public static string HAS_UPDATED_GAME = "has_updated_game";
}
