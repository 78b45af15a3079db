/*
 * Shows a friend's profile taken from the window manager's selected data, or from a fixed
 * FriendDetail built in Show when there is no manager, and UpdateUi fills every label from it.
 * Each button leads to confirmation dialogs, other window scenes or server requests: sending
 * candy, removing the friend, toggling favourite, reporting, and opening messaging or the
 * familiarity view. A successful candy send fetches the friend's detail again and redraws it. With
 * no candy in stock, a buy prompt sets IsGoToShop and closes the window. Update dims the comment
 * label every frame while the friend has no comment of their own.
 */
using System;
using UnityEngine;

public class FriendProfileWindowSceneController : AbstractWindowController {

    // ---------------------------------------------------
    // instance member
    //

    public GameObject container;

    public UILabel nicknameLabel;
    public UILabel sexLabel;
    public UILabel birthdayLabel;
    public UILabel countryLabel;
    public UILabel levelLabel;
    public UILabel distanceLabel;
    public UILabel familiarityLabel;
    public UILabel favoriteMovieLabel;
    public UILabel commentLabel;
    public ProfileTexture texture;

    public UILabel candyCountLabel;
    public UIButton messageBtn;
    public UIButton favoriteBtn;

    public MonsterViewController monsterViewController;

    // reference
    private FriendDetail friendDetail;
    private bool favorite;

    /// <summary>
    /// The label colour as authored, captured in Show before Update starts overwriting it with
    /// tinted copies.
    /// </summary>
    private Color commentColor;

    /// <summary>
    /// Set at the end of Show; until then Update does nothing, because friendDetail has not been
    /// assigned yet.
    /// </summary>
    private bool shown;

    // ---------------------------------------------------
    // static member
    //

    public static bool IsGoToShop {
        // Reset to false on each Show and set true only when the player accepts the buy-candy
        // prompt; other code can read it after this window closes.
        get;
        private set;
    }

    private static OnRequestComplete onRequestComplete;
	
	// ---------------------------------------------------
	// Monobehaviour
	// ---------------------------------------------------

    public override void Start() {
        // Hands an off-screen starting position of (-3000,-3000) to the base class.
        StartWithPosition( new Vector3(-3000,-3000,0) );
    }
    
    public override void Show() {

        IsGoToShop = false;

        commentColor = commentLabel.color;

		// With a manager, its selected data must be a FriendDetail or the cast throws; without
		// one, the fixed detail below is shown.
		if (windowManager != null) {
			friendDetail = (FriendDetail)windowManager.selectedData;
		} else {
			friendDetail = new FriendDetail(){
				user = new User(){
					sex = Sex.MALE,
					birthday = new DateTime(1985, 7, 30),
					monster_id = MonsterSpecies.DEBU_M,
					country = 392,
					nick_name = "test",
					photo_url = string.Empty
				},
				comment = "test",
				favorite_movie = "testest",
				heart = 3,
				heart_max = 10,
				km = 100,
				level = 1
			};
		}

        UpdateUi();

		// もんすたー
        monsterViewController.type = MonsterViewType.UISPRITE;
		// Draws the friend's equipped monster as a UI sprite at a fixed scale and at depth 210.
		monsterViewController.SetMonsterId( friendDetail.user.EquippedMonsterId );
		monsterViewController.SetScale( 0.24087591f );
        monsterViewController.SetUIDepth(210);

        iTween.ScaleTo(container, iTween.Hash(
                "x", 1, "y", 1, "z", 1, "time", 0.5f, 
                "islocal", true,
                "oncompletetarget", gameObject, "oncomplete", "OnShowComplete"));

        shown = true;

        // The back key acts like the back button; Hide pops this entry.
        BackKeyManager.Push(() => OnClickBackBtn());
    }
    
    public void OnShowComplete() {
    }
    
    public override void Hide() {
        BackKeyManager.Pop();
        
        iTween.ScaleTo(container, iTween.Hash(
                "x", 0.0001f, "y", 0.0001f, "z", 0.0001f, "time", 0.15f, 
                "islocal", true,
                "oncompletetarget", gameObject, "oncomplete", "OnHideComplete"));
    }
    
    public void OnHideComplete() {
        // Unlike the message window, this one keeps its manager reference after notifying it.
        if (windowManager != null) {
            windowManager.OnCompleteCloseWindowScene();
        }
    }
    
