using UnityEngine;

/// <summary>
/// Asks the server for the master data list. Its caller handles every error itself, so no error
/// window is shown here.
/// </summary>
public class MasterRequest : AbstractRequest {

	public MasterRequest(OnRequestComplete onRequestComplete) : base(onRequestComplete)
	{
	}

	public override WWW getWWW()
	{
		WWWForm form = new WWWForm();
		form.AddField(DataUtils.JSON_KEY_MASTER_VERSION, PlayerPrefs.GetString(PRF_KEY_MASETR_VER));
		form.AddField(DataUtils.JSON_KEY_APPLI_VERSION, Const.MASTER_DATA_APPLI_VERSION);
		form.AddField(DataUtils.JSON_KEY_OS, "android");
		return new WWW(DataManager.Instance.api_url + API_MASTER, form);
	}

	public override void OnResponse(Response response)
	{
		if (response.IsOk) {
			DataManager.Instance.masterData = DataUtils.GetMasterDataFromJSON(response.json["data"]);
		}
		if (onRequestComplete != null) {
			onRequestComplete(response);
		}
	}
}
