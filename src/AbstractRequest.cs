/*
 * Base for every server call: it holds the endpoint paths and preference key names, turns a reply
 * into a Response, and routes that Response back to the caller. A subclass builds its form POST in
 * getWWW, and Load or Throw hand the request to DataManager. OnResponse receives the Response,
 * updates shared state in DataManager or GameSceneDataManager when the reply is OK, and each
 * subclass shown ends with CallOnRequestComplete. The error code decides what happens next. OK
 * passes straight through, a network error goes to RequestDelegateHelper first, and any other code
 * shows a localized error window before the caller's callback runs.
 */
using System;
using UnityEngine;

public abstract class AbstractRequest
{

    #region Consts

    private const string DEVELOP_SERVER_HOST_URL = "http://dev.game-server.example/";
    private const string PRODUCTION_SERVER_HOST_URL = "http://app.game-server.example/";
    private const string PRODUCTION_SERVER_HOST_SSL_URL = "https://secure.game-server.example/";

    /// <summary>
    /// Version segment that GetApiUrl adds after a host URL. Most paths below end in a slash so
    /// that another segment or an id can follow.
    /// </summary>
    public const string API_VER = "v1.1/";
    public const string API_MASTER = "api_master/";
    public const string API_GET_START_MONSTER = "api_get_start_monster/";
    public const string API_SET_PROFILE = "api_set_profile";
    public const string API_GET_USER_DATA = "api_get_user_data/";
    public const string API_GET_USER_MISSION = "api_get_user_mission/";
    public const string API_GAME_START = "api_game_start/";
    /// <summary>
    /// Composed constants join at compile time, so this is api_game_start/stage/.
    /// GameStartWithStageRequest appends the stage id and a closing slash to it.
    /// </summary>
    public const string API_GAME_START_STAGE = API_GAME_START + "stage/";
    public const string API_GAME_START_JSON = API_GAME_START + "json/";
    public const string API_SET_GAME_SCORE = "api_set_game_score/";
    public const string API_GAME_RECOVER_STAMINA = "api_game_recover_stamina/";
    public const string API_GAME_RECOVER_STAMINA_FRIEND = API_GAME_RECOVER_STAMINA + "friend";
    public const string API_FRIEND = "api_friend/";
    public const string API_FRIEND_DETAIL = API_FRIEND + "detail/";
    public const string API_FRIEND_REQUEST = API_FRIEND + "request/";
    public const string API_FRIEND_ACCEPT = API_FRIEND + "accept/";
    public const string API_FRIEND_CANCEL = API_FRIEND + "cancel/";
    public const string API_FRIEND_DROP = API_FRIEND + "drop/";
    public const string API_FRIEND_DELETE = API_FRIEND + "delete/";
    public const string API_FAVORITE_ADD = "api_favorite/add";
    public const string API_BLACK_SEND = "api_black/send";
    public const string API_BONUS = "api_bonus/";
    public const string API_GET_USER_MONSTERS = "api_get_user_monster/";
    public const string API_MESSAGE = "api_message/";
    public const string API_MESSAGE_SEND = API_MESSAGE + "send/";
    public const string API_PRESENT = "api_present/";
    public const string API_PRESENT_SEND = API_PRESENT + "send/";
    public const string API_SHOP = "api_shop/";
    public const string API_SHOP_BUY = API_SHOP + "buy/";
    public const string API_COLLECTION = "api_collection/";
    public const string API_EQUIP = "api_equip/";
    public const string API_APPLY = "api_item/apply/";
    public const string WEB_DIR = "web/";
    public const string URL_CREDIT = "credit.php";
    public const string URL_KIYAKU = "kiyaku.php";
    public const string URL_HELP = "help.php";
    public const string API_LOGIN = "api_login/";
    public const string API_LOGIN_START = API_LOGIN + "start";
    public const string API_LOGIN_SECRET = API_LOGIN + "secret";
    public const string API_LOGIN_LINKAGE = API_LOGIN + "linkage";
    public const string API_RECEIPT_CHECK_IOS = "api_receipt/check/ios";
    public const string API_RECEIPT_CHECK_ANDROID = "api_receipt/check/android";
    public const string API_INFORMATION = "api_information";
    public const string API_INFORMATION_DETAIL = API_INFORMATION + "/detail";

