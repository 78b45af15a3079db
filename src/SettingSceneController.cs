using UnityEngine;

/// <summary>
/// Settings, pushed from Top: the web pages (agreement, help, credit, privacy policy), the sound
/// mute, the password for carrying the account over, and the coupon screen. Back pops to Top.
/// </summary>
public class SettingSceneController : AbstractController {
	public UILabel muteLabel;
	public UILabel passwordLabel;

	/// <summary>
	/// Set while a window or a request that a button started is open, so that a second press
	/// does nothing.
	/// </summary>
	private bool locked = false;

	public override void Show() {
		gameObject.SetActive(true);
		locked = false;
		UpdateMuteLabel();
		BackKeyManager.Push(() => {
			OnClickBackBtn();
		});
	}

	public override void Hide() {
		BackKeyManager.Pop();
		gameObject.SetActive(false);
	}

	public void OnClickBackBtn() {
		if (locked) return;
		locked = true;
		SceneManager.Instance.PopSceneController(NoEffectTransition.Create(), null);
	}

	public void OnClickAgreementBtn() {
		OpenWebView(WebViewType.WEB_AGREEMENT);
	}

	public void OnClickHelpBtn() {
		OpenWebView(WebViewType.WEB_HELP);
	}

	public void OnClickCreditBtn() {
		OpenWebView(WebViewType.WEB_CREDIT);
	}

	public void OnClickPrivacyPolicyBtn() {
		OpenWebView(WebViewType.WEB_PRIVACY_POLICY);
	}

	public void OnClickMuteBtn() {
		MasterVolumeManager.IsMuted = !MasterVolumeManager.IsMuted;
		UpdateMuteLabel();
	}

	/// <summary>
	/// Shows the password from the server, then the window that tells how to use it.
	/// </summary>
	public void OnClickPasswordBtn() {
		if (locked) return;
		locked = true;
		var request = new GetSecretKeyRequest(response => {
			if (!response.IsOk) {
				locked = false;
				return;
			}
			passwordLabel.text = ((GetSecretKeyRequest)response.request).secretKey;
			OpenWindow("2001_2_ShowPasswordWindowScene");
		});
		request.Load(true);
	}

	public void OnClickCouponBtn() {
		if (locked) return;
		locked = true;
		SceneManager.Instance.PushSceneController("2001_1_CouponInputScene", NoEffectTransition.Create(), () => {
			locked = false;
		});
	}

	private void OpenWebView(WebViewType type) {
		if (locked) return;
		locked = true;
		WebViewWindowSceneController.type = type;
		OpenWindow("2001_3_WebViewWindowScene");
	}

	private void OpenWindow(string sceneName) {
		WindowManager.Create().OpenWindowScene(sceneName, () => {
			locked = false;
		});
	}

	private void UpdateMuteLabel() {
		var stringMaster = MasterManager.Instance.stringMaster;
		muteLabel.text = stringMaster.GetStringByStringKey(MasterVolumeManager.IsMuted ? "TXT_SOUND_OFF" : "TXT_SOUND_ON");
	}
}
