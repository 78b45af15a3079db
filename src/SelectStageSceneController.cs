/*
 * Runs the stage map screen. Awake initializes the stage selector. Start shows area objects
 * unlocked by the master data's EnableStage and fits the map base sprite and collider to the
 * height of all area backgrounds. Show passes the user missions to the selector, shows the
 * tutorial arrow on stage 1, makes the back key pop the scene and checks the server state. A stage
 * click opens the confirmation window. Its close callback branches on departurePopup and the
 * static choices of the popups. A confirmed stage or a used candy leads to a game-start request
 * and the stage info scene, and a shop choice pushes the shop scene.
 */
using System;
using UnityEngine;

public class SelectStageSceneController : AbstractController {
    public Camera cam;
    public GameObject mapBase;
    public GameObject backBtn;
    public int[] lockedStageIndexTable;
    public GameObject[] lockedStageObjectTable;
    public StageSelectorComponentController stageSelectorComponentController;
    
    private GameObject tutorialArrow;
    
    private void Awake() {
        Vector3 pos = cam.ViewportToWorldPoint(new Vector2(0f, 0f));
        {
            Vector3 v = mapBase.transform.position;
            v.y = pos.y;
        }
        {
            // Binds each holder to its index; this runs in Awake, ahead of the SetDataStatus call
            // in Show.
            stageSelectorComponentController.Init();
        }
    }

    public override void Start() {
        this.UnlockStages();
    }

    public override void Show() {
        gameObject.SetActive(true);
        
        DataManager dataManager = DataManager.Instance;
        stageSelectorComponentController.SetDataStatus(dataManager.userMissions);

        //チュートリアル表示
        tutorialArrow = TutorialImpl.ShowMapScene(this.GetStage1ButtonSprite());
        
        BackKeyManager.Push(delegate {
            OnClickBackBtn();
        });
        
        ServerStateChecker.CheckServerState();
    }

