/// <summary>
/// 
/// 岩がはまる穴の状態管理
/// 
/// </summary>
public enum HoleStatus
{	
	/// <summary>
	/// 塞がっている
	/// </summary>
	FILLED,
	
	/// <summary>
	/// 空いている
	/// </summary>
	EMPTY,

	/// <summary>
	/// まだ開けていない
	/// </summary>
	DEFAULT,

	/// <summary>
	/// 掘っている途中
	/// </summary>
	HIT
}
