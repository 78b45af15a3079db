using UnityEngine;

/// <summary>
/// The tutorial's hints, one member a screen. A hint shows only while its TutorialStep is not done,
/// and the step is saved once the hint has been seen.
/// </summary>
public class TutorialImpl {

	/// <summary>
	/// Sign-up: how to fill in the form. It comes before the home screen, in category 0, the
	/// category of TutorialStep.NONE.
	/// </summary>
	public static void ShowInitialUserRegistration() {
		ShowMessage(TutorialStep.NONE, "TXT_TUTORIAL_USER_REGISTRATION");
	}

	/// <summary>
	/// Top: the arrow on the game button, the first time.
	/// </summary>
	public static void ShowTopScene(UISprite gameBtn) {
		ShowArrow(TutorialStep.TOP, gameBtn);
	}

	/// <summary>
	/// A blinking arrow on the sprite, drawn just above it, while the step is not done; the step is
	/// then saved. Null when the step was done before.
	/// </summary>
	private static GameObject ShowArrow(TutorialStep step, UISprite sprite) {
		if (TutorialManager.HaveStepDone(step)) {
			return null;
		}
		var arrow = new GameObject("TutorialArrow");
		arrow.transform.parent = sprite.transform;
		arrow.transform.localPosition = new Vector3(0f, sprite.height, 0f);
		arrow.transform.localScale = Vector3.one;
		var arrowSprite = arrow.AddComponent<UISprite>();
		arrowSprite.atlas = sprite.atlas;
		arrowSprite.spriteName = "tutorial_arrow";
		arrowSprite.depth = sprite.depth + 1;
		arrow.AddComponent<TutorialArrowController>();
		TutorialManager.SaveStepDone(step);
		return arrow;
	}

	private static void ShowMessage(TutorialStep step, string stringKey) {
		if (TutorialManager.HaveStepDone(step)) {
			return;
		}
		var message = MasterManager.Instance.stringMaster.GetStringByStringKey(stringKey);
		ConfirmWindowManager.ShowMessageDialog(message, () => {
			TutorialManager.SaveStepDone(step);
		});
	}
}
