/*
 * Posts the auth key and the friend's user id to the message API. On an OK answer, OnResponse
 * builds messages from the array under data's message key, keeping the answer's order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The messages between the player and one friend, oldest first.
/// </summary>
public class MessageRequest : AbstractRequest {

    private int userId;
    public List<Message> messages;

    public MessageRequest(int userId, OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
        this.userId = userId;
    }

    public override WWW getWWW()
    {
        WWWForm form = new WWWForm();
        form.AddField("auth_key", DataManager.Instance.auth_key);
        form.AddField("user_id", this.userId);
        return new WWW(DataManager.Instance.api_url + API_MESSAGE, form);
    }

    public override void OnResponse (Response response)
    {
        if (response.IsOk) {
            messages = new List<Message>();
            // An OK answer must carry this array. An empty array gives an empty list, while a
            // failed answer leaves messages null.
            foreach (JsonNode message in response.json["data"][DataUtils.JSON_KEY_MESSAGE]) {
                messages.Add(DataUtils.GetMessageFromJSON(message));
            }
        }
        CallOnRequestComplete (response);
    }
}
