/// <summary>
/// One monster the player may start with. A value type: callers change a copy and write it back
/// into its list.
/// </summary>
public struct UserMonster {
	public MonsterSpecies monster_id;
	public Sex monster_sex;
	public int monster_type;
	public int attribute;
	public int rare;
	/// <summary>
	/// おすすめ (shown with the recommended mark)
	/// </summary>
	public bool osusume_flg;
	/// <summary>
	/// Set on the one monster picked in the select window; not sent by the server.
	/// </summary>
	public bool selected;
}
