using UnityEngine;

/// <summary>
/// Reads one news item: the server hands out what it brings (a login bonus's candy) and answers
/// the item, or nothing when it is gone.
/// </summary>
public class InformationDetailRequest : AbstractRequest {

	private long id;
	public NewsData newsData;

	public InformationDetailRequest(long id, OnRequestComplete onRequestComplete) : base(onRequestComplete)
	{
		this.id = id;
	}

	public override WWW getWWW()
	{
		WWWForm form = new WWWForm();
		form.AddField("auth_key", DataManager.Instance.auth_key);
		form.AddField("id", id.ToString());
		return new WWW(DataManager.Instance.api_url + API_INFORMATION_DETAIL, form);
	}

	public override void OnResponse(Response response)
	{
		if (response.IsOk && response.json["data"].HasField("id")) {
			newsData = DataUtils.GetNewsDataFromJSON(response.json["data"]);
		}
		CallOnRequestComplete(response);
	}
}