    // PUSH
    public const string API_PUSH_SET_DEVICE = "api_push/set_device";
    public const string API_PUSH_SET_FRIEND_REPORT = "api_push/set_friend_report";
    public const string API_PUSH_SET_MESSAGE_REPORT = "api_push/set_message_report";
    public const string API_PUSH_SET_LOVELY_REPORT = "api_push/set_lovely_report";
    public const string API_GPS_SET_GEO = "api_gps/set_geo";

    /// <summary>
    /// The string values, not the constant names, are the stored preference keys. Changing a value
    /// would leave anything saved under the old key unreachable.
    /// </summary>
    public const string PRF_KEY_MASETR_VER = "PREF_KEY_MASTER_VER";
    public const string PRF_KEY_DEVICE_ID = "PREF_KEY_DEVICE_ID";
    public const string PRF_KEY_AUTH_KEY = "PREF_KEY_AUTH_KEY";
    public const string PRF_KEY_PLAYER_USER_ID = "PRF_KEY_PLAYER_USER_ID";
    public const string PRF_KEY_PLAYER_NICK_NAME = "PRF_KEY_NICK_NAME";
    public const string PRF_KEY_PLAYER_SEX = "PRF_KEY_PLAYER_SEX";
    public const string PRF_KEY_PLAYER_BIRTHDAY = "PRF_KEY_PLAYER_BIRTHDAY";
    public const string PRF_KEY_PLAYER_COUNTRY = "PRF_KEY_PLAYER_COUNTRY";
    public const string PRF_KEY_PLAYER_LEVEL = "PRF_KEY_PLAYER_LEVEL";
    public const string PRF_KEY_PLAYER_MONSTER_ID = "PRF_KEY_PLAYER_MONSTER_ID";
    public const string PRF_KEY_IS_OPEND_STAGE_XXX = "PREF_KEY_IS_OPEND_STAGE_";
    public const string PRF_KEY_FRIENDS = "PREF_KEY_FRIENDS";
    public const string PRF_KEY_SELECTED_USERS = "PRF_KEY_SELECTED_USERS";
    public const string PRF_KEY_HELPED_USERS = "PREF_KEY_HELPED_USERS";
    public const string PRF_KEY_RESCUE_AREAS = "PREF_KEY_RESCUE_AREAS";
    public const string PRF_KEY_SNACK_COUNT = "PREF_KEY_SNACK_COUNT";

    #endregion

    /// <summary>
    /// Result of one request: either the raw and parsed reply body, or an error code and message
    /// with no body. All fields are readonly and set once in a constructor.
    /// </summary>
    public class Response
    {
        public readonly AbstractRequest request;
        public readonly string resultText;
        public readonly JsonNode json;
        public readonly ErrorCode errorCode;
        public readonly string errorMessage;

        public Response(AbstractRequest request, string resultText)
        {
            this.request = request;
            this.resultText = resultText;

            // Any exception from parsing or from reading the status is caught and logged. A
            // malformed body therefore yields UNKNOWN, with the exception text as errorMessage,
            // instead of propagating.
            try {
                json = JsonNode.Parse(resultText);
                // A body that parses to null also maps to UNKNOWN. Otherwise the code comes from
                // the body's status field through GetStatus.
                errorCode = (json == null) ? ErrorCode.UNKNOWN : GetStatus(json);
                errorMessage = null;

            } catch(Exception e) {

                Debug.LogError("Exception: "+ e);

                json = null;
                errorCode = ErrorCode.UNKNOWN;
                errorMessage = e.ToString();
            }
        }

        /// <summary>
        /// Builds a reply that has no body; json and resultText stay null. This is why subclasses
        /// read json only after checking IsOk.
        /// </summary>
        public Response(AbstractRequest request, ErrorCode errorCode, string errorMessage)
        {
            this.request = request;
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;

            this.resultText = null;
            this.json = null;
        }

