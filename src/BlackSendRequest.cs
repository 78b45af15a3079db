/*
 * Reports a user by posting their id and a reason to the black-list send endpoint, then passes the
 * reply to the caller unchanged.
 */
using System;
using UnityEngine;

public class BlackSendRequest : AbstractRequest {

    public enum Reason {
        MESSAGE = 0,
        PICTURE,
        OTHER,
    }

    private int userId;
    private Reason reason;

    public BlackSendRequest(int userId, Reason reason, OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
        this.userId = userId;
        this.reason = reason;
    }

    public override WWW getWWW()
    {
        DataManager dataManager = DataManager.Instance;
        WWWForm form = new WWWForm();
        form.AddField("auth_key", dataManager.auth_key);
        form.AddField("user_id", this.userId);
        // The reason goes out as its lower-cased enum name; PICTURE is sent as picture. Renaming a
        // member therefore changes what the server receives.
        form.AddField("message", this.reason.ToString().ToLower());
        return new WWW(DataManager.Instance.api_url + API_BLACK_SEND, form);
    }

    public override void OnResponse (Response response)
    {
        CallOnRequestComplete (response);
    }
}
