using UnityEngine;

/// <summary>
/// 国IDコード変換処理
/// </summary>
public class CountryIdUtils {
	/// <summary>
	/// 国旗スプライトを設定する
	/// </summary>
	/// <param name="flagSprite">スプライト</param>
	/// <param name="idx">国ID</param>
	public static void SetFlagSprite(UISprite flagSprite, int idx) {
		// The sprite name is built from the id directly, e.g. 81 gives "country_81"; the atlas
		// must hold that name.
		string spname = "country_" + idx;
		flagSprite.spriteName = spname;
	}
}
