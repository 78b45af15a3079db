/*
 * A window that slides its container in from 1000 units below and back out again. When the
 * slide-out ends, it tells the window manager the close has finished and drops its references.
 */
using UnityEngine;

public class ShowPasswordController : AbstractWindowController
{
		public GameObject container;

		void Awake ()
		{
				container.transform.localPosition = new Vector3 (0f, -1000f, 0f);
		}

		public override void Show()
		{
				// Resetting to the off-screen start makes every Show slide from the same place.
				container.transform.localPosition = new Vector3 (0f, -1000f, 0f);
			    iTween.MoveTo(container, iTween.Hash(
						"y", 0f,
						"time", 0.38f,
						"islocal", true,
						"oncompletetarget", gameObject,
						"oncomplete", "OnShowComplete",
						"easetype", iTween.EaseType.easeOutQuart
				));
		}

		public void OnShowComplete()
		{
		}

		public override void Hide()
		{
				iTween.MoveTo(container, iTween.Hash(
						"y", -1000f,
						"time", 0.36f,
						"islocal", true,
						"oncompletetarget", gameObject,
						"oncomplete", "OnHideComplete",
						"easetype", iTween.EaseType.easeInQuart
				));
		}

		public void OnHideComplete()
		{
				windowManager.OnCompleteCloseWindowScene();
				// The references are cleared only after the manager has been notified, so this
				// window is unusable once closed.
				windowManager = null;
				container = null;
		}

		public void OnClickOkBtn()
		{
				windowManager.CloseWindowScene();
		}
}
