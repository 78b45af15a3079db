/*
 * Offers to spend a large or small candy item when the player lacks points. Show enables each use
 * button only while the player owns that item, then slides the window in. A use button sends an
 * ApplyRequest and closes the window only when the server accepts it. Cancel closes at once. The
 * locked flag ignores further clicks while a request is pending or the window is closing, and a
 * failed request clears it. btnType and departurePopup tell the opener's close callback what
 * happened.
 */
using UnityEngine;

public class LackPointUseWindowSceneController : AbstractWindowController {
    public enum BtnType {
        CANCEL = 0,
        APPLY_LARGE,
        APPLY_SMALL
    }
    public GameObject container;
    public GameObject useLargeCandyBtn;
    public GameObject useSmallCandyBtn;

    /// <summary>
    /// Only this class writes it; Awake resets it to CANCEL so a value from an earlier opening is
    /// not read again.
    /// </summary>
    public static BtnType btnType { get; private set; }
    private bool locked;

    public void Awake() {
        container.transform.localPosition = new Vector3(0f, -1000f, 0f);
        locked = false;
        btnType = BtnType.CANCEL;
    }
    
    public override void Start() {
        //WindowManager.OpenWindowScene()にて移動してもWindow自体のAwake中はまだ移動前の座標であり
        //BackKeyManager.Pushなどに問題が発生するのを回避するために強制的に移動しておく
        this.StartWithPosition(new Vector3(-5000f, -5000f, 0f));
    }
    
    public override void Show() {
        // A count of zero disables the button, so an item the player lacks cannot be used.
        CommonButton.SetEnable(useLargeCandyBtn, DataUtils.GetItemCount(ItemId.LARGE_SNACK) > 0);
        CommonButton.SetEnable(useSmallCandyBtn, DataUtils.GetItemCount(ItemId.SMALL_SNACK) > 0);
        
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
        windowManager.OnCompleteCloseWindowScene();
        windowManager = null;
        container = null;
    }

    public void onClickUseLargeCandyBtn() {
        // Ignores repeat taps while a request is pending or the window is closing.
        if (locked) {
            return;
        }
        locked = true;
        btnType = BtnType.APPLY_LARGE;
        SendApplyRequest(ApplyRequest.ApplyItemId.LARGE_CANDY);
    }

    public void onClickUseSmallCandyBtn() {
        if (locked) {
            return;
        }
        locked = true;
        btnType = BtnType.APPLY_SMALL;
        SendApplyRequest(ApplyRequest.ApplyItemId.SMALL_CANDY);
    }

    private void SendApplyRequest(ApplyRequest.ApplyItemId applyItemId) {
        // On failure btnType keeps the APPLY value but the window stays open; clearing locked lets
        // the player retry or cancel.
        ApplyRequest request = new ApplyRequest(applyItemId, delegate(AbstractRequest.Response response) {
            if (response.IsOk) {
                GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_LACKPOINT_USE;
                windowManager.CloseWindowScene();
            } else {
                locked = false;
            }
        });
        request.Load(true);
    }

    public void onClickCancelBtn() {
        // The back key also lands here, so it is ignored while a request is pending.
        if (locked) {
            return;
        }
        locked = true;
        btnType = BtnType.CANCEL;
        GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_LACKPOINT_USE;
        windowManager.CloseWindowScene();
    }
}
