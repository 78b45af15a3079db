/*
 * Posts the auth key, the friend's user id and the message text to the message-send API.
 * OnResponse reads nothing from the answer and only passes it to the callback, so the caller
 * checks IsOk itself.
 */
using UnityEngine;

/// <summary>
/// Sends a message to a friend.
/// </summary>
public class MessageSendRequest : AbstractRequest {

    private int userId;
    private string message;

    public MessageSendRequest(int userId, string message, OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
        this.userId = userId;
        this.message = message;
    }

    public override WWW getWWW()
    {
        WWWForm form = new WWWForm();
        form.AddField("auth_key", DataManager.Instance.auth_key);
        form.AddField("user_id", this.userId);
        form.AddField(DataUtils.JSON_KEY_MESSAGE, this.message);
        return new WWW(DataManager.Instance.api_url + API_MESSAGE_SEND, form);
    }

    public override void OnResponse (Response response)
    {
        CallOnRequestComplete (response);
    }
}
