/*
 * Test scene controller that shows and hides by activating its object. Its buttons pop back, open
 * a test window or push another test scene, and each scene change uses a no-effect transition set
 * up with 0.5 and 0.5.
 */
using UnityEngine;

public class Test2SceneController : AbstractController
{
		// コントローラを表示
		public override void Show()
		{
			Debug.Log ("Show");
			gameObject.SetActive(true);
		}
		
		// コントローラを非表示
		public override void Hide()
		{
			Debug.Log ("Hide");
			gameObject.SetActive (false);
		}

		public void OnClickBackBtn()
		{
			// Each press creates a new GameObject named Transition to host the transition
			// component, which is then handed to SceneManager.
			GameObject transitionObj = new GameObject("Transition");
			NoEffectTransition transition = transitionObj.AddComponent<NoEffectTransition>();
			transition.Init(0.5f, 0.5f);
			SceneManager.Instance.PopSceneController(transition, null);
		}

		public void OnClickOpenWindowBtn()
		{
			WindowManager.Create().OpenWindowScene("0003_TestWindowScene", null);
		}

		public void OnClickSceneBtn()
		{
			GameObject transitionObj = new GameObject("Transition");
			NoEffectTransition transition = transitionObj.AddComponent<NoEffectTransition>();
			transition.Init(0.5f, 0.5f);
			SceneManager.Instance.PushSceneController("0004_Test4Scene", transition, null);
		}
}
