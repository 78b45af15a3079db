/*
 * A confirm window that slides its container from position up to y 0, and back down to -1000 on
 * Hide. The answer is recorded in the static okClicked for callers to read after it closes. Show
 * resets the flag and pushes a back-key handler that acts as Cancel. Both buttons close through
 * windowManager, which OnHideComplete clears, so clicks after that do nothing.
 */
using UnityEngine;

public class SimpleConfirmWindowController : AbstractWindowController {
	public GameObject container;
	public Vector3 position = new Vector3(0, -1000, 0);

	/// <summary>
	/// Static, so every instance shares one answer, and each Show resets it to false.
	/// </summary>
	public static bool okClicked = false;

	public void Awake() {
		container.transform.localPosition = position;
	}

	public override void Show() {
		okClicked = false;
		container.transform.localPosition = position;
		iTween.MoveTo(container, iTween.Hash("y", 0f, "time", 0.32f, "islocal", true, "easetype", iTween.EaseType.easeOutQuart));

		BackKeyManager.Push(delegate(){
			OnClickCancelBtn();
		});
	}

	public override void Hide() {
		BackKeyManager.Pop();
		iTween.MoveTo(container, iTween.Hash("y", -1000f, "time", 0.3f, "islocal", true, "oncompletetarget", gameObject, "oncomplete", "OnHideComplete", "easetype", iTween.EaseType.easeInQuart));
	}

	public void OnHideComplete () {
		windowManager.OnCompleteCloseWindowScene();
		windowManager = null;
		container = null;
	}

	public void OnClickOkBtn() {
		okClicked = true;
		if (windowManager != null) {
			windowManager.CloseWindowScene();
		}
	}

	public void OnClickCancelBtn() {
		okClicked = false;
		if (windowManager != null) {
			windowManager.CloseWindowScene();
		}
	}
}
