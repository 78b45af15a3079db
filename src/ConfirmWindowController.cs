/*
 * A modal confirm window that slides its container up from below into view and out upward with
 * iTween. It has two modes: a titled dialog with OK and optional Cancel, or a positioned message
 * box closed by tapping it. SetOptions or SetUpMessageDialog picks the mode by switching the two
 * nodes on and off. Show pushes a back-key handler that routes to the same click handlers, and
 * Hide pops it. The showing flag turns true only when the slide-in finishes, and button handlers
 * close through the ConfirmWindowManager cast from windowManager, which OnHideComplete then
 * clears.
 */
using UnityEngine;

public class ConfirmWindowController : AbstractWindowController {
	const float ANIME_TIME = 0.1f;
	
	public UILabel titleLabel;
	public UILabel messageLabel;
	public UISprite frameSprite;
	public UILabel message2Label;
	public GameObject container;
	public UIButton okBtn;
	public UIButton cancelBtn;
	public ConfirmWindowType _type;
	public GameObject okCancleDialogNode;
	public GameObject messageDialogNode;

	bool showing;

	public void Awake() {
		// Parks the container 1000 units below so nothing is visible before Show slides it up, and
		// hides both modes until one is set up.
		container.transform.localPosition = new Vector3(0, -1000, 0);
		okCancleDialogNode.SetActive(false);
		messageDialogNode.SetActive(false);
	}
	
	public override void Start() {
		// The world position is saved and restored around base.Start, so any change it makes to
		// this transform's position is undone.
		var pos = transform.position;
		base.Start();
		transform.position = pos;
	}

	public void SetOptions(string title, string message, bool useCancel) {
		okCancleDialogNode.SetActive(true);
		messageDialogNode.SetActive(false);

		titleLabel.text = title;
		messageLabel.text = message;

		// Without Cancel, the hidden Cancel still gets its position and OK moves to x -10. With
		// Cancel, the two buttons sit at x -180 and 170.
		if (useCancel == false) {
			cancelBtn.gameObject.SetActive(false);
			cancelBtn.transform.localPosition = new Vector3(-180, -180, 0);
			okBtn.transform.localPosition = new Vector3(-10, -180, 0);
		} else {
			cancelBtn.gameObject.SetActive(true);
			cancelBtn.transform.localPosition = new Vector3(-180, -180, 0);
			okBtn.transform.localPosition = new Vector3(170, -180, 0);
		}
	}
	
	public void SetUpMessageDialog(string message, int x, int y, int width = 0, int height = 0) {
		okCancleDialogNode.SetActive(false);
		messageDialogNode.SetActive(true);
		messageDialogNode.transform.localPosition = new Vector3(x, y, messageDialogNode.transform.localPosition.z);
		// The frame is resized only when both sizes are positive, so the default 0, 0 keeps its
		// current size.
		if (width > 0 && height > 0) {
			frameSprite.width = width;
			frameSprite.height = height;
		}
		message2Label.text = message;
	}
	
	public void SetType(ConfirmWindowType type){
		_type = type;
	}

	public override void Show() {
		container.transform.localPosition = new Vector3(0, -1000, 0);
		showing = false;
		iTween.MoveTo(container, iTween.Hash("y", 0f, "time", ANIME_TIME, "islocal", true,
		                                     "oncompletetarget", gameObject, "oncomplete", "OnShowComplete", "easetype", iTween.EaseType.easeOutCirc));
		// The back key acts on whatever is visible: it taps the message box, otherwise it presses
		// Cancel if shown, otherwise OK.
		BackKeyManager.Push(delegate(){
			if (messageDialogNode.activeInHierarchy) {
				OnClickCover();
			} else if (cancelBtn.gameObject.activeInHierarchy) {
				OnClickCancelBtn();
			} else {
				OnClickOkBtn();
			}
		});
	}

	public void OnShowComplete () {
		showing = true;
	}
	
	public override void Hide() {
		BackKeyManager.Pop();
		iTween.MoveTo(container, iTween.Hash("y", 1000f, "time", ANIME_TIME, "islocal", true, "oncompletetarget", gameObject, "oncomplete", "OnHideComplete"));
		showing = false;
	}

	public void OnHideComplete () {
		windowManager.OnCompleteCloseWindowScene();
		windowManager = null;
		showing = false;
	}

	public void OnClickOkBtn() {
		// OK reports the confirmation to the manager before closing it, while Cancel only closes.
		ConfirmWindowManager manager = (ConfirmWindowManager)windowManager;
		manager.OnClickOK ();
		manager.Close ();
	}
	
	public void OnClickCancelBtn() {
		ConfirmWindowManager manager = (ConfirmWindowManager)windowManager;
		manager.Close ();
	}

	public void OnClickCover() {
		// The message box ignores taps until the slide-in completes. Clearing showing before Close
		// stops a second tap from closing twice.
		if (messageDialogNode.activeSelf && showing) {
			AudioPlayer.PlaySe("Sounds/Common/se_sys_button_01");
			showing = false;
			ConfirmWindowManager manager = (ConfirmWindowManager)windowManager;
			manager.Close ();
		}
	}
}
