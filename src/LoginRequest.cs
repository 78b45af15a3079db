using UnityEngine;

/// <summary>
/// Makes the account of a new player on this device and keeps its key.
/// </summary>
public class LoginRequest : AbstractRequest {

	public LoginRequest(OnRequestComplete onRequestComplete) : base(onRequestComplete)
	{
	}

	public override WWW getWWW()
	{
		WWWForm form = new WWWForm();
		form.AddField(DataUtils.JSON_KEY_DEVICE_ID, DataManager.Instance.device_id);
		return new WWW(DataManager.Instance.api_url + API_LOGIN_START, form);
	}

	public override void OnResponse(Response response)
	{
		if (response.IsOk) {
			var data = response.json[DataUtils.JSON_KEY_DATA];
			DataManager.Instance.SetAuthKey(data[DataUtils.JSON_KEY_AUTH_KEY].Get<string>());
			PlayerPrefs.SetInt(PRF_KEY_PLAYER_USER_ID, data[DataUtils.JSON_KEY_USER_ID].Get<int>());
			PlayerPrefs.Save();
		}
		CallOnRequestComplete(response);
	}
}
