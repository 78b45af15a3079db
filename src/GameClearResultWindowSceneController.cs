/*
 * Shows the stage clear result: score, best score, stars, the helped user, and a hidden share card
 * of both players. It sends the player on to the menu or to the next stage. The container slides
 * up on Show and down on Hide, and iTween completion callbacks report the close to the window
 * manager. The static NextScene records which button closed the window, for the scene that opened
 * it. inputBlocker is raised during every async flow and lowered on each failure or finish path.
 * The friend request, stamina ad and screenshot share are extra flows started from buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameClearResultWindowSceneController : AbstractWindowController
{
	public enum NextSceneType
	{
		MENU,
		NEXT_STAGE
	}
	
	public GameObject container;
	public ProfileTexture photo;
	public UILabel helpedUserLabel;
	public MonsterViewController matchingMonsterView;
	public GameObject nextStageBtn;
	public GameObject friendBtn;
	public UILabel stageNameLabel;
	public UILabel scoreLabel;
	public UILabel bestScoreLabel;
	public UISprite[] starIcons;
	public UISprite helpFlagMain;
	public GameObject recoverStaminaBtn;
	public RenderTexture renderTextureTarget;
	public MonsterViewController userMonsterView;
	public MonsterViewController helpMonsterView;
	public UITexture shareLogoTexture;
	public UISprite userFlag;
	public UISprite helpFlag;
	public UILabel userNameLabel;
	public UILabel helpNameLabel;
	public ProfileTexture userTexture;
	public ProfileTexture helpTexture;
	public UISprite stageImage;
	public GameObject inputBlocker;
	private int nextStageIndex;
	private Texture2D screenshot;

	/// <summary>
	/// Static so the opening scene can read the choice after this window is gone. It is set before
	/// CloseWindowScene in both the menu and next stage handlers.
	/// </summary>
	public static GameClearResultWindowSceneController.NextSceneType NextScene
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Parks the panel off screen so it isn't visible before Show slides it in.
	/// </summary>
	private void Awake()
	{
		this.container.transform.localPosition = new Vector3(0f, -1000f, 0f);
	}
	
	public override void Show()
	{
		base.gameObject.SetActive(true);
		this.inputBlocker.SetActive(false);
		this.screenshot = null;
		TextureLoader.LoadAndSetToUITexture(this.shareLogoTexture, "Textures/logo_carryover.png", 232, 124);
		DataManager dataManager = DataManager.Instance;
		User myUser = dataManager.myUserData.user;
		User user = dataManager.game.target_user;
		this.matchingMonsterView.type = MonsterViewType.UISPRITE;
		this.matchingMonsterView.anchor = MonsterViewAnchor.UNDER;
		this.matchingMonsterView.SetMonsterId(user.EquippedMonsterId);
		this.matchingMonsterView.SetUIDepth(100);
		this.matchingMonsterView.SetScale(0.25f);
		this.helpedUserLabel.text = user.nick_name;
		this.photo.LoadImage(user.photo_url);
		CountryIdUtils.SetFlagSprite(this.helpFlagMain, user.country);
		GameClearResultWindowSceneController.SetUserInfoForShare(myUser, this.userMonsterView, this.userNameLabel, this.userFlag, this.userTexture, false);
		GameClearResultWindowSceneController.SetUserInfoForShare(user, this.helpMonsterView, this.helpNameLabel, this.helpFlag, this.helpTexture, true);
		int stage_id = GameSceneDataManager.Instance.selectedUserMission.stage_id;
		// Maps the stage to an area cover sprite. For example, stage_id 1 gives index 0 and sprite
		// cover_stage1. An index outside 0..7 leaves the sprite unchanged.
		int coverIndex = (stage_id - 1) / Const.AREA_STAGE_COUNT;
		if (0 <= coverIndex && coverIndex < 8)
		{
			this.stageImage.spriteName = "cover_stage" + (coverIndex + 1);
		}
		GameSceneDataManager gameSceneData = GameSceneDataManager.Instance;
		this.stageNameLabel.text = StageHelper.GetStageName(gameSceneData.selectedUserMission.stage_id);
		this.scoreLabel.text = GameSceneDataManager.Instance.totalScore.ToString();
		int totalScore = gameSceneData.totalScore;
		int best_score = gameSceneData.selectedUserMission.best_score;
		// The best score label shows the higher of the stored best and this run's score, so a new
		// record appears at once. For example, best 900 and this run 1200 show 1200.
		this.bestScoreLabel.text = Math.Max(best_score, totalScore).ToString();
		CommonButton.SetEnable(this.friendBtn, true);
		// Next stage is enabled only while the current stage index is below EnableStage.
		bool hasNextStage = gameSceneData.selectedStageIndex < DataManager.Instance.masterData.EnableStage;
		CommonButton.SetEnable(this.nextStageBtn, hasNextStage);
		// Fills the first rank stars and empties the rest. For example, rank 2 with three icons
		// gives fill, fill, empty.
		for (int i = 0; i < this.starIcons.Length; i++)
		{
			if (i < dataManager.gameScore.rank)
			{
				this.starIcons[i].spriteName = "star_fill";
			}
			else
			{
				this.starIcons[i].spriteName = "star_empty";
			}
		}
		TutorialImpl.ShowStageClearFriendRequest(this.friendBtn.GetComponent<UISprite>());
		// Reset to 1000 below before each slide, so a reopened window animates from the same start
		// as the first time.
		this.container.transform.localPosition = new Vector3(0f, -1000f, 0f);
		iTween.MoveTo(this.container, iTween.Hash(new object[]
		{
			"y",
			0f,
			"time",
			0.38f,
			"islocal",
			true,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"OnShowComplete",
			"easetype",
			iTween.EaseType.easeOutQuart
		}));
		BackKeyManager.Push(delegate
		{
			this.OnClickMenuBtn();
		});
	}
	
	/// <summary>
	/// The back key entry is popped first and the screenshot texture freed. The window then slides
	/// back down, and OnHideComplete reports the close.
	/// </summary>
	public override void Hide()
	{
		BackKeyManager.Pop();
		this.ReleaseScreenShot();
		iTween.MoveTo(this.container, iTween.Hash(new object[]
		{
			"y",
			-1000f,
			"time",
			0.36f,
			"islocal",
			true,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"OnHideComplete",
			"easetype",
			iTween.EaseType.easeInQuart
		}));
	}
	
	public void OnHideComplete()
	{
		if (this.windowManager != null)
		{
			this.windowManager.OnCompleteCloseWindowScene();
		}
	}
	
	/// <summary>
	/// Destroys the Texture2D explicitly, since texture memory isn't reclaimed just by dropping the
	/// reference.
	/// </summary>
	private void ReleaseScreenShot()
	{
		if (this.screenshot != null)
		{
			UnityEngine.Object.Destroy(this.screenshot);
			this.screenshot = null;
		}
	}
	
	/// <summary>
	/// Opens a second confirm after the friend request succeeded. The short wait gives the first
	/// confirm time to close. When this one closes, the next stage tutorial hint is shown and input
	/// is unblocked.
	/// </summary>
	private IEnumerator ShowFriendRequestSendWindow()
	{
		yield return new WaitForSeconds(0.1f);
		StringMaster stringMaster = MasterManager.Instance.stringMaster;
		ConfirmWindowManager manager = ConfirmWindowManager.Create();
		User helpedUser = DataManager.Instance.game.target_user;
		manager.SetOptions(stringMaster.GetStringByStringKey("TXT_F504C_FRIEND_SEND"), string.Format(stringMaster.GetStringByStringKey("TXT_F504C_ABOUT_FRIEND"), helpedUser.nick_name), false);
		manager.Open(delegate(bool ok)
		{
			TutorialImpl.ShowStageClearNextStage(this.nextStageBtn.GetComponent<UISprite>());
			this.inputBlocker.SetActive(false);
		});
		yield break;
	}
	
	public void OnClickNextStageBtn()
	{
		GameClearResultWindowSceneController.NextScene = GameClearResultWindowSceneController.NextSceneType.NEXT_STAGE;
		this.inputBlocker.SetActive(true);
		GameSceneDataManager gameSceneData = GameSceneDataManager.Instance;
		// Clamped to EnableStage. For example, selected index 5 with EnableStage 8 gives 6.
		this.nextStageIndex = Math.Min(gameSceneData.selectedStageIndex + 1, DataManager.Instance.masterData.EnableStage);
		ConfirmNextStageWindowSceneController.nextStageIndex = this.nextStageIndex;
		// Opens the next stage confirm window and reads its static okClicked when the window
		// closes. A cancel only unblocks input.
		WindowManager.Create().OpenWindowScene("1605_1_5_ConfirmNextStageWindowScene", delegate
		{
			if (!ConfirmNextStageWindowSceneController.okClicked)
			{
				this.inputBlocker.SetActive(false);
				return;
			}
			// Mission data is refreshed first, then a game start is requested. A failure at either
			// step unblocks input and keeps this window open.
			GetUserMissionRequest getUserMissionRequest = new GetUserMissionRequest(delegate(AbstractRequest.Response response)
			{
				if (!response.IsOk)
				{
					this.inputBlocker.SetActive(false);
					return;
				}
				GameStartRequest gameStartRequest = new GameStartRequest(false, false, false, delegate(AbstractRequest.Response gameStartResponse)
				{
					if (!gameStartResponse.IsOk)
					{
						this.inputBlocker.SetActive(false);
						return;
					}
					// Input stays blocked on success, because the window is closing and the scene
					// change follows.
					this.inputBlocker.SetActive(true);
					List<UserMission> userMissions = DataManager.Instance.userMissions;
					gameSceneData.selectedStageIndex = this.nextStageIndex;
					// userMissions is indexed from zero while stage indexes start at one. For
					// example, index 6 reads element 5.
					gameSceneData.selectedUserMission = userMissions[this.nextStageIndex - 1];
					gameSceneData.departureScene = DepatrureScene.SCENE_GAME_CLEAR;
					this.windowManager.CloseWindowScene();
				});
				gameStartRequest.Load(true);
			});
			getUserMissionRequest.Load(true);
		});
	}
	
	public void OnClickMenuBtn()
	{
		// NextScene is set before closing, because the opening scene reads it in its close
		// callback.
		GameClearResultWindowSceneController.NextScene = GameClearResultWindowSceneController.NextSceneType.MENU;
		this.inputBlocker.SetActive(true);
		this.windowManager.CloseWindowScene();
		// Range(0, 100) yields 0..99 and the test is <, so a ratio of 0 never shows an ad and 100
		// always shows one.
		if (!IapManager.Instance.EverPurchased && UnityEngine.Random.Range(0, 100) < DataManager.Instance.masterData.interstitial_ratio)
		{
			AdDisplayer adDisplayer = AdDisplayer.Create();
			adDisplayer.ShowInterstitial();
			adDisplayer.OnAdClosed += delegate
			{
				UnityEngine.Object.Destroy(adDisplayer.gameObject);
			};
		}
	}
	
	public void OnClickFriendBtn()
	{
		// Input is blocked while the confirm is open. The answer callback unblocks it, and blocks
		// it again only while the request result leads to the next dialog.
		this.inputBlocker.SetActive(true);
		StringMaster stringMaster = MasterManager.Instance.stringMaster;
		ConfirmWindowManager confirmWindowManager = ConfirmWindowManager.Create();
		User target_user = DataManager.Instance.game.target_user;
		confirmWindowManager.SetOptions(stringMaster.GetStringByStringKey("TXT_F504B_GET_FRIEND"), string.Format(stringMaster.GetStringByStringKey("TXT_F504B_SEND_FRIEND"), target_user.nick_name), true);
		confirmWindowManager.Open(delegate(bool ok)
		{
			this.inputBlocker.SetActive(false);
			if (ok)
			{
				RequestFriendRequest requestFriendRequest = new RequestFriendRequest(DataManager.Instance.game.target_user.user_id, delegate(AbstractRequest.Response response)
				{
					if (response.IsOk)
					{
						this.inputBlocker.SetActive(true);
						base.StartCoroutine(this.ShowFriendRequestSendWindow());
					}
					else
					{
						CommonButton.SetEnable(this.friendBtn, true);
						this.inputBlocker.SetActive(false);
					}
				});
				requestFriendRequest.Load(true);
				// The button is disabled once the request is sent. Only a failed response enables
				// it again.
				CommonButton.SetEnable(this.friendBtn, false);
			}
			else
			{
				// Declining the friend request moves the tutorial on to the next stage button.
				TutorialImpl.ShowStageClearNextStage(this.nextStageBtn.GetComponent<UISprite>());
			}
		});
	}
	
	public void OnClickRecoverStaminaBtn()
	{
		// After this confirm window closes, its static okClicked decides whether the stamina
		// reward ad plays.
		WindowManager.Create().OpenWindowScene("1605_1_3_RecoverStaminaConfirmWindowScene", delegate
		{
			if (SimpleConfirmWindowController.okClicked)
			{
				this.watchAd();
			}
		});
	}
	
	public void OnClickShareBtn()
	{
		this.inputBlocker.SetActive(true);
		IGAWorksManager.Instance.AdbrixTrackForShare();
		base.StartCoroutine(this.TakeScreenShotInRect());
	}
	
	/// <summary>
	/// Waits for the end of the frame so rendering is finished before pixels are read. Making the
	/// render texture active makes ReadPixels copy from it rather than from the screen. Apply
	/// uploads the copied pixels. The texture is freed again right after the share call.
	/// </summary>
	public IEnumerator TakeScreenShotInRect()
	{
		yield return new WaitForEndOfFrame();
		this.ReleaseScreenShot();
		this.screenshot = new Texture2D(this.renderTextureTarget.width, this.renderTextureTarget.height, TextureFormat.ARGB32, false);
		RenderTexture.active = this.renderTextureTarget;
		this.screenshot.ReadPixels(new Rect(0f, 0f, (float)this.renderTextureTarget.width, (float)this.renderTextureTarget.height), 0, 0);
		this.screenshot.Apply();
		StringMaster stringMaster = MasterManager.Instance.stringMaster;
		MMSocialPlugin.share(this.screenshot, stringMaster.GetStringByStringKey("TXT_SNS_SHARE"));
		this.inputBlocker.SetActive(false);
		this.ReleaseScreenShot();
		yield break;
	}
	
	/// <summary>
	/// Fills one side of the share card. The call sites pass flipH true for the helped user and
	/// false for the player, so only the helped user's monster is mirrored.
	/// </summary>
	private static void SetUserInfoForShare(User user, MonsterViewController monsterView, UILabel nameLabel, UISprite flagSprite, ProfileTexture profileTexture, bool flipH)
	{
		monsterView.type = MonsterViewType.UISPRITE;
		monsterView.anchor = MonsterViewAnchor.UNDER;
		monsterView.isFlipH = flipH;
		monsterView.SetMonsterId(user.EquippedMonsterId);
		monsterView.SetUIDepth(100);
		monsterView.SetScale(0.2f);
		nameLabel.text = user.nick_name;
		CountryIdUtils.SetFlagSprite(flagSprite, user.country);
		profileTexture.LoadImage(user.photo_url);
	}
	
	/// <summary>
	/// Turns off every child collider so the button can't be tapped, and dims every child sprite to
	/// half brightness.
	/// </summary>
	private void DisableRecoverStaminaButton()
	{
		BoxCollider[] colliders = this.recoverStaminaBtn.GetComponentsInChildren<BoxCollider>();
		for (int i = 0; i < colliders.Length; i++)
		{
			BoxCollider boxCollider = colliders[i];
			boxCollider.enabled = false;
		}
		UISprite[] sprites = this.recoverStaminaBtn.GetComponentsInChildren<UISprite>();
		for (int j = 0; j < sprites.Length; j++)
		{
			UISprite sprite = sprites[j];
			sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
	}
	
	/// <summary>
	/// Pauses game time, stops menu music and blocks input while the ad plays. onMMAdSucceed and
	/// onMMAdFailed undo all three.
	/// </summary>
	private void watchAd()
	{
		Time.timeScale = 0f;
		AudioManager.Instance.StopMenuBGM();
		this.inputBlocker.SetActive(true);
		MMAdManagerPlugin.show(base.name);
		IGAWorksManager.Instance.AdbrixTrackForWatchAd();
	}
	
	/// <summary>
	/// After the ad succeeds, the stamina recovery request is sent. On success the recovered window
	/// is shown, and once it closes the recover button is disabled. On failure only input is
	/// unblocked.
	/// </summary>
	private void onMMAdSucceed()
	{
		Time.timeScale = 1f;
		AudioManager.Instance.PlayMenuBGM();
		this.inputBlocker.SetActive(false);
		RequestHelper.SendRecoverStamina(delegate(AbstractRequest.Response response)
		{
			if (response.IsOk)
			{
				WindowManager.Create().OpenWindowScene("1605_1_4_StaminaRecoveredWindowScene", delegate
				{
					this.inputBlocker.SetActive(false);
					this.DisableRecoverStaminaButton();
				});
			}
			else
			{
				this.inputBlocker.SetActive(false);
			}
		});
	}
	
	/// <summary>
	/// A failed ad restores time, music and input, and grants no stamina.
	/// </summary>
	private void onMMAdFailed(string reason)
	{
		Time.timeScale = 1f;
		AudioManager.Instance.PlayMenuBGM();
		this.inputBlocker.SetActive(false);
	}
	
	private void onMMAdDidAppear()
	{
	}
}
