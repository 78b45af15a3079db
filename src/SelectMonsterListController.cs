/*
 * Forwards a tapped list item, cast to UserMonster, to the owning window controller.
 */
using UnityEngine;

public class SelectMonsterListController : AbstractListController
{
	public SelectMonsterWindowController controller;

	public override void OnSelectedData(object data)
	{
		var userMonster = (UserMonster)data;
		controller.OnSelectedMonster(userMonster);
	}
}
