/*
 * Lets the player choose between starting fresh and continuing an existing account. Show activates
 * the screen and loads a logo texture. Back pops this scene, and each choice switches to another
 * scene with no transition effect.
 */
using UnityEngine;

public class ChooseContinueController : AbstractController {
    public UITexture texture;

	public override void Show() {
		gameObject.SetActive (true);
        TextureLoader.LoadAndSetToUITexture(texture, "Textures/logo_carryover.png");
    }

	public override void Hide() {
        gameObject.SetActive(false);
    }

    public void OnClickBackBtn(){
		var transition = NoEffectTransition.Create ();
        SceneManager.Instance.PopSceneController(transition, null);
    }

    public void OnClickFromBeginning(){
        var transition = NoEffectTransition.Create();
        if (BuildConfig.REGION == BuildConfig.Region.KOREA){
            SceneManager.Instance.SwitchSceneController("1301_SubmitUserScene", this, transition, null);
        } else {
            SceneManager.Instance.SwitchSceneController("1301_0_OpeningAnimationScene", this, transition, null);
        }
	    // This is set only on the start-fresh path, after the scene switch call. The continue and
	    // back paths leave the tracking status unchanged.
	    IGAWorksManager.Instance.trackStatus = IGATrackStatus.NEW;
    }

    public void OnClickFromContinue(){
        var transition = NoEffectTransition.Create();
        SceneManager.Instance.SwitchSceneController("1308_SubmitContinueScene", this, transition, null);
    }
}
