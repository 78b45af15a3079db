/*
 * Home screen controller. Show fills labels, badges, the equipped monster and the equipment
 * buttons from cached user data. It then fetches user data and fills them again, going to the
 * equipment-acquired scene whenever an acquired flag is set. A cover object blocks input while
 * work is pending, and the locked field stops a second navigation button from starting until the
 * first one's completion callback clears it. Equipment buttons send an equip request and update
 * the monster and buttons on success. The leaderboard and achievement controls follow the Social
 * API's local user sign-in state.
 */
using System.Collections;
using System;
using UnityEngine;

public class TopSceneController : AbstractController {
    public GameObject cover;

    public UILabel userIDLabel;
    public UILabel nickNameLabel;
    public UILabel friendCountLabel;
    public UILabel stageCountLabel;
    public UILabel jewelCountLabel;
	public UILabel pieceCountLabel;
    public UILabel pointCountLabel;

    public MonsterViewController monsterViewController;
    public ProfileTexture photo;
	public UISprite friendNew;
	public UISprite shopNew;
	public UISprite newsNew;
	public UISprite zukanNew;
	public UILabel leaderboardLabel;

    public GameObject gameCenterRoot;
    public GameObject playGamesRoot;
    public UILabel playGamesLabel;
    public GameObject achievementBtnRoot;

    public UISprite gameBtn;
    public EquipmentButton[] equipmentButtons;

    /// <summary>
    /// On resume, this saves the auto-login setting and redraws the Play Games controls, because
    /// the sign-in state may differ from before the pause.
    /// </summary>
    void OnApplicationPause(bool pause) {
            if(!pause) {
                  GameCenterManager.SaveAutoLoginSettingForAndroid();
                  ModifyGameCenterForAndroid(Social.localUser.authenticated);
            }
      }
    
	/// <summary>
	/// This guard is shared by the navigation buttons. Each click sets it, and it is cleared in
	/// that action's completion callback or at the end of the synchronous Game Center handlers.
	/// Show also resets it.
	/// </summary>
	bool locked = false;

    public override void Start() {
        base.Start();
        ModifyGameCenter();
    }

    public override void Show() {
        GC.Collect();
		locked = false;
        // The cover stays up until the user data response returns. The equipment-acquired paths
        // never hide it here.
        cover.SetActive(true);
        gameObject.SetActive(true);
        // Acquired equipment takes priority. When a flag is already set, no request is sent and
        // the screen goes straight to the acquisition scene.
        if (EquipmentManager.AcquiredFlag != 0) {
            GoToEquipmentAcquiredScene();
        } else {  
            UpdateInfos();
            ModifyGameCenter();
            
            // Assigning the callback replaces any earlier one, so later sign-in results redraw
            // this screen's Play Games controls.
            GameCenterManager.onAuthenticated = (authenticated) => {
                ModifyGameCenterForAndroid(authenticated);
            };

            // The labels first show cached data, then are redrawn when the response arrives. The
            // acquired flag is checked again before the redraw. The cover is hidden after a failed
            // response too, but not when the acquired path returns early.
            var request = new GetUserDataRequest((response) => {
                if (response.IsOk) {
                    if (EquipmentManager.AcquiredFlag != 0) {
                        GoToEquipmentAcquiredScene();
                        return;
                    } else {
                        UpdateInfos();
                        
                        // The tutorial step runs only after a successful refresh and is given the
                        // game button.
                        TutorialImpl.ShowTopScene(gameBtn);
                    }
                    
                }

                cover.SetActive(false);
            });
            request.Load();

            // These calls are started without waiting for their results.
            RequestHelper.SendLastLocation(null);

            AchievementManager.RequestAchievement();

            ServerStateChecker.CheckServerState();
            
            IGAWorksManager.Instance.CheckDidSetUpAndTrackFirstExperience();
        }
    }

    public override void Hide() {
        gameObject.SetActive(false);
    }

    public void OnClickFriendBtn() {
        if (locked) return;
        locked = true;
        
        // The stored new flag is reset before the badge is hidden, so the next UpdateInfos does
        // not show the badge again.
        DataManager.Instance.newFlg.Reset(NewFlg.Type.FRIEND);
        friendNew.gameObject.SetActive(false);
        
        cover.SetActive(true);

        // A new GameObject hosts the transition component, which loads friend requests before the
        // friend scene appears.
        var transitionObject = new GameObject("Transition");
        var transition = transitionObject.AddComponent<FriendRequestTransition>();
        
        SceneManager.Instance.PushSceneController("1701_FriendScene", transition, 
                () => {
                    locked = false;
                    cover.SetActive(false);
                }
        );
    }

