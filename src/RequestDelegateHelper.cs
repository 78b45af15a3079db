using UnityEngine;

/// <summary>
/// What a request does when the server cannot be reached.
/// </summary>
public class RequestDelegateHelper {

	/// <summary>
	/// Asks whether to send the request again: OK sends it again, cancel gives up and calls back.
	/// </summary>
	public static void OnNetworkError(AbstractRequest request, string errorMessage, System.Action onGiveUp) {
		StringMaster stringMaster = MasterManager.Instance.stringMaster;
		ConfirmWindowManager manager = ConfirmWindowManager.Create();
		manager.SetOptions(stringMaster.GetStringByStringKey("Network error"), errorMessage, true);
		manager.Open(delegate(bool ok) {
			if(ok) {
				request.Load();
			} else if(onGiveUp != null) {
				onGiveUp();
			}
		});
	}
}
