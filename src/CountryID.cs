/// <summary>
/// 国ID
/// </summary>
public enum CountryID {
	/// <summary>
	/// Values follow ISO 3166-1 numeric country codes, not a running index.
	/// </summary>
	JAPAN = 392,            // 日本
	SOUTH_KOREA = 410,      // 大韓民国
	USA = 840               // アメリカ合衆国
}
