/*
 * Runs the friend screen: five tabs switch between the rescue map and four user lists held by
 * DataManager. The chosen tab lives in a static field, so reopening the screen returns to the last
 * page. The list pages share one adapter and one cell list, which are rebuilt only when the user
 * or monster IDs differ from those shown. Tapping a user opens a profile, or asks to cancel,
 * accept or send a friend request, depending on the page. Each successful call refetches friend
 * data and redraws the current page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * フレンド画面のコントローラ
 */
public class FriendSceneController : AbstractController {

	public GameObject rescueMapRoot;
	public RescueMap rescueMap;
	public RescueGraph rescueGraph;

	public GameObject friendListContainer;
	public FriendListController friendListController;
	public UIScrollView scroll;
	public CommonUserStatus userStatus;

	public TabButton rescueMapTab;
	public TabButton friendListTab;
	public TabButton requestUserListTab;
	public TabButton acceptUserListTab;
	public TabButton helpedUserListTab;

	public UILabel friendCountLabel;
	public UILabel acceptCountLabel;
	public UILabel requestCountLabel;
	public UILabel helpedCountLabel;

	/// <summary>
	/// Static so the last page survives between Show calls; SwitchPage is the only place it is
	/// written.
	/// </summary>
	public static TabButton.Page page = TabButton.Page.RESCUE_MAP;

	/// <summary>
	/// Read by the confirm-dialog callbacks when they build their requests.
	/// </summary>
	private User selectedUser;
	private AbstractListAdapter adapter;

	/**
	 * Show 処理がコールされたときの処理
	 */
	public override void Show() {
		gameObject.SetActive(true);

		var data = DataManager.Instance;
		rescueMap.SetAreaMap(data.areaMap);
		rescueGraph.SetAreaMap(data.areaMap);

		// ユーザリストにコントローラを設定する
		friendListController.controller = this;

		adapter = new ConcreteListAdapter();
		adapter.controller = friendListController;
		// Starting from a null list makes the first UpdateFriendList rebuild, unless the data list
		// is also null.
		adapter.list = null;

		SwitchPage(page);

		BackKeyManager.Push(delegate() {
			OnClickBackBtn();
		});
	}

	/**
	 * Hide 処理がコールされたときの処理
	 */
	public override void Hide() {
		BackKeyManager.Pop();
		gameObject.SetActive(false);
	}

	private void SwitchPage(TabButton.Page page) {
		FriendSceneController.page = page;
		UpdatePage();
	}

	private void UpdatePage() {
		// Every panel and tab is reset first. Then only the current page's panel is shown, and its
		// tab is disabled so it cannot be pressed again.
		rescueMapRoot.SetActive(false);
		friendListContainer.SetActive(false);

		rescueMapTab.SetState(UIButtonColor.State.Normal);
		friendListTab.SetState(UIButtonColor.State.Normal);
		requestUserListTab.SetState(UIButtonColor.State.Normal);
		acceptUserListTab.SetState(UIButtonColor.State.Normal);
		helpedUserListTab.SetState(UIButtonColor.State.Normal);

		switch (page) {
		case TabButton.Page.RESCUE_MAP:
			rescueMapRoot.SetActive(true);
			rescueMapTab.SetState(UIButtonColor.State.Disabled);
			break;
		case TabButton.Page.FRIENDS:
			friendListContainer.SetActive(true);
			friendListTab.SetState(UIButtonColor.State.Disabled);
			UpdateFriendList(DataManager.Instance.friendUsers);
			break;
		case TabButton.Page.REQUESTING_FRIENDS:
			friendListContainer.SetActive(true);
			requestUserListTab.SetState(UIButtonColor.State.Disabled);
			UpdateFriendList(DataManager.Instance.requestingUsers);
			break;
		case TabButton.Page.REQUESTED_FRIENDS:
			friendListContainer.SetActive(true);
			acceptUserListTab.SetState(UIButtonColor.State.Disabled);
			UpdateFriendList(DataManager.Instance.requestedUsers);
			break;
		case TabButton.Page.HELPED_USERS:
			friendListContainer.SetActive(true);
			helpedUserListTab.SetState(UIButtonColor.State.Disabled);
			UpdateFriendList(DataManager.Instance.helpedUsers);
			break;
		}
	}

	/**
	 * ユーザデータリストから、リストセルを生成する
	 */
	private void UpdateFriendList(List<User> friends) {
		// Skipping equal lists keeps the scroll position when a refetch returns the same users.
		if (IsUserListEquals((List<User>)adapter.list, friends)) {
			// 表示内容が変わらない場合は何もしない
			return;
		}

		adapter.list = friends;
		friendListController.Clear();
		friendListController.CreateCells(adapter, null);

		// The scroll returns to the start only when the cells were rebuilt.
		scroll.ResetPosition();
	}

	public void OnClickTab(TabButton tabButton) {
		SwitchPage(tabButton.page);
	}

    /** Backボタンを押した */
	public void OnClickBackBtn() {
		var nextScene = NoEffectTransition.Create(0.1f, 0.1f);
		SceneManager.Instance.PopSceneController(nextScene, null);
	}

	/**
	 * フレンド検索
	 */
	public void OnClickSearchBtn() {
		// The callback passed here refetches friend data and redraws the current page.
		WindowManager.Create().OpenWindowScene("1703_3_FriendSearchWindowScene", delegate() {
			SendFriendRequest();
		});
	}

