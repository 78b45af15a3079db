/*
 * Runs the pause window. Show slides the panel up from y -1000 and binds the back key to Resume;
 * Hide slides it down and pops that binding. The Give Up and Resume buttons record the choice in
 * the static isClickGiveUp before closing through the window manager. OnHideComplete reports the
 * close when iTween finishes the slide and then clears the references.
 */
using UnityEngine;

[RequireComponent (typeof(iTween))]
public class GamePauseWindowSceneController : AbstractWindowController {

	public GameObject container;
	/// <summary>
	/// Static so the pause choice can be read after this window has closed; each button sets it.
	/// </summary>
	public static bool isClickGiveUp = false;

	public GamePauseWindowSceneController(){}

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

		BackKeyManager.Push (() => {
			// The back key resumes the game; it does not give up.
			onClickResumeBtn();
		});
	}

	public void OnShowComplete() {}

	public override void Hide() {
		iTween.MoveTo(container, iTween.Hash( "y", -1000
		                                     , "time", 0.32
		                                     , "islocal", true
		                                     , "oncompletetarget", gameObject
		                                     , "oncomplete", "OnHideComplete"
		                                     , "easetype", iTween.EaseType.easeInQuart));
		BackKeyManager.Pop();
	}

	public void OnHideComplete() {
		windowManager.OnCompleteCloseWindowScene();
		// Nulled only after the manager has been told the close is complete.
		windowManager = null;
		container = null;
	}

	public void onClickGiveUpBtn() {
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_GAME_PAUSE;
		isClickGiveUp = true;
		windowManager.CloseWindowScene();
	}

	public void onClickResumeBtn() {
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_GAME_PAUSE;
		isClickGiveUp = false;
		windowManager.CloseWindowScene();
	}
}
