/*
 * Builds the collection API request as a form carrying the stored auth key. On an OK status it
 * replaces DataManager's collections with those parsed from the response's data.book field.
 */
using UnityEngine;

public class CollectionRequest : AbstractRequest {
	
	public CollectionRequest()
		: base(RequestType.COLLECTION) {
	}
	
	public override WWW getWWW() {
		DataManager dataManager = DataManager.Instance;

		WWWForm form = new WWWForm();
		form.AddField("auth_key", dataManager.auth_key);

		WWW www = new WWW (dataManager.api_url + API_COLLECTION, form);

		return www;
	}
	
	public override void OnResponse(JSONObject response) {
		ErrorCode errorCode = GetStatus(response);
		if(errorCode.Equals(ErrorCode.OK)) {
			DataManager dataManager = DataManager.Instance;
			
			JSONObject data = response.GetField("data");
			dataManager.collections = DataUtils.GetCollectionsFromJSON(data.GetField("book"));
		}
		
		// Runs for every status, so failures are reported too; collections stay unchanged on
		// failure.
		CallOnRequestComplete(errorCode);
	}
    
}
