/// <summary>
/// アイテムの種類
/// </summary>
public enum ItemId : int{
	/// <summary>
	/// NO_ITEM is 0, so a default ItemId means no item.
	/// </summary>
	NO_ITEM,			// アイテムなし
	LARGE_SNACK,		// おいしいおやつ
	SMALL_SNACK,		// とくとくおやつ
	SHIELD,				// ダイヤモンド
	SPEED,				// スピード
	MAGNET,				// じしゃく
	DOUBLE,				// ダブルえさポイント
	MIRACLE_CLEAR,		// 奇跡のクリア
	RELOAD,				// 再抽選
	CANDY,				// アメ
	JEWEL,				// カケラ
	PIECE_MONSTER,		// モンスターピース
}