	/**
	 * フレンド一覧でユーザが選択された
	 */
	public void OnSelectedFriend(User user) {
		selectedUser = user;
		StringMaster strings = MasterManager.Instance.stringMaster;

		switch (page) {
		case TabButton.Page.FRIENDS:
			// フレンドプロフィールを見る
			var request = new DetailFriendRequest(user.user_id, delegate(AbstractRequest.Response response) {
				// The profile window opens only after the detail request succeeds, and it receives
				// DataManager's friendDetail as its selected data. When it closes, the static
				// IsGoToShop flag decides between two paths: push the shop scene with candy
				// preselected, or refresh the list.
				if (response.IsOk) {
					var windowManager = WindowManager.Create();
					windowManager.selectedData = DataManager.Instance.friendDetail;
					windowManager.OpenWindowScene("1702_1_FriendProfileWindowScene", delegate() {
						if (FriendProfileWindowSceneController.IsGoToShop) {
							ShopSceneController.navigateTo = ShopSceneController.NavigateTo.ITEM_SHOP;
							ItemShopWindowController.initialSelectedItemId = ItemId.CANDY;
							NoEffectTransition nextScene = NoEffectTransition.Create(0.1f, 0.1f);
							SceneManager.Instance.PushSceneController("1801_ShopScene", nextScene, null);
						} else {
							// リストを再描画
							SendFriendRequest();
						}
					});
				}
			});
			// Load(true) starts the request; all of the window work happens in its callback.
			request.Load(true);
			break;
		case TabButton.Page.REQUESTING_FRIENDS:
			// リクエスト一覧でリクエストをキャンセルする
			var configRequesting = ConfirmWindowManager.Create();
			configRequesting.SetOptions(strings.GetStringByStringKey("TXT_G204_REQUEST_CANSEL"), strings.GetStringByStringKey("TXT_G204_REQUEST_CANSEL_2"), true);
			configRequesting.Open(delegate(bool ok) {
				if (ok) {
					var cancelRequest = new CancelFriendRequest(selectedUser.user_id, delegate(AbstractRequest.Response response) {
						if (response.IsOk) {
							// リスト更新
							SendFriendRequest();
						}
					});
					cancelRequest.Load(true);
				}
			});
			break;
		case TabButton.Page.REQUESTED_FRIENDS:
			// リクエスト一覧でリクエストを受ける
			var configRequested = ConfirmWindowManager.Create();
			configRequested.SetOptions(strings.GetStringByStringKey("TXT_D_FRIEND_REQUEST"), strings.GetStringByStringKey("TXT_D_FRIEND_REQUEST_2"), true);
			configRequested.Open(delegate(bool ok) {
				if (ok) {
					var acceptRequest = new AcceptFriendRequest(selectedUser.user_id, delegate(AbstractRequest.Response response) {
						if (response.IsOk) {
							// リスト更新
							SendFriendRequest();
						}
					});
					acceptRequest.Load(true);
				}
			});
			break;
		// On this page a tap does nothing unless a friend request can still be sent to that user.
		case TabButton.Page.HELPED_USERS:
			// 最近助けてもらった人一覧(申請可能ならば)
			if (UserHelper.CanSendFriendRequest(selectedUser.user_id)) {
				var config = ConfirmWindowManager.Create();
				config.SetOptions(strings.GetStringByStringKey("TXT_G5_GET_FRIEND"), strings.GetStringByStringKey("TXT_G5_SEND_FRIEND_2"), true);
				config.Open(delegate(bool ok) {
					if (ok) {
						var helpedRequest = new RequestFriendRequest(selectedUser.user_id, delegate(AbstractRequest.Response response) {
							if (response.IsOk) {
								// リスト更新
								SendFriendRequest();
							}
						});
						helpedRequest.Load(true);
					}
				});
			}
			break;
		}
	}

	/**
	 * フレンド一覧の要求を送る
	 */
	private void SendFriendRequest() {
		var request = new FriendRequest(delegate(AbstractRequest.Response response) {
			// UpdatePage runs whatever the response is, and the list is rebuilt only if its IDs
			// changed.
			UpdatePage();
		});
		request.Load(true);
	}

	/**
	 * 2つのユーザリストが等しいか判定する。
	 * 差分は、ユーザのIDが違うかどうかで判定している
	 */
	private static bool IsUserListEquals(List<User> list1, List<User> list2) {
		if (list1 == null && list2 == null) {
			// Note: 2つのnullは等しいとする
			return true;
		}

		if (list1 == null || list2 == null || list1.Count != list2.Count) {
			// どちらか一方のリストがnullだったり、リストの個数が違う場合はnot equals を返す
			return false;
		}

		// リストの個数が等しい場合は、各項目が同じかどうかを判定する
		for (var i = 0; i < list1.Count; i++) {
			// Items are compared index by index, so [A, B] and [B, A] differ. Only user_id and
			// monster_id are checked, so a change in name, photo or favorite alone keeps the old
			// cells.
			var user1 = list1[i];
			var user2 = list2[i];

			// フレンドリスト、リクエスト中のリスト、リクエストされたリスト、
			// で比べるべき項目が違うため、一律ですべてのデータでの判定に利用することはできない。ので、そこで判定。
			if (user1.user_id != user2.user_id || user1.monster_id != user2.monster_id) {
				return false;
			}
		}

		return true;
	}
}
