/// <summary>
/// SS6用独自マテリアルカラーブレンディング指定
/// </summary>
public enum SsMaterialColorBlendOperation
{
	Non = 0,
	Mul = 1,
	/// <summary>
	/// Num is 2, the count of Non and Mul.
	/// </summary>
	Num = 2,
}
