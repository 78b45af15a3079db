/*
 * A window that grows its container from zero scale on Show and shrinks it on Hide. After
 * shrinking, it notifies the window manager and drops its references.
 */
using UnityEngine;

public class TestWindowSceneController : AbstractWindowController
{
		public GameObject container;

		public override void Start()
		{
			// Zero scale hides the window until Show tweens it to 1 over half a second.
			container.transform.localScale = Vector3.zero;
		}

		public override void Show()
		{
			iTween.ScaleTo(container, iTween.Hash(
					"x", 1f,
					"y", 1f,
					"z", 1f,
					"time", 0.5f,
					"islocal", true
					));
		}

		public override void Hide()
		{
			iTween.ScaleTo(container, iTween.Hash(
					"x", 0.0001f,
					"y", 0.0001f,
					"z", 0.0001f,
					"time", 0.5f,
					"islocal", true,
					"oncompletetarget", gameObject,
					"oncomplete", "OnHideComplete"
					));
		}

		public void OnHideComplete()
		{
			windowManager.OnCompleteCloseWindowScene();
			windowManager = null;
			// container is cleared, so Show or Hide cannot run again on this instance after the
			// close.
			container = null;
		}

		public void OnClickCloseBtn()
		{
				windowManager.CloseWindowScene();
		}
}
