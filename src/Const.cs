/*
 * Holds app-wide settings: a master data version, the boot scene name, bundle identifiers, input
 * length limits, stage and monster counts, string-key prefixes, a tag and ad ratio defaults. The
 * stage cache URL is a property, so the environment variable is read on every access and the
 * fallback applies whenever it is unset.
 */
using UnityEngine;

public class Const {
    // マスタデータのバージョン
    public const int MASTER_DATA_APPLI_VERSION = 8;
    /// <summary>
    /// The stage data files: the GAME_STAGE_CACHE_URL setting, by default the server stand-in's stage folder on this machine.
    /// </summary>
    public static string STAGE_CACHE_SERVER_URL { get { return System.Environment.GetEnvironmentVariable("GAME_STAGE_CACHE_URL") ?? @"http://127.0.0.1:8080/stage/"; } }

    public const string BOOT_SCENE_NAME = "1201_OpeningScene";

    /// <summary>
    /// These are readonly statics rather than const, so their values are set at type initialization
    /// and not copied into calling code at compile time.
    /// </summary>
    public static readonly string BUNDLE_ID_JAPAN = @"jp.privotor.makapiku";
    public static readonly string BUNDLE_ID_KOREA = @"kor.privotor.makapiku";
    public static readonly string BUNDLE_ID_DEV = @"jp.privotor.makapikudev";

    public static readonly string HOME_PAGE_URL = @"http://www.home-page.example/";

    public const int MAX_NAME_LENGTH = 10;
    public const int MAX_FAVORITE_MOVIE_LENGTH = 20;
    public const int MAX_COMMENT_LENGTH = 20;
    public const int MAX_MESSAGE_LENGTH = 20;

    public const int AREA_STAGE_COUNT = 30;
    public const int MAX_DEPARTURE_MONSTER = 8;
    public const int MAX_ENERGY_BALL = 5;
    public const int MAX_STAGE_INDEX = 240;

    public static readonly string STR_KEY_COUNTRY_NAME_ = "country_name_";
    public static readonly string STR_KEY_SEX_NAME_ = "sex_";
    public static readonly string STR_KEY_MONSTER_NAME_ = "monster_name_";
    public static readonly string STR_KEY_ITEM_NAME_ = "item_name_";
    public static readonly string STR_KEY_ITEM_DESCRIPTION_ = "item_description_";

    public static readonly string TAG_AREA_MAP_BG = "AreaMapBg";

    /// <summary>
    /// DataUtils.GetMasterDataFromJSON falls back to these two values when the master JSON lacks
    /// the interstitial_ratio or message_interstitial_ratio field.
    /// </summary>
    public const int DEFAULT_INTERSTITIAL_RATIO = 20;
    public const int DEFAULT_MESSAGE_INTERSTITIAL_RATIO = 34;
}
