using UnityEngine;

/// <summary>
/// Gives a friend one candy; the answer holds the player's items after the gift.
/// </summary>
public class SendPresentRequest : AbstractRequest {

    private int userId;

    public SendPresentRequest(int userId, OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
        this.userId = userId;
    }

    public override WWW getWWW()
    {
        WWWForm form = new WWWForm();
        form.AddField("auth_key", DataManager.Instance.auth_key);
        form.AddField("user_id", this.userId);
        return new WWW(DataManager.Instance.api_url + API_PRESENT_SEND, form);
    }

    public override void OnResponse (Response response)
    {
        if (response.IsOk) {
            DataManager.Instance.item = DataUtils.GetItemsFromJSON(response.json["data"]);
        }
        CallOnRequestComplete (response);
    }
}
