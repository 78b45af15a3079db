/*
 * Deletes one user from the friend list. It posts the auth key and user id to the friend delete
 * endpoint and passes the reply on without changing stored data.
 */
using UnityEngine;

public class DeleteFriendRequest : AbstractRequest {

    private int userId;

    public DeleteFriendRequest(int userId, OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
        this.userId = userId;
    }

    public override WWW getWWW()
    {
        DataManager dataManager = DataManager.Instance;
        WWWForm form = new WWWForm();
        form.AddField("auth_key", dataManager.auth_key);
        form.AddField("user_id", this.userId);
        return new WWW(DataManager.Instance.api_url + API_FRIEND_DELETE, form);
    }

    public override void OnResponse (Response response)
    {
        CallOnRequestComplete (response);
    }
}
