using UnityEngine;

/// <summary>
/// Requests sent in passing, whose answer nobody waits for.
/// </summary>
public class RequestHelper {

	/// <summary>
	/// Tells the server this device's push token.
	/// </summary>
	public static void SendPushSetDeviceRequest(string deviceToken, OnRequestComplete onRequestComplete) {
		PushSetDeviceRequest request = new PushSetDeviceRequest(deviceToken, onRequestComplete);
		request.Throw();
	}

	private class PushSetDeviceRequest : AbstractRequest {
		private string deviceToken;

		public PushSetDeviceRequest(string deviceToken, OnRequestComplete onRequestComplete) : base(onRequestComplete) {
			this.deviceToken = deviceToken;
		}

		public override WWW getWWW() {
			WWWForm form = new WWWForm();
			form.AddField("auth_key", DataManager.Instance.auth_key);
			form.AddField(DataUtils.JSON_KEY_DEVICE_TOKEN, deviceToken);
			form.AddField(DataUtils.JSON_KEY_DEVICE_TYPE, "android");
			return new WWW(DataManager.Instance.api_url + API_PUSH_SET_DEVICE, form);
		}

		public override void OnResponse(Response response) {
			CallOnRequestComplete(response);
		}
	}
}
