/// <summary>
/// エリアライン
/// </summary>
public enum AreaID{
	/// <summary>
	/// Values start at 1, so a default of 0 matches no area.
	/// </summary>
	ASIA = 1,
	OSEANIA = 2,
	EUROPE = 3,
	AFRICA = 4,
	NORTH_AMERICA = 5,
	SOUTH_AMERICA = 6
}
