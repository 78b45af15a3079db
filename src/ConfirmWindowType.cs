/// <summary>
/// 確認ウィンドウの種類
/// </summary>
public enum ConfirmWindowType : int{
	/// <summary>
	/// NORMAL is 0 and CRYSTAL is 1, so default(ConfirmWindowType) is NORMAL.
	/// </summary>
	NORMAL,
	CRYSTAL
}
