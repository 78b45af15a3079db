/// <summary>
/// 補間タイプ定義
/// </summary>
public enum SsInterpolationType
{
	None = 0,//フレーム間で補間しない（現在値は左キーの値が使われる）
	Linear,	//線形補間
	Hermite,	//エルミート補間
	Bezier,	//ベジェ補間
	/// <summary>
	/// Num is 4, counting None, Linear, Hermite and Bezier.
	/// </summary>
	Num,
}
