/*
 * Lets the user pick a reason for reporting a friend: each choice stores a value in the static
 * reason field, or sets the static canceled flag, and then asks the window manager to close. Show
 * slides the container up from y -1000 and keeps the buttons disabled until OnShowComplete. Hide
 * slides the container back down, and OnHideComplete notifies the manager and drops its
 * references. Callers read the static fields after the window has closed.
 */
using UnityEngine;

/**
 * フレンド報告理由の選択
 */
public class ChooseReportReasonWindowController : AbstractWindowController {

	/** 表示・非表示単位でオブジェクトをまとめる */
	public GameObject container;

	public UIButton itemBtn;
	public UIButton showAdBtn;
	public UIButton cancelBtn;

	/// <summary>
	/// Reset to false on each Show, so a cancel from an earlier opening does not carry over.
	/// </summary>
	public static bool canceled = false;
	public static BlackSendRequest.Reason reason;

	public void Awake() {
		container.transform.localPosition = new Vector3(0f, -1000f, 0f);
	}

	public override void Start() {
		StartWithPosition(new Vector3(-6000f, -6000f, 0f));
	}

	public override void Show() {
		canceled = false;

		// アニメーション終了までボタンを無効化する
		EnableButtons(false);

		//アニメーション準備
		container.transform.localPosition = new Vector3(0f, -1000f, 0f);
		//アニメーション開始
		iTween.MoveTo(container, iTween.Hash("y", 0f, "time", 0.32f, "islocal", true, "oncompletetarget", base.gameObject, "oncomplete", "OnShowComplete", "easetype", iTween.EaseType.easeOutQuart));

		// Makes the back key act as cancel; Hide pops it, so each Show must be paired with one
		// Hide.
		BackKeyManager.Push(delegate() {
			OnClickCancelBtn();
		});

	}

	public void OnShowComplete() {
		EnableButtons(true);
	}

	public override void Hide() {
		BackKeyManager.Pop();
		//アニメーション開始
		iTween.MoveTo(container, iTween.Hash("y", -1000f, "time", 0.3f, "islocal", true, "oncompletetarget", base.gameObject, "oncomplete", "OnHideComplete", "easetype", iTween.EaseType.easeInQuart));
	}

	public void OnHideComplete() {
		windowManager.OnCompleteCloseWindowScene();
		// With the manager cleared, the null checks in the click handlers stop a late click from
		// asking to close again.
		windowManager = null;
		container = null;
	}

	/** メッセージ */
	public void OnClickMessageBtn() {
		EnableButtons(false);
		reason = BlackSendRequest.Reason.MESSAGE;
		if (windowManager != null) {
			windowManager.CloseWindowScene();
		}
	}

	/** 画像 */
	public void OnClickPictureBtn() {
		EnableButtons(false);
		reason = BlackSendRequest.Reason.PICTURE;
		if (windowManager != null) {
			windowManager.CloseWindowScene();
		}
	}

	/** その他 */
	public void OnClickOtherBtn() {
		EnableButtons(false);
		reason = BlackSendRequest.Reason.OTHER;
		if (windowManager != null) {
			windowManager.CloseWindowScene();
		}
	}

	/** キャンセル */
	public void OnClickCancelBtn() {
		EnableButtons(false);
		canceled = true;
		if (windowManager != null) {
			windowManager.CloseWindowScene();
		}
	}

	private void EnableButtons(bool value) {
		itemBtn.isEnabled = value;
		showAdBtn.isEnabled = value;
		cancelBtn.isEnabled = value;
	}

}
