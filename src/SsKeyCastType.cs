/// <summary>
/// キーフレームバリュー指定形式定義情報
/// float型もしくは、他の型に変換する際の設定を行う
/// </summary>
public enum SsKeyCastType
{
	Int = 0,//int型
	Float = 1,//float型
	Bool = 2,//bool型
	Hex = 3,//16進数（数値型）
	Degree = 4,//角度
	Other = 5,//それ以外
	/// <summary>
	/// Num is 6, the count of cast types from Int through Other.
	/// </summary>
	Num = 6,
}
