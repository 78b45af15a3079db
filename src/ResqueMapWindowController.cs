/*
 * Shows the rescued target user on a map window that slides up from 1000 units below. After the
 * slide, the map blinks and a second later the OK button grows in from zero scale. The OK button
 * and the back key both close the window, which slides back down and reports the close.
 */
using UnityEngine;

public class ResqueMapWindowController : AbstractWindowController
{
	public GameObject container;
	public RescueMap rescueMap;
	public GameObject okBtn;
	
	private void Awake()
	{
		this.container.transform.localPosition = new Vector3(0f, -1000f, 0f);
	}
	
	public override void Show()
	{
		this.rescueMap.SetRescueTarget(DataManager.Instance.game.target_user);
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
		// The OK button starts at zero scale and stays invisible until WaitBlink scales it to full
		// size.
		this.okBtn.transform.localScale = Vector3.zero;
		BackKeyManager.Push(delegate
		{
			this.OnClickOkBtn();
		});
	}
	
	/// <summary>
	/// iTween calls this by the oncomplete name set in Show, so renaming it breaks the step to the
	/// blink and the OK button.
	/// </summary>
	public void OnShowComplete()
	{
		base.StartCoroutine(this.WaitBlink());
	}
	
	public override void Hide()
	{
		BackKeyManager.Pop();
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
		this.windowManager.OnCompleteCloseWindowScene();
		// Both references are cleared after the report, so OnClickOkBtn's null check makes any
		// later click do nothing.
		this.windowManager = null;
		this.container = null;
	}
	
	private System.Collections.IEnumerator WaitBlink()
	{
		this.rescueMap.StartBlink();
		yield return new WaitForSeconds(1f);
		iTween.ScaleTo(this.okBtn, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"time",
			0.1f,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.easeOutQuart
		}));
		TutorialImpl.ShowStageClearWorldMap();
		yield break;
	}
	
	public void OnClickOkBtn()
	{
		if (this.windowManager != null)
		{
			this.windowManager.CloseWindowScene();
		}
	}
}
