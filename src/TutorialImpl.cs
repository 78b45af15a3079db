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
