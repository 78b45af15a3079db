/*
 * Posts the auth key to the information API. OnResponse fills newsData from the answer's data only
 * when it is OK, so newsData stays null after a failure; the callback runs either way.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's news, newest first.
/// </summary>
public class InformationRequest : AbstractRequest {

	public List<NewsData> newsData;

	public InformationRequest(OnRequestComplete onRequestComplete) : base(onRequestComplete)
	{
	}

	public override WWW getWWW()
	{
		WWWForm form = new WWWForm();
		form.AddField("auth_key", DataManager.Instance.auth_key);
		return new WWW(DataManager.Instance.api_url + API_INFORMATION, form);
	}

	public override void OnResponse(Response response)
	{
		if (response.IsOk) {
			newsData = DataUtils.GetNewsDataListFromJSON(response.json["data"]);
		}
		CallOnRequestComplete(response);
	}
}
