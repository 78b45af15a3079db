/*
 * Passes each tapped cell's data, cast to User, to the window controller, which toggles the
 * selection.
 */
using UnityEngine;

// 友達選択リスト
public class SelectMonsListController : AbstractListController {

	public SelectFriendMonsterWindowSceneController controller;

	public override void OnSelectedData(object data)
	{
		User user = (User)data;
		controller.OnSelectedFriend (user);
	}

}
