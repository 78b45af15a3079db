/// <summary>
/// 性別
/// </summary>
public enum Sex : int{
	/// <summary>
	/// Values start at 1, so 0 or a default Sex is neither value.
	/// </summary>
	MALE		= 1,					// 男性
	FEMALE		= 2						// 女性
}
