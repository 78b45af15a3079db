/*
 * Runs the friend-selection window. It sorts the player's own monster and the entries of
 * DataManager.Instance.game.monster into one list per MonsType and shows one list at a time
 * through the tab buttons. It toggles picks in GameSceneDataManager.ListSelectedMonsters when
 * SelectMonsListController reports a tapped cell. After every change it refreshes the cells and
 * recounts picks per type for the badge labels, the total label and the OK button. Closing is
 * allowed only while at least one monster is picked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//友達選択ウィンドウ
public class SelectFriendMonsterWindowSceneController : AbstractWindowController {

	/// <summary>
	/// Order matters: tab button i and count label i stand for enum value i, because both are
	/// indexed by the cast enum.
	/// </summary>
	private enum MonsType {
		WORM,
		DEBU,
		FROG,
		KAIJU,
		NATIVE,
		WEATHER,
		SATOGO,
	}

	private static readonly string BTN_BG_SELECTED_SPRITE_NAME = "btn_bg";
	private static readonly string BTN_BG_UNSELECTED_SPRITE_NAME = "sub_btn_bg";

	/// <summary>
	/// Static and rewritten by SelectTab, so the window reopens on the last tab used.
	/// </summary>
	private static MonsType initialSelectedTab = MonsType.WORM;

	public SelectMonsListController selectMonsListController;
	public UIScrollView scroll;
	public Transform container;
	public UIButton[] tabButtons;

	public UILabel[] monsCountLabels;
	public UILabel totalMonsCountLabel;
	public GameObject okBtnGo;

	private List<User>[] monsLists;
	private AbstractListAdapter adapter;
	private MonsType selectedTab;
	private int[] monsCounts;

	public override void Show()
	{
		gameObject.SetActive (true);

		selectMonsListController.controller = this;
		selectMonsListController.Clear();

		SetUpMonsLists ();

		// モンスター一覧作成
		adapter = new ConcreteListAdapter();
		adapter.controller = selectMonsListController;

		// This out-of-range value lets the first SelectTab get past its same-tab early return. The
		// adapter must already exist here, because SelectTab assigns its list.
		selectedTab = (MonsType)(-1);
		SelectTab (initialSelectedTab);

		// Allocated after SelectTab but before UpdateUis, which is its first reader; it has one
		// slot per count label, so there must be a label for every MonsType.
		monsCounts = new int[monsCountLabels.Length];

		UpdateUis ();

		// The back key closes the window only when there is a pick, which matches OnClickCloseBtn.
		BackKeyManager.Push (() => {
			if(CanPushOk()){
				OnClickCloseBtn();
			}
		});
	}

	public override void Hide()
	{
		BackKeyManager.Pop();

		gameObject.SetActive(false);
		windowManager.OnCompleteCloseWindowScene();
	}
		
	public void OnSelectedFriend (User user)
	{
		GameSceneDataManager manager = GameSceneDataManager.Instance;
		manager.departurePopup = DepatrurePopup.POPUP_SELECT_FRIEND;

		bool alreadySelected = false;
		foreach (User u in manager.ListSelectedMonsters) {
			if (u.Equals (user)) {
				alreadySelected = true;
			}
		}
		// Tapping a picked monster unpicks it; a new pick is silently ignored once the list holds
		// Const.MAX_DEPARTURE_MONSTER entries.
		if (alreadySelected) {
			manager.ListSelectedMonsters.Remove (user);
		} else if (manager.ListSelectedMonsters.Count < Const.MAX_DEPARTURE_MONSTER) {
			manager.ListSelectedMonsters.Add (user);
		}

		selectMonsListController.RefreshCells (adapter);
		UpdateUis ();
	}

	public void OnClickTabBtn(UIButton button)
	{
		for (int i = 0; i < tabButtons.Length; i++) {
			if (tabButtons [i] == button) {
				SelectTab ((MonsType)i);
				break;
			}
		}
	}

	public void OnClickAllRelease()
	{
		GameSceneDataManager manager = GameSceneDataManager.Instance;
		manager.ListSelectedMonsters.Clear ();
		selectMonsListController.RefreshCells(adapter);
		UpdateUis ();
	}

	public void OnClickCloseBtn()
	{
		if (windowManager == null) {
			return;
		}
		if (!CanPushOk ()) {
			return;
		}

		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_SELECT_FRIEND;
		windowManager.CloseWindowScene ();
	}

	private void SetUpMonsLists()
	{
		// One list per enum value, so each MonsType can index monsLists directly.
		int monsTypeNum = System.Enum.GetNames (typeof(MonsType)).Length;

		monsLists = new List<User>[monsTypeNum];
		for (int i = 0; i < monsTypeNum; i++) {
			monsLists [i] = new List<User> ();
		}
			
		UserData myUserData = DataManager.Instance.myUserData;
		// The player's own monster is added first, so it leads the list of its type.
		AddToMonsLists (myUserData.user);
		if (DataManager.Instance.game.monster != null) {
			foreach (User user in DataManager.Instance.game.monster) {
				AddToMonsLists (user);
			}
		}
	}

	private void AddToMonsLists(User user)
	{
		monsLists [(int)GetMonsType (user.monster_id)].Add (user);
	}

	private void SelectTab(MonsType monsType)
	{
		if (selectedTab == monsType) {
			return;
		}

		selectedTab = monsType;
		initialSelectedTab = monsType;

		for (int i = 0; i < tabButtons.Length; i++) {
			bool selected = i == (int)selectedTab;
			UIButton button = tabButtons [i];
			string spriteName = selected ? BTN_BG_SELECTED_SPRITE_NAME : BTN_BG_UNSELECTED_SPRITE_NAME;
			tabButtons [i].GetComponent<UISprite> ().spriteName = spriteName;
			button.normalSprite = spriteName;
		}

		adapter.list = monsLists [(int)selectedTab];

		selectMonsListController.Clear ();
		selectMonsListController.CreateCells (adapter);

		scroll.ResetPosition ();
	}

	private void CountSelectedMons()
	{
		for (int i = 0; i < monsCounts.Length; i++) {
			monsCounts [i] = 0;
		}

		GameSceneDataManager manager = GameSceneDataManager.Instance;
		foreach (User user in manager.ListSelectedMonsters) {
			monsCounts[(int)GetMonsType(user.monster_id)]++;
		}
	}

	private void UpdateUis()
	{
		CountSelectedMons ();

		for (int i = 0; i < monsCountLabels.Length; i++) {
			int count = monsCounts [i];
			monsCountLabels [i].transform.parent.gameObject.SetActive (count > 0);
			monsCountLabels [i].text = count.ToString ();
		}

		GameSceneDataManager manager = GameSceneDataManager.Instance;
		totalMonsCountLabel.text = string.Format ("{0}/8", manager.ListSelectedMonsters.Count);
		CommonButton.SetEnable (okBtnGo, CanPushOk ());
	}

	private bool CanPushOk()
	{
		GameSceneDataManager manager = GameSceneDataManager.Instance;
		return manager.ListSelectedMonsters.Count > 0;
	}

	/// <summary>
	/// The checks run in this order and the first match wins. A baby that is not worm, debu, frog,
	/// kaiju or native counts as SATOGO, and anything left over is WEATHER.
	/// </summary>
	private static MonsType GetMonsType(MonsterSpecies monsterId)
	{
		if (monsterId.IsWorm ()) {
			return MonsType.WORM;
		}
		if (monsterId.IsDebu ()) {
			return MonsType.DEBU;
		}
		if (monsterId.IsFrog ()) {
			return MonsType.FROG;
		}
		if (monsterId.IsKaiju ()) {
			return MonsType.KAIJU;
		}
		if (monsterId.IsNative ()) {
			return MonsType.NATIVE;
		}
		if (monsterId.IsBaby ()) {
			return MonsType.SATOGO;
		}
		return MonsType.WEATHER;
	}
}
