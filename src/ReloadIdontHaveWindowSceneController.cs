/*
 * Tells the player they have no reload item and records the answer in the static okSelected before
 * closing. Show resets the flag so an earlier answer does not carry over, and the back key counts
 * as cancel. RescueMonsterSceneController reads the flag: OK leaves the rescue scene, and cancel
 * shows the helper monster again.
 */
using UnityEngine;

public class ReloadIdontHaveWindowSceneController : AbstractWindowController
{
	public GameObject container;

	public static bool okSelected = false;

	public void Awake (){
		container.transform.localPosition = new Vector3 (0, -1000, 0);
	}
	
	public override void Show () {
		
		okSelected = false;

		container.transform.localPosition = new Vector3 (0, -1000, 0);
		iTween.MoveTo (container, 
		               iTween.Hash (
			"y", 0,
			"time", 0.32f, 
			"islocal", true,
			"oncompletetarget", this.gameObject,
			"oncomplete", "OnShowComplete",
			"easetype", iTween.EaseType.easeOutQuart));

		BackKeyManager.Push (delegate{
			onClickCancelBtn ();
		});
	}
	
	/// <summary>
	/// iTween calls this by name when the slide-in ends; it does nothing.
	/// </summary>
	public void OnShowComplete () {
		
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
	
	public void onClickOkBtn(){
		
		okSelected = true;

		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_RELOAD_IDONTHAVE;
		windowManager.CloseWindowScene();
	}
	
	public void onClickCancelBtn(){
		okSelected = false;

		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_RELOAD_IDONTHAVE;
		windowManager.CloseWindowScene();
	}
}
