/*
 * Offers the player several ways forward. They can spend a MIRACLE_CLEAR item to have the stage
 * counted as cleared, or go to the shop if they have none. They can retry through the stage info
 * scene, return to the top scene, or invite a Facebook friend to recover stamina. A banner ad is
 * shown while the screen is idle, removed whenever a dialog or flow takes over, and restored when
 * it ends. Show registers a Facebook connect callback and a back key entry that Hide removes, so
 * the two must be called in pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameContinueSceneController : AbstractController
{
	public GameObject retryBtn;
	public GameObject menuBtn;
	public UILabel stageNameLabel;
	public UILabel boostNumLabel;
	public GameObject inviteBtn;
	public GameObject cover;
	public GameObject boostEffect;
	public FriendListCell friendListCell;
	public Camera camera;
	public Transform bannerCenter;
	/// <summary>
	/// The delegate is kept in a field so Hide can remove the same instance that Show added.
	/// </summary>
	private FacebookUtil.OnConnectedCallback onConnectedCallback;
	private AdDisplayer adDisplayer;

	private void Awake()
	{
		this.boostEffect.SetActive(false);
		FacebookUtil.Prepare();
	}
	
	public override void Show()
	{
		base.gameObject.SetActive(true);
		this.cover.SetActive(false);
		CommonButton.SetEnable(this.inviteBtn, true);
		// When Facebook reports a successful connection, the flow goes straight on to choosing a
		// friend to invite.
		this.onConnectedCallback = delegate(bool success)
		{
			if (success)
			{
				this.ChooseInvitableFriend();
			}
		};
		FacebookUtil.Instance.AddOnConnectedCallback(this.onConnectedCallback);
		User target_user = DataManager.Instance.game.target_user;
		this.friendListCell.SetData(target_user, 0);
		GetUserDataRequest getUserDataRequest = new GetUserDataRequest(delegate(AbstractRequest.Response response)
		{
			if (response.IsOk)
			{
				this.cover.SetActive(false);
			}
		});
		getUserDataRequest.Load(true);
		// The label shows how many MIRACLE_CLEAR items the player owns.
		int itemCount = DataUtils.GetItemCount(ItemId.MIRACLE_CLEAR);
		StringMaster stringMaster = MasterManager.Instance.stringMaster;
		this.boostNumLabel.text = string.Format(stringMaster.GetStringByStringKey("TXT_F502E_HOW_MANY"), itemCount);
		CommonButton.SetEnable(this.retryBtn, true);
		this.stageNameLabel.text = StageHelper.GetStageName(GameSceneDataManager.Instance.selectedUserMission.stage_id);
		this.ShowBannerAd(true);
		BackKeyManager.Push(delegate
		{
			this.OnClickMenuBtn();
		});
	}
	
	public override void Hide()
	{
		FacebookUtil.Instance.RemoveOnConnectedCallback(this.onConnectedCallback);
		this.ShowBannerAd(false);
		BackKeyManager.Pop();
		base.gameObject.SetActive(false);
		this.boostEffect.SetActive(false);
	}
	
	/// <summary>
	/// The one second delay leaves the boost effect on screen before the clear scene is pushed.
	/// </summary>
	private IEnumerator GoGameClearScene()
	{
		yield return new WaitForSeconds(1f);
		NoEffectTransition transition = NoEffectTransition.Create(0.1f, 0.1f);
		SceneManager.Instance.PushSceneController("1605_1_GameClearScene", transition, null);
		yield break;
	}
	
	public void OnClickBoostClearBtn()
	{
		this.ShowBannerAd(false);
		int itemCount = DataUtils.GetItemCount(ItemId.MIRACLE_CLEAR);
		// With at least one item the player confirms using it. With none the player is offered the
		// item shop. Either dialog restores the banner when declined.
		if (itemCount > 0)
		{
			StringMaster stringMaster = MasterManager.Instance.stringMaster;
			ConfirmWindowManager confirmWindowManager = ConfirmWindowManager.Create();
			confirmWindowManager.SetOptions(stringMaster.GetStringByStringKey("TXT_F504A_MIRACLE"), stringMaster.GetStringByStringKey("TXT_F504A_ABOUT_MIRACLE"), true);
			confirmWindowManager.Open(delegate(bool ok)
			{
				if (ok)
				{
					// The boost flag is set before the score request. The response isn't checked,
					// so the cover, effect and clear scene follow either way.
					GameSceneDataManager.Instance.isBoostClear = true;
					SetGameScoreRequest setGameScoreRequest = new SetGameScoreRequest(true, true, GameSceneDataManager.Instance.totalScore, 0, new List<int>(), 0, delegate(AbstractRequest.Response response)
					{
						this.cover.SetActive(true);
						this.boostEffect.SetActive(true);
						base.StartCoroutine(this.GoGameClearScene());
					});
					setGameScoreRequest.Load(true);
				}
				else
				{
					this.ShowBannerAd(true);
				}
			});
		}
		else
		{
			ConfirmWindowManager confirmWindowManager = ConfirmWindowManager.Create();
			StringMaster stringMaster = MasterManager.Instance.stringMaster;
			confirmWindowManager.SetOptions(stringMaster.GetStringByStringKey("TXT_F504A_NO_MIRACLE"), stringMaster.GetStringByStringKey("TXT_F504A_BUY_MIRACLE"), true);
			confirmWindowManager.Open(delegate(bool ok)
			{
				if (ok)
				{
					// The shop is opened preselected on the item shop and the MIRACLE_CLEAR item,
					// through static fields the shop reads.
					ShopSceneController.navigateTo = ShopSceneController.NavigateTo.ITEM_SHOP;
					ItemShopWindowController.initialSelectedItemId = ItemId.MIRACLE_CLEAR;
					NoEffectTransition nextSceneEffect = NoEffectTransition.Create(0.1f, 0.1f);
					SceneManager.Instance.PushSceneController("1801_ShopScene", nextSceneEffect, null);
				}
				else
				{
					this.ShowBannerAd(true);
				}
			});
		}
	}
	
	public void OnClickRetryBtn()
	{
		NoEffectTransition nextSceneEffect = NoEffectTransition.Create(0.1f, 0.1f);
		// Reuses an existing stage info scene on the stack, and pushes a new one only if there is
		// none.
		if (!SceneManager.Instance.PopToTargetSceneController("1602_StageInfoScene", nextSceneEffect, null))
		{
			SceneManager.Instance.PushSceneController("1602_StageInfoScene", nextSceneEffect, null);
		}
	}
	
	public void OnClickMenuBtn()
	{
		this.GoToTopScene();
		// Same interstitial rule as the result window: players who never purchased see it when
		// Random.Range(0, 100), which gives 0..99, is below the ratio.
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
	
	public void OnClickInviteBtn()
	{
		if (!FacebookUtil.Instance.IsConnected)
		{
			this.cover.SetActive(true);
			// The login callback only lifts the cover. Going on to pick a friend is left to the
			// connected callback registered in Show.
			FacebookUtil.Instance.Login(delegate(string error)
			{
				this.cover.SetActive(false);
			});
		}
		else
		{
			this.ChooseInvitableFriend();
		}
	}
	
	private void ChooseInvitableFriend()
	{
		// The cover blocks input and the banner is removed until onSceneComplete restores both.
		this.cover.SetActive(true);
		this.ShowBannerAd(false);
		OnSceneComplete onSceneComplete = delegate
		{
			this.ShowBannerAd(true);
			this.cover.SetActive(false);
		};
		StringMaster stringMaster = MasterManager.Instance.stringMaster;
		string title = stringMaster.GetStringByStringKey("TXT_J1F_INVITE_TITLE");
		string message = stringMaster.GetStringByStringKey("TXT_J1F_INVITE_MESSAGE");
		FacebookUtil.Instance.SendInvitation(title, message, null, delegate(string error, bool cancelled, JsonNode result)
		{
			// Nothing is rewarded unless there was no error, the dialog wasn't cancelled and its
			// "to" list names at least one recipient.
			if (error != null || cancelled || result["to"].Count <= 0)
			{
				onSceneComplete();
				return;
			}
			RequestHelper.SendRecoverStaminaFriend(delegate(AbstractRequest.Response response)
			{
				if (response.IsOk)
				{
					// After one rewarded invite the button stays disabled. The recovered window's
					// close runs onSceneComplete.
					CommonButton.SetEnable(this.inviteBtn, false);
					WindowManager.Create().OpenWindowScene("1605_1_4_StaminaRecoveredWindowScene", onSceneComplete);
				}
				else
				{
					onSceneComplete();
				}
			});
		});
	}
	
	private void GoToTopScene()
	{
		NoEffectTransition nextSceneEffect = NoEffectTransition.Create(0.1f, 0.1f);
		SceneManager.Instance.SwitchSceneController("1500_TopScene", this, nextSceneEffect, null);
	}
	
	/// <summary>
	/// A toggle that is safe to repeat. Showing with a banner present does nothing, and hiding with
	/// none does nothing. The field is cleared on hide so the next show creates a new displayer.
	/// </summary>
	private void ShowBannerAd(bool show)
	{
		if (show)
		{
			if (this.adDisplayer == null)
			{
				this.adDisplayer = AdDisplayer.Create();
				this.adDisplayer.ShowBanner(EnvironmentConstant.BANNER_GAME_CLEAR_PUBLISHER_ID, CameraHelper.CalcScreenPositionFromWorld(this.camera, this.bannerCenter.position), new Vector2(0.5f, 0.5f));
			}
		}
		else if (this.adDisplayer != null)
		{
			this.adDisplayer.RemoveBanner();
			UnityEngine.Object.Destroy(this.adDisplayer.gameObject);
			this.adDisplayer = null;
		}
	}
}
