/*
 * Tells the player they lack the chosen item and offers the shop. Show clears the static goToShop,
 * slides the panel up and binds the back key to Cancel. Cancel and Shop set goToShop to false or
 * true and close through the window manager if it is still set. The item-select window reads
 * goToShop in its close callback to decide whether to close as well.
 */
using UnityEngine;
public class LackItemBuyWindowSceneController : AbstractWindowController {

	public GameObject container;
	/// <summary>
	/// Static so the opener can read the choice after this window has closed; Show clears it each
	/// time.
	/// </summary>
	public static bool goToShop = false;

	public LackItemBuyWindowSceneController(){}

	public void Awake() {
		container.transform.localPosition = new Vector3( 0, -1000, 0 );
	}

	public override void Show() {
		goToShop = false;
		container.transform.localPosition = new Vector3( 0, -1000, 0 );
		iTween.MoveTo(container, iTween.Hash( "y", 0
	                                         , "time", 0.32
	                                         , "islocal", true
	                                         , "oncompletetarget", gameObject
	                                         , "oncomplete", "OnShowComplete"
	                                         , "easetype", iTween.EaseType.easeOutQuart));

		BackKeyManager.Push (() => {
			onClickCancelBtn();
		});
	}

	public void OnShowComplete() {

	}

	public override void Hide() {
		// Pops the back-key entry that Show pushed.
		BackKeyManager.Pop ();
		iTween.MoveTo(container, iTween.Hash( "y", -1000
		                                     , "time", 0.3
		                                     , "islocal", true
		                                     , "oncompletetarget", gameObject
		                                     , "oncomplete", "OnHideComplete"
		                                     , "easetype", iTween.EaseType.easeInQuart));
	}

	public void OnHideComplete() {
		// The manager is told and then dropped, so a second completion does nothing.
		if(windowManager != null){
			windowManager.OnCompleteCloseWindowScene();
			windowManager = null;
		}

		container = null;
	}

	public void onClickCancelBtn() {
		goToShop = false;
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_LACK_ITEM_BUY;
		// Guarded because OnHideComplete sets windowManager to null; a press after that records
		// the choice but closes nothing.
		if(windowManager != null){
			windowManager.CloseWindowScene();
		}
	}
	
	public void onClickShopBtn() {
		goToShop = true;
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_LACK_ITEM_BUY;
		if(windowManager != null){
			windowManager.CloseWindowScene();
		}
	}
}
