using UnityEngine;

public class RescueMonsterSceneController : AbstractWindowController
{
	public GameObject rescueMap;
	public MonsterViewController helpMonsterView;

	public UISprite helpContainerSprite;
	public UILabel helpNameLabel;
	public UISprite helpFlagSprite;
	public ProfileTexture photo;
	public GameObject cover;

	public GameObject reloadBtn;

	public GameObject container;
	public tk2dCamera tk2dCam;

	public static bool isNeedStartRequest = true;

	private enum GameStartRequestType
	{
		NORMAL,
		MONSTER_ONLY,
		RELOAD_BY_ITEM,
		RELOAD_BY_AD
	}

	/// <summary>
	/// The reload kind is kept in a field so the asynchronous response handler can tell whether to
	/// spend an item.
	/// </summary>
	private GameStartRequestType gameStartRequestType = GameStartRequestType.NORMAL;

	public void Awake (){
		container.transform.localPosition = new Vector3 (0, -1000, 0);
		// The camera starts 15 units up so that Show can lower it into place.
		tk2dCam.transform.localPosition = new Vector3 (0, 15, 0);
	}

	public override void Start (){
		MMAdManagerPlugin.mopubInit (getMopubUnityAdUnitID ());
	}
	
	public override void Show () {
		ShowHelpMons (false);
		photo.Reset ();
		
		SetReloadButtonState ();
		SetUpUi ();

		container.transform.localPosition = new Vector3 (0, -1000, 0);
		iTween.MoveTo (container, 
		               iTween.Hash (
			"y", 0,
			"time", 0.38f, 
			"islocal", true,
			"oncompletetarget", this.gameObject,
			"oncomplete", "OnShowComplete",
			"easetype", iTween.EaseType.easeOutQuart));

		tk2dCam.transform.localPosition = new Vector3 (0, 15, 0);
		// The camera drops from y 15 to 0 and to z -20, a little faster than the container slides
		// up.
		iTween.MoveTo (tk2dCam.gameObject, 
		               iTween.Hash (
			"y", 0, "z", -20,
			"time", 0.32f, 
			"islocal", true,
			"oncompletetarget", tk2dCam.gameObject,
			"easetype", iTween.EaseType.easeOutQuart));

		BackKeyManager.Push (delegate{
			OnClickOkBtn();
		});
	}
	
	public void OnShowComplete () {
		TutorialImpl.ShowHelpMonster (helpContainerSprite);
	}
	
	public override void Hide () {
		BackKeyManager.Pop ();
		iTween.MoveTo (container, 
		               iTween.Hash (
			"y", -1000,
			"time", 0.36f, 
			"islocal", true,
			"oncompletetarget", this.gameObject,
			"oncomplete", "OnHideComplete",
			"easetype", iTween.EaseType.easeInQuart));
		
		// On hide, the camera moves up to y 10 while the container slides down.
		iTween.MoveTo (tk2dCam.gameObject, 
		               iTween.Hash (
			"y", +10, 
			"time", 0.36f, 
			"islocal", true,
			"oncompletetarget", tk2dCam.gameObject,
			"easetype", iTween.EaseType.easeInQuart));
	}
	
	public void OnHideComplete () {
		windowManager.OnCompleteCloseWindowScene ();
		windowManager = null;
		container = null;
	}
	
	private void RequestGameStart(GameStartRequestType type)
	{
		gameStartRequestType = type;

		// One flag is true for each reload or monster-only type, and none is true for NORMAL.
		bool itemReloadFlag = type == GameStartRequestType.RELOAD_BY_ITEM;
		bool adReloadFlag = type == GameStartRequestType.RELOAD_BY_AD;
		bool monsterOnlyFlag = type == GameStartRequestType.MONSTER_ONLY;
		GameStartRequest request = new GameStartRequest (itemReloadFlag, adReloadFlag, monsterOnlyFlag,
			delegate(AbstractRequest.Response response) {
			if (response.IsOk) {
				
				if(gameStartRequestType == GameStartRequestType.RELOAD_BY_ITEM){
					// The item is deducted locally only after an OK response; the ad path spends
					// nothing.
					DataUtils.SpendItemByItemId (ItemId.RELOAD);
				}
				
				// The cover stays active until the completed window closes. Then the UI is rebuilt
				// from dataManager.game.target_user.
				WindowManager.Create ().OpenWindowScene ("1602_2_1_3_ReloadCompletedWindowScene" ,delegate {
					cover.SetActive(false);
					SetUpUi();
				});
			}else{
				// On failure the cover is removed and the helper monster is shown again; no
				// message is shown.
				cover.SetActive(false);
				ShowHelpMons (true);
			}
		});
		request.Load (true);
	}

