/*
 * Presents a newly gained leader monster. Show slides the UI container up with iTween, moves the
 * tk2d camera from y 15 to 0 and z -20 alongside it, sets up the monster animation and name from
 * the gained id, fades in the OK button and plays a jingle. OK records the departure popup and
 * closes. Hide slides both the container and the camera away, and OnHideComplete runs when the
 * container's slide ends to reset the button and report the close.
 */
using UnityEngine;

public class GetNewLeaderWindowSceneController : AbstractWindowController {
	public GameObject container;
	public GameObject okBtn;
	public MonsterViewController monsterView;
	public UILabel monsterNameLabel;
	public tk2dCamera tk2dCam;
	public AudioSource audioSrc;

	void Awake() {
		container.transform.localPosition = new Vector3( 0, -1000, 0 );
		// The camera and the button start in the same state that Show resets them to.
		tk2dCam.transform.localPosition = new Vector3( 0f, 15f, 0f );
		okBtn.SetActive( false );
		okBtn.GetComponent<UIButton>().defaultColor = Color.clear;
		okBtn.GetComponent<UIButton>().enabled = true;
	}

	public override void Show() {
		var gainedLeader = GameSceneDataManager.Instance.gainedMonsterId;

		container.transform.localPosition = new Vector3( 0, -1000, 0 );
		iTween.MoveTo(container, iTween.Hash( "y", 0
		                                     , "time", 0.32
		                                     , "islocal", true
		                                     , "oncompletetarget", gameObject
		                                     , "easetype", iTween.EaseType.easeOutQuart));
		
		tk2dCam.transform.localPosition = new Vector3( 0, 15f, 0 );
		iTween.MoveTo(tk2dCam.gameObject, iTween.Hash( "y", 0f
		                                              , "z", -20f 
		                                              , "time", 0.32
		                                              , "islocal", true
		                                              , "oncompletetarget", tk2dCam.gameObject
		                                              , "easetype", iTween.EaseType.easeOutQuart));
		
		monsterView.type = MonsterViewType.SSANIMATION;
		monsterView.anchor = MonsterViewAnchor.CENTER;
		monsterView.SetMonsterId( gainedLeader );
		monsterView.SetScale(0.7f);
		monsterView.gameObject.SetActive( true );
		// The name key is the prefix joined with the id's integer value, so each monster id needs
		// a matching string entry.
		monsterNameLabel.text = MasterManager.Instance.stringMaster.GetStringByStringKey( Const.STR_KEY_MONSTER_NAME_ + (int)gainedLeader );
		// fade
		okBtn.SetActive( true );
		// fade in
		Go.to (okBtn.GetComponent<UISprite>(), 0.1f, new GoTweenConfig ().colorProp ("color", Color.white).onComplete(onAlphaInComp));
		okBtn.GetComponent<UIButton>().enabled = true;

		SoundDataManager.Instance.PlayJingleNewMonster (audioSrc);
		gameObject.SetActive( true );
	}

	public override void Hide() {
		iTween.MoveTo(container, iTween.Hash( "y", -1000
		                                     , "time", 0.3
		                                     , "islocal", true
		                                     , "oncompletetarget", gameObject
		                                     , "oncomplete", "OnHideComplete"
		                                     , "easetype", iTween.EaseType.easeInQuart));
		
		// The camera goes to y 10 rather than 15, with no callback; Show sets it to 15 again
		// before its next slide.
		iTween.MoveTo(tk2dCam.gameObject, iTween.Hash( "y", 10f
		                                              , "time", 0.2
		                                              , "islocal", true
		                                              , "oncompletetarget", tk2dCam.gameObject
		                                              , "easetype", iTween.EaseType.easeInQuart));
	}

	private void OnHideComplete() {
		gameObject.SetActive( false );
		okBtn.SetActive( false );
		okBtn.GetComponent<UIButton>().defaultColor = Color.clear;
		// Re-enabled because onClickOkBtn disabled it, so the next Show finds the button usable.
		okBtn.GetComponent<UIButton>().enabled = true;
		windowManager.OnCompleteCloseWindowScene();
	}

	void onAlphaInComp(AbstractGoTween gt)
	{
		okBtn.GetComponent<UIButton>().defaultColor = Color.white;
	}

	// ------------------------------
	public void onClickOkBtn() {
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_GET_LEADERMONS;
		windowManager.CloseWindowScene();
		// Disabled after the close request so the button stops reacting until OnHideComplete
		// re-enables it.
		okBtn.GetComponent<UIButton>().enabled = false;
	}
}
