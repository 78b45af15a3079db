/*
 * Shows a slide-up notice: the container moves from y -1000 to 0 on Show and back down on Hide.
 * OK, or the back key registered in Show, marks the departure popup as reload completed and asks
 * the window manager to close. iTween calls OnHideComplete by name when the slide-out ends.
 */
using UnityEngine;

public class ReloadCompletedWindowSceneController : AbstractWindowController
{
	public GameObject container;


	public void Awake (){
		container.transform.localPosition = new Vector3 (0, -1000, 0);
	}
	
	public override void Show () {
		
		
		container.transform.localPosition = new Vector3 (0, -1000, 0);
		iTween.MoveTo (container, 
		               iTween.Hash (
			"y", 0,
			"time", 0.32f, 
			"islocal", true,
			"easetype", iTween.EaseType.easeOutQuart));

		BackKeyManager.Push (delegate{
			onClickOkBtn ();
		});
	}
	

	
	public override void Hide () {
		// Removes the back-key handler that Show pushed.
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
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_RELOAD_COMPLETED;
		windowManager.CloseWindowScene();
	}
}