    public void OnClickGameBtn() {
        if (locked) return;
        locked = true;

        // Unlike the other buttons, there is no badge object to hide here, only the stored flag to
        // reset.
        DataManager.Instance.newFlg.Reset(NewFlg.Type.GAME);
        
        cover.SetActive(true);

        var transitionObject = new GameObject("Transition");
        var transition = transitionObject.AddComponent<GetUserMissionRequestTransition>();

        SceneManager.Instance.PushSceneController("1601_SelectStageScene", transition, () => {
                locked = false;
                cover.SetActive(false);
            }
            );
    }

    public void OnClickShopBtn() {
        if (locked) return;
        locked = true;

        DataManager.Instance.newFlg.Reset(NewFlg.Type.SHOP);
        shopNew.gameObject.SetActive(false);

        cover.SetActive(true);

        var transition = NoEffectTransition.Create();
        SceneManager.Instance.PushSceneController("1801_ShopScene", transition, 
            () => {
                locked = false;
                cover.SetActive(false);
            }
        );
    }

    public void OnClickZukanBtn() {
        if (locked) return;
        locked = true;

        DataManager.Instance.newFlg.Reset(NewFlg.Type.COLLECTION);
        zukanNew.gameObject.SetActive(false);

        cover.SetActive(true);

        // This static value tells the web view window which page to open, so it must be set before
        // the window opens.
        WebViewWindowSceneController.type = WebViewType.WEB_MONSDIC;
        WindowManager.Create().OpenWindowScene("2001_3_WebViewWindowScene", () => {
            locked = false;
            cover.SetActive(false);
        });
    }

    public void OnClickNewsBtn() {
        if (locked) return;
        locked = true;

        DataManager.Instance.newFlg.Reset(NewFlg.Type.INFO);
        newsNew.gameObject.SetActive(false);

        cover.SetActive(true);

        WindowManager.Create().OpenWindowScene("1501_NewsScene", () => {
            locked = false;
            cover.SetActive(false);
            
            // If a friend request was picked in the news window, this jumps to the friend screen's
            // requested-friends tab. The static type is reset to 0 so the jump happens once. The
            // lock was already cleared above, so OnClickFriendBtn is not blocked.
            if (NewsSceneController.selectedNewsType == NewsType.FRIEND_REQUEST) {
                FriendSceneController.page = TabButton.Page.REQUESTED_FRIENDS;
                NewsSceneController.selectedNewsType = 0;
                OnClickFriendBtn();
            }
        });
    }

    public void OnClickSettingBtn() {
        if (locked) return;
        locked = true;

        cover.SetActive(true);

        var transition = NoEffectTransition.Create();
        SceneManager.Instance.PushSceneController("2001_SettingScene", transition, 
            () => {
                locked = false;
                cover.SetActive(false);
            }
        );
    }

    public void OnClickGameCenterBtn() {
        if (locked) return;
        locked = true;

        cover.SetActive(true);

        // When not signed in, this starts login instead of showing the leaderboard. The cover and
        // lock are released as soon as the call returns, not when the shown UI closes.
        if (!Social.localUser.authenticated) {
            GameCenterManager.Login();
        } else {
                GameCenterUtil.showLeaderBoardUI();
        }
        cover.SetActive(false);
        locked = false;
    }

    public void OnClickAchievementBtn() {
        if (locked) return;
        locked = true;
        
        cover.SetActive(true);

        GameCenterUtil.showAchievementUI();
        
        cover.SetActive(false);
        locked = false;
    }

    private void UpdateInfos() {
        var dataManager = DataManager.Instance;
        var userData = dataManager.myUserData;
        var user = userData.user;

        userIDLabel.text = user.user_id.ToString();
        nickNameLabel.text = user.nick_name;
        friendCountLabel.text = userData.friend_count.ToString();
        stageCountLabel.text = userData.stage_count.ToString();
        
        var stringMaster = MasterManager.Instance.stringMaster;
        
		// Jewel and piece counts use localized number formats. Points are shown as current over
		// max, e.g. "12 / 50".
		jewelCountLabel.text = string.Format ( stringMaster.GetStringByStringKey("TXT_E_NUMBER"), DataUtils.GetItemCount(ItemId.JEWEL)); 
		pieceCountLabel.text = string.Format(stringMaster.GetStringByStringKey("TXT_E_NUMBER3"), DataUtils.GetItemCount(ItemId.PIECE_MONSTER));
		pointCountLabel.text = userData.point_count.ToString() + " / " + userData.point_max.ToString();

        monsterViewController.type = MonsterViewType.UISPRITE ;
        monsterViewController.SetMonsterId(user.EquippedMonsterId);
        // The scale and depth are fixed for this screen's monster sprite.
        monsterViewController.SetScale(0.4379562f);
        monsterViewController.SetUIDepth(105);

		friendNew.gameObject.SetActive(dataManager.newFlg.Get(NewFlg.Type.FRIEND));
		shopNew.gameObject.SetActive(dataManager.newFlg.Get(NewFlg.Type.SHOP));
		newsNew.gameObject.SetActive(dataManager.newFlg.Get(NewFlg.Type.INFO));
		zukanNew.gameObject.SetActive(dataManager.newFlg.Get(NewFlg.Type.COLLECTION));
        photo.LoadImage(DataManager.Instance.myUserData.user.photo_url);
        
        UpdateEquipmentButtons();
    }
    
