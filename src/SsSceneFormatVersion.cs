/// <summary>
/// シーン情報のフォーマットバージョン情報
/// </summary>
public enum SsSceneFormatVersion
{
	V300 = (3 << 16),	//!<バージョン
	V315 = 0x00031500,	//!<バージョン
	/// <summary>
	/// (3 &lt;&lt; 16) + (2 &lt;&lt; 12) is 0x32000, which falls between V315 and V332.
	/// </summary>
	V320 = (3 << 16) + (2 << 12),	//!<バージョン
	V332 = 0x00033200,	//!<バージョン
}
