/// <summary>
/// 
/// 岩の状態
/// 
/// </summary>
public enum RockStatus
{
	/// <summary>
	/// 壊れている
	/// </summary>
	STATUS_BROKEN,
	
	/// <summary>
	/// 正常
	/// </summary>
	STATUS_OK
}
