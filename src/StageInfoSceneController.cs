/*
 * Drives the stage-info screen from which a run is launched. Show resets the chosen item, rebuilds
 * the monster row and may open the rescue-monster window. Each window opened here reports back
 * through OnWindowManagerComplete, which chains tutorials, acts on
 * GameSceneDataManager.departurePopup and then resets it. Launching checks adventure points, may
 * refresh them from the server or offer snack windows, and then sends the game-start request. On
 * success it consumes the item, plays the send-off effect and pushes the game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageInfoSceneController : AbstractController
{
	/// <summary>
	/// BOOT until the first Show, PREVIEW_STAGE after leaving for the stage preview, NORMAL
	/// otherwise; Show reads it to decide whether to show the start tutorial.
	/// </summary>
	private enum Stat {
		BOOT,
		NORMAL,
		PREVIEW_STAGE
	}

	public StageInfoComponentController stageInfoComponentController;

	public GameObject previewBtn;
	public GameObject itemBtn;
	public GameObject gameStartBtn;

	public UISprite currentItemIcon;

	public UISprite selectMonsSprite;

	public UISprite monsOrderRootSprite;
	public GameObject cover;

	public CommonUserStatus userStatus;

	Stat stat;

	private void Awake()
	{
		SelectedMonsterListRestorer.Restore();
	}

	public override void Show()
	{
		GameSceneDataManager manager = GameSceneDataManager.Instance;
		// Each visit starts with no confirmed item, so a run uses an item only if one is picked
		// again.
		manager.confirmedItem = null;
		currentItemIcon.spriteName = "select_icon_plus";
		UIRect rect = currentItemIcon.GetComponent<UIRect> ();
		// The local position is saved before SetRect and restored after it, so only the size
		// changes; 34x34 is the size used for the plus icon.
		Vector3 position = rect.transform.localPosition;
		rect.SetRect(0f,0f,34f,34f);
		rect.transform.localPosition = position;

		// Coming from the top or game-clear scene opens the rescue-monster window first, and its
		// closing runs OnWindowManagerComplete.
		if(manager.departureScene == DepatrureScene.SCENE_TOP || manager.departureScene == DepatrureScene.SCENE_GAME_CLEAR)
		{
			WindowManager.Create().OpenWindowScene("1602_2_1_RescueMonsterWindowScene", () =>
				{
					OnWindowManagerComplete();
				});
		}

		stageInfoComponentController.Show();

		gameObject.SetActive(true);

		// The cover stays up for 0.6 seconds, until activate lowers it.
		cover.SetActive (true);
		StartCoroutine ("activate");

		// On return from the preview, the start tutorial runs, and stat becomes NORMAL only when
		// that tutorial finishes.
		switch (stat) {
		case Stat.BOOT:
			stat = Stat.NORMAL;
			break;
		case Stat.PREVIEW_STAGE:
			// 初回プレイ時はプレイボタンチュートリアル表示
			TutorialImpl.ShowStartFirstGame(gameStartBtn.GetComponent<UISprite>(), () => {
				stat = Stat.NORMAL;
			});
			break;
		}

		BackKeyManager.Push (() => {
			OnClickBackBtn ();
		});

		ServerStateChecker.CheckServerState();
	}

	public override void Hide()
	{
		BackKeyManager.Pop ();

		GameSceneDataManager manager = GameSceneDataManager.Instance;
		// Records this scene as departureScene; Show checks the same field to decide whether to
		// open the rescue window.
		manager.departureScene = DepatrureScene.SCENE_STAGE_INFO;

		stageInfoComponentController.Hide();
		gameObject.SetActive(false);
	}
		
	private IEnumerator activate() {
		yield return new WaitForSeconds(0.6f);
		cover.SetActive(false);
	}

	private void OnWindowManagerComplete()
	{
		// The tutorials are tried in order, and each later one runs only when the earlier one
		// reported that nothing was shown.
		bool isShowTutorial = TutorialImpl.ShowSuggestPreview (previewBtn.GetComponent<UISprite>());
		if (!isShowTutorial) {
			isShowTutorial = TutorialImpl.GoWithHelpedMonster (selectMonsSprite);
			if (!isShowTutorial) {
				TutorialImpl.ExplainOrder (monsOrderRootSprite, () => {
					TutorialImpl.ExplainOrderImportant (() => {
						TutorialImpl.ShowStartSecondGame (gameStartBtn.GetComponent<UISprite>());
					});
				});
			}
		}
		GameSceneDataManager manager = GameSceneDataManager.Instance;
		manager.departureScene = DepatrureScene.SCENE_STAGE_INFO;

		// Dispatches on the popup recorded in departurePopup. For example, the select-friend
		// window sets POPUP_SELECT_FRIEND before closing, which leads to the row being rebuilt.
		switch (manager.departurePopup) {
		case DepatrurePopup.POPUP_SHOW_RESCUE_MONSTER:
			SelectedMonsterListRestorer.UpdateMonsters();
			stageInfoComponentController.Renew();
			break;
		case DepatrurePopup.POPUP_ITEM_SELECT:
			if (manager.confirmedItem != null) {
				// A chosen item shows its own sprite at 89x89; with no item, the 34x34 plus icon
				// is restored.
				currentItemIcon.spriteName = Item.GetSpriteName (manager.confirmedItem.itemId);
				UIRect rect = currentItemIcon.GetComponent<UIRect> ();
				Vector3 position = rect.transform.localPosition;
				rect.SetRect(0f,0f,89f,89f);
				rect.transform.localPosition = position;
			} else {
				currentItemIcon.spriteName = "select_icon_plus";
				UIRect rect = currentItemIcon.GetComponent<UIRect> ();
				Vector3 position = rect.transform.localPosition;
				rect.SetRect(0f,0f,34f,34f);
				rect.transform.localPosition = position;
			}
			break;
		case DepatrurePopup.POPUP_SELECT_FRIEND:
			stageInfoComponentController.Renew();
			break;
		case DepatrurePopup.POPUP_RELOAD_IDONTHAVE:
			if (ReloadIdontHaveWindowSceneController.okSelected) {
				ShopSceneController.navigateTo = ShopSceneController.NavigateTo.ITEM_SHOP;
				ItemShopWindowController.initialSelectedItemId = ItemId.RELOAD;
				var transition = NoEffectTransition.Create (0.1f, 0.1f);
				SceneManager.Instance.PushSceneController ("1801_ShopScene", transition);
			}
			break;
		case DepatrurePopup.POPUP_LACK_ITEM_BUY:
			if (LackItemBuyWindowSceneController.goToShop) {
				var transition = NoEffectTransition.Create (0.1f, 0.1f);
				SceneManager.Instance.PushSceneController ("1801_ShopScene", transition);
			}
			break;
		case DepatrurePopup.POPUP_LACKPOINT_BUY:
			if (LackPointBuyWindowSceneController.btnType == LackPointBuyWindowSceneController.BtnType.SHOP) {
				var transition = NoEffectTransition.Create (0.1f, 0.1f);
				SceneManager.Instance.PushSceneController ("1801_ShopScene", transition);
			}
			break;
		case DepatrurePopup.POPUP_LACKPOINT_USE:
			// Both snack choices wait 0.5 seconds and then depart; any other button leaves the
			// player on this screen.
			switch (LackPointUseWindowSceneController.btnType) {
			case LackPointUseWindowSceneController.BtnType.APPLY_LARGE:
				StartCoroutine (DepartAfterWait (0.5f));
				break;
			case LackPointUseWindowSceneController.BtnType.APPLY_SMALL:
				StartCoroutine (DepartAfterWait (0.5f));
				break;
			}
			break;
		default:
			Debug.LogWarning ("StageInfoSceneController#OnWindowManagerComplete, popup=" + manager.departurePopup);
			break;
		}

		// 今回は遷移してきたwindowに対する処理だけを行うので、ここでリセットしておく
		manager.departurePopup = DepatrurePopup.POPUP_NONE;
	}
		
	
	public void OnClickBackBtn()
	{
		SelectedMonsterListRestorer.Save();
		cover.SetActive(true);
		var transition = NoEffectTransition.Create (0.1f, 0.1f);
		SceneManager.Instance.PopSceneController (transition);
	}
		
	public void OnClickLoadStagePreviewSceneBtn()
	{
		cover.SetActive (true);
		GameSceneDataManager manager = GameSceneDataManager.Instance;
		int stageId = manager.selectedUserMission.stage_id;
		GameStartJson request = new GameStartJson (stageId, (AbstractRequest.Response response) => {
			if (response.IsOk) {
				var transition = NoEffectTransition.Create (0.1f, 0.1f);
				SceneManager.Instance.PushSceneController ("1606_StagePreviewScene", transition);
			} else {
				cover.SetActive(false);
			}
		});
		request.Load (true);

		// stat is set as soon as the request is sent, whatever its response turns out to be.
		stat = Stat.PREVIEW_STAGE;
	}

	public void OnClickLoadGameSceneBtn()
	{
		// スナック、冒険ポイントが0になったタイミングと少しのズレがあるので一度最新状態取得し再度判定
		UserData userData = DataManager.Instance.myUserData;
		if (userData.point_count > 0) {
			Depart ();
		} else {
			GetUserDataRequest request = new GetUserDataRequest ((AbstractRequest.Response response) => {
				// Departs only if the refresh succeeded and points are now positive. Otherwise the
				// player gets the use-snack window if they own a large or small snack, or the buy
				// window if they own neither.
				if (response.IsOk && DataManager.Instance.myUserData.point_count > 0) {
					StartCoroutine (DepartAfterWait (0.5f));
				} else {
					bool hasAnyPointCountItem = DataUtils.GetItemCount (ItemId.LARGE_SNACK) > 0 || DataUtils.GetItemCount (ItemId.SMALL_SNACK) > 0;
					if (hasAnyPointCountItem) {
						WindowManager.Create ().OpenWindowScene ("1601_2_1_LackPointUseWindowScene", () => {
							OnWindowManagerComplete ();
						});
					} else {
						WindowManager.Create ().OpenWindowScene ("1601_2_2_LackPointBuyWindowScene", () => {
							OnWindowManagerComplete ();
						});
					}
				}
			});
			request.Load (true);
		}
	}

	private IEnumerator DepartAfterWait(float sec)
	{
		cover.SetActive(true);
		yield return new WaitForSeconds(sec);
		Depart ();
	}

	private void Depart ()
	{
		// The cover blocks further taps while the request is pending; on failure it is lowered so
		// the player can try again.
		cover.SetActive(true);
		SendGameStartRequest();
	}

	private void DoDepart() {
		// The item is spent only after the server has accepted the start, and the selection is
		// saved so that Awake's Restore can bring it back.
		ConsumeItem ();

		SelectedMonsterListRestorer.Save();
		stageInfoComponentController.AllActJoy();

		RescueMonsterSceneController.isNeedStartRequest = true; // ローディング画面復元時にリクエストを発行する
		AudioManager.Instance.PauseMenuBGM();

		DataManager.Instance.DecrementStamina ();// スタミナ表示を更新してみる

		//演出開始
		userStatus.showBacklight();
		// The game scene is pushed 1.5 seconds later, which leaves time for the backlight effect.
		StartCoroutine(WaitFlashAnimation());
	}

	private void ConsumeItem()
	{
		GameSceneDataManager manager = GameSceneDataManager.Instance;
		if (manager.confirmedItem == null) {
			return;
		}
		DataUtils.SpendItemByItemId (manager.confirmedItem.itemId);
	}

	private IEnumerator WaitFlashAnimation()
	{
		yield return new WaitForSeconds(1.5f);
		var transition = NoEffectTransition.Create (0.1f, 0.1f);
		SceneManager.Instance.PushSceneController ("1605_GameScene", transition);
	}

	#region リクエスト

	private void SendGameStartRequest()
	{
		List<int> items = new List<int> ();
		// The request carries either no item id or exactly one.
		if (GameSceneDataManager.Instance.confirmedItem != null) {
			items.Add (( int)GameSceneDataManager.Instance.confirmedItem.itemId);
		}
			
		int stageId = GameSceneDataManager.Instance.selectedUserMission.stage_id;
		List<User> users = GameSceneDataManager.Instance.ListSelectedMonsters;
		GameStartWithStageRequest request = new GameStartWithStageRequest(stageId, users, items, (AbstractRequest.Response response) =>
			{
				if (response.IsOk)
				{
					DoDepart();
				} else {
					cover.SetActive(false);
				}
			});
		request.Load(true);

		//イン数計測用イベントタグを送信
		IGAWorksManager.Instance.AdbrixTrackForStartStage(stageId);
	}

	#endregion


	#region ウィンドウシーンを開くボタンイベント
	/// <summary>
	/// Each window button passes OnWindowManagerComplete as the close callback, so every window's
	/// result is handled there.
	/// </summary>
	public void onClickSelectMonsterBtn()
	{
		WindowManager.Create().OpenWindowScene("1603_SelectFriendMonsterWindowScene", () =>
			{
				OnWindowManagerComplete();
			});
	}
	public void onClickItemBtn()
	{
		WindowManager.Create().OpenWindowScene("1604_GameItemSelectWindowScene", () =>
			{
				OnWindowManagerComplete();
			});
	}
	public void onClickRescueFriendBtn()
	{
		WindowManager.Create().OpenWindowScene("1602_2_1_RescueMonsterWindowScene", () =>
			{
				OnWindowManagerComplete();
			});
	}
	#endregion
		
}