	private void SetUpUi(){
		DataManager dataManager = DataManager.Instance;
		User user = dataManager.game.target_user;

		helpNameLabel.text = user.nick_name;
		helpMonsterView.type = MonsterViewType.SSANIMATION;
		helpMonsterView.anchor = MonsterViewAnchor.UNDER;
		helpMonsterView.SetMonsterId (user.EquippedMonsterId);
		helpMonsterView.SetScale (0.4f);
		ShowHelpMons (true);
		CountryIdUtils.SetFlagSprite (helpFlagSprite, user.country);

		photo.Reset ();
		photo.LoadImage (user.photo_url);
		
		rescueMap.GetComponent<RescueMap>().SetRescueTarget (dataManager.game.target_user);
		ShowHelpMons (true);
		SetReloadButtonState ();
		GameSceneDataManager.Instance.UpdateListSelectedMonsters ();
	}
	
	private void OnCompleteReloadConfirm(){
		// This runs as the confirm window's close callback, so reloadType holds the choice just
		// made there.
		switch(ReloadConfirmWindowSceneController.reloadType){
		case ReloadConfirmWindowSceneController.ReloadType.BY_ITEM:
			itemReload();
			break;
		case ReloadConfirmWindowSceneController.ReloadType.BY_AD:
			watchAdReload();
			break;
		case ReloadConfirmWindowSceneController.ReloadType.CANCEL:
			ShowHelpMons(true);
			break;
		default:
			Debug.LogError("Illegal Reload type: " + ReloadConfirmWindowSceneController.reloadType);
			break;
		}
	}
	
	
	private void OnCompleteReloadIDontHave(){
		if(ReloadIdontHaveWindowSceneController.okSelected){
			cover.SetActive (true);
			// OK leaves the whole rescue scene with the rescue-monster departure scene set, and
			// the cover stays active while it closes.
			GameSceneDataManager.Instance.departureScene = DepatrureScene.SCENE_RESCUE_MONS;
			windowManager.CloseWindowScene();
		}else{
			ShowHelpMons(true);
		}
	}

	private void ShowHelpMons (bool visible){
		helpMonsterView.gameObject.SetActive (visible);
	}

	private void watchAdReload () {

		gameStartRequestType = GameStartRequestType.RELOAD_BY_AD;

		// Game time and menu music are paused while the ad plays; onMMAdSucceed and onMMAdFailed
		// restore both.
		Time.timeScale = 0;
		AudioManager.Instance.StopMenuBGM ();
		cover.SetActive (true);
		MMAdManagerPlugin.show (this.name);
	}
	
	private void itemReload(){
		// With at least one reload item, the request is sent at once, and the item is deducted
		// only when the response is OK.
		if (DataUtils.GetItemCount (ItemId.RELOAD) > 0) {
			RequestGameStart (GameStartRequestType.RELOAD_BY_ITEM);
			cover.SetActive (true);
		} else {
			WindowManager.Create ().OpenWindowScene ("1602_2_1_2_ReloadIdontHaveWindowScene", delegate {
				OnCompleteReloadIDontHave ();
			});
		}
	}
	
	private void onMMAdSucceed () {
		

		Time.timeScale = 1;
		AudioManager.Instance.PlayMenuBGM ();

		// After a finished ad, the cover set in watchAdReload stays active until the reload
		// response arrives.
		RequestGameStart (GameStartRequestType.RELOAD_BY_AD);
	}
	
	private void onMMAdFailed (string reason) {
		

		Time.timeScale = 1;
		AudioManager.Instance.PlayMenuBGM ();

		// A failed ad removes the cover and shows the helper monster again, and no reload is
		// requested.
		cover.SetActive (false);
		ShowHelpMons(true);
	}
	
	private void onMMAdDidAppear () {

	}

	private void SetReloadButtonState () {
		
		UserData userData = DataManager.Instance.myUserData;
		// The reload button appears only after more than five stages: a stage_count of 6 shows it
		// and 5 hides it.
		bool showReloadBtn = userData.stage_count > 5;
		
		reloadBtn.SetActive(showReloadBtn);
	}
	
	public void OnClickReloadBtn () {
		// The helper monster is hidden while the confirm window is open; the later callbacks show
		// it again unless the scene is left.
		ShowHelpMons (false);
		
		WindowManager.Create ().OpenWindowScene ("1602_2_1_1_ReloadConfirmWindowScene", delegate {
			OnCompleteReloadConfirm();
		});
	}
	
	public void OnClickOkBtn () {
		// This also runs from the back key pushed in Show.
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_SHOW_RESCUE_MONSTER;
		cover.SetActive (true);
		
		GameSceneDataManager.Instance.departureScene = DepatrureScene.SCENE_RESCUE_MONS;
		windowManager.CloseWindowScene ();
	}
	
	private string getMopubUnityAdUnitID(){
		// Picks the tablet or phone ad unit id based on the device type.
		return (MMAdManagerPlugin.isTablet ()) ? EnvironmentConstant.kMopubAdUnit_UNA_Tablet : EnvironmentConstant.kMopubAdUnit_UNA_Phone;
	}
}
