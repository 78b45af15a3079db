/*
 * Confirms the selected stage before play. Show reads the stage index and selectedUserMission from
 * GameSceneDataManager and fills in the stage name, the stars for the best rank and the high
 * score. It then slides the window up from y -1000 and makes the back key act as cancel. OK and
 * cancel set the static isClickOk, tag departurePopup and close the window, so the opener's close
 * callback can read both.
 */
using UnityEngine;

public class SelectStageConfirmWindowSceneController : AbstractWindowController {
    private const string STAR_EMPTY_SPRITE_NAME = "star_empty";
    private const string STAR_FILL_SPRITE_NAME = "star_fill";
    
    public UILabel title;
    public UISprite[] stars;
    public UILabel highScoreLabel;
    public GameObject container;

    /// <summary>
    /// Static, so it outlives each window; both buttons write it before closing, and the back key
    /// leads to false.
    /// </summary>
    public static bool isClickOk = false;

    public void Awake() {
        container.transform.localPosition = new Vector3(0f, -1000f, 0f);
    }

    public override void Show() {
        GameSceneDataManager dataManager = GameSceneDataManager.Instance;
        UserMission userMission = dataManager.selectedUserMission;

        // Set stage name
        title.text = StageHelper.GetStageName(dataManager.selectedStageIndex);

        // Set number of clear stars
        for (int i = 0; i < stars.Length; i++) {
            // Star i is filled when i is below best_rank: best_rank 2 with three stars gives
            // filled, filled, empty; 0 leaves all empty.
            stars[i].spriteName = i >= userMission.best_rank ? STAR_EMPTY_SPRITE_NAME : STAR_FILL_SPRITE_NAME;
        }

        // Set high score
        highScoreLabel.text = userMission.best_score.ToString();

        container.transform.localPosition = new Vector3(0f, -1000f, 0f);
        iTween.MoveTo(container, iTween.Hash(
            "y", 0f,
            "time", 0.32f,
            "islocal", true,
            "oncompletetarget", gameObject,
            "oncomplete", "OnShowComplete",
            "easetype", iTween.EaseType.easeOutQuart
        ));
        BackKeyManager.Push(delegate {
            OnClickCancelBtn();
        });
    }

    public void OnShowComplete() {
    }

    public override void Hide() {
        BackKeyManager.Pop();
        iTween.MoveTo(container, iTween.Hash(
            "y", -1000f,
            "time", 0.3f,
            "islocal", true,
            "oncompletetarget", gameObject,
            "oncomplete", "OnHideComplete",
            "easetype", iTween.EaseType.easeInQuart
        ));
    }

    public void OnHideComplete() {
        // Clears the stage name so the next opening does not show it before Show fills it in.
        title.text = string.Empty;
        windowManager.OnCompleteCloseWindowScene();
        windowManager = null;
        container = null;
    }

    public void OnClickCancelBtn() {
        // departurePopup is set before closing so the close callback knows the confirmation window
        // finished.
        GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_STAGE_CONFIRM;
        isClickOk = false;
        windowManager.CloseWindowScene();
    }

    public void OnClickOkBtn() {
        GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_STAGE_CONFIRM;
        isClickOk = true;
        windowManager.CloseWindowScene();
    }
}
