/*
 * A simple notice window. Show activates it and maps the back key to cancel. Hide pops that back
 * key entry, deactivates the window and reports completion to the window manager. The OK and
 * cancel buttons both just ask the manager to close.
 */
using UnityEngine;

public class BoostClearWindowSceneController : AbstractWindowController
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
		this.windowManager.CloseWindowScene();
	}
}
