/*
 * Asks the player whether to go on to the next stage, showing that stage's name and a banner ad
 * while the window is open. Static fields carry data in and out: the opener sets nextStageIndex
 * before opening, and reads okClicked in the close callback. Show resets okClicked, so an answer
 * from an earlier opening is never read.
 */
using System;
using UnityEngine;

public class ConfirmNextStageWindowSceneController : AbstractWindowController
{
	private const float ANIME_TIME = 0.3f;
	public Camera camera;
	public Transform bannerCenter;
	public UILabel messageLabel;
	public static int nextStageIndex;
	public static bool okClicked;
	private AdDisplayer adDisplayer;
	
	public override void Show()
	{
		ConfirmNextStageWindowSceneController.okClicked = false;
		StringMaster stringMaster = MasterManager.Instance.stringMaster;
		this.messageLabel.text = string.Format(stringMaster.GetStringByStringKey("TXT_F502D_GO_NEXT"), StageHelper.GetStageName(ConfirmNextStageWindowSceneController.nextStageIndex));
		this.adDisplayer = AdDisplayer.Create();
		// The banner is centered on the screen position of bannerCenter, projected through this
		// window's camera.
		this.adDisplayer.ShowBanner(EnvironmentConstant.BANNER_GAME_CLEAR_PUBLISHER_ID, CameraHelper.CalcScreenPositionFromWorld(this.camera, this.bannerCenter.position), new Vector2(0.5f, 0.5f));
		BackKeyManager.Push(delegate
		{
			this.OnClickCancelBtn();
		});
	}
	
	public override void Hide()
	{
		// Each Show creates a new AdDisplayer and this destroys it, so Show and Hide have to be
		// called in pairs.
		this.adDisplayer.RemoveBanner();
		UnityEngine.Object.Destroy(this.adDisplayer.gameObject);
		BackKeyManager.Pop();
		if (this.windowManager != null)
		{
			this.windowManager.OnCompleteCloseWindowScene();
		}
	}
	
	public void OnClickOkBtn()
	{
		ConfirmNextStageWindowSceneController.okClicked = true;
		if (this.windowManager != null)
		{
			this.windowManager.CloseWindowScene();
		}
	}
	
	public void OnClickCancelBtn()
	{
		ConfirmNextStageWindowSceneController.okClicked = false;
		if (this.windowManager != null)
		{
			this.windowManager.CloseWindowScene();
		}
	}
}
