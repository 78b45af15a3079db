/*
 * A confirm window. Show activates it and maps the back key to cancel. Hide pops that entry,
 * deactivates the window and tells the window manager the close is complete.
 */
using UnityEngine;

public class BoostConfirmWindowSceneController : AbstractWindowController
{
	public override void Show()
	{
		base.gameObject.SetActive(true);
		BackKeyManager.Push(delegate
		{
			this.onClickCancelBtn();
		});
	}
	
	public override void Hide()
	{
		BackKeyManager.Pop();
		base.gameObject.SetActive(false);
		this.windowManager.OnCompleteCloseWindowScene();
	}
	
	public void onClickCancelBtn()
	{
		this.windowManager.CloseWindowScene();
	}
	
	public void onClickOkBtn()
	{
	}
}
