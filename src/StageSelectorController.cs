/*
 * Drives one stage button on the map. Awake gives it the locked look with its collider off. SetUp
 * stores the mission, unlocks the button and shows the star sprite for best_rank only when the
 * mission's result is 1. SetLock puts the locked look back. A click, only when a holder is set,
 * saves the mission and stageIndex in GameSceneDataManager before passing the click to the holder.
 */
using UnityEngine;

public class StageSelectorController : MonoBehaviour {
    /// <summary>
    /// best_rank indexes this table directly, so it is expected to be 0..3.
    /// </summary>
    private static readonly string[] kStarSpriteNameTable = {
        "map_stage_stars_0",
        "map_stage_stars_1",
        "map_stage_stars_2",
        "map_stage_stars_3"
    };
    private enum StageSelectorStatus {
        UNLOCK,
        LOCK,
        COMPLETE
    }
    
    public UISprite sprite;
    public UIButton uibtn;
    public GameObject lockIcon;
    public UILabel title;
    public UISprite stars;
    public BoxCollider collider;
    public StageSelectorHolderController holder;
    public UserMission myMission;
    private StageSelectorController.StageSelectorStatus status;
    public int stageIndex = 1;

    private void Awake() {
        sprite.spriteName = "stage_status_lock";
        uibtn.normalSprite = "stage_status_lock";
        lockIcon.SetActive(true);
        collider.enabled = false;
        title.gameObject.SetActive(false);
    }

    public void SetUp(UserMission mission) {
        myMission = mission;
        // Resets the tint to white.
        sprite.color = new Color(1f, 1f, 1f);
        // Both branches choose UNLOCK; they differ only in whether the star sprite shows, which
        // needs result 1.
        if (myMission.result != 1) {
            status = StageSelectorController.StageSelectorStatus.UNLOCK;
            stars.enabled = false;
        }
        else {
            status = StageSelectorController.StageSelectorStatus.UNLOCK;
            stars.enabled = true;
            stars.spriteName = kStarSpriteNameTable[myMission.best_rank];
        }
        switch (status) {
            case StageSelectorController.StageSelectorStatus.UNLOCK: {
                sprite.spriteName = "stage_status_unlock";
                uibtn.normalSprite = "stage_status_unlock";
                lockIcon.SetActive(false);
                collider.enabled = true;
                title.gameObject.SetActive(true);
                title.text = StageSelectorController.makeStageString(stageIndex);
                stars.gameObject.SetActive(true);
                break;
            }
            case StageSelectorController.StageSelectorStatus.LOCK: {
                sprite.spriteName = "stage_status_lock";
                uibtn.normalSprite = "stage_status_lock";
                lockIcon.SetActive(true);
                collider.enabled = false;
                title.gameObject.SetActive(false);
                stars.gameObject.SetActive(false);
                break;
            }
            case StageSelectorController.StageSelectorStatus.COMPLETE: {
                sprite.spriteName = "stage_status_comp";
                uibtn.normalSprite = "stage_status_comp";
                lockIcon.SetActive(false);
                collider.enabled = true;
                title.gameObject.SetActive(true);
                title.text = StageSelectorController.makeStageString(stageIndex);
                stars.gameObject.SetActive(true);
                break;
            }
        }
    }

    public void SetLock() {
        status = StageSelectorController.StageSelectorStatus.LOCK;
        sprite.spriteName = "stage_status_lock";
        uibtn.normalSprite = "stage_status_lock";
        lockIcon.SetActive(true);
        collider.enabled = false;
        title.gameObject.SetActive(false);
        stars.gameObject.SetActive(false);
    }

    /// <summary>
    /// Gives the number within an area: if AREA_STAGE_COUNT were 10, stage 23 would show (22 % 10)
    /// + 1 = 3 and stage 10 would show 10.
    /// </summary>
    public static string makeStageString(int stageId) {
        return ((stageId - 1) % Const.AREA_STAGE_COUNT + 1).ToString();
    }

    public void onClick() {
        if (holder != null) {
            // Stored before forwarding, since the confirmation window and the map indicator read
            // these values.
            GameSceneDataManager.Instance.selectedUserMission = myMission;
            GameSceneDataManager.Instance.selectedStageIndex = stageIndex;
            holder.onClickBtn();
        }
    }
}
