/*
 * Player search panel that slides up from below on Show and parses the typed text as a user id. It
 * fetches that user's detail and fills a preview cell with their name, photo and monster, then
 * enables the friend-request button only if UserHelper allows a request to that id. Init puts the
 * preview back into its dimmed placeholder state on each Show and after a failed lookup. The
 * request button reads the id back from DataManager's friendDetail, which the detail request
 * fills, and closes the panel on success.
 */
using UnityEngine;

public class FriendSearchWindowController : AbstractWindowController {
    public GameObject container;

    public UILabel label;
    public GameObject friendBtn;

    public UISprite dummyMonster;
	public MonsterViewController monsterViewController;
    public UISprite cellContainer;

	public ProfileTexture photo;
	public UILabel username;

	// デフォルトの画像
	// チラつく対策
    public Texture2D defaultPhoto;

	// ---------------------------------------------------
	// Monobehaviour
	// ---------------------------------------------------

    public override void Start() {

		// Parks the container 1000 units below, so the move to y=0 in Show slides it into view.
		container.transform.localPosition = new Vector3(0, -1000, 0);

	}

	public override void Show() {
        base.gameObject.SetActive(true);
        Init();

        // A 0.1 s ease-out slide to y=0.
        iTween.MoveTo(container, iTween.Hash("y", 0, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.easeOutCirc));

        BackKeyManager.Push(() => OnClickCloseBtn());
    }

	public override void Hide() {
        BackKeyManager.Pop();

        // Slides to y=1000 and then calls OnHideComplete.
        iTween.MoveTo (container, iTween.Hash(
            "y", 1000, "time", 0.1f, "islocal", true,
            "oncompletetarget", gameObject, "oncomplete", "OnHideComplete"));
    }

    public void OnHideComplete() {
        if (windowManager != null) {
            windowManager.OnCompleteCloseWindowScene();
            windowManager = null;
        }
        // Deactivates the panel until Show activates it again.
        gameObject.SetActive(false);
    }
    
	// ---------------------------------------------------
	// instance method
	// ---------------------------------------------------

    /// 閉じるボタン.
    public void OnClickCloseBtn() {
        if (windowManager != null) {
            windowManager.CloseWindowScene();
        }
    }

    /// 検索ボタン.
    public void OnClickSearchBtn() {
        try {
            // Text that isn't a whole number in int range, e.g. "abc" or an empty box, throws
            // here; the catch swallows it, so nothing is sent and the preview stays as it was.
            int user_id = int.Parse(label.text);

            DetailFriendRequest request = new DetailFriendRequest(user_id,
                response => {
                    // On failure the preview is reset rather than keeping the previous user.
                    if (response.IsOk) {

                        FriendDetail friendDetail = DataManager.Instance.friendDetail;

                        username.text = friendDetail.user.nick_name;
                        photo.LoadImage(friendDetail.user.photo_url);
                        dummyMonster.gameObject.SetActive(false);
                        monsterViewController.gameObject.SetActive(true);
						monsterViewController.type = MonsterViewType.UISPRITE;
						monsterViewController.SetMonsterId( friendDetail.user.EquippedMonsterId );
						monsterViewController.SetScale( 0.1216545f );
                        monsterViewController.SetUIDepth(325);
                        // Full alpha marks the preview as filled; Init dims it to 0.3.
                        cellContainer.alpha = 1;

						// The ID that was searched for, whatever the box holds now.
                        CommonButton.SetEnable(friendBtn, UserHelper.CanSendFriendRequest(user_id));
						
                    } else {
						Init();
                    }
                });
            request.Load(true);
        } catch {
        }
    }

	// フレンド申請ボタン.
    public void OnClickRequestBtn() {
        // Only reached while the button is enabled after a successful search: the player shown.
        int user_id = DataManager.Instance.friendDetail.user.user_id;

        RequestFriendRequest request = new RequestFriendRequest(
                user_id,
				response => {
					if(response.IsOk) {
						OnClickCloseBtn();
					}
				});
        request.Load(true);
    }

	// 各バーツを初期状態に戻す.
    private void Init() {
        username.text = string.Empty;
        photo.SetTexture(defaultPhoto);
        monsterViewController.gameObject.SetActive(false);
        dummyMonster.gameObject.SetActive(true);
        cellContainer.alpha = 0.3f;
        CommonButton.SetEnable(friendBtn, false);
    }
}
