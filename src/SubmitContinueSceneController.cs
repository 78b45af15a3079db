/*
 * Account takeover screen. The entered code has its hyphens removed and is sent with the device id
 * in an auth request. On success, the device token is sent for push, and user data is fetched
 * again. Only if that also succeeds are tutorials marked finished, tracking set to takeover and
 * equipment new flags cleared before moving to the top scene. A failed response at either step
 * leaves the screen as it is. Back returns to the choose-continue scene, and both scene switches
 * destroy this object when they complete.
 */
using System;
using UnityEngine;

public class SubmitContinueSceneController : AbstractController {
    public UILabel passwordLabel;
    public UIButton submitBtn;

    public override void Show() {
        gameObject.SetActive(true);
        BackKeyManager.Push (() => {
			OnClickBackBtn ();
		});
    }

    public override void Hide() {
        BackKeyManager.Pop ();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs every frame, forcing the submit button back to its normal, enabled state and turning
    /// its collider on.
    /// </summary>
    void Update(){
        // reset enable/disable state of submitBtn
        submitBtn.SetState(UIButtonColor.State.Normal,true);
        submitBtn.GetComponent<BoxCollider>().enabled = true;
    }

    public void OnClickSubmitBtn() {
        var code = NormalizeCode(passwordLabel.text);
        var request = new AuthSecretKeyRequest(DataManager.Instance.device_id, code, (response) => {
            if (response.IsOk) {
                RequestHelper.SendPushSetDeviceRequest(NCMBExtention.deviceToken(), null);

                var userDataRequest = new GetUserDataRequest((userDataResponse) => {
                    if (userDataResponse.IsOk) {
                        TutorialManager.FinishAllProgress();
                        IGAWorksManager.Instance.trackStatus = IGATrackStatus.TAKEOVER;
                        EquipmentManager.ClearNewFlags();
                        var transition = NoEffectTransition.Create();
                        SceneManager.Instance.SwitchSceneController("1500_TopScene", this, transition, () => {
                            Destroy(gameObject);
                        });
                    }
                });
                userDataRequest.Load();
            }
        });
        request.Load();
    }

    public void OnClickBackBtn() {
        var transition = NoEffectTransition.Create();
        SceneManager.Instance.SwitchSceneController("1309_ChooseContinueScene", this, transition, () => {
            Destroy(gameObject);
        });
    }

    /// <summary>
    /// For example, "ABCD-EFGH" becomes "ABCDEFGH".
    /// </summary>
    private static string NormalizeCode(string text) {
        return text.Replace("-", string.Empty);
    }
}
