using UnityEngine;

/// <summary>
/// The player's password for carrying the account over to another device.
/// </summary>
public class GetSecretKeyRequest : AbstractRequest {

	public string secretKey;

	public GetSecretKeyRequest(OnRequestComplete onRequestComplete) : base(onRequestComplete)
	{
	}

	public override WWW getWWW()
	{
		WWWForm form = new WWWForm();
		form.AddField("auth_key", DataManager.Instance.auth_key);
		return new WWW(DataManager.Instance.api_url + API_LOGIN_SECRET, form);
	}

	public override void OnResponse(Response response)
	{
		if (response.IsOk) {
			secretKey = response.json["data"][DataUtils.JSON_KEY_SECRET_KEY].Get<string>();
		}
		CallOnRequestComplete(response);
	}
}
