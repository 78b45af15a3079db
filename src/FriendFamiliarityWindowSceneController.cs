/*
 * Shows a familiarity detail window for the selected friend. Show computes a FriendFamiliarity
 * from the window manager's selectedData, writes the combined and maximum totals, and fills one
 * panel for the local user and one for the friend. Each panel's circle shows that side's clamped
 * hearts as a share of the doubled cap, so the two circles together fill at most one whole circle.
 * The container slides in and out, and the back key acts like the OK button until Hide pops it.
 */
using UnityEngine;

/**
 * 親密度詳細
 */
public class FriendFamiliarityWindowSceneController : AbstractWindowController {

	/** 表示・非表示単位でオブジェクトをまとめる */
	public GameObject container;

	public ProfileTexture myPhoto;
	public UILabel myNameLabel;
	public UILabel myPointLabel;
	public ProfileTexture friendPhoto;
	public UILabel friendNameLabel;
	public UILabel friendPointLabel;
	public UISprite myCircle;
	public UISprite friendCircle;
	public UILabel familiarityCountLabel; // フレンドとの親密度
	public UILabel familiarityMaxLabel;   // フレンドとの親密度最大

	public void Awake() {
		container.transform.localPosition = new Vector3(0f, -1000f, 0f);
	}

	public override void Start() {
		StartWithPosition(new Vector3(-3000f, -3000f, 0f));
	}

	public override void Show() {
		FriendDetail userDetail;
		if (windowManager != null && windowManager.selectedData != null) {
			userDetail = (FriendDetail)windowManager.selectedData;
		} else {
			userDetail = new FriendDetail();
			userDetail.user = new User();
			userDetail.user.nick_name = "test";
			userDetail.heart = 3;
			userDetail.heart_me = 100;
			userDetail.heart_friend = 120;
			userDetail.level = 1;
			DataManager.Instance.myUserData.user.nick_name = "foo";
		}

		User myUser = DataManager.Instance.myUserData.user;
		var familiarity = FriendFamiliarity.CalculateFromFriendDetail(userDetail);

		familiarityCountLabel.text = (familiarity.myHeartClamped + familiarity.friendHeartClamped).ToString();
		// Each side can reach max, so the combined maximum is twice the cap; at level 1 this shows
		// 100.
		familiarityMaxLabel.text = (familiarity.max * 2).ToString();

		SetUserInfo(myPhoto, myNameLabel, myPointLabel, myCircle, myUser, userDetail.heart_me, familiarity.myHeartClamped, familiarity.max);
		SetUserInfo(friendPhoto, friendNameLabel, friendPointLabel, friendCircle, userDetail.user, userDetail.heart_friend, familiarity.friendHeartClamped, familiarity.max);

		//アニメーション準備
		container.transform.localPosition = new Vector3(0f, -1000f, 0f);
		//アニメーション開始
		iTween.MoveTo(container, iTween.Hash("y", 0f, "time", 0.32f, "islocal", true, "oncompletetarget", base.gameObject, "oncomplete", "OnShowComplete", "easetype", iTween.EaseType.easeOutQuart));

		BackKeyManager.Push(delegate() {
			onClickOkBtn();
		});
	}

	/**
	 * ユーザ情報を設定する
	 */
	private static void SetUserInfo(ProfileTexture profileTexture, UILabel nameLabel, UILabel pointLabel, UISprite circleSprite, User user, int point, int clampedPoint, float pointMax) {
		profileTexture.LoadImage(user.photo_url);
		nameLabel.text = user.nick_name;
		pointLabel.text = point.ToString();
		// pointMax is a float, so this is float division: 50 / (50 * 2) gives 0.5, which is half
		// the circle.
		circleSprite.fillAmount = clampedPoint / (pointMax * 2);

        // country
        CountryIdUtils.SetFlagSprite(profileTexture.transform.Find ("flagSprite").GetComponent<UISprite>(), user.country);

	}

	public void OnShowComplete() {
	}

	public override void Hide() {
		BackKeyManager.Pop();
		//アニメーション開始
		iTween.MoveTo(container, iTween.Hash("y", -1000f, "time", 0.3f, "islocal", true, "oncompletetarget", base.gameObject, "oncomplete", "OnHideComplete", "easetype", iTween.EaseType.easeInQuart));
	}

	public void OnHideComplete() {
		if (windowManager != null) {
			windowManager.OnCompleteCloseWindowScene();
			windowManager = null;
		}
		container = null;
	}

	public void onClickOkBtn() {
		if (windowManager != null) {
			windowManager.CloseWindowScene();
		}
	}

}