	// ---------------------------------------------------
	// instance method
	// ---------------------------------------------------

    private void UpdateUi() {

        // Rebuilds every field from friendDetail, so it can be run again after the detail is
        // fetched again.
        StringMaster stringMaster = MasterManager.Instance.stringMaster;

        nicknameLabel.text = friendDetail.user.nick_name;
        // The key is Const.STR_KEY_SEX_NAME_ with the sex's integer value appended, so a sex of 1
        // appends "1".
        sexLabel.text = stringMaster.GetStringByStringKey(Const.STR_KEY_SEX_NAME_ + (int)friendDetail.user.sex);
		if (friendDetail.user.birthday.HasValue) {
            // Shows the age worked out from the birthday, not the date itself; a missing birthday
            // leaves the label empty.
            birthdayLabel.text = DateUtils.CalcAge(friendDetail.user.birthday.Value).ToString();
		} else {
            birthdayLabel.text = string.Empty;
		}
		countryLabel.text = MasterManager.Instance.areaMaster.GetCountryNameById(friendDetail.user.country);

		// A negative km shows "-"; 0 and up show the number followed by the localised unit, e.g.
		// 100 gives "100" plus the TXT_G201A_KM string.
		if (friendDetail.km >= 0) {
            distanceLabel.text = friendDetail.km + stringMaster.GetStringByStringKey("TXT_G201A_KM");
		} else {
            distanceLabel.text = "-";
		}
		FriendFamiliarity familiarity = FriendFamiliarity.CalculateFromFriendDetail(friendDetail);
        // Shows both clamped heart counts summed over twice the per-side max, e.g. 3 and 4 with a
        // max of 10 gives "7/20".
        familiarityLabel.text = (familiarity.myHeartClamped + familiarity.friendHeartClamped) + "/" + (familiarity.max * 2);
        favoriteMovieLabel.text = friendDetail.favorite_movie;
        commentLabel.text = ExtractUserComment(friendDetail);

		// 国旗
		texture.LoadImage( friendDetail.user.photo_url );
        // The flag sprite is looked up as a child named flagSprite under the photo texture, so
        // renaming that child breaks this line.
        CountryIdUtils.SetFlagSprite(texture.transform.Find("flagSprite").GetComponent<UISprite>(), friendDetail.user.country);
        levelLabel.text = string.Format(stringMaster.GetStringByStringKey("TXT_G5_FRIEND_LEVEL_2"), friendDetail.level);

        UpdateFavoriteBtn();

        UpdateCandyCount();

        UpdateMessageBtn();
    }

    /// <summary>
    /// Runs every frame once shown: a real comment gets the full colour and the placeholder gets
    /// its alpha times 0.75, e.g. alpha 1 becomes 0.75.
    /// </summary>
    private void Update() {
        if (commentLabel != null && shown) {
            if (friendDetail.comment != string.Empty) {
                commentLabel.color = commentColor;
            } else {
                Color c = commentColor;
                c.a = c.a * 0.75f;
                commentLabel.color = c;
            }
        }
    }

    /// <summary>
    /// An empty comment falls back to the TXT_G201A_COMMENT_2 string, which Update shows dimmed.
    /// </summary>
    private static string ExtractUserComment(FriendDetail friendDetail) {
        if (friendDetail.comment != string.Empty) {
            return friendDetail.comment;
        } else {
            return MasterManager.Instance.stringMaster.GetStringByStringKey("TXT_G201A_COMMENT_2");
        }
    }

    // ---------------------------------------

    public void OnClickBackBtn() {
		if (windowManager != null) {
            windowManager.CloseWindowScene();
		}
    }

    // ---------------------------------------

    public void OnClickSendCandyBtn() {
        // With zero or fewer candies in stock, the buy prompt opens instead of the send prompt.
        int itemCount = DataUtils.GetItemCount(ItemId.CANDY);

        if (itemCount > 0) {
            ConfirmSendCandy();
        } else {
            ConfirmBuyCandy();
        }
    }

