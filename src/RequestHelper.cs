/*
 * Static helpers that build small private AbstractRequest subclasses and send them. Each request
 * posts the auth key plus its own fields to one API. The push-token and location helpers use
 * Throw, the equip helper uses Load(), and the two stamina helpers use Load(true). Only
 * RecoverStaminaRequest reads its answer, copying point_count into the user data; the other
 * requests pass the response straight to the callback.
 */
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

	/// <summary>
	/// Puts on the piece of equipment; the answer says whether the server took it.
	/// </summary>
	public static void SendEquip(Equipment.Type equip, OnRequestComplete onRequestComplete) {
		new EquipRequest(equip, onRequestComplete).Load();
	}

	/// <summary>
	/// Tells the server where the device last was. The location service knows it only while it
	/// runs; otherwise nothing is sent.
	/// </summary>
	public static void SendLastLocation(OnRequestComplete onRequestComplete) {
		// When the location plug-in is not running, the method returns at once and
		// onRequestComplete is never called, so a caller must not wait on it.
		if (!MMGPSPlugin.isRunning()) {
			return;
		}
		var location = MMGPSPlugin.currentLocation();
		// The plug-in's values are read with the invariant culture, and SetGeoRequest writes them
		// back out the same way. For example, a latitude of 35.5 is sent as "35.5" rather than
		// "35,5" on any device locale.
		double latitude = System.Convert.ToDouble(location[MMGPSPlugin.LOCKEY_LATITUDE], System.Globalization.CultureInfo.InvariantCulture);
		double longitude = System.Convert.ToDouble(location[MMGPSPlugin.LOCKEY_LONGTITUDE], System.Globalization.CultureInfo.InvariantCulture);
		new SetGeoRequest(latitude, longitude, onRequestComplete).Throw();
	}

	/// <summary>
	/// Recovers stamina for the ad that was watched on the result.
	/// </summary>
	public static void SendRecoverStamina(OnRequestComplete onRequestComplete) {
		// Both stamina helpers share RecoverStaminaRequest and differ only in the API path. Each
		// sends the current game's key, so DataManager.Instance.game must be set before the call.
		new RecoverStaminaRequest(AbstractRequest.API_GAME_RECOVER_STAMINA, onRequestComplete).Load(true);
	}

	/// <summary>
	/// Recovers stamina for the friends that were invited.
	/// </summary>
	public static void SendRecoverStaminaFriend(OnRequestComplete onRequestComplete) {
		new RecoverStaminaRequest(AbstractRequest.API_GAME_RECOVER_STAMINA_FRIEND, onRequestComplete).Load(true);
	}

	/// <summary>
	/// These request types are private, so they can only be reached through the static helpers
	/// above.
	/// </summary>
	private class RecoverStaminaRequest : AbstractRequest {
		private string api;

		public RecoverStaminaRequest(string api, OnRequestComplete onRequestComplete) : base(onRequestComplete) {
			this.api = api;
		}

		public override WWW getWWW() {
			WWWForm form = new WWWForm();
			form.AddField("auth_key", DataManager.Instance.auth_key);
			form.AddField("game_key", DataManager.Instance.game.game_key);
			return new WWW(DataManager.Instance.api_url + api, form);
		}

		public override void OnResponse(Response response) {
			if (response.IsOk) {
				// On success, the server's point_count replaces the local user's count. The field
				// must be present in data, since a missing field gives a null node.
				DataManager.Instance.myUserData.point_count = response.json["data"]["point_count"].Get<int>();
			}
			CallOnRequestComplete(response);
		}
	}

	private class EquipRequest : AbstractRequest {
		private Equipment.Type equip;

		public EquipRequest(Equipment.Type equip, OnRequestComplete onRequestComplete) : base(onRequestComplete) {
			this.equip = equip;
		}

		public override WWW getWWW() {
			WWWForm form = new WWWForm();
			form.AddField("auth_key", DataManager.Instance.auth_key);
			// The equipment type is sent as its enum's integer value.
			form.AddField(DataUtils.JSON_KEY_EQUIP, (int)equip);
			return new WWW(DataManager.Instance.api_url + API_EQUIP, form);
		}

		public override void OnResponse(Response response) {
			CallOnRequestComplete(response);
		}
	}

	private class SetGeoRequest : AbstractRequest {
		private double latitude;
		private double longitude;

		public SetGeoRequest(double latitude, double longitude, OnRequestComplete onRequestComplete) : base(onRequestComplete) {
			this.latitude = latitude;
			this.longitude = longitude;
		}

		public override WWW getWWW() {
			WWWForm form = new WWWForm();
			form.AddField("auth_key", DataManager.Instance.auth_key);
			form.AddField(DataUtils.JSON_KEY_LATITUDE, latitude.ToString(System.Globalization.CultureInfo.InvariantCulture));
			form.AddField(DataUtils.JSON_KEY_LONGITUDE, longitude.ToString(System.Globalization.CultureInfo.InvariantCulture));
			return new WWW(DataManager.Instance.api_url + API_GPS_SET_GEO, form);
		}

		public override void OnResponse(Response response) {
			CallOnRequestComplete(response);
		}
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
			// The device type is fixed to "android", matching the os field that MasterRequest
			// sends.
			form.AddField(DataUtils.JSON_KEY_DEVICE_TYPE, "android");
			return new WWW(DataManager.Instance.api_url + API_PUSH_SET_DEVICE, form);
		}

		public override void OnResponse(Response response) {
			CallOnRequestComplete(response);
		}
	}
}
