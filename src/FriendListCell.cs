/*
 * Fills one list row from a User: name, equipped monster sprite, profile photo, country flag and
 * at most one badge. Badges are checked in the order own user, then favorite, then friend, so a
 * favorite friend shows only the favorite mark.
 */
using UnityEngine;

/**
 * フレンドのデータを1つ表示するセル
 */
public class FriendListCell : AbstractListCell {
	public UILabel username_Label;
	public MonsterViewController monsterViewController;

	public GameObject cell_bg;
	public GameObject myMons;
	public GameObject favorite;
	public GameObject friendMark;
	public ProfileTexture photo;

	private string photoUrl;

	/**
	 * セルのタップ音を設定する
	 */
	public void Start()
    {
        var sound = cell_bg.gameObject.AddComponent<UIPlaySound>();
        sound.audioClip = AudioManager.Instance.Btn01;
        sound.trigger = UIPlaySound.Trigger.OnPress;
    }
	public override void SetData(object data, int index) {
		var user = (User)data;

		username_Label.text = user.nick_name;
		monsterViewController.type = MonsterViewType.UISPRITE;
		monsterViewController.SetMonsterId(user.EquippedMonsterId);
		monsterViewController.SetScale(0.17274939f);
		monsterViewController.SetUIDepth(138);
		// Cells can be filled again for other users, so every badge is cleared before one is
		// chosen.
		myMons.SetActive(false);
		favorite.SetActive(false);
		friendMark.SetActive(false);

		if (DataManager.Instance.IsSelfUserId(user.user_id)) {
			myMons.SetActive(true);
		} else if (user.favorite) {
			favorite.SetActive(true);
		} else if (UserHelper.IsFriend(user.user_id)) {
			friendMark.SetActive(true);
		}

		// The last URL is remembered, so refilling with the same photo URL skips reloading the
		// image.
		if (photoUrl != user.photo_url) {
            photo.LoadImage(photoUrl = user.photo_url);
		}

		// 国旗表示
        var flagSprite = photo.transform.Find ("flagSprite").GetComponent<UISprite>();
        CountryIdUtils.SetFlagSprite(flagSprite , user.country);

	}
}
