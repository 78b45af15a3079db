/*
 * Asks the player to confirm giving up. Show slides the panel up from y -1000 with iTween and
 * binds the back key to Cancel; Hide pops that binding and slides the panel back down. Both
 * buttons record the choice in the static isClickOk and ask the window manager to close.
 * OnHideComplete, named as iTween's completion callback, reports the close and then drops the
 * references.
 */
using UnityEngine;

[RequireComponent (typeof(iTween))]
public class GameGiveUpConfirmWindowSceneController : AbstractWindowController {

	public GameObject container;
	
	/// <summary>
	/// Static so the choice outlives this window and can be read after it closes; each button sets
	/// it before closing.
	/// </summary>
	static public bool isClickOk{get; private set;}

	public void Awake() {
		container.transform.localPosition = new Vector3( 0, -1000, 0 );
	}

	public override void Show() {
		container.transform.localPosition = new Vector3( 0, -1000, 0 );
		iTween.MoveTo(container, iTween.Hash( "y", 0
		                                     , "time", 0.36
		                                     , "islocal", true
		                                     , "oncompletetarget", gameObject
		                                     , "oncomplete", "OnShowComplete"
		                                     , "easetype", iTween.EaseType.easeOutQuart));

		// The back key acts as Cancel; Hide pops this entry, so each Show is paired with one Hide.
		BackKeyManager.Push (() => {
			onClickCancelBtn();
		});
	}

	/// <summary>
	/// Named as the oncomplete callback in Show; it has no work to do.
	/// </summary>
	public void OnShowComplete() {}

	public override void Hide() {
		BackKeyManager.Pop ();
		iTween.MoveTo(container, iTween.Hash( "y", -1000
		                                     , "time", 0.32
		                                     , "islocal", true
		                                     , "oncompletetarget", gameObject
		                                     , "oncomplete", "OnHideComplete"
		                                     , "easetype", iTween.EaseType.easeInQuart));
	}

	public void OnHideComplete() {
		windowManager.OnCompleteCloseWindowScene();
		// Cleared only after the manager has been told the close is complete.
		windowManager = null;
		container = null;
	}

	public void onClickCancelBtn() {
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_GAME_GIVEUP;
		isClickOk = false;
		windowManager.CloseWindowScene();
	}

	public void onClickOkBtn() {
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_GAME_GIVEUP;
		isClickOk = true;
		windowManager.CloseWindowScene();
	}
}
