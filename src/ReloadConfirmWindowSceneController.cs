/*
 * Asks how to reload: with an item, by watching an ad, or not at all. Each button stores its
 * choice in the static reloadType, sets the departure popup and closes the window.
 * RescueMonsterSceneController reads reloadType in its close callback. The buttons stay disabled
 * while the window slides in, OnShowComplete enables them, and every click disables them again.
 */
using UnityEngine;

public class ReloadConfirmWindowSceneController : AbstractWindowController
{
	public UIButton itemBtn;
	public UIButton showAdBtn;
	public GameObject container;
	public UIButton cancelBtn;

	/// <summary>
	/// This is static so the opener can still read it after the window closes. It keeps the last
	/// choice until a button or the back key sets it again.
	/// </summary>
	public static ReloadType reloadType;

	public enum ReloadType{
		BY_ITEM,
		BY_AD,
		CANCEL
	}

	public void Awake (){
		container.transform.localPosition = new Vector3 (0, -1000, 0);
	}

	public override void Show () {
		EnableButtons (false);
		container.transform.localPosition = new Vector3 (0, -1000, 0);
		iTween.MoveTo (container, 
		               iTween.Hash (
			"y", 0,
			"time", 0.32f, 
			"islocal", true,
			"oncompletetarget", this.gameObject,
			"oncomplete", "OnShowComplete",
			"easetype", iTween.EaseType.easeOutQuart));

		// The back key acts like Cancel, so it also sets reloadType to CANCEL.
		BackKeyManager.Push (delegate{
			onClickCancelBtn ();
		});
	}

	public void OnShowComplete () {
		EnableButtons (true);
	}

	public override void Hide () {
		BackKeyManager.Pop ();
		iTween.MoveTo (container, 
		               iTween.Hash (
			"y", -1000,
			"time", 0.30f, 
			"islocal", true,
			"oncompletetarget", this.gameObject,
			"oncomplete", "OnHideComplete",
			"easetype", iTween.EaseType.easeInQuart));
	}
	
	public void OnHideComplete () {
		windowManager.OnCompleteCloseWindowScene ();
		windowManager = null;
		container = null;
	}

	public void onClickItemReloadBtn (){

		EnableButtons (false);

		reloadType = ReloadType.BY_ITEM;

		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_RELOAD_CONFIRM;
		windowManager.CloseWindowScene();
	}

	public void onClickAdReloadBtn (){
		EnableButtons (false);
		reloadType = ReloadType.BY_AD;

		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_RELOAD_CONFIRM;
		windowManager.CloseWindowScene();
	}

	public void onClickCancelBtn(){
		EnableButtons (false);
		reloadType = ReloadType.CANCEL;

		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_RELOAD_CONFIRM;
		windowManager.CloseWindowScene();
	}

	private void EnableButtons(bool value) {
		itemBtn.isEnabled = value;
		showAdBtn.isEnabled = value;
		cancelBtn.isEnabled = value;
	}
}
