/*
 * Fills a friend-list cell for the monster picker. After the base setup, weather monsters get a
 * description label and sprite chosen by their special kind. Every cell is then tinted and framed
 * by whether its user/monster pair is already in the selected list.
 */
using UnityEngine;

public class SelectFriendMonsterListCell : FriendListCell {


	public UISprite cellbg;

	public GameObject unimeDescRoot;
	public UILabel unimeDescLabel;
	public UISprite unimeDescSprite;
	public UISprite selectedFrameSprite;

	/// <summary>
	/// Indexed by GetSpecialIndex; slot 0 is null and stands for monsters with no special kind.
	/// </summary>
	static readonly string[] kUnimeSpriteNameTable = new string[] {
		null,
		"unime_item_d",
		"unime_item_v",
		"unime_item_w",
		"unime_item_c",
	};

	private static readonly Color kNormalColor = new Color (202.0f/255.0f,202.0f/255.0f,202.0f/255.0f);
	private static readonly Color kSelectedColor = new Color (1.0f,204.0f/255.0f,36.0f/255.0f);
		
	public override void SetData(object data, int index)
	{
		base.SetData (data, index);
		User user = (User)data;

		if (user.monster_id.IsWeather ()) {
			// Baby weather monsters keep the monster and name views, while other weather monsters
			// hide both.
			if (user.monster_id.IsBaby ()) {
				// なつき度は表示してみる
			} else {
				myMons.SetActive(false);
				username_Label.gameObject.SetActive(false);
			}
			photo.gameObject.SetActive (false);
			unimeDescRoot.SetActive(true);

			StringMaster stringMaster = MasterManager.Instance.stringMaster;
			unimeDescLabel.text = stringMaster.GetStringByStringKey(GetUnimeDescKey(user.monster_id));
			unimeDescSprite.spriteName = GetUnimeDescSpriteName(user.monster_id);
		}

		GameSceneDataManager manager = GameSceneDataManager.Instance;
		if (manager.IsInListSelectedMonsters (user.user_id, user.monster_id)) {
			cellbg.color = kSelectedColor;
			selectedFrameSprite.gameObject.SetActive (true);
		} else {
			cellbg.color = kNormalColor;
			selectedFrameSprite.gameObject.SetActive (false);
		}

		UIButton button = cellbg.GetComponent<UIButton>();
		if (button != null) {
			// Keeps the button's normal-state colour in step with the tint just applied, so the
			// button does not return to its old colour.
			button.defaultColor = cellbg.color;
		}
	}

	static private string GetUnimeDescKey(MonsterSpecies monsterId)
	{
		int specialIndex = GetSpecialIndex (monsterId);
		// For example, a baby elephant gives TXT_F2_FOSTER_MONS1 and a non-baby kaze gives
		// TXT_F2_READER3.
		return (monsterId.IsBaby () ? "TXT_F2_FOSTER_MONS" : "TXT_F2_READER") + specialIndex;
	}

	static private string GetUnimeDescSpriteName(MonsterSpecies monsterId)
	{
		return kUnimeSpriteNameTable [GetSpecialIndex (monsterId)];
	}

	static private int GetSpecialIndex(MonsterSpecies monsterId)
	{
		if (monsterId.IsElephant ()) {
			return 1;
		}
		if (monsterId.IsTokage ()) {
			return 2;
		}
		if (monsterId.IsKaze ()) {
			return 3;
		}
		if (monsterId.IsSnail ()) {
			return 4;
		}
		return 0;
	}
}
