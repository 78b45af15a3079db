/// <summary>
/// SS6用カラーブレンディング指定
/// </summary>
public enum SsColorBlendOperation
{
	Non = 0,
	Mix = 1,
	Mul = 2,
	Add = 3,
	Sub = 4,
	/// <summary>
	/// Num is the count of blend modes, 5, not a mode.
	/// </summary>
	Num = 5,
}
