/*
 * Runs the stage clear sequence. It refreshes user data, opens the rescue map window, then the
 * result window. When the result window closes, it routes by that window's static NextScene. MENU
 * switches to the top scene. NEXT_STAGE pops back to the stage info scene if it is on the stack,
 * or else pushes a new one.
 */
using UnityEngine;

public class GameClearSceneController : AbstractController
{
	public override void Show()
	{
		base.gameObject.SetActive(true);
		GetUserDataRequest getUserDataRequest = new GetUserDataRequest(delegate(AbstractRequest.Response response)
		{
			// The response isn't checked, so the windows open whether or not the refresh
			// succeeded.
			WindowManager.Create().OpenWindowScene("1605_1_1_ResqueMapWindowScene", delegate
			{
				WindowManager.Create().OpenWindowScene("1605_1_2_GameClearResultWindowScene", delegate
				{
					switch (GameClearResultWindowSceneController.NextScene)
					{
					case GameClearResultWindowSceneController.NextSceneType.MENU:
					{
						NoEffectTransition nextSceneEffect = NoEffectTransition.Create(0.1f, 0.1f);
						SceneManager.Instance.SwitchSceneController("1500_TopScene", this, nextSceneEffect, null);
						break;
					}
					case GameClearResultWindowSceneController.NextSceneType.NEXT_STAGE:
					{
						NoEffectTransition nextSceneEffect = NoEffectTransition.Create(0.1f, 0.1f);
						if (!SceneManager.Instance.PopToTargetSceneController("1602_StageInfoScene", nextSceneEffect, null))
						{
							SceneManager.Instance.PushSceneController("1602_StageInfoScene", nextSceneEffect, null);
						}
						break;
					}
					}
				});
			});
		});
		getUserDataRequest.Load(true);
		AchievementManager.RequestAchievement();
	}
	
	public override void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
