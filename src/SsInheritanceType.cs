/// <summary>
/// パラメータを上の階層から引き継ぐかどうかの設定
///これらの値は、局面座標、回転、スケール値などの座標/姿勢 的な値の継承をするかを指定するものです
/// </summary>
public enum SsInheritanceType
{
	Parent = 0,	//親の状態を引き継ぐ
	Self,	//自身の設定を適用する。親Attrは無視される
	/// <summary>
	/// Num is 2, the number of inheritance choices, and is not a choice.
	/// </summary>
	Num,
}
