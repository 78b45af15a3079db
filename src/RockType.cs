/// <summary>
/// ロックタイプ
/// </summary>
public enum RockType : int{
	/// <summary>
	/// TYPE_NORMAL is 0 and TYPE_LARGE is 1, by declaration order.
	/// </summary>
	TYPE_NORMAL,			// ノーマル
	TYPE_LARGE				// 大サイズ
}
