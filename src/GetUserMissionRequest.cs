/*
 * Sends the player's auth key to the mission endpoint and replaces DataManager.userMissions only
 * on an OK reply; a failed request keeps the old list.
 */
using UnityEngine;

/// <summary>
/// The player's missions, one for each open stage, into DataManager.userMissions.
/// </summary>
public class GetUserMissionRequest : AbstractRequest {

	public GetUserMissionRequest(OnRequestComplete onRequestComplete) : base(onRequestComplete)
	{
	}

	public override WWW getWWW()
	{
		WWWForm form = new WWWForm();
		form.AddField("auth_key", DataManager.Instance.auth_key);
		return new WWW(DataManager.Instance.api_url + API_GET_USER_MISSION, form);
	}

	public override void OnResponse(Response response)
	{
		if (response.IsOk) {
			DataManager.Instance.userMissions = DataUtils.GetUserMissionsFromJSON(response.json["data"]);
		}
		// The callback follows either way, after any replacement.
		CallOnRequestComplete(response);
	}
}
