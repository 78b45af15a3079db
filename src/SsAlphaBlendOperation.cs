/// <summary>
/// SS6用ブレンド方法指定
/// </summary>
public enum SsAlphaBlendOperation
{
	Non =0,
	Mix = 1,
	Mul = 2,
	Add = 3,
	Sub = 4,
	/// <summary>
	/// Num equals the count of real modes, 5, and is not a mode itself.
	/// </summary>
	Num = 5
}
