/*
 * Runs the title screen: logo fades, master data loading, a pulsing start label, an idle demo
 * timer and the start tap. On the first Show, iTween callbacks chain the steps: the developer logo
 * fades in and out, the app logo fades in, and its completion requests master data;
 * LoadMasterZipComplete then enables the start button. The static isAlreadyLoadedZipData lets
 * later Shows skip straight to that ready state. isClickStartBtn stops the label pulse and makes
 * Hide destroy the object, and isTransitioning keeps the demo timer and repeated taps from
 * starting a second scene switch.
 */
#region

using UnityEngine;

#endregion

/// <summary>
/// OpeningScene のコントローラ
/// </summary>
public class OpeningSceneController : AbstractController, MasterDataLoader.EventHandler
{
	/// <summary>
	/// Static, so every instance pushes the same delegate. It opens the quit confirmation only when
	/// no root object of that name exists, so repeated back presses do not stack windows.
	/// </summary>
	private static readonly BackKeyManager.OnBackKeyPressed backKeyHandler = () =>
	{
		if (GameObject.Find("/0106_ConfirmQuitWindowScene") == null)
		{
			WindowManager.Create().OpenWindowScene("0106_ConfirmQuitWindowScene", null);
		}
	};
	public UIWidget devLogo;
	public UITexture devLogoTexture;
	public UIWidget appLogo;
	public UITexture appLogoTexture;
	public UITexture copyrightTexture;
	public UIButton startBtn;
	public UILabel tapToStartLabel;

	public MasterDataLoader masterDataLoader;

	public AudioSource audioSource;

	/// <summary>
	/// Gets or sets マスターデータをロード済みなら<c>true</c>
	/// </summary>
	/// <value>マスターデータをロード済みで、<c>true</c></value>
	private static bool isAlreadyLoadedZipData;

	private LoadingIndicatorManager loadingManager;

	/// <summary>
	/// Starts ボタンクリックした場合:<c>true</c>
	/// </summary>
	/// <value>ボタンクリックした場合:<c>true</c></value>
	private bool isClickStartBtn;

	/// <summary>
	/// Set when a scene switch starts. The demo coroutine checks it before switching, and
	/// OnClickStartBtn ignores taps while it is set.
	/// </summary>
	private bool isTransitioning;

	private void Awake()
	{
		this.devLogo.alpha = 0;
		this.appLogo.alpha = 0;
	}
	
	public override void Start()
	{
		TextureLoader.LoadAndSetToUITexture(this.appLogoTexture, "Textures/Opening/app_logo.png", -1, -1);
		TextureLoader.LoadAndSetToUITexture(this.devLogoTexture, "Textures/Opening/dev_logo.png", -1, -1);
		TextureLoader.LoadAndSetToUITexture(this.copyrightTexture, "Textures/Opening/bramedexcopyright.png", -1, -1);
		base.Start();
		BGManager.Create();
		MasterVolumeManager.SetUp();
		GameCenterManager.BootLogin();

		IGAWorksManager igaWorksManager = IGAWorksManager.Instance;
		
		BackKeyManager.Push(backKeyHandler);
	}

