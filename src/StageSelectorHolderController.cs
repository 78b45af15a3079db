/*
 * Fills a group of slot transforms with stage selector prefabs and links each one to a mission.
 * Init must run first. SetUp, FindByStageId and SetLock look for the selectors again among the
 * slots' children, and skip any slot without one. Button clicks go to the owning
 * StageSelectorComponentController.
 */
using UnityEngine;
using System.Collections.Generic;
public class StageSelectorHolderController : MonoBehaviour {

	private static readonly string STAGE_SELECTOR_PREFAB = "Prefabs/StageMap/StageSelector";
	public Transform[] listSelectorTransforms;
	StageSelectorComponentController stageSelectorComponentController;
	int holderId;

	public void Init (StageSelectorComponentController controller,int id){
		stageSelectorComponentController=controller;
		holderId=id;
		int index = 0;
		foreach (Transform selectorTransform in listSelectorTransforms) {
			index++;

			GameObject selectorObject = Instantiate(Resources.Load(STAGE_SELECTOR_PREFAB), selectorTransform.position, Quaternion.identity) as GameObject;
			selectorObject.transform.SetParent(selectorTransform);
			// A unit local scale after parenting makes the selector take on the slot's scale.
			selectorObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			StageSelectorController selector = selectorObject.GetComponent<StageSelectorController>();
			// Numbering starts at 1 because index is incremented before it is used: holder 2 gives
			// stages 21, 22, 23.
			selector.stageIndex=holderId*10+index;
		}
	}

	public void SetUp(List<UserMission> missions) {
		int index = 0;
		foreach (Transform selectorTransform in listSelectorTransforms) {
			StageSelectorController selector = selectorTransform.GetComponentInChildren<StageSelectorController>();
			if(selector==null){
				continue;
			}
			selector.holder=this;
			// Mission indices start at 0, one below the stageIndex set in Init: holder 2's first
			// slot reads missions[20]. Slots past the end of the list are locked.
			int missionIndex=holderId*10+index;
			if(missionIndex >=missions.Count){
				selector.SetLock();
			}else{
				selector.SetUp(missions[missionIndex]);
			}
			index++;
		}
	}
	public StageSelectorController FindByStageId(int stageIndex) {
		foreach (Transform selectorTransform in listSelectorTransforms) {
			StageSelectorController selector = selectorTransform.GetComponentInChildren<StageSelectorController>();
			if(selector!=null && selector.stageIndex == stageIndex){
				return selector;
			}
		}
		return null;
	}
	
	public void SetLock() {
		foreach (Transform selectorTransform in listSelectorTransforms) {
			StageSelectorController selector = selectorTransform.GetComponentInChildren<StageSelectorController>();
			if(selector==null){
				continue;
			}
			selector.SetLock();
		}
	}
	public void onClickBtn(){
		stageSelectorComponentController.onClickBtn();
	}	

}
