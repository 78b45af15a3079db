/*
 * Fetches the signed-in player's data with its auth key; on success the reply's data node replaces
 * DataManager's user data, items and new flags.
 */
using UnityEngine;

public class GetUserDataRequest : AbstractRequest {

	public GetUserDataRequest(OnRequestComplete onRequestComplete) : base(onRequestComplete)
	{
	}

	public override WWW getWWW()
	{
		WWWForm form = new WWWForm();
		form.AddField("auth_key", DataManager.Instance.auth_key);
		return new WWW(DataManager.Instance.api_url + API_GET_USER_DATA, form);
	}

	public override void OnResponse(Response response)
	{
		if (response.IsOk) {
			DataManager dataManager = DataManager.Instance;
			var data = response.json["data"];
			dataManager.myUserData = DataUtils.GetUserDataFromJSON(data);
			dataManager.item = DataUtils.GetItemsFromJSON(data[DataUtils.JSON_KEY_ITEM]);
			dataManager.newFlg = DataUtils.GetNewFlgFromJSON(data[DataUtils.JSON_KEY_NEW_FLG]);
		}
		// Runs on failure too, when nothing was replaced, so the callback must check the response.
		CallOnRequestComplete(response);
	}
}
