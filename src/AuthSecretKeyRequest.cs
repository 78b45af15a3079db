/*
 * Links this device to an account by posting the device id and secret key to the login linkage
 * endpoint, with no auth key. On success it takes the user id and a new auth key from the reply.
 * It stores the key in DataManager and saves both values in PlayerPrefs for later launches.
 */
using UnityEngine;

public class AuthSecretKeyRequest : AbstractRequest {
    private string deviceId;
    private string secretKey;

    public AuthSecretKeyRequest(string deviceId, string secretKey, OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
        this.deviceId = deviceId;
        this.secretKey = secretKey;
    }

    public override WWW getWWW()
    {
        DataManager dataManager = DataManager.Instance;

        string url = dataManager.api_url + API_LOGIN_LINKAGE;

        WWWForm form = new WWWForm();
        form.AddField("device_id", deviceId);
        form.AddField("secret_key", this.secretKey);

        return new WWW(url, form);
    }

    public override void OnResponse (Response response)
    {
        if (response.IsOk) {
            var data = response.json["data"];
            var userId = data["user_id"].Get<int>();
            DataManager.Instance.SetAuthKey(data["auth_key"].Get<string>());

            PlayerPrefs.SetInt(AbstractRequest.PRF_KEY_PLAYER_USER_ID, userId);
            // The key is read back from DataManager after SetAuthKey, so the saved value is
            // whatever SetAuthKey stored.
            PlayerPrefs.SetString (AbstractRequest.PRF_KEY_AUTH_KEY, DataManager.Instance.auth_key);
            PlayerPrefs.Save();
         }

        CallOnRequestComplete(response);
    }
}
