/*
 * Lays out one draggable selector per entry of ListSelectedMonsters in a row across the camera
 * view and lets the player reorder them by dragging. SetDragTarget takes the grabbed object, or
 * null to release it. While one is held, Update swaps it with any neighbours it has passed and
 * swaps the same two entries in ListSelectedMonsters, so listSelectors and that list keep the same
 * order. Renew rebuilds the whole row from the manager's list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StageInfoComponentController : MonoBehaviour {

	public Camera cam;
	public GameObject selector;
	private List<MonsterSelectorController> listSelectors;

	private MonsterSelectorController dragTarget;
	private int dragIndex;
	private float dragBaseX;

	private Vector3 center;

	private void Awake()
	{
		
	}

	private void Update()
	{
		if (dragTarget != null) {
			DragTarget();
		}
	}

	private void DragTarget()
	{
		float dragX = dragTarget.transform.position.x;
		if (dragX == dragBaseX) {
			return;
		}

		//是方向
		int dir = (dragX < dragBaseX) ? 1 : -1;

		// 左端右端判定
		int neighborIndex = dragIndex + dir;
		while (0 <= neighborIndex && neighborIndex < listSelectors.Count) {
			float targetPos = listSelectors[neighborIndex].GetComponent<MonsterSelectorController> ().targetPos.x;

			// オブジェクト更新判定　0.1以下にならないと発動しない
			if ((dragX - targetPos) * dir > .1f) {
				break;
			}

			// A swap happens once the dragged x is within 0.1 of the neighbour's slot or past it.
			// For example, with dir 1, a slot at x 0.0 and a drag at x 0.05, 0.05 * 1 is not above
			// 0.1, so the two swap.
			listSelectors [dragIndex] = listSelectors [neighborIndex];
			listSelectors [neighborIndex] = dragTarget;

			// 実データ更新
			SwapSelectedMonster(dragIndex, neighborIndex);
			dragIndex = neighborIndex;
			// The slot just taken becomes the new base, and the loop carries on, so a fast drag
			// can pass several neighbours in one frame.
			dragBaseX = targetPos;

			//ターゲットポジション更新
			SetTargetPosX();

			//まだ動かす必要がある場合はここまで来る
			neighborIndex = neighborIndex + dir;
		}
	}


	public void SetDragTarget(GameObject go)
	{
		if (go == null) {
			dragTarget = null;
			dragIndex = -1;
			return;
		}

		dragTarget = go.GetComponent<MonsterSelectorController> ();
		dragIndex = -1;
		for (int i = 0; i < listSelectors.Count; i++) {
			if (listSelectors [i] == dragTarget) {
				dragIndex = i;
				dragBaseX = go.transform.position.x;
				break;
			}
		}
	}
		

	static private void SwapSelectedMonster(int i1, int i2)
	{
		List<User> listSelectedMonsters = GameSceneDataManager.Instance.ListSelectedMonsters;
		User tmp = listSelectedMonsters [i1];
		listSelectedMonsters [i1] = listSelectedMonsters [i2];
		listSelectedMonsters [i2] = tmp;
	}



	public void Show()
	{
		GameSceneDataManager manager = GameSceneDataManager.Instance;
		// 選択状態モンスター取得
		manager.UpdateListSelectedMonsters();

		listSelectors = new List<MonsterSelectorController>();
		List<User> listSelectedMonsters = manager.ListSelectedMonsters;

		// The row is centred at the middle of the viewport's width, 34% of the way up.
		center = cam.ViewportToWorldPoint(new Vector2(0.5f, 0.34f));
		Vector3 start = new Vector3(center.x, center.y ,0);

		for (int i = 0; i < listSelectedMonsters.Count; i++) {
			User user = listSelectedMonsters [i];
			GameObject selectorObject = Instantiate(selector, start, Quaternion.identity) as GameObject;
			MonsterSelectorController controller = selectorObject.GetComponent<MonsterSelectorController>();

			controller.stageInfoComponentController = this;
			controller.cam = cam;
			controller.SetData(user.user_id,user.EquippedMonsterId);
			selectorObject.transform.parent = gameObject.transform;

			listSelectors.Add(controller);
		}
		SetTargetPosX();
		SetPosToTargetX();
		SetAllPostionZ();
	}


	public void Hide()
	{
		foreach(MonsterSelectorController controller in listSelectors)
		{
			Destroy(controller.gameObject);
		}
		listSelectors.Clear();
	}


	public void Renew()
	{
		Hide();
		Show();
	}

	public void AllActJoy()
	{
		listSelectors.ForEach((MonsterSelectorController m) => {
			m.ActJoy();
		});
	}

	//CardPlace毎の目標位置を決める
	private void SetTargetPosX()
	{
		int dif = 7;
		float width = 2.1000001f;
		float offset = width * 0.5f;
		for (int i = 0; i < listSelectors.Count; i++)
		{
			Vector3 vec = center;
			// x = center.x - 1.05 + (7 - i) * 0.3, so index 0 sits 1.05 right of center and index
			// 7 sits 1.05 left of it, with slots 0.3 apart; z keeps the selector's current depth.
			vec.x = vec.x + -offset + (dif - i) * 0.3f;
			vec.z = listSelectors[i].transform.position.z;

			listSelectors [i].targetPos = vec;
		}
	}

	private void SetPosToTargetX()
	{
		foreach(MonsterSelectorController selector in listSelectors)
		{
			selector.transform.position = selector.targetPos;
		}
	}

	private void SetAllPostionZ()
	{
		for (int i = 0; i < listSelectors.Count; i++) {
			MonsterSelectorController s = listSelectors [i];
			Vector3 vec = s.transform.position;
			// Index 0 gets a z of -1, index 1 a z of -2 and so on, so each selector has its own
			// depth.
			vec.z = -i - 1;
			s.transform.position = vec;
		}
	}
}
