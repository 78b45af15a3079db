/// <summary>
/// SS6用カラーブレンディング対象指定
/// </summary>
public enum SsColorBlendTarget
{
	None = 0,
	Overall,
	Vertex,
	/// <summary>
	/// Num is 3, the count of the members before it.
	/// </summary>
	Num,
}
