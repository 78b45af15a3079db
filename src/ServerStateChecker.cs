/*
 * Rechecks server state at most once per eight hours by fetching master data, then shows a
 * blocking confirm window asking for an upgrade or reporting maintenance. The upgrade check runs
 * first, so maintenance is shown only when the version is acceptable. A failed request leaves
 * lastCheckDate unchanged, so the next CheckServerState call retries at once.
 */
using UnityEngine;

public class ServerStateChecker : MonoBehaviour {

	static readonly double CHECK_INTERVAL_HOURS = 8;

	/// <summary>
	/// Set when the type is initialised, so calls within eight hours of that do nothing until a
	/// span of 8 or more hours has passed.
	/// </summary>
	static System.DateTime lastCheckDate = System.DateTime.UtcNow;

	public static void CheckServerState() {
		System.DateTime nowDate = System.DateTime.UtcNow;
		double span = (nowDate - lastCheckDate).TotalHours;
		if (span < CHECK_INTERVAL_HOURS) {
			return;
		}
		DoCheckServerState ();
	}

	static void DoCheckServerState() {
		OnRequestComplete onComplete = delegate(AbstractRequest.Response response) {
			if (response.IsOk == false) { return; }
			// The timestamp advances only after a successful response.
			lastCheckDate = System.DateTime.UtcNow;
			if (IsInvalidAppliVersion ()) {
				ShowUpgrade();
			} else if (DataManager.Instance.masterData.maintenance) {
				ShowMaintenance();
			}
		};
		MasterRequest request = new MasterRequest (onComplete);
		request.Throw ();
	}

	static void ShowUpgrade() {
		LocalError.ErrorType errorType = LocalError.ErrorType.UPGRADE;
		// The window has no Cancel button, so the callback opens the store whatever ok holds.
		ConfirmWindowManager.OnConfirmed onConfirmed = delegate(bool ok) {
			Application.OpenURL(EnvironmentConstant.kStoreUrl);
		};
		ShowConfirmWindow (errorType, onConfirmed);
	}

	static void ShowMaintenance() {
		LocalError.ErrorType errorType = LocalError.ErrorType.MAINTENANCE;
		ConfirmWindowManager.OnConfirmed onConfirmed = delegate(bool ok) {
			Application.Quit();
		};
		ShowConfirmWindow (errorType, onConfirmed);
	}

	static void ShowConfirmWindow(LocalError.ErrorType errorType, ConfirmWindowManager.OnConfirmed onConfirmed) {
		string title = LocalError.GetErrorTitle (errorType);
		string message = LocalError.GetErrorMessage (errorType);

		ConfirmWindowManager confirmWindow = ConfirmWindowManager.Create ();
		confirmWindow.SetOptions (title, message, false);
		confirmWindow.Open (onConfirmed);
	}

	static bool IsInvalidAppliVersion() {
		MasterData masterData = DataManager.Instance.masterData;
		// An upgrade is needed only when the server requires a higher version than the build's
		// constant, for example required 5 against 4. Equal versions pass.
		return masterData.required_appli_version > Const.MASTER_DATA_APPLI_VERSION;
	}
}
