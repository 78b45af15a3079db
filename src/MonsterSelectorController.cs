/*
 * Lets a monster token be dragged with the pointer at its current height, and eases it back toward
 * targetPos once released. onPress records the screen depth and the grab offset, and Update
 * follows the pointer while pressed. ActJoy plays the joy animation and blocks dragging until
 * SetData runs again.
 */
using UnityEngine;

public class MonsterSelectorController: MonoBehaviour {
	
	public StageInfoComponentController stageInfoComponentController;
	public MonsterViewController monsterView;

	public Camera cam;
	public Vector3 targetPos;

	public int userId;
	public MonsterSpecies monsterId;
	private Vector3 screenPoint;
	private Vector3 offset;
	private bool isPress;
	private bool dragDisabled;

	private void Update() {

		if (isPress) {
			Vector3 screenSpace = Input.mousePosition;
			
			Vector3 curPosition = new Vector3(screenSpace.x, Input.mousePosition.y, screenPoint.z);
			Vector3 curPositionWolrd = cam.ScreenToWorldPoint(curPosition) + offset;
			curPositionWolrd.y = this.transform.position.y;
			this.transform.position = curPositionWolrd;
		} else {
			
			Vector3 current = this.transform.position;
			
			// Each frame covers 20% of the remaining x distance: from x 0 toward a target of 10,
			// the token moves to 2, then 3.6, then 4.88. The y and z values are left as they are.
			current.x += (targetPos.x - current.x) * 0.2f;
			
			this.transform.position = current;
		}
	}
	
	public void SetData (int userId, MonsterSpecies monsterId) {
		this.userId = userId;
		this.monsterId = monsterId;

		monsterView.type = MonsterViewType.SSANIMATION;
		monsterView.SetMonsterId (monsterId);
		monsterView.SetScale (0.08f);
		
		dragDisabled = false;
	}

	public void ActJoy() {
		monsterView.ActAnimJoy ();
		dragDisabled = true;
		isPress = false;
	}

	public void onPress(){
		if (dragDisabled)
			return;
			
		screenPoint = cam.WorldToScreenPoint(this.transform.position);
		
		// The offset keeps the grabbed point under the pointer, so the token does not jump to
		// centre itself on the cursor.
		offset = this.transform.position - cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		
		stageInfoComponentController.SetDragTarget (this.gameObject);
		
		isPress = true;
	}
	
	public void onRelease(){
		stageInfoComponentController.SetDragTarget (null);
		isPress = false;
	}
}
