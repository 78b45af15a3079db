/*
 * Turns parsed JSON responses into the game's model objects and edits the player's item list held
 * by DataManager. Each converter reads fields through the key constants declared at the top. Keys
 * read without a HasField check are read unconditionally, while guarded keys fall back to defaults
 * such as a familiarity of 1 or the Const interstitial ratios. List converters walk the node from
 * index 0 to Count and hand each element to the single-object converter, so composite results such
 * as UserData, Game and GameScore are built from nested calls. Item parsing can copy entries from
 * MasterManager's item master, so that master has to be loaded first.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine;

public class DataUtils {
    /// <summary>
    /// Familiarity given to a user whose JSON has no heart field. GetUserFromJSON is where it is
    /// applied.
    /// </summary>
    private const int DEFAULT_FAMILIALITY = 1;

    #region JSONキー

    // メッセージのJSONキー
    private const string JSON_KEY_MESSAGE_MESSAGE = "message";
    /// <summary>
    /// These message keys are private, so within this class only GetMessageFromJSON reads them.
    /// </summary>
    private const string JSON_KEY_MESSAGE_DATE = "message_date";
    private const string JSON_KEY_MESSAGE_NEW_FLG = "new_flg";
    private const string JSON_KEY_MESSAGE_USER_ID = "user_id";

    public const string JSON_KEY_STATUS = "status";
    public const string JSON_KEY_DATA = "data";

    #region master
    public const string JSON_KEY_MASTER_VERSION = "master_version";
    public const string JSON_KEY_APPLI_VERSION = "appli_version";
    public const string JSON_KEY_OS = "os";
    public const string JSON_KEY_REQUIRED_APPLI_VERSION = "required_appli_version";
    public const string JSON_KEY_ENABLE_STAGE = "enable_stage";
    public const string JSON_KEY_MAINTENANCE = "maintenance";
    public const string JSON_KEY_API_URL = "api_url";

    public const string JSON_KEY_MASTER = "master";
    public const string JSON_KEY_VERSION = "version";
    public const string JSON_KEY_ZIP_URL = "zip_url";
    public const string JSON_KEY_FILE_SIZE = "file_size";
    /// <summary>
    /// Both ratio keys are optional in GetMasterDataFromJSON. Every other key it reads is read
    /// without a presence check.
    /// </summary>
    public const string JSON_KEY_INTERSTITAL_RATIO = "interstitial_ratio";
    public const string JSON_KEY_MESSAGE_INTERSTITAL_RATIO = "message_interstitial_ratio";

    public const string JSON_KEY_NEXTSTAGE = "stage_floor_json";
    #endregion master

    #region monster
    public const string JSON_KEY_MONSTER_ID = "monster_id";
    public const string JSON_KEY_MONSTER_SEX = "monster_sex";
    public const string JSON_KEY_MONSTER_TYPE = "monster_type";
    public const string JSON_KEY_ATTRIBUTE = "attribute";
    public const string JSON_KEY_RARE = "rare";
    public const string JSON_KEY_OSUSUME_FLG = "osusume_flg";
    #endregion monster

    #region user
    /// <summary>
    /// User, UserData and FriendDetail are parsed from the same node level, so these keys serve all
    /// three converters.
    /// </summary>
    public const string JSON_KEY_USER_ID = "user_id";
    public const string JSON_KEY_DEVICE_ID = "device_id";
    public const string JSON_KEY_AUTH_KEY = "auth_key";
    public const string JSON_KEY_LANGUAGE = "language";
    public const string JSON_KEY_NICK_NAME = "nick_name";
    public const string JSON_KEY_SEX = "sex";
    public const string JSON_KEY_COUNTRY = "country";
    public const string JSON_KEY_BIRTHDAY = "birthday";
    public const string JSON_KEY_PHOTO_URL = "photo_url";
    public const string JSON_KEY_PHOTO = "photo";
    public const string JSON_KEY_FAVORITE = "favorite";
    public const string JSON_KEY_FAVORITE_MOVIE = "favorite_movie";
    public const string JSON_KEY_COMMENT = "comment";
    public const string JSON_KEY_EQUIPMENT = "equipment";
    public const string JSON_KEY_HEART = "heart";
    public const string JSON_KEY_HEART_MAX = "heart_max";
    public const string JSON_KEY_HEART_ME = "heart_me";
    public const string JSON_KEY_HEART_FRIEND = "heart_friend";
    public const string JSON_KEY_KM = "km";
    public const string JSON_KEY_LEVEL = "level";
    public const string JSON_KEY_EQUIP = "equip";
    public const string JSON_KEY_SECRET_KEY = "secret_key";
    public const string JSON_KEY_MESSAGE = "message";
    public const string JSON_KEY_USER_LEVEL = "user_level";
    public const string JSON_KEY_STAGE_COUNT = "stage_count";
    public const string JSON_KEY_JEWEL_COUNT = "jewel_count";
    public const string JSON_KEY_PIECE_COUNT = "piece_count";
    public const string JSON_KEY_FRIEND_COUNT = "friend_count";
    public const string JSON_KEY_POINT_MAX = "point_max";
    public const string JSON_KEY_POINT_COUNT = "point_count";
    public const string JSON_KEY_POINT_FULL_SECOND = "point_full_second";
    public const string JSON_KEY_MAX_LIST = "max_list";
    public const string JSON_KEY_OFFSET = "offset";
    public const string JSON_KEY_NEW_FLG = "new_flg";
    public const string JSON_KEY_GAME = "game";
    public const string JSON_KEY_INFO = "info";
    public const string JSON_KEY_COLLECTION = "collection";
    public const string JSON_KEY_FRIEND = "friend";
    public const string JSON_KEY_SHOP = "shop";
    #endregion user

    #region stage
    public const string JSON_KEY_STAGE_ID = "stage_id";
    public const string JSON_KEY_RESULT = "result";
    public const string JSON_KEY_SCORE = "score";
    public const string JSON_KEY_BEST_SCORE = "best_score";
    public const string JSON_KEY_PLAY = "play";
    public const string JSON_KEY_PIECE_FLG = "piece_flg";
    public const string JSON_KEY_BEST_RANK = "best_rank";
    #endregion stage

    #region game
    public const string JSON_KEY_GAME_KEY = "game_key";
    public const string JSON_KEY_TARGET = "target";
    public const string JSON_KEY_HISTORY = "history";
    public const string JSON_KEY_MONSTER = "monster";
    public const string JSON_KEY_ITEM = "item";
    public const string JSON_KEY_USER_RELOAD = "user_reload";
    public const string JSON_KEY_USER_ADRELOAD = "user_adreload";
    public const string JSON_KEY_TARGET_NICK_NAME = "target_nick_name";
    public const string JSON_KEY_TARGET_USER_ID = "target_user_id";
    public const string JSON_KEY_TARGET_MONSTER_ID = "target_monster_id";
    public const string JSON_KEY_TARGET_USER_COUNTRY = "target_user_country";
    public const string JSON_KEY_TARGET_USER_SEX = "target_user_sex";
    public const string JSON_KEY_TARGET_USER_BIRTHDAY = "target_user_birthday";

    public const string JSON_KEY_USER_MONSTER = "user_monster";
    public const string JSON_KEY_USE_ITEM = "use_item";
    public const string JSON_KEY_USE_BOOST = "use_boost";
    public const string JSON_KEY_RESCUED_FRIEND = "rescued_friend";
    public const string JSON_KEY_GAINED_ITEM = "gained_item";
    public const string JSON_KEY_GAINED_COIN = "gained_coin";

    public const string JSON_KEY_RANK = "rank";
    #endregion game

    #region map
    public const string JSON_KEY_MAP = "map";
    public const string JSON_KEY_AREA = "area";
    public const string JSON_KEY_AREA_ID = "area_id";
    public const string JSON_KEY_COUNTRY_ID = "country_id";
    public const string JSON_KEY_NEW = "new";
    #endregion map

    #region friend
    /// <summary>
    /// JSON_KEY_FRINED holds the same value as JSON_KEY_FRIEND, so either constant reads the same
    /// field.
    /// </summary>
    public const string JSON_KEY_FRINED = "friend";
    public const string JSON_KEY_ACCEPT = "accept";
    public const string JSON_KEY_REQUEST = "request";
    /// <summary>
    /// The helped constants read fields named recent and recent_max.
    /// </summary>
    public const string JSON_KEY_HELPED = "recent";

    public const string JSON_KEY_FRIEND_MAX = "friend_max";
    public const string JSON_KEY_ACCEPT_MAX = "accept_max";
    public const string JSON_KEY_REQUEST_MAX = "request_max";
    public const string JSON_KEY_HELPED_MAX = "recent_max";

    /// <summary>
    /// Holds the same value as JSON_KEY_NICK_NAME.
    /// </summary>
    public const string JSON_KEY_FRIEND_NICK_NAME = "nick_name";
    public const string JSON_KEY_FRIEND_SEX = "user_sex";
    public const string JSON_KEY_FRIEND_COUNTRY = "user_country";
    public const string JSON_KEY_FRIEND_BIRTHDAY = "user_birthday";
    #endregion friend

    #region item
    public const string JSON_KEY_ITEM_ID = "item_id";
    /// <summary>
    /// Holds the same value as JSON_KEY_COUNT. GetItemFromJSON uses this constant, while news and
    /// other count reads use the other one.
    /// </summary>
    public const string JSON_KEY_ITEM_COUNT = "count";
    public const string JSON_KEY_ITEM_TYPE = "item_type";
    /// <summary>
    /// GetItemFromJSON reads the shop flag through JSON_KEY_SHOP, which holds the same value as
    /// this constant.
    /// </summary>
    public const string JSON_KEY_ITEM_SHOP = "shop";
    public const string JSON_KEY_ITEM_JEWEL = "jewel";
    #endregion item

    #region purchase
    public const string JSON_KEY_PURCHASE_ID = "purchase_id";
    public const string JSON_KEY_PRODUCT_ID = "product_id";
    public const string JSON_KEY_AMOUNT = "amount";
    #endregion purchase

    public const string JSON_KEY_BOOK = "book";
    public const string JSON_KEY_OPEN = "open";
    public const string JSON_KEY_COUNT = "count";

    #endregion JSONキー

    public const string JSON_GAINED_MONSTERID = "gained_monster";

    public const string JSON_KEY_DEVICE_TOKEN = "device_token";
    public const string JSON_KEY_DEVICE_TYPE = "device_type";

    public const string JSON_KEY_LATITUDE = "lat";
    public const string JSON_KEY_LONGITUDE = "lon";


    /// <summary>
    /// Unlike the constants above, these are mutable statics, so any code can reassign them at run
    /// time.
    /// </summary>
    public static string budle_version = "0.0.1";
    public static string BUNDLE_VER = "1_0_0";

    #region JSON基本変換

    /// <summary>
    /// Expects a JSON array of integers and keeps their order. An empty array gives an empty list.
    /// </summary>
    public static List<int> GetIdsFromJSON(JsonNode json) {
        List<int> result = new List<int>();
        for (int i = 0; i < json.Count; i++) {
            result.Add(json[i].Get<int>());
        }
        return result;
    }

    /// <summary>
    /// Each element must be an object with item_id and count. The cast to ItemId accepts any int,
    /// including values with no named ItemId member.
    /// </summary>
    public static List<GameScore.GainedItem> GetGainedItemsFromJSON(JsonNode json) {
        List<GameScore.GainedItem> result = new List<GameScore.GainedItem>();
        for (int i = 0; i < json.Count; i++) {
            ItemId item_id = (ItemId)json[i][JSON_KEY_ITEM_ID].Get<int>();
            int count = json[i][JSON_KEY_ITEM_COUNT].Get<int>();
            result.Add(new GameScore.GainedItem(item_id, count));
        }
        return result;
    }

    #endregion JSON基本変換

    #region masterに関するJSONコンバーター

    public static MasterData GetMasterDataFromJSON(JsonNode json) {
        string api_url = json[JSON_KEY_API_URL].Get<string>();
        int required_appli_version = json[JSON_KEY_REQUIRED_APPLI_VERSION].Get<int>();
        int enable_stage = json[JSON_KEY_ENABLE_STAGE].Get<int>();
        // Convert.ToBoolean on an int is true for any nonzero value. For example, maintenance 2
        // counts as under maintenance, and only 0 means it is not.
        bool is_maintenance = Convert.ToBoolean(json[JSON_KEY_MAINTENANCE].Get<int>());
        List<MasterZip> masterZips = GetMasterZipsFromJSON(json[JSON_KEY_MASTER]);
        int interstitial_ratio = Const.DEFAULT_INTERSTITIAL_RATIO; //デフォルト値
        if (json.HasField(JSON_KEY_INTERSTITAL_RATIO)) {
            interstitial_ratio = json[JSON_KEY_INTERSTITAL_RATIO].Get<int>();
        }
        int message_interstitial_ratio = Const.DEFAULT_MESSAGE_INTERSTITIAL_RATIO;
        if (json.HasField(JSON_KEY_MESSAGE_INTERSTITAL_RATIO)) {
            message_interstitial_ratio = json[JSON_KEY_MESSAGE_INTERSTITAL_RATIO].Get<int>();
        }

        // enable_stage is read third but passed last to the constructor, so keep this argument
        // order in step with the MasterData signature.
        return new MasterData(api_url, required_appli_version, is_maintenance, masterZips, interstitial_ratio, message_interstitial_ratio, enable_stage);
    }

    public static List<MasterZip> GetMasterZipsFromJSON(JsonNode json) {
        List<MasterZip> result = new List<MasterZip>();

        for (int i = 0; i < json.Count; i++) {
            result.Add(GetMasterZipFromJSON(json[i]));
        }

        return result;
    }

    public static MasterZip GetMasterZipFromJSON(JsonNode json) {
        MasterZip result = new MasterZip();
        result.version = json[JSON_KEY_VERSION].Get<string>();
        result.zip_url = json[JSON_KEY_ZIP_URL].Get<string>();
        // The file size is read as long, so archives larger than int range still fit.
        result.file_size = json[JSON_KEY_FILE_SIZE].Get<long>();

        return result;
    }

    #endregion masterに関するJSONコンバーター

    #region userに関するJSONコンバーター

    /// <summary>
    /// Every field here is read unconditionally. A nonzero osusume_flg becomes true, and the
    /// species id is converted by FromInt with WORM_M as its second argument.
    /// </summary>
    public static UserMonster GetUserMonsterFromJSON(JsonNode monsterJSON) {

        return new UserMonster() {
            monster_sex = (Sex)monsterJSON[JSON_KEY_MONSTER_SEX].Get<int>(),
            monster_type = monsterJSON[JSON_KEY_MONSTER_TYPE].Get<int>(),
            attribute = monsterJSON[JSON_KEY_ATTRIBUTE].Get<int>(),
            rare = monsterJSON[JSON_KEY_RARE].Get<int>(),
            monster_id = MonsterSpeciesExt.FromInt(monsterJSON[JSON_KEY_MONSTER_ID].Get<int>(), MonsterSpecies.WORM_M),
            osusume_flg = monsterJSON[JSON_KEY_OSUSUME_FLG].Get<int>() != 0
        };
    }

    public static string GenerateDeviceId() {
        // Each call returns a new random GUID in the default 36-character hyphenated form, so
        // repeated calls never reuse the previous value.
        return Guid.NewGuid().ToString();
    }

    public static string GenerateAuthKey() {
        return Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Builds a User from the required fields id, nick name, sex, birthday, country and monster,
    /// then applies the optional ones. A missing photo_url becomes null, a missing heart gives
    /// familiarity 1, and a missing favorite gives false.
    /// </summary>
    public static User GetUserFromJSON(JsonNode userJSON) {
        User user = new User();
        user.user_id = userJSON[JSON_KEY_USER_ID].Get<int>();
        user.nick_name = userJSON[JSON_KEY_NICK_NAME].Get<string>();
        user.sex = (Sex)userJSON[JSON_KEY_SEX].Get<int>();
        user.birthday = DateUtils.ExtractDate(userJSON[JSON_KEY_BIRTHDAY].Get<string>());
        user.country = userJSON[JSON_KEY_COUNTRY].Get<int>();
        user.monster_id = MonsterSpeciesExt.FromInt(userJSON[JSON_KEY_MONSTER_ID].Get<int>(), MonsterSpecies.WORM_M);
        user.photo_url = null;
        if (userJSON.HasField(JSON_KEY_PHOTO_URL)) {
            user.photo_url = userJSON[JSON_KEY_PHOTO_URL].Get<string>();
        }

        // 仲良し度
        if (userJSON.HasField(JSON_KEY_HEART)) {
            user.familiarity = userJSON[JSON_KEY_HEART].Get<int>();
        } else {
            // デフォルトは1
            user.familiarity = DEFAULT_FAMILIALITY;
        }

        user.favorite = false;
        if (userJSON.HasField(JSON_KEY_FAVORITE)) {
            // Favorite is stored as an int flag, so any nonzero value means true.
            user.favorite = userJSON[JSON_KEY_FAVORITE].Get<int>() != 0;
        }

        // Without an equip field, user.equip keeps whatever value a new User starts with.
        if (userJSON.HasField(JSON_KEY_EQUIP)) {
            user.equip = Equipment.GetEquipmentTypeFromString(userJSON[JSON_KEY_EQUIP].Get<string>());
        }
        return user;
    }

    public static List<User> GetUsersFromJSON(JsonNode json) {
        List<User> result = new List<User>();
        for (int i = 0; i < json.Count; i++) {
            result.Add(GetUserFromJSON(json[i]));
        }
        return result;
    }

    /// <summary>
    /// User fields sit at the same level as the level, stage, friend and point fields, so the same
    /// node is parsed first as a User and then for the extras.
    /// </summary>
    public static UserData GetUserDataFromJSON(JsonNode userDataJSON) {
        User user = GetUserFromJSON(userDataJSON);
        int user_level = userDataJSON[JSON_KEY_USER_LEVEL].Get<int>();
        int stage_count = userDataJSON[JSON_KEY_STAGE_COUNT].Get<int>();
        int friend_count = userDataJSON[JSON_KEY_FRIEND_COUNT].Get<int>();
        int point_max = userDataJSON[JSON_KEY_POINT_MAX].Get<int>();
        int point_count = userDataJSON[JSON_KEY_POINT_COUNT].Get<int>();
        int point_full_second = userDataJSON[JSON_KEY_POINT_FULL_SECOND].Get<int>();
        string favorite_movie = userDataJSON[JSON_KEY_FAVORITE_MOVIE].Get<string>();
        string comment = userDataJSON[JSON_KEY_COMMENT].Get<string>();
        // Equipment parsing is delegated to Equipment, which reads the nested equipment node.
        Equipment equip = Equipment.ExtractFromJSON(userDataJSON[JSON_KEY_EQUIPMENT]);
        return new UserData(user, user_level, stage_count, friend_count, point_max, point_count, point_full_second, favorite_movie, comment, equip);
    }

    /// <summary>
    /// Reuses GetUserFromJSON on the same node, then reads the profile and heart fields
    /// unconditionally. Here heart is read as required, while GetUserFromJSON treats it as
    /// optional.
    /// </summary>
    public static FriendDetail GetFriendDetailFromJSON(JsonNode json) {
        FriendDetail result = new FriendDetail();

        result.user = GetUserFromJSON(json);
        result.favorite_movie = json[JSON_KEY_FAVORITE_MOVIE].Get<string>();
        result.comment = json[JSON_KEY_COMMENT].Get<string>();
        result.heart = json[JSON_KEY_HEART].Get<int>();
        result.heart_max = json[JSON_KEY_HEART_MAX].Get<int>();
        result.km = json[JSON_KEY_KM].Get<int>();
        result.level = json[JSON_KEY_LEVEL].Get<int>();
        result.heart_me = json[JSON_KEY_HEART_ME].Get<int>();
        result.heart_friend = json[JSON_KEY_HEART_FRIEND].Get<int>();

        return result;
    }

    #endregion userに関するJSONコンバーター

    #region 新着通知に関するJSONコンバーター
    // 新着通知 JSON変換
    public static NewFlg GetNewFlgFromJSON(JsonNode newFlgJSON) {
        // Each new-notice flag is an int, where any nonzero value counts as set. For example, game
        // 2 and info 0 give true and false.
        bool game = newFlgJSON[JSON_KEY_GAME].Get<int>() != 0;
        bool info = newFlgJSON[JSON_KEY_INFO].Get<int>() != 0;
        bool collection = newFlgJSON[JSON_KEY_COLLECTION].Get<int>() != 0;
        bool friend = newFlgJSON[JSON_KEY_FRIEND].Get<int>() != 0;
        bool shop = newFlgJSON[JSON_KEY_SHOP].Get<int>() != 0;

        return new NewFlg(game, info, collection, friend, shop);
    }
    #endregion 新着通知に関するJSONコンバーター

    #region ユーザステージに関するJSONコンバーター

    public static List<UserMission> GetUserMissionsFromJSON(JsonNode json) {
        List<UserMission> result = new List<UserMission>();
        // Each element wraps a DictionaryEntry, so the missions arrive as a keyed object rather
        // than an array. Only each entry's Value is converted, and the keys are dropped.
        foreach (JsonNode element in json) {
            result.Add(GetUserMissionFromJSON((new JsonNode(element.Get<System.Collections.DictionaryEntry>().Value))));
        }
        return result;
    }

    public static UserMission GetUserMissionFromJSON(JsonNode json) {
        UserMission result = new UserMission();
        result.stage_id = json[JSON_KEY_STAGE_ID].Get<int>();
        result.result = json[JSON_KEY_RESULT].Get<int>();
        result.best_score = json[JSON_KEY_BEST_SCORE].Get<int>();
        result.play = json[JSON_KEY_PLAY].Get<int>();
        result.piece_flg = json[JSON_KEY_PIECE_FLG].Get<int>();
        result.best_rank = json[JSON_KEY_BEST_RANK].Get<int>();
        return result;
    }

    #endregion ユーザステージに関するJSONコンバーター

    #region 次のステージに関するJSONコンバーター

    public static int GetNextStageIdFromJSON(JsonNode json) {
        return json[JSON_KEY_NEXTSTAGE].Get<int>();
    }

    #endregion 次のステージに関するJSONコンバーター


    #region ゲームに関するJSONコンバーター

    /// <summary>
    /// The history list is kept exactly as sent, while the monster list goes through
    /// RemoveDuplicatedUser before use.
    /// </summary>
    public static Game GetGameFromJSON(JsonNode json) {
        Game result = new Game();

        result.game_key = json[JSON_KEY_GAME_KEY].Get<string>();
        result.history = GetUsersFromJSON(json[JSON_KEY_HISTORY]);
        result.monster = RemoveDuplicatedUser(GetUsersFromJSON(json[JSON_KEY_MONSTER]));
        result.target_user = GetUserFromJSON(json[JSON_KEY_TARGET]);

        return result;
    }


    /// <summary>
    /// Keeps first occurrences in their original order and drops weather and baby species. For
    /// example, entries (user 1, A), (user 1, A), (user 1, B), (user 2, A) become (1, A), (1, B),
    /// (2, A).
    /// </summary>
    private static List<User> RemoveDuplicatedUser(List<User> users) {
        List<User> result = new List<User>();
        foreach (User user in users) {
            if (MonsterSpeciesExt.IsWeather(user.monster_id)) continue;
            if (MonsterSpeciesExt.IsBaby(user.monster_id)) continue;
            // Any scans every entry kept so far, so the cost grows with the square of the list
            // length.
            if (result.Any(u => u.user_id == user.user_id && u.monster_id == user.monster_id)) continue;
            result.Add(user);
        }

        return result;
    }

    #endregion ゲームに関するJSONコンバーター

    #region ゲームスコアに関するJSONコンバーター
    public static GameScore GetGameScoreFromJSON(JsonNode json) {
        GameScore result = new GameScore();
        result.score = json[JSON_KEY_SCORE].Get<int>();
        result.best_score = json[JSON_KEY_BEST_SCORE].Get<int>();
        result.gained_item = GetGainedItemsFromJSON(json[JSON_KEY_GAINED_ITEM]);
        result.rank = json[JSON_KEY_RANK].Get<int>();

        // rescued_friend is optional. Without it, the field keeps its default value.
        if (json.HasField(JSON_KEY_RESCUED_FRIEND)) {
            result.rescued_friend = GetUserFromJSON(json[JSON_KEY_RESCUED_FRIEND]);
        }

        return result;
    }

    public static MonsterSpecies GetGainedMonsterIdFromJSON(JsonNode json) {
        int id = json[JSON_GAINED_MONSTERID].Get<int>();

        // An id of 0 means no monster was gained and maps straight to EMPTY, so it never reaches
        // FromInt.
        if (id == 0) {
            return MonsterSpecies.EMPTY;
        } else {
            return MonsterSpeciesExt.FromInt(id, MonsterSpecies.WORM_M);
        }
    }
    #endregion ゲームスコアに関するJSONコンバーター

    #region 地図情報に関するJSONコンバーター

    /// <summary>
    /// Expects an object with an area array and an optional new country id. Without that id,
    /// new_country keeps its default.
    /// </summary>
    public static AreaMap GetAreaMapFromJSON(JsonNode json) {
        AreaMap result = new AreaMap();
        result.areas = GetAreasFromJSON(json[JSON_KEY_AREA]);
        if (json.HasField(JSON_KEY_NEW)) {
            result.new_country = json[JSON_KEY_NEW].Get<int>();
        }
        return result;
    }

    /// <summary>
    /// The master variant receives the area array itself, not an object that wraps it.
    /// </summary>
    public static AreaMap GetMasterAreaMapFromJSON(JsonNode json) {
        AreaMap result = new AreaMap();
        result.areas = GetAreasFromJSON(json);
        return result;
    }

    public static List<Area> GetAreasFromJSON(JsonNode json) {
        List<Area> areas = new List<Area>();
        for (int i = 0; i < json.Count; i++) {
            areas.Add(GetAreaFromJSON(json[i]));
        }
        return areas;
    }

    public static Area GetAreaFromJSON(JsonNode json) {
        Area result = new Area();
        result.area_id = json[JSON_KEY_AREA_ID].Get<int>();
        // country_id holds an array of ids, not a single number.
        result.country_ids = GetIdsFromJSON(json[JSON_KEY_COUNTRY_ID]);
        return result;
    }

    #endregion 地図情報に関するJSONコンバーター

    #region アイテムに関するJSONコンバーター

    public static List<Item> GetItemsFromJSON(JsonNode json) {
        List<Item> result = new List<Item>();
        for (int i = 0; i < json.Count; i++) {
            result.Add(GetItemFromJSON(json[i]));
        }
        return result;
    }

    /// <summary>
    /// Items carrying item_type take their attributes from the JSON. Otherwise the matching master
    /// entry replaces the new Item wholesale.
    /// </summary>
    public static Item GetItemFromJSON(JsonNode json) {
        Item item = new Item();
        item.item_id = (ItemId)json[JSON_KEY_ITEM_ID].Get<int>();
        if (json.HasField(JSON_KEY_ITEM_TYPE)) {
            item.item_type = json[JSON_KEY_ITEM_TYPE].Get<int>();
            // shop and jewel are read unconditionally once item_type is present.
            item.shop = Convert.ToBoolean(json[JSON_KEY_SHOP].Get<int>());
            item.jewel = json[JSON_KEY_ITEM_JEWEL].Get<int>();
        } else {
            Item masterItem = MasterManager.Instance.itemMaster.GetItemById(item.item_id);
            if (masterItem != null) {
                item = masterItem;
            } else {
                // An unknown id only logs a warning, and the item keeps just its id plus the count
                // set below.
                Debug.LogWarning("Unknown item: id=" + item.item_id);
            }
        }
        // The count always comes from this JSON, and 0 replaces any count the master entry
        // carried.
        if (json.HasField(JSON_KEY_ITEM_COUNT)) {
            item.count = json[JSON_KEY_ITEM_COUNT].Get<int>();
        } else {
            item.count = 0;
        }
        return item;
    }

    #endregion アイテムに関するJSONコンバーター

    #region 所有アイテムの操作処理

    /// <summary>
    /// Linear search that returns the count of the first entry with this id. It returns 0 when the
    /// player has no such entry.
    /// </summary>
    public static int GetItemCount(ItemId itemId) {
        foreach (Item item in DataManager.Instance.item) {
            if (item.item_id == itemId) {
                return item.count;
            }
        }
        return 0;
    }

    /// <summary>
    /// Overwrites the count of the first matching entry and stops. When there is no match, a new
    /// entry is appended.
    /// </summary>
    public static void SetCountByItemId(ItemId item_id, int count) {
        List<Item> items = DataManager.Instance.item;
        for (int i = 0; i < items.Count; i++) {
            Item item = items[i];
            if (item.item_id == item_id) {
                item.count = count;
                items[i] = item;
                return;
            }
        }
        // The appended item carries only its id and count, with no master attributes.
        Item newItem = new Item();
        newItem.item_id = item_id;
        newItem.count = count;
        items.Add(newItem);
    }

    /// <summary>
    /// Lowers the first matching entry's count by one. When no entry has this id, the list is left
    /// unchanged.
    /// </summary>
    public static void SpendItemByItemId(ItemId item_id) {
        List<Item> items = DataManager.Instance.item;
        for (int i = 0; i < items.Count; i++) {
            Item item = items[i];
            if (item.item_id == item_id) {
                item.count--;
                items[i] = item;
                break;
            }
        }
    }

    #endregion 所有アイテムの操作処理

    public static List<Purchase> GetPurchasesFromJSON(JsonNode json) {
        List<Purchase> result = new List<Purchase>();
        for (int i = 0; i < json.Count; i++) {
            result.Add(GetPurchaseFromJSON(json[i]));
        }
        return result;
    }

    public static Purchase GetPurchaseFromJSON(JsonNode json) {
        // Purchase ids are read as strings, while the amount is read as an int.
        string purchase_id = json[JSON_KEY_PURCHASE_ID].Get<string>();
        string product_id = json[JSON_KEY_PRODUCT_ID].Get<string>();
        int amount = json[JSON_KEY_AMOUNT].Get<int>();
        return new Purchase(purchase_id, product_id, amount);
    }

    /// <summary>
    /// メッセージを取得する
    /// </summary>
    public static Message GetMessageFromJSON(JsonNode json) {
        string message = json[JSON_KEY_MESSAGE_MESSAGE].Get<string>();
        // DateTime.Parse follows the current culture's formatting rules, unlike the news dates,
        // which use an exact invariant-culture format.
        DateTime message_date = DateTime.Parse(json[JSON_KEY_MESSAGE_DATE].Get<string>());
        bool new_flg = json[JSON_KEY_MESSAGE_NEW_FLG].Get<int>() != 0;
        int user_id = json[JSON_KEY_MESSAGE_USER_ID].Get<int>();
        return new Message(message, message_date, new_flg, user_id);
    }


    #region ニュースに関するJSONコンバーター

    private const string JSON_KEY_NEWS_ID = "id";
    private const string JSON_KEY_NEWS_TYPE = "type";
    private const string JSON_KEY_NEWS_TITLE = "title";
    private const string JSON_KEY_NEWS_DAY = "day";
    private const string JSON_KEY_NEWS_FROM = "from";
    private const string JSON_KEY_NEWS_TO = "to";
    private const string JSON_NEWS_DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

    public static List<NewsData> GetNewsDataListFromJSON(JsonNode json) {
        List<NewsData> result = new List<NewsData>();
        for (int i = 0; i < json.Count; i++) {
            result.Add(GetNewsDataFromJSON(json[i]));
        }
        return result;
    }

    /// <summary>
    /// One news item: its id, its type and the fields that the type's NewsData factory takes. Dates
    /// are UTC in JSON_NEWS_DATE_FORMAT.
    /// </summary>
    public static NewsData GetNewsDataFromJSON(JsonNode json) {
        // News ids are read as long.
        long id = json[JSON_KEY_NEWS_ID].Get<long>();
        // The integer type is cast to NewsType. Any value without a case below, including unnamed
        // values, is handled as a plain notice by default.
        switch ((NewsType)json[JSON_KEY_NEWS_TYPE].Get<int>()) {
            case NewsType.LOGIN_BONUS:
                // Login bonuses carry only a count. The consecutive variant adds the day.
                return NewsData.NewLoginBonus(id, json[JSON_KEY_COUNT].Get<int>());
            case NewsType.CONSEQUTIVE_LOGIN_BONUS:
                return NewsData.NewConsequtiveLoginBonus(id, json[JSON_KEY_NEWS_DAY].Get<int>(), json[JSON_KEY_COUNT].Get<int>());
            case NewsType.MESSAGE:
                return NewsData.NewMessage(id, json[JSON_KEY_USER_ID].Get<int>(), json[JSON_KEY_NICK_NAME].Get<string>(), json[JSON_KEY_PHOTO_URL].Get<string>());
            case NewsType.FRIEND_REQUEST:
                return NewsData.NewFriendRequest(id, json[JSON_KEY_USER_ID].Get<int>(), json[JSON_KEY_NICK_NAME].Get<string>(), json[JSON_KEY_PHOTO_URL].Get<string>());
            case NewsType.FRIEND_LEVEL_UP:
                return NewsData.NewFriendLevelUp(id, json[JSON_KEY_USER_ID].Get<int>(), json[JSON_KEY_NICK_NAME].Get<string>());
            case NewsType.SATOGO_GET:
                return NewsData.NewSatogoGet(id, json[JSON_KEY_USER_ID].Get<int>(), json[JSON_KEY_NICK_NAME].Get<string>(),
                    MonsterSpeciesExt.FromInt(json[JSON_KEY_MONSTER_ID].Get<int>(), MonsterSpecies.WORM_M));
            case NewsType.MAINTENANCE:
                // Both ends of the maintenance window go through GetNewsDateFromJSON.
                return NewsData.NewMaintenance(id, GetNewsDateFromJSON(json[JSON_KEY_NEWS_FROM]), GetNewsDateFromJSON(json[JSON_KEY_NEWS_TO]));
            case NewsType.CANDY_SENT:
                return NewsData.NewCandySent(id, json[JSON_KEY_USER_ID].Get<int>(), json[JSON_KEY_NICK_NAME].Get<string>(), json[JSON_KEY_COUNT].Get<int>());
            default:
                // Notices read title and message, and every other type-specific field is ignored.
                return NewsData.NewNotice(id, json[JSON_KEY_NEWS_TITLE].Get<string>(), json[JSON_KEY_MESSAGE].Get<string>());
        }
    }

    private static DateTime GetNewsDateFromJSON(JsonNode json) {
        // The string must match yyyy-MM-dd HH:mm:ss exactly, with a 24-hour clock. A value with a
        // T separator or fractional seconds throws FormatException.
        return DateTime.ParseExact(json.Get<string>(), JSON_NEWS_DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
    }

    #endregion ニュースに関するJSONコンバーター
}
