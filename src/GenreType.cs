/// <summary>
/// ジャンル
/// </summary>
public enum GenreType : int{
	/// <summary>
	/// GENRE_FLOOR is 0 and GENRE_MAP is 1, by declaration order.
	/// </summary>
	GENRE_FLOOR,			// 床
	GENRE_MAP				// 地図
}
