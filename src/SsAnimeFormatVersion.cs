/// <summary>
/// モデルフォーマットバージョン
/// </summary>
public enum SsAnimeFormatVersion
{
	V100 = 0x00010070, 	//!<バージョン
	V199 = 0x00019900,	//!<バージョン
	V200 = 0x00020000, 	//!<バージョン
	/// <summary>
	/// V300 is 0x30000 and V320 is 0x32000, so all values compare in version order.
	/// </summary>
	V300 = (3 << 16),	//!<バージョン
	V315 = 0x00031500,	//!<バージョン
	V320 = (3 << 16) + (2 << 12),	//!<バージョン
	V332 = 0x00033200,	//!<バージョン
	V400 = (4 << 16),	//!<バージョン
}
