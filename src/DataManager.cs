using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds what the game server has sent and sends each request to it. Kept across scene loads.
/// </summary>
public class DataManager : MonoBehaviour {
	private static DataManager instance;

	public static DataManager Instance {
		get {
			if(instance == null) {
				GameObject obj = new GameObject("DataManager");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<DataManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// The game server's API: the GAME_SERVER_URL setting, by default the server stand-in on this machine.
	/// </summary>
	public string api_url = AbstractRequest.GetApiUrl(Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080/");

	public LanguageSelector.LanguageType langType = LanguageSelector.ChooseLanguage();
	public MasterData masterData;
	public UserData myUserData;
	public NewFlg newFlg;
	public Game game;
	public GameScore gameScore;
	public List<Item> item;
	public List<UserMission> userMissions;
	public FriendDetail friendDetail;
	public AreaMap areaMap;
	/// <summary>
	/// The friend lists, empty until the friend data is loaded.
	/// </summary>
	public List<User> friendUsers = new List<User>();
	public List<User> requestingUsers = new List<User>();
	public List<User> requestedUsers = new List<User>();
	public List<User> helpedUsers = new List<User>();
	public int friend_max;
	public int request_max;
	public int accept_max;
	public int helped_max;

	/// <summary>
	/// The key of the signed-in player, kept in PlayerPrefs; null before sign-up.
	/// </summary>
	public string auth_key {
		get { return PlayerPrefs.HasKey(AbstractRequest.PRF_KEY_AUTH_KEY) ? PlayerPrefs.GetString(AbstractRequest.PRF_KEY_AUTH_KEY) : null; }
	}

	public void SetAuthKey(string authKey) {
		PlayerPrefs.SetString(AbstractRequest.PRF_KEY_AUTH_KEY, authKey);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// This device's id, made once and kept in PlayerPrefs.
	/// </summary>
	public string device_id {
		get {
			if(!PlayerPrefs.HasKey(AbstractRequest.PRF_KEY_DEVICE_ID)) {
				PlayerPrefs.SetString(AbstractRequest.PRF_KEY_DEVICE_ID, DataUtils.GenerateDeviceId());
				PlayerPrefs.Save();
			}
			return PlayerPrefs.GetString(AbstractRequest.PRF_KEY_DEVICE_ID);
		}
	}

	/// <summary>
	/// Takes the point that a stage start spends off the shown count, before the server's next
	/// user data says it.
	/// </summary>
	public void DecrementStamina() {
		if(myUserData != null && myUserData.point_count > 0) {
			myUserData.point_count--;
		}
	}

	/// <summary>
	/// Whether the user is the signed-in player.
	/// </summary>
	public bool IsSelfUserId(int userId) {
		return myUserData != null && myUserData.user.user_id == userId;
	}

	/// <summary>
	/// The player's own monster or one offered by the current game, or null.
	/// </summary>
	public User GetMonsterByUserAndMonsterId(int userId, MonsterSpecies monsterId) {
		List<User> users = new List<User>();
		if(myUserData != null) users.Add(myUserData.user);
		if(game != null && game.monster != null) users.AddRange(game.monster);
		return users.Find(user => user.user_id == userId && user.monster_id == monsterId);
	}

	//-------------------------------------------------------------------------

	/// <summary>
	/// Sends the request and hands its answer to OnResponse; the loading indicator covers the
	/// screen meanwhile when asked.
	/// </summary>
	public void Load(AbstractRequest request, bool useIndicator) {
		StartCoroutine(DoLoad(request, useIndicator));
	}

	/// <summary>
	/// Sends the request without keeping the player waiting.
	/// </summary>
	public void ThrowRequest(AbstractRequest request) {
		StartCoroutine(DoLoad(request, false));
	}

	private IEnumerator DoLoad(AbstractRequest request, bool useIndicator) {
		LoadingIndicatorManager indicator = null;
		if(useIndicator) {
			indicator = LoadingIndicatorManager.Create();
			indicator.Open();
		}

		WWW www = request.getWWW();
		yield return www;

		if(indicator != null) indicator.Close();

		AbstractRequest.Response response;
		if(string.IsNullOrEmpty(www.error)) {
			response = new AbstractRequest.Response(request, www.text);
		} else {
			Debug.LogWarning("Request failed: " + request + ", error=" + www.error);
			response = new AbstractRequest.Response(request, ErrorCode.NETWORK_ERROR, www.error);
		}
		request.OnResponse(response);
	}
}
