using UnityEngine;

/// <summary>
/// Asks another player for friendship; a player who has asked the same of us becomes a friend at once.
/// </summary>
public class RequestFriendRequest : AbstractRequest {

    private int userId;

    public RequestFriendRequest(int userId, OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
        this.userId = userId;
    }

    public override WWW getWWW()
    {
        DataManager dataManager = DataManager.Instance;
        WWWForm form = new WWWForm();
        form.AddField("auth_key", dataManager.auth_key);
        form.AddField("user_id", this.userId);
        return new WWW(DataManager.Instance.api_url + API_FRIEND_REQUEST, form);
    }

    public override void OnResponse (Response response)
    {
        CallOnRequestComplete (response);
    }
}