    private void ConfirmSendCandy() {
        // いごこちあっぷ確認
        StringMaster stringMaster = MasterManager.Instance.stringMaster;
        // This format receives the current candy count as its argument.
        string messageFormat = stringMaster.GetStringByStringKey("TXT_G202_ABOUT_SWEET_SEND");

        ConfirmWindowManager confirmWindowManager = ConfirmWindowManager.Create ();
        confirmWindowManager.SetOptions(
            stringMaster.GetStringByStringKey("TXT_G202_SWEET_SEND"),
            string.Format(messageFormat, DataUtils.GetItemCount(ItemId.CANDY)),
            true
            );
        // On OK a present request is sent; on success the count and message button are redrawn and
        // the friend's detail is fetched again, so UpdateUi works from fresh data.
        confirmWindowManager.Open(ok => {
            if (ok) {
                SendPresentRequest request = new SendPresentRequest(
                    friendDetail.user.user_id,
                    response => {
                        if (response.IsOk) {
                            UpdateCandyCount();
                            UpdateMessageBtn();

                            RequestFriendDetail();
                        }
                    });
                request.Load(true);                
            }
            // Runs on both OK and cancel, right after the request is issued; the success callback
            // updates the count again.
            UpdateCandyCount();
        });
        
    }
    
    private void ConfirmBuyCandy() {
        
        StringMaster stringMaster = MasterManager.Instance.stringMaster; 

        ConfirmWindowManager confirmWindowManager = ConfirmWindowManager.Create ();
        confirmWindowManager.SetOptions(
            stringMaster.GetStringByStringKey("TXT_G202A_NO_CANDY"),
            stringMaster.GetStringByStringKey("TXT_G202A_BUY_CANDY"),
            true
            );
        confirmWindowManager.Open(ok => {
            if (ok) {
                // The flag is set before the window starts to close, so it is already true by the
                // time the window has closed.
                IsGoToShop = true;
                OnClickBackBtn();
            }
        });
    }
    
    // ---------------------------------------

    public void OnClickDeleteFriendBtn() {
        StringMaster stringMaster = MasterManager.Instance.stringMaster;
        
        ConfirmWindowManager confirmWindowManager = ConfirmWindowManager.Create ();
        confirmWindowManager.SetOptions(
            stringMaster.GetStringByStringKey("TXT_G201D_UN_FRIEND"),
            stringMaster.GetStringByStringKey("TXT_G201D_UN_FRIEND_CHECK"),
            true
            );
        confirmWindowManager.Open(ok => {
            if (ok) {
                // On OK the friend is dropped and then the friend list is fetched again; the
                // window closes only if both succeed, and any failure leaves it open with no
                // message.
                DropFriendRequest request = new DropFriendRequest(friendDetail.user.user_id,
                    response => {
                        if (response.IsOk) {
                            FriendRequest friendRequest = new FriendRequest(
                                friendListResponse => {
                                    if (friendListResponse.IsOk) {
                                        windowManager.CloseWindowScene();
                                    }
                                });
                            friendRequest.Load(true);
                        }
                    });
                request.Load(true);
            }
        });
    }

    // ---------------------------------------

    public void OnClickFavoriteBtn() {
        // Sends the flipped favourite value but flips the local flag only on success; the dialog
        // texts are then chosen from the new value.
        FavoriteRequest request = new FavoriteRequest(
            friendDetail.user.user_id, friendDetail.user.monster_id,
            !friendDetail.user.favorite,
            response => {
                if (response.IsOk) {
                    friendDetail.user.favorite = !friendDetail.user.favorite;

                    UpdateFavoriteBtn();

                    StringMaster stringMaster = MasterManager.Instance.stringMaster;
                    ConfirmWindowManager confirmWindowManager = ConfirmWindowManager.Create ();
                    string titleKey = "TXT_G20ID_FAVORITE_ENTRY";
                    string messageKey = "TXT_G20ID_ABOUT_FAVORITE";
                    if (!friendDetail.user.favorite) {
                        titleKey = "TXT_G20ID_FAVORITE_RELEASE";
                        messageKey = "TXT_G20ID_ABOUT_RELEASE";
                    }
                    confirmWindowManager.SetOptions(
                        stringMaster.GetStringByStringKey(titleKey),
                        stringMaster.GetStringByStringKey(messageKey),
                        false
                        );
                    confirmWindowManager.Open(null);
                }
            });
        request.Load(true);
    }

    // ---------------------------------------

