/*
 * Lays out the stage map as holders of stage buttons and keeps the scroll position and the
 * selection indicator in step with them. SetDataStatus unlocks one holder per ten missions and
 * locks the rest. On its first call in the process it scrolls toward the stage of the first
 * unfinished mission, and it always moves the indicator to the selected stage. Holders forward
 * clicks through onClickBtn to the scene controller. Stage lookups ask each holder in turn and
 * take the first match.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageSelectorComponentController : MonoBehaviour {
    public SelectStageSceneController sceneController;
    public StageSelectorHolderController[] listHolders;
    public UIScrollView scrollView;
    public UISprite content;
    public StageSelectorIndicator stageIndicator;

    /// <summary>
    /// Static, so the automatic scroll happens once per process, not on every return to the map.
    /// </summary>
    private static bool positionInitialized;

    public void Init() {
        for (int i = 0; i < listHolders.Length; i++) {
            listHolders[i].Init(this, i);
        }
    }

    public void SetDataStatus(List<UserMission> missions) {
        if (missions == null) {
            return;
        }
        // Ten missions per holder, rounded up: 23 missions unlock 3 holders, 0 missions lock all.
        int unlockedHolderCount = (int)Mathf.Ceil((float)missions.Count / 10f);
        for (int i = 0; i < listHolders.Length; i++) {
            StageSelectorHolderController stageSelectorHolderController = listHolders[i];
            if (i < unlockedHolderCount) {
                // Each unlocked holder gets the whole mission list.
                stageSelectorHolderController.SetUp(missions);
            }
            else {
                stageSelectorHolderController.SetLock();
            }
        }
        if (!StageSelectorComponentController.positionInitialized) {
            StageSelectorComponentController.positionInitialized = true;
            SetScrollPosition();
        }
        this.SetStageFlashObjectPosition(GameSceneDataManager.Instance.selectedStageIndex);
    }
    
    public void onClickBtn()
    {
        this.sceneController.OnClickSelectStageBtn();
    }

    private void SetScrollPosition() {
        int mostMissionStageId = GetMostMissionStageId();
        StageSelectorController stageSelectorController = StageSelectorComponentController.FindStageSelectorControllerByStageId(listHolders, mostMissionStageId);
        if (stageSelectorController != null) {
            // scrollY is the stage's offset from the scroll view, negated and capped at 0.
            float stageOffsetY = stageSelectorController.transform.position.y - scrollView.transform.position.y;
            float scrollY = -stageOffsetY;
            if (scrollY > 0f) {
                scrollY = 0f;
            }
            scrollView.MoveAbsolute(new Vector3(0f, scrollY, 0f));
            Vector2 viewSize = scrollView.GetComponent<UIPanel>().GetViewSize();
            Vector3 localPosition = scrollView.transform.localPosition;
            // Then shifts by half the view height, capped at -localPosition.y so local y ends no
            // higher than 0. With view height 800 and local y -250, the shift is 250, not 400.
            float shiftY = viewSize.y / 2f;
            if (shiftY > -localPosition.y) {
                shiftY = -localPosition.y;
            }
            scrollView.MoveRelative(new Vector3(0f, shiftY, 0f));
        }
        else {
            Debug.Log("stage object not found... " + mostMissionStageId);
        }
    }

    public void SetStageFlashObjectPosition(int stageId) {
        StageSelectorController stageSelectorController = StageSelectorComponentController.FindStageSelectorControllerByStageId(listHolders, stageId);
        // The indicator hides when no stage matches the id.
        this.stageIndicator.gameObject.SetActive(stageSelectorController != null);
        if (stageSelectorController != null) {
            this.stageIndicator.transform.position = stageSelectorController.transform.position;
        }
    }

    public GameObject GetStageObject(int stageId)
    {
        StageSelectorController stageSelectorController = StageSelectorComponentController.FindStageSelectorControllerByStageId(this.listHolders, stageId);
        if (stageSelectorController == null)
        {
            return null;
        }
        return stageSelectorController.gameObject;
    }

    /// <summary>
    /// Returns the stage_id of the first mission in list order with result at or below 0. If every
    /// mission has a higher result, it returns the last mission's id, and -1 when the list is null
    /// or empty.
    /// </summary>
    private static int GetMostMissionStageId() {
        int lastStageId = -1;
        if (DataManager.Instance.userMissions != null) {
            foreach (var userMission in DataManager.Instance.userMissions) {
                lastStageId = userMission.stage_id;
                if (userMission.result <= 0) {
                    return userMission.stage_id;
                }
            }
        }
        return lastStageId;
    }

    /// <summary>
    /// Asks holders in array order and returns the first match, or null.
    /// </summary>
    private static StageSelectorController FindStageSelectorControllerByStageId(StageSelectorHolderController[] listHolders, int stageIndex) {
        foreach (var stageSelectorHolderController in listHolders) {
            StageSelectorController stageSelectorController = stageSelectorHolderController.FindByStageId(stageIndex);
            if (stageSelectorController != null) {
                return stageSelectorController;
            }
        }
        return null;
    }
}
