/*
 * Uses one candy item on the server. On success it raises the player's point count in
 * DataManager's user data before notifying the caller.
 */
using UnityEngine;

public class ApplyRequest : AbstractRequest {

    // 使用するアイテムIDの定数
    public enum ApplyItemId
    {
        /// <summary>
        /// These values are sent as the integer item_id form field.
        /// </summary>
        SMALL_CANDY = 1,
        LARGE_CANDY = 5
    }

    // 飴の回復ポイント数値
    private const int SMALL_CANDY_POINT = 1;

    // パラメータの使用するアイテムID
    private readonly ApplyItemId itemId;

    public ApplyRequest (ApplyItemId id, OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
        itemId = id;
    }

    public override WWW getWWW()
    {
        DataManager dataManager = DataManager.Instance;
        WWWForm form = new WWWForm();
        form.AddField("auth_key", dataManager.auth_key);
        form.AddField("item_id", (int)itemId);

        return new WWW(DataManager.Instance.api_url + API_APPLY, form);
    }

    public override void OnResponse (Response response)
    {
        if (response.IsOk)
        {
            UserData userData = DataManager.Instance.myUserData;
            // Only the two named members change points; any other cast value leaves the data as it
            // is.
            switch (itemId)
            {
            case ApplyItemId.SMALL_CANDY:
                userData.point_count++;
                break;
            case ApplyItemId.LARGE_CANDY:
                // 飴の上限まで回復する
                userData.point_count = Mathf.Max(userData.point_count, DataManager.Instance.myUserData.point_max);
                break;
            default:
                break;
            }
            // The edited user data is assigned back to DataManager so that the new count is stored
            // there.
            DataManager.Instance.myUserData = userData;
        }
        CallOnRequestComplete (response);
    }
}