        /// <summary>
        /// True only for ErrorCode.OK; every other code, UNKNOWN included, counts as a failure.
        /// </summary>
        public bool IsOk {
            get {
                return this.errorCode == ErrorCode.OK;
            }
        }

        public override string ToString()
        {
            return string.Format(
                "[Response: request={0}, errorCode={1}, errorMessage={2}]",
                request.GetType().FullName,
                errorCode,
                errorMessage
                );
        }
    }

    public static string ServerHostUrl
    {
        get {
            return PRODUCTION_SERVER_HOST_URL;
        }
    }

    public static string ServerHostSSLUrl
    {
        get {
            return PRODUCTION_SERVER_HOST_SSL_URL;
        }
    }

    /// <summary>
    /// Appends only the version segment, so a host H gives H followed by v1.1/.
    /// </summary>
    public static string GetApiUrl(string hostUrl)
    {
        return hostUrl + AbstractRequest.API_VER;
    }

    /// <summary>
    /// Stage files come from the cache host defined in Const, with the file name appended
    /// unchanged.
    /// </summary>
    public static string GetStageDataUrl(string fileName)
    {
        return Const.STAGE_CACHE_SERVER_URL + fileName;
    }

    /// <summary>
    /// The caller's callback. It is cleared after it runs on the OK and error paths, so it fires at
    /// most once there.
    /// </summary>
    protected OnRequestComplete onRequestComplete;
    public AbstractRequest (OnRequestComplete onRequestComplete)
    {
        this.onRequestComplete = onRequestComplete;
    }

    /// <summary>
    /// Implementations read the auth key and game state from DataManager when this is called, not
    /// when the request is constructed.
    /// </summary>
    public abstract WWW getWWW();

    public abstract void OnResponse(Response response);

    protected void CallOnRequestComplete(Response response)
    {
        switch (response.errorCode)
        {
            // A network error hands the callback to RequestDelegateHelper.OnNetworkError and
            // returns early. The field is not cleared on this path, and the lambda reads it
            // whenever it runs.
            case ErrorCode.NETWORK_ERROR:
                RequestDelegateHelper.OnNetworkError(response.request, response.errorMessage, () =>
                {
                    if (onRequestComplete != null)
                    {
                        onRequestComplete(response);
                    }
                });
                return;
            case ErrorCode.OK:
                break;
            default:
                // Any other code shows a confirm window whose title and text come from the string
                // master. After that, the callback still runs with the failed response.
                var stringMaster = MasterManager.Instance.stringMaster;
                string errorCode = ((Int32)response.errorCode).ToString();
                // Codes are padded to at least two digits: code 7 gives the keys error07_title and
                // error07_message, while 12 stays error12.
                errorCode = errorCode.PadLeft(2, '0');
                var title = stringMaster.GetStringByStringKey("error"+errorCode+"_title");
                var message = stringMaster.GetStringByStringKey("error"+errorCode+"_message");
                var manager = ConfirmWindowManager.Create();
                manager.SetOptions(title, message, false);
                manager.Open();
                break;
        }

        if (onRequestComplete != null)
        {
            onRequestComplete(response);
        }
        // Clearing the field makes a repeated call on this path skip the callback.
        onRequestComplete = null;
    }

    /// <summary>
    /// Casts the reply's integer status field straight to ErrorCode.
    /// </summary>
    public static ErrorCode GetStatus(JsonNode json)
    {
        return (ErrorCode)json["status"].Get<int>();
    }

    public override string ToString ()
    {
        return string.Format("[AbstractRequest: class={0}]", GetType().FullName);
    }

    #region call helper

    /// <summary>
    /// Passes this request to DataManager.Load, forwarding useIndicator, and returns it so that
    /// construction and sending fit in one expression.
    /// </summary>
    public AbstractRequest Load(bool useIndicator=true)
    {
        DataManager.Instance.Load(this, useIndicator);
        return this;
    }

    /// <summary>
    /// Same chaining, but through DataManager.ThrowRequest, which takes no indicator flag.
    /// </summary>
    public AbstractRequest Throw()
    {
        DataManager.Instance.ThrowRequest(this);
        return this;
    }

    #endregion
}
