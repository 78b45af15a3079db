/// <summary>
/// ステージ内に出現するアイテムの種類
/// </summary>
public enum StageItemType : int{
	/// <summary>
	/// Values 0 to 2 do not match PrefType's KAKERA, ENERGYBALL or COIN values.
	/// </summary>
	ITEM_KAKERA,			// カケラ
	ITEM_ENRGYBALL,			// エネルギー玉
	ITEM_COIN				// コイン
}