    public void OnClickReportBtn() {
		// Opens the reason picker scene; its close callback reads
		// ChooseReportReasonWindowController's static canceled and reason fields and sends the
		// report only when it was not canceled, and the completion dialog appears only on success.
		WindowManager reportWindowManager = WindowManager.Create();

        reportWindowManager.OpenWindowScene(
            "1702_1_2_ChooseReportReasonWindowScene",
            () => {
                if (!ChooseReportReasonWindowController.canceled) {
                    BlackSendRequest request = new BlackSendRequest(friendDetail.user.user_id,
                        ChooseReportReasonWindowController.reason,
                        response => {
                            if (response.IsOk) {
                                StringMaster stringMaster = MasterManager.Instance.stringMaster;
                                ConfirmWindowManager confirmWindowManager = ConfirmWindowManager.Create ();
                                confirmWindowManager.SetOptions(
                                    stringMaster.GetStringByStringKey("TXT_G201C_REPORT_COMPLETED_1"),
                                    stringMaster.GetStringByStringKey("TXT_G201C_REPORT_COMPLETED_2"),
                                    false
                                    );
                                confirmWindowManager.Open(null);
                            }
                        });
                    request.Load(true);
                }
            });
    }
    
    // ---------------------------------------
    
    public void OnClickMessageBtn() {
        // Passes the friend to the message window through its static fields before opening it;
        // without a manager those fields keep whatever values they held before.
        if (windowManager != null) {
            // Reads the manager's selected data again rather than using friendDetail.
            User user = ((FriendDetail)windowManager.selectedData).user;
            FriendMessageWindowSceneController.friendUserId = user.user_id;
            FriendMessageWindowSceneController.friendNickName = user.nick_name;
            FriendMessageWindowSceneController.friendPhotoUrl= user.photo_url;
        }
        
		WindowManager messageWindowManager = WindowManager.Create();

        messageWindowManager.OpenWindowScene("1702_9_FriendMessageWindowScene", null);
    }

    // ---------------------------------------

    public void OnClickFamiliarityBtn() {
		WindowManager familiarityWindowManager = WindowManager.Create();
        // Passes friendDetail only when this window has a manager, so the fixed detail built in
        // Show is never forwarded.
        if (this.windowManager != null) {
            familiarityWindowManager.selectedData = friendDetail;
        }
        familiarityWindowManager.OpenWindowScene("1702_1_1_FriendFamiliarityWindowScene", null);
    }
    
    // ---------------------------------------

    private void UpdateFavoriteBtn() {
        if (friendDetail.user.favorite) {
            favoriteBtn.normalSprite = "btn_bg";
        } else {
            favoriteBtn.normalSprite = "sub_btn_bg";
        }
    }

    // ---------------------------------------

    private void UpdateCandyCount() {
        int candyCount = DataUtils.GetItemCount(ItemId.CANDY);
        candyCountLabel.text = "× " + candyCount;
    }

    // ---------------------------------------

    private void UpdateMessageBtn() {
        // Messaging unlocks at level 3: below that the button shows the lock sprite, its label and
        // icon are hidden and it is disabled; at level 3 or above it is enabled.
        bool enable = friendDetail.level >= 3;
        if (enable) {
            messageBtn.normalSprite = "btn_bg";
        } else {
            messageBtn.normalSprite = "icon_mail_lock";
        }
        // Expects children named label and icon under the button.
        messageBtn.transform.Find("label").gameObject.SetActive(enable);
        messageBtn.transform.Find("icon").gameObject.SetActive(enable);
        EnableButton(messageBtn, enable);
    }

    // ---------------------------------------

    private static void EnableButton(UIButton button, bool enable) {
        // Disabled is applied with the second argument true and Normal with it false; the
        // BoxCollider is switched too, so taps do nothing while the button is disabled.
        if (enable) {
            button.SetState(UIButtonColor.State.Normal, false);
        } else {
            button.SetState(UIButtonColor.State.Disabled, true);
        }
        button.GetComponent<BoxCollider>().enabled = enable;
    }

    // ---------------------------------------
    private void RequestFriendDetail() {
        // The callback runs whatever IsOk is, taking friendDetail from
        // DataManager.Instance.friendDetail before redrawing.
        DetailFriendRequest request = new DetailFriendRequest(
                friendDetail.user.user_id,
                response => {
                    friendDetail = DataManager.Instance.friendDetail;

                    UpdateUi();
                });
        request.Load(true);
    }

}
