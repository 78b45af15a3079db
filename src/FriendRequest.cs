/*
 * Loads the player's friend lists and limits in one call. On success it replaces four user lists
 * in DataManager, together with the matching maximums and the area map, from the reply's data. The
 * caller is notified after that.
 */
using UnityEngine;

public class FriendRequest : AbstractRequest {

    public FriendRequest (OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
    }

    public override WWW getWWW()
    {
        DataManager dataManager = DataManager.Instance;
        WWWForm form = new WWWForm();
        form.AddField( "auth_key", dataManager.auth_key );
        return new WWW(DataManager.Instance.api_url + API_FRIEND, form);
    }

    public override void OnResponse (Response response)
    {
        if (response.IsOk) {
            var dataManager = DataManager.Instance;
            var data = response.json["data"];
            dataManager.friendUsers = DataUtils.GetUsersFromJSON (data["friend"]);
            // Server field names differ from the DataManager fields: request fills
            // requestingUsers, accept fills requestedUsers and recent fills helpedUsers.
            dataManager.requestingUsers = DataUtils.GetUsersFromJSON (data["request"]);
            dataManager.requestedUsers = DataUtils.GetUsersFromJSON (data["accept"]);
            dataManager.helpedUsers = DataUtils.GetUsersFromJSON (data["recent"]);

			dataManager.friend_max = data["friend_max"].Get<int>();
			dataManager.accept_max = data["accept_max"].Get<int>();
			dataManager.request_max = data["request_max"].Get<int>();
			// recent_max goes to helped_max, matching the recent list above.
			dataManager.helped_max = data["recent_max"].Get<int>();
			dataManager.areaMap = DataUtils.GetAreaMapFromJSON(data["map"]);
        }
        CallOnRequestComplete (response);
    }
}
