/*
 * Wraps the Facebook SDK in a singleton component that survives scene loads: Prepare creates it,
 * Awake keeps the first instance and destroys any duplicate, and Start initializes the SDK with
 * the component disabled until SetInit runs. Once logged in, at init or through Login, OnLoggedIn
 * requests the user's profile, and APICallback fills the friends map and reports success or
 * failure to every registered connection callback. Invitable-friend lists and app requests go
 * through the Graph API or request dialog, with results handed to callbacks. Profile pictures load
 * in two steps, a Graph call that returns the image URL and then a coroutine download, and are
 * kept in an LRU cache keyed by user id, where a null entry marks a load in progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using Facebook;

public class FacebookUtil : MonoBehaviour {
	public delegate void OnConnectedCallback(bool success);
	public delegate void OnLoginCallback(string error);

	public delegate void OnInvitableFriendPicked(string error, List<InvitableFriend> invitableUserIds);
	public delegate void OnInvitationSent(string error, bool cancelled, JsonNode result);

	/// <summary>
	/// Keyed by user id; the player's own entry is stored under FB.UserId and read back through
	/// MyInfo.
	/// </summary>
	Dictionary<string, UserInfo> friends = new Dictionary<string, UserInfo>();
	/// <summary>
	/// Each registered callback is invoked, in registration order, on every profile response; the
	/// list is never cleared after a call.
	/// </summary>
	List<OnConnectedCallback> onConnectedCallbacks = new List<OnConnectedCallback>();
	LeastRecentlyUsedCache<string, Texture> textureLruCache;
	Dictionary<string, string> profile;
	/// <summary>
	/// Set true only by a successful profile response and cleared by Logout; a failed Login leaves
	/// it unchanged.
	/// </summary>
	bool isConnected = false;

	public bool IsConnected { get { return isConnected; } }
	/// <summary>
	/// Null before any login; between OnLoggedIn and the profile response it returns an entry with
	/// an empty name.
	/// </summary>
	public UserInfo MyInfo { get { return (!friends.ContainsKey(FB.UserId) ? null : friends[FB.UserId]); } }
	public Dictionary<string,UserInfo> Friends { get { return friends; } }

	public void AddOnConnectedCallback(OnConnectedCallback callback) {
		onConnectedCallbacks.Add(callback);
	}

	public void RemoveOnConnectedCallback(OnConnectedCallback callback) {
		onConnectedCallbacks.Remove(callback);
	}

	static string kPermission = "public_profile,user_friends";
	static string meQueryString = "/v2.5/me?fields=id,first_name";
	static string kQueryInvitableFriends = "/v2.5/me/invitable_friends?limit=99";

	/***** Singleton. *****/
	static FacebookUtil instance;

	[System.Diagnostics.DebuggerNonUserCode]
	public static FacebookUtil Instance {
		get {
			return Prepare();
		}
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public static FacebookUtil Prepare() {
		if (instance != null) return instance;

		var gameObject = new GameObject("FacebookUtil");
		return gameObject.AddComponent<FacebookUtil>();
	}
		
	protected virtual void Awake() {
		if( instance == null ) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else if( instance != this ) {
			Destroy(this.gameObject);
			return;
		}

		textureLruCache = new LeastRecentlyUsedCache<string, Texture>(MAX_USER_TEXTURE_CACHE);
	}

	protected virtual void Start() {
		// Disabling here makes the enabled check in SetInit work as a one-shot guard, so repeated
		// init callbacks cannot trigger OnLoggedIn twice.
		enabled = false;
		FB.Init(SetInit, OnHideUnity, null);
	}

	void SetInit() {
		if( enabled ) return;

		enabled = true;

		if( FB.IsLoggedIn ) {
			OnLoggedIn();
		}
	}

	/// <summary>
	/// Game time stops while the Facebook UI hides the game and resumes when the game is shown
	/// again.
	/// </summary>
	void OnHideUnity(bool isGameShown) {
		if( !isGameShown ) {
			Time.timeScale = 0;
		}
		else {
			Time.timeScale = 1;
		}
	}

	void OnLoggedIn() {
		// Stores an empty-named entry first so MyInfo is non-null while the profile request is
		// pending.
		friends[FB.UserId] = new UserInfo(string.Empty);
		FB.API(meQueryString, HttpMethod.GET, APICallback);
	}

	void APICallback(FBResult result) {
		// On error every callback receives false, and friends keeps whatever it held before.
		if( result.Error != null ) {
			foreach( var callback in onConnectedCallbacks ) {
				callback(false);
			}
			return;
		}

		isConnected = true;

		profile = DeserializeJSONProfile(result.Text);

		// DeserializeJSONProfile adds first_name only when present, so a response lacking it makes
		// this lookup throw KeyNotFoundException.
		var me = new UserInfo(profile["first_name"]);
		friends[FB.UserId] = me;

		// 友達情報を取得する
		foreach( var friend in DeserializeJSONFriends(result.Text) ) {
			var dict = (Dictionary<string, object>)friend;

			var id = (string)dict["id"];
			var firstName = (string)dict["first_name"];
			friends[id] = new UserInfo(firstName);
		}

		foreach( var callback in onConnectedCallbacks ) {
			callback(true);
		}
	}

	/// <summary>
	/// The callback gets null on success right after OnLoggedIn starts the asynchronous profile
	/// request, so the connection callbacks fire later; on failure it gets the SDK error or
	/// "Unknown error".
	/// </summary>
	public void Login(OnLoginCallback callback) {
		FB.Login(kPermission, (FBResult result) => {
			if (result.Error != null) {
				Debug.LogError("FacebookUtil: Login, error=" + result.Error);
			}
			if( FB.IsLoggedIn ) {
				OnLoggedIn();
				callback(null);
			}
			else {
				callback(result.Error == null ? "Unknown error" : result.Error);
			}
		});
	}

	/// <summary>
	/// Only the connection flag is reset; friends and the texture cache keep their contents.
	/// </summary>
	public void Logout() {
		if( FB.IsLoggedIn ) {
			FB.Logout();
		}

		isConnected = false;
	}

	public void RequestInvitableFriends(OnInvitableFriendPicked onFriendInvited) {
		FB.API(kQueryInvitableFriends, HttpMethod.GET, (FBResult result) => {
			// Each record must have id, name and picture.data.url; a missing field or a parse
			// failure lands in the catch block, which reports the exception text with a null list.
			if( !string.IsNullOrEmpty(result.Error) ) {
				onFriendInvited(result.Error, null);
				return;
			}

			try {
				var invitableUserIds = new List<InvitableFriend>();

				var response = JsonNode.Parse(result.Text);
				foreach( JsonNode record in response["data"] ) {
					var id = record["id"].Get<string>();
					var name = record["name"].Get<string>();
					var pictureUrl = record["picture"]["data"]["url"].Get<string>();

					invitableUserIds.Add(new InvitableFriend(id, name, pictureUrl));
				}

				onFriendInvited(null, invitableUserIds);
			}
			catch(Exception e)
			{
				Debug.LogError("Exception: " + e);
				onFriendInvited(e.ToString(), null);
			}
		});
	}

	public void SendInvitation(string title, string message, string[] to, OnInvitationSent onInvitationSent) {
		// The app_non_users filter limits the request dialog to people who have not installed the
		// app.
		FB.AppRequest(message, to, new List<object>(){"app_non_users"}, null, 1, null, title, (FBResult result) => {
			try {
				if( result.Error != null ) {
					onInvitationSent(result.Error, false, null);
					return;
				}

				var parsed = JsonNode.Parse(result.Text);
				// A response with a cancelled field or without a to field counts as cancelled;
				// only a response that lists recipients is passed on as parsed JSON.
				if( parsed.HasField("cancelled") || !parsed.HasField("to") ) {
					onInvitationSent(null, true, null);
				}
				else {
					onInvitationSent(null, false, parsed);
				}
			}
			catch(Exception e)
			{
				onInvitationSent(e.ToString(), false, null);
			}
		});
	}

	/***** Texture download. *****/

	public class UserInfo {
		/// <summary>
		/// Holds only the display name; the id is the key in the friends map.
		/// </summary>
		string name;
		public UserInfo(string name) { this.name  = name; }

		public string Name       { get { return name; } }

		public override string ToString()
		{
			return string.Format ("[UserInfo: Name={0}]", Name);
		}
	}

	public delegate void LoadPictureCallback(Texture texture);

	/// <summary>
	/// The cache holds at most 100 textures, and pictures are requested as 128 by 128 squares.
	/// </summary>
	static readonly int MAX_USER_TEXTURE_CACHE = 100;
	static readonly int PICTURE_WIDTH = 128;

	public Texture GetUserTexture(string userId, LoadPictureCallback callback = null) {
		Texture texture = null;
		// A cache hit includes a pending null placeholder, so a second call during a load gets
		// null at once and starts no new request.
		if (textureLruCache.TryGetValue(userId, out texture)) {
			if (callback != null) callback(texture);
			return texture;
		}

		LoadPictureAPI(GetPictureURL(userId, width:PICTURE_WIDTH, height:PICTURE_WIDTH, type:"square"), (Texture _texture) => {
			if (_texture == null) {
				textureLruCache.Remove(userId);
				if (callback != null) {
					callback(null);
				}
				return;
			}
			
			textureLruCache.Set(userId, _texture);
			
			if (callback != null) {
				callback(_texture);
			}
		});
		
		// The null entry marks the load as in flight; a failed load removes it so a later call
		// retries, and a successful one replaces it with the texture.
		textureLruCache.Set(userId, null);
		

		return null;
	}

	public void ClearTextureCache() {
		textureLruCache.Clear();
	}

	void LoadPictureAPI(string url, LoadPictureCallback callback) {
		FB.API(url, HttpMethod.GET, (FBResult result) => {
			// On an API error the callback gets null, which removes the placeholder from the cache.
			if (result.Error != null) {
				callback(null);
				return;
			}

			// The first response only supplies the image URL; the coroutine then downloads the
			// image itself.
			StartCoroutine(LoadPictureEnumerator(DeserializePictureURLString(result.Text), callback));
		});
	}

	IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback) {
		WWW www = new WWW(url);
		yield return www;
		
		// A download error yields null, which the GetUserTexture callback treats as a failed load.
		callback(string.IsNullOrEmpty(www.error) ? www.texture : null);
	}

	/***** JSON deserializing. *****/

	static Dictionary<string, string> DeserializeJSONProfile(string response){
		var responseObject = Json.Deserialize(response) as Dictionary<string, object>;
		
		object nameH;
		var dict = new Dictionary<string, string>();
		if (responseObject.TryGetValue("first_name", out nameH))
			dict ["first_name"] = (string)nameH;
		return dict;
	}
	
	/// <summary>
	/// Returns an empty list when the response has no friends key; a friends value of any other
	/// shape makes the casts throw.
	/// </summary>
	static List<object> DeserializeJSONFriends(string response){
		var responseObject = Json.Deserialize(response) as Dictionary<string, object>;
		
		object agreedH;
		var friends = new List<object>();
		if (responseObject.TryGetValue ("friends", out agreedH))
			friends.AddRange ((List<object>)((Dictionary<string, object>)agreedH) ["data"]);
		return friends;
	}
	
	/***** JSON serializing. *****/
	
	/**
     * Convenient wrapper for the Graph API Picture end point.
     * More info at: https://developers.facebook.com/docs/reference/api/user/.
     */
	static string GetPictureURL(string facebookID,    int? width = null,    int? height = null,    string type = null) {
		string url = string.Format("/{0}/picture", facebookID);
		string query = width != null ? "&width=" + width.ToString() : string.Empty;
		query += height != null ? "&height=" + height.ToString() : string.Empty;
		query += type != null ? "&type=" + type : string.Empty;
		query += "&redirect=false";
		
		if( query != string.Empty ) url += ("?g" + query);
		return url;
	}

	static string DeserializePictureURLString(string response) {
		return DeserializePictureURLObject(Json.Deserialize(response));
	}
	
	/// <summary>
	/// Expects {"data":{"url":...}} and returns null when url is absent; a missing data key throws
	/// instead.
	/// </summary>
	static string DeserializePictureURLObject(object pictureObj) {
		var picture = (Dictionary<string, object>)(((Dictionary<string, object>)pictureObj)["data"]);
		
		object urlH;
		if (picture.TryGetValue("url", out urlH)) {
			return (string)urlH;
		}
		return null;
	}

	public class InvitableFriend
	{
		public readonly string id;
		public readonly string name;
		public readonly string pictureUrl;

		public InvitableFriend(string id, string name, string pictureUrl) {
			this.id = id;
			this.name = name;
			this.pictureUrl = pictureUrl;
		}

		public override string ToString()
		{
			return string.Format ("[InvitableFriend name={0}]", name);
		}
	}
}
