/// <summary>
/// パーツ種別
/// </summary>
public enum SsPartType
{
	Normal = 0,		//パーツ（SpriteStudioパーツ）
	Root = 1,		//ルートパーツ
	Null = 2,		//!<nullパーツ
	Bound = 3,		//バウンダリパーツ
	Sound = 4,		// サウンドパーツ
	/// <summary>
	/// Num is explicit, so a new part type needs Num raised by hand.
	/// </summary>
	Num = 5,	//!<パーツ数
}
