/// <summary>
/// キーで管理しているパラメータフラグ定義
/// </summary>
[System.FlagsAttribute]
public enum SsSoundKeyFlags
{
	/// <summary>
	/// Each member is a single bit, so flags combine: Note | Volume is 3.
	/// </summary>
	Note=(1<<0),
	Volume=(1<<1),
	UserData = (1 << 2),
}