    private void ModifyGameCenter() {
        // Both roots are hidden first, and then the Android method turns the Play Games root back
        // on. The Game Center root stays hidden.
        gameCenterRoot.SetActive(false);
        playGamesRoot.SetActive(false);
        ModifyGameCenterForAndroid(Social.localUser.authenticated);
    }

    /// <summary>
    /// The label switches between leaderboard and sign-in text, and the achievement button appears
    /// only when signed in.
    /// </summary>
    private void ModifyGameCenterForAndroid(bool authenticated) {
         playGamesRoot.SetActive(true);
   
         var stringMaster = MasterManager.Instance.stringMaster;
         playGamesLabel.text = stringMaster.GetStringByStringKey(authenticated ? "BTN_E_LEADERBOARD" : "BTN_E_GOOGLEPLAYGAMES_SIGN_IN");
         achievementBtnRoot.SetActive(authenticated);
    }

    /// <summary>
    /// The loop picks the lowest set bit from 1 up to the number of Equipment.Type names minus one,
    /// so bit 0 is never checked. For example, flag 0b1010 selects type 1. Only one type is passed
    /// to the acquisition scene per call, and ClearAcquired runs before the scene push.
    /// </summary>
    private void GoToEquipmentAcquiredScene() {
        cover.SetActive(true);
        var equipFlag = EquipmentManager.AcquiredFlag;
        var length = Enum.GetNames(typeof(Equipment.Type)).Length;
        
        for (int bit = 1; bit < length; bit++) {
            if ((equipFlag & (1 << bit)) != 0) {
                EquipmentAcquireSceneController.acquiredEquipmentType = (Equipment.Type)bit;
                break;
            }
        }
      
        EquipmentManager.ClearAcquired();
        
        StartCoroutine(DoGoToEquipmentAcquiredScene());
    }

    private IEnumerator DoGoToEquipmentAcquiredScene() {
        // The half-second wait comes before the acquisition scene is pushed, and the cover stays
        // active during it.
        yield return new WaitForSeconds(0.5f);
        var transition = NoEffectTransition.Create();
        SceneManager.Instance.PushSceneController("1502_EquipmentAcquireScene", transition, null);
    }

    public void OnClickEquipWingBtn() {
        SetEquipment(Equipment.Type.WING);
    }
    
    public void OnClickEquipFangBtn() {
        SetEquipment(Equipment.Type.FANG);
    }
    
    public void OnClickEquipTailBtn() {
        SetEquipment(Equipment.Type.TAIL);
    }

    public void OnClickEquipHornBtn() {
        SetEquipment(Equipment.Type.HORN);
    }
    
    public void OnClickEquipWhiteBtn() {
        SetEquipment(Equipment.Type.WHITE);
    }
    
    public void OnClickEquipNoneBtn() {
        SetEquipment(Equipment.Type.NONE);
    }

    private void UpdateEquipmentButtons() {
        var userData = DataManager.Instance.myUserData;

        for (int i = 0; i < equipmentButtons.Length; i++) {
            // The button index is used as the Equipment.Type value. A slot is locked when its
            // owned count is zero or less, and selected when it equals the user's current equip.
            equipmentButtons[i].SetState((userData.equipment.Get((Equipment.Type)i) <= 0), i == (int)userData.user.equip);
            equipmentButtons[i].ShowNewBadge(EquipmentManager.IsNew(i));
        }
    }

    private void SetEquipment(Equipment.Type equip) {
        var dataManager = DataManager.Instance;
        var player = dataManager.myUserData.user;
        
        // Choosing the already equipped type sends no request.
        if (player.equip != equip) {
            cover.SetActive(true);

            // The cover is hidden on any response. The local equip, monster view, usage record and
            // buttons change only on success.
            RequestHelper.SendEquip(equip, response => {
                    cover.SetActive(false);
                    
                    if (response.IsOk) {
                        player.equip = equip;
                        monsterViewController.SetMonsterId(player.EquippedMonsterId);
                        EquipmentManager.Use((int)equip);
                        UpdateEquipmentButtons();
                    }
                });
        }
      }
}
