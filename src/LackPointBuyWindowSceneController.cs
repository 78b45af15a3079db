/*
 * Slides in a window offered when the player lacks points, where the player can cancel or go to
 * the shop. A click stores the choice in the static btnType, tags departurePopup as this popup and
 * asks the window manager to close. The close callback of whoever opened the window can then
 * branch on both values. Show raises the container from y -1000 and makes the back key act as
 * cancel. Hide pops that key and slides the container down, and OnHideComplete reports the close
 * and drops its references.
 */
using UnityEngine;

public class LackPointBuyWindowSceneController : AbstractWindowController {
    public enum BtnType {
        /// <summary>
        /// CANCEL starts at 1, so the static field's default of 0 matches neither button until one
        /// is clicked.
        /// </summary>
        CANCEL = 1,
        SHOP
    }
    public GameObject container;
    
    public static BtnType btnType;

    public void Awake() {
        // Starts off screen so nothing shows before Show's tween raises it.
        container.transform.localPosition = new Vector3(0f, -1000f, 0f);
    }

    public override void Show() {
        container.transform.localPosition = new Vector3(0f, -1000f, 0f);
        iTween.MoveTo(container, iTween.Hash(
            "y", 0f,
            "time", 0.32f,
            "islocal", true,
            "oncompletetarget", gameObject,
            "oncomplete", "OnShowComplete",
            "easetype", iTween.EaseType.easeOutQuart
        ));
        BackKeyManager.Push(delegate {
            onClickCancelBtn();
        });
    }

    public void OnShowComplete() {
    }

    public override void Hide() {
        BackKeyManager.Pop();
        iTween.MoveTo(container, iTween.Hash(
            "y", -1000f,
            "time", 0.3f,
            "islocal", true,
            "oncompletetarget", gameObject,
            "oncomplete", "OnHideComplete",
            "easetype", iTween.EaseType.easeInQuart
        ));
    }

    public void OnHideComplete() {
        // After this the controller holds no window manager or container, so it cannot be shown or
        // closed again.
        windowManager.OnCompleteCloseWindowScene();
        windowManager = null;
        container = null;
    }

    public void onClickCancelBtn() {
        btnType = BtnType.CANCEL;
        // departurePopup is set before closing so the close callback knows which popup finished.
        GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_LACKPOINT_BUY;
        windowManager.CloseWindowScene();
    }

    public void onClickShopBtn() {
        btnType = BtnType.SHOP;
        GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_LACKPOINT_BUY;
        windowManager.CloseWindowScene();
    }
}
