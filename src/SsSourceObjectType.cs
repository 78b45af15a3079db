/// <summary>
///ソース元オブジェクトタイプ
/// 数値の配置を変更しないでください。
/// </summary>
public enum SsSourceObjectType
{
	Anim = 0,
	Root = 1,
	Null = 2,
	/// <summary>
	/// Num is 3, the count of source types before it.
	/// </summary>
	Num = 3,
}