	/// <summary>
	/// After a start tap the controller is destroyed. Otherwise, as when the demo timer opens the
	/// animation scene, it is only deactivated, and its state remains for the next Show.
	/// </summary>
	public override void Hide()
	{
		if (this.isClickStartBtn)
		{
			Destroy(this.gameObject);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	public override void Show()
	{
		this.isClickStartBtn = false;
		this.isTransitioning = false;
		this.gameObject.SetActive(true);
		if (isAlreadyLoadedZipData)
		{
			// マスターデータ取得済み
			this.startBtn.enabled = true;
			this.devLogo.alpha = 0;
			this.appLogo.alpha = 1;
			this.tapToStartLabel.alpha = 0;
			this.FadeInStartLabel();

			// デモ再生を起動
			this.StartCoroutine(this.PlayAdvertiseDemoAfter(15.0f));
		}
		else
		{
			this.startBtn.enabled = false;
			this.devLogo.alpha = 0;
			this.appLogo.alpha = 0;
			this.tapToStartLabel.alpha = 0;
			SoundDataManager.Instance.PlayLogoSE(this.audioSource);
			// iTween calls back by method name, so these strings must match UpdateDevLogoAlpha and
			// the other handlers exactly.
			iTween.ValueTo(
					this.gameObject,
					iTween.Hash(
						"from",	0.0f,
						"to", 1.0f,
						"time", 0.2f,
						"onupdate", "UpdateDevLogoAlpha"));
			this.StartCoroutine(this.FadeOutDevLogo());
		}
	}

	private void UpdateDevLogoAlpha(float val)
	{
		this.devLogo.alpha = val;
	}

	private System.Collections.IEnumerator FadeOutDevLogo()
	{
		// The wait starts together with the 0.2 s fade-in, so the logo stays fully visible for
		// about 1.0 s before the 0.3 s fade-out.
		yield return new WaitForSeconds(1.2f);

		iTween.ValueTo(
				this.gameObject,
				iTween.Hash(
					"from",	1.0f,
					"to", 0.0f,
					"time", 0.3f,
					"onupdate", "UpdateDevLogoAlpha",
					"oncomplete", "OnDevLogoTweenCompleted"));
	}
	
	private void OnDevLogoTweenCompleted()
	{
		this.FadeInAppLogo();
	}

	private void FadeInAppLogo()
	{
		iTween.ValueTo(
				this.gameObject,
				iTween.Hash(
					"from", 0.0f,
					"to", 1.0f,
					"time", 0.3f,
					"onupdate", "UpdateAppLogoAlpha",
					"oncomplete", "OnAppLogoTweenCompleted"));
	}
	
	private void UpdateAppLogoAlpha(float val)
	{
		this.appLogo.alpha = val;
	}

	/// <summary>
	/// Ons the app logo tween completed.
	/// </summary>
	private void OnAppLogoTweenCompleted()
	{
		// This controller is passed as the loader's event handler. The progress and completion
		// methods below are that handler side.
		this.masterDataLoader.RequestMaster(this);
		this.loadingManager = LoadingIndicatorManager.Create();
		this.loadingManager.Open();
	}

	private void FadeInStartLabel()
	{
		iTween.ValueTo(
				this.gameObject,
				iTween.Hash(
					"from", 0.0f,
					"to", 1.0f,
					"time", 0.8f,
					"onupdate", "UpdateStartLabelAlpha",
					"oncomplete", "OnStartLabelInCompleted"));
	}

	private void FadeOutStartLabel()
	{
		iTween.ValueTo(
				this.gameObject,
				iTween.Hash(
					"from", 1.0f,
					"to", 0.0f,
					"time", 0.6f,
					"onupdate", "UpdateStartLabelAlpha",
					"oncomplete", "OnStartLabelOutCompleted"));
	}
	
	private void UpdateStartLabelAlpha(float val)
	{
		this.tapToStartLabel.alpha = val;
	}

	/// <summary>
	/// Called on start label in completed.
	/// </summary>
	private void OnStartLabelInCompleted()
	{
		// The label pulses by alternating a 0.8 s fade-in with a 0.6 s fade-out, 1.4 s per cycle,
		// until a start tap sets isClickStartBtn.
		if (this.isClickStartBtn == false)
		{
			this.FadeOutStartLabel();
		}
	}

	/// <summary>
	/// Called on start label out completed.
	/// </summary>
	private void OnStartLabelOutCompleted()
	{
		if (this.isClickStartBtn == false)
		{
			this.FadeInStartLabel();
		}
	}
		
	/// <summary>
	/// マスター読み込み進捗１％毎
	/// </summary>
	/// <param name="percent">パーセント数</param>
	public void OnProgressLoadingMasterZip(int percent)
	{
		// RequestMaster runs before loadingManager is assigned, and LoadMasterZipComplete clears
		// it. Both null checks guard progress reported outside that window.
		if (this.loadingManager != null && this.loadingManager.Controller != null)
		{
			this.loadingManager.Controller.SetFukidashiPercent(percent);
		}
	}
	
	/// <summary>
	/// ふきだしを消す
	/// </summary>
	public void HideFukidashi()
	{
		if (this.loadingManager != null && this.loadingManager.Controller != null)
		{
			this.loadingManager.Controller.HideFukidashi();
		}
	}
	
	/// <summary>
	/// マスター読み込み完了
	/// </summary>
	/// <remarks>このメソッドをコールしたら、masterDataLoader は寿命が終わるので１シーンのライフサイクルの範囲内で１回だけコール可能です。</remarks>
	public void LoadMasterZipComplete()
	{
		MasterManager.Instance.Init();
		this.loadingManager.Close();
		this.loadingManager = null;
		isAlreadyLoadedZipData = true;
		AudioManager.Instance.PlayMenuBGM();
		this.FadeInStartLabel();
		
		// Starts a fresh 15 s idle timer; without a start tap it opens the opening animation
		// scene.
		this.StartCoroutine(this.PlayAdvertiseDemoAfter(15.0f));
		this.startBtn.enabled = true;
		
		if (DataManager.Instance.auth_key != null)
		{
			IapManager.Instance.SetUp();
		}
	}
	
	/// <summary>
	/// Raises the click start button event.
	/// </summary>
	public void OnClickStartBtn()
	{
		if (this.isTransitioning)
		{
			return;
		}

		this.startBtn.enabled = false;
		// Raising isTransitioning here makes later taps return early and stops a finishing demo
		// timer from switching scenes.
		this.isClickStartBtn = this.isTransitioning = true;
		this.StopCoroutine(this.PlayAdvertiseDemoAfter(0.0f));
		// Stops every running tween, including the label pulse, before the logo fade-out starts.
		iTween.Stop();
		this.tapToStartLabel.alpha = 0;
		
		iTween.ValueTo(
				this.gameObject,
				iTween.Hash(
					"from", 1.0f,
					"to", 0.0f,
					"time", 0.3f,
					"onupdate", "UpdateAppLogoAlpha",
					"oncomplete", "OnAppLogoAlphaOutCompleted"));
	}

	/// <summary>
	/// Raises the app logo alpha out completed event.
	/// </summary>
	public void OnAppLogoAlphaOutCompleted()
	{
		// With no auth key the flag is raised, so OpeningAnimationSceneController later goes to
		// the user submission scene.
		if (DataManager.Instance.auth_key == null)
		{
			// 初期設定
			OpeningAnimationSceneController.IsGoToInitial = true;
			this.GoChooseHowToStartScene();
		}
		else
		{
			// プレイデータあり
			RequestHelper.SendPushSetDeviceRequest(NCMBExtention.deviceToken(), null);

			var request = new GetUserDataRequest(response => {
					if (response.IsOk)
					{
						// トラッキング済み
						IGAWorksManager.Instance.trackStatus = IGATrackStatus.ALREADY;

						// フェードアウトして遷移
						var transition = NoEffectTransition.Create(0.1f, 0.1f);
						SceneManager.Instance.SwitchSceneController(
							"1500_TopScene", this, transition, null);
					}
					else
					{
						// On a failed user data fetch the logo is shown again, which also issues a
						// new master request, and the start button can be tapped again; the idle demo
						// timer starts anew once the master data is loaded.
						this.isClickStartBtn = this.isTransitioning = false;
						this.StopAllCoroutines();
						this.FadeInAppLogo();
					}
				});
			request.Load(true);
		}
	}
	
	/// <summary>
	/// 指定の時間経過後にデモ再生を行う
	/// </summary>
	/// <param name="sec">目標時間（秒）</param>
	private System.Collections.IEnumerator PlayAdvertiseDemoAfter(float sec)
	{
		float time = 0.0f;
		for (;;)
		{
			// Yielding first means at least one frame passes, even for a zero delay.
			yield return null;
			// Time accumulates only while the quit confirmation is closed. For example, 10 s idle,
			// then 30 s with the dialog open, then 5 s more reaches 15 s and ends the wait.
			if (!ConfirmQuitWindowSceneController.IsEnabled)
			{
				time += Time.deltaTime;
				if (time >= sec)
				{
					break;
				}
			}
		}

		// A start tap or another switch during the wait sets isTransitioning, and then nothing
		// happens here.
		if (this.isTransitioning == false)
		{
			this.GoOpeningAnimationScene();
		}
	}

	/// <summary>
	/// オープニングアニメーションシーンへ遷移
	/// </summary>
	private void GoOpeningAnimationScene()
	{
		// Marks the switch and stops all tweens so that no label or logo completion callback fires
		// during the transition.
		this.isTransitioning = true;
		iTween.Stop();
		var transition = NoEffectTransition.Create(0.1f, 0.1f);
		SceneManager.Instance.SwitchSceneController(
			"1301_0_OpeningAnimationScene", this, transition, null);
	}

	/// <summary>
	/// Chose how to start シーンに移動します。
	/// </summary>
	private void GoChooseHowToStartScene()
	{
		this.isTransitioning = true;
		iTween.Stop();
		var transition = NoEffectTransition.Create(0.1f, 0.1f);
		SceneManager.Instance.SwitchSceneController(
			"1309_ChooseContinueScene", this, transition, null);
	}
}