    public override void Hide() {
        BackKeyManager.Pop();
        
        if (tutorialArrow != null) {
            GameObject.Destroy(this.tutorialArrow);
            this.tutorialArrow = null;
        }
        
        GameSceneDataManager dataManager = GameSceneDataManager.Instance;
        // Records the stage select as the scene being left, for the scene that opens next.
        dataManager.departureScene = DepatrureScene.SCENE_STAGE_SELECT;
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// lockedStageIndexTable and lockedStageObjectTable are parallel; object i shows when
    /// EnableStage reaches entry i. With EnableStage 20 and entries 10 and 30, the first object
    /// shows and the second stays hidden.
    /// </summary>
    private void UnlockStages()
    {
        int enableStage = DataManager.Instance.masterData.EnableStage;

        for (var i = 0; i < this.lockedStageIndexTable.Length; ++i)
        {
            this.lockedStageObjectTable[i].SetActive(enableStage >= this.lockedStageIndexTable[i]);
        }
        
        // Takes the lowest bottom and highest top of all tagged backgrounds. Rects at y 0 height
        // 500 and y 500 height 400 give min 0, max 900, height 900.
        GameObject[] backgrounds = GameObject.FindGameObjectsWithTag(Const.TAG_AREA_MAP_BG);

        float minY = float.PositiveInfinity;
        float maxY = float.NegativeInfinity;
        foreach (var background in backgrounds)
        {
            var sprite = background.GetComponent<UISprite>();
            var rect = GetWorldRect(sprite);

            minY = Math.Min(minY, rect.y);
            maxY = Math.Max(maxY, rect.y + rect.height);
        }

        float height = maxY - minY;
        this.mapBase.GetComponent<UISprite>().height = (int)height;
        var box = this.mapBase.GetComponent<BoxCollider>();
        {
            var v = box.size;
            v.y = height;
            box.size = v;
        }
        {
            var v = box.center;
            // A center at half the height makes the collider span 0..height on its local y axis.
            v.y = height  * 0.5F;
            box.center = v;
        }
    }
    
    /// <summary>
    /// Builds the widget's rectangle from its transform position, offset by its pivot. Left pivots
    /// take x as is, right pivots subtract the width, centered pivots subtract half. Bottom pivots
    /// take y as is, top pivots subtract the height, the rest subtract half. Example: a Top pivot
    /// at y 100 with height 40 gives y 60, covering 60..100.
    /// </summary>
    private static Rect GetWorldRect(UIWidget self) {
        Rect region = new Rect();
        switch (self.pivot) {
            case UIWidget.Pivot.TopLeft:
            case UIWidget.Pivot.Left:
            case UIWidget.Pivot.BottomLeft: {
                region.x = self.transform.position.x;
                break;
            }
            case UIWidget.Pivot.TopRight:
            case UIWidget.Pivot.Right:
            case UIWidget.Pivot.BottomRight: {
                region.x = self.transform.position.x - self.width;
                break;
            }
            default: {
                region.x = self.transform.localPosition.x - self.width * 0.5f;
                break;
            }
        }
        switch (self.pivot) {
            case UIWidget.Pivot.BottomLeft:
            case UIWidget.Pivot.Bottom:
            case UIWidget.Pivot.BottomRight: {
                region.y = self.transform.localPosition.y;
                break;
            }
            case UIWidget.Pivot.TopLeft:
            case UIWidget.Pivot.Top:
            case UIWidget.Pivot.TopRight: {
                region.y = self.transform.localPosition.y - self.height;
                break;
            }
            case UIWidget.Pivot.Left:
            case UIWidget.Pivot.Right:
            default: {
                region.y = self.transform.localPosition.y - self.height * 0.5f;
                break;
            }
        }
        region.width = self.width;
        region.height = self.height;
        return region;
    }

    private void OnCompleteWindowManager() {
        GameSceneDataManager dataManager = GameSceneDataManager.Instance;
        // Each popup tags departurePopup before closing, so this tells which window just closed.
        switch (dataManager.departurePopup) {
            case DepatrurePopup.POPUP_STAGE_CONFIRM: {
                if (SelectStageConfirmWindowSceneController.isClickOk) {
                    GoRescueMonsterScene();
                }
                break;
            }
            
            case DepatrurePopup.POPUP_LACKPOINT_USE: {
                // A cancel leaves the map as is.
                switch (LackPointUseWindowSceneController.btnType) {
                    case LackPointUseWindowSceneController.BtnType.APPLY_LARGE:
                    case LackPointUseWindowSceneController.BtnType.APPLY_SMALL:
                        // After a candy is used, user data is reloaded, and only a successful
                        // reload starts the game.
                        RenewUserData();
                        break;
                }
                break;
            }

            case DepatrurePopup.POPUP_LACKPOINT_BUY: {
                // Only the shop choice leaves the map; cancel does nothing.
                if (LackPointBuyWindowSceneController.btnType == LackPointBuyWindowSceneController.BtnType.SHOP) {
                    NoEffectTransition transition = NoEffectTransition.Create(0.1F, 0.1F);
                    SceneManager.Instance.PushSceneController("1801_ShopScene", transition, null);
                }
                break;
            }
        }
    }

    private void RenewUserData() {
        GetUserDataRequest request = new GetUserDataRequest(delegate(AbstractRequest.Response response) {
            if (response.IsOk) {
                GoRescueMonsterScene();
            }
        });
        request.Load(true);
    }

    public void OnClickBackBtn() {
        NoEffectTransition transition = NoEffectTransition.Create(0.1F, 0.1F);
        SceneManager.Instance.PopSceneController(transition, null);
    }

    public void OnClickSelectStageBtn() {
        // Moves the indicator onto the stage that was tapped before the confirmation opens.
        stageSelectorComponentController.SetStageFlashObjectPosition(GameSceneDataManager.Instance.selectedStageIndex);
        WindowManager.Create().OpenWindowScene("1601_1_SelectStageConfirmWindowScene", delegate() {
            OnCompleteWindowManager();
        });
    }

    private void GoRescueMonsterScene() {
        const bool UPDATE_MONSTER_ONLY = false;
        GameStartRequest request = new GameStartRequest(false, false, UPDATE_MONSTER_ONLY, delegate(AbstractRequest.Response response) {
            if (response.IsOk) {
                NoEffectTransition transition = NoEffectTransition.Create(0.1F, 0.1F);
                // The stage info scene opens only when the game-start request succeeds.
                SceneManager.Instance.PushSceneController("1602_StageInfoScene", transition, null);
            }
        });
        request.Load(true);
    }

    private UISprite GetStage1ButtonSprite()
    {
        // The sprite of the stage 1 button, used to place the tutorial arrow.
        return this.stageSelectorComponentController.GetStageObject(1).GetComponent<UISprite>();
    }
}
