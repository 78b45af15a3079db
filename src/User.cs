using System;

/// <summary>
/// Data record for one user as the server sends it: profile, leader monster and equipment.
/// </summary>
public class User {
	public int user_id;
	public string nick_name;
	public Sex sex;
	/// <summary>
	/// Null when the user has not given a birthday or the server's text cannot be read.
	/// </summary>
	public DateTime? birthday;
	public int country;
	public MonsterSpecies monster_id;
	/// <summary>
	/// Null when the server sent no photo.
	/// </summary>
	public string photo_url;
	/// <summary>
	/// 仲良し度 (the server's heart count; 1 when it is not sent)
	/// </summary>
	public int familiarity;
	public bool favorite;
	public Equipment.Type equip;

	public User() {
		// Nothing equipped until the server or a saved selection says otherwise.
		this.equip = Equipment.Type.NONE;
	}

	/// <summary>
	/// The leader monster as it looks with its equipment on. Weather and baby monsters never
	/// change.
	/// </summary>
	public MonsterSpecies EquippedMonsterId {
		get {
			return monster_id.GetEquippedMonsterId(equip);
		}
	}

	public override string ToString() {
		return string.Format("[User user_id={0}, nick_name={1}, sex={2}, birthday={3}, country={4}, monster_id={5}, photo_url={6}, familiarity={7}, favorite={8}, equip={9}]", user_id, nick_name, sex, birthday, country, monster_id, photo_url, familiarity, favorite, equip);
	}
}
