/// <summary>
/// 再生中に設定されている再生方向を指す定義
/// </summary>
public enum	SsAnimePlayDirection
{
	Forward = 0,	//!<順再生
	/// <summary>
	/// Later members count up from Forward: Reverse 1, RoundTrip 2, ReverseRoundTrip 3.
	/// </summary>
	Reverse,		//!<逆再生
	RoundTrip,		//!<順逆再生
	ReverseRoundTrip,	//!<逆順再生
}
