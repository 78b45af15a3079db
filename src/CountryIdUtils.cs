using UnityEngine;

/// <summary>
/// 国IDコード変換処理
/// </summary>
public class CountryIdUtils {
	/// <summary>
	/// 国旗スプライトを設定する
	/// </summary>
	/// <param name="flagSprite">スプライト</param>
	/// <param name="countryId">国ID</param>
	public static void SetFlagSprite(UISprite flagSprite, int countryId) {
		// The sprite name is built from the id directly, e.g. 81 gives "country_81"; the atlas
		// must hold that name.
		flagSprite.spriteName = "country_" + countryId;
	}
}
