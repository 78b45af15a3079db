/*
 * Forwards a tapped row's data, cast to User, to the friend screen controller for handling.
 */
using UnityEngine;

/**
 * フレンドリストのコントローラ
 */
public class FriendListController : AbstractListController {

	/** ユーザがリストをタッチした時にアクションを起こすデリゲート先 */
	public FriendSceneController controller;

	public override void OnSelectedData(object data) {
		User user = (User)data;
		controller.OnSelectedFriend(user);
	}

}
