/// <summary>
/// Data record for the player's own profile: the plain user fields plus level, counts, stamina
/// points and equipment.
/// </summary>
public class UserData {
	public User user;
	public int user_level;
	public int stage_count;
	public int friend_count;
	public int point_max;
	public int point_count;
	/// <summary>
	/// Seconds until the points are full again, as of the server's answer.
	/// </summary>
	public int point_full_second;
	public string favorite_movie;
	public string comment;
	public Equipment equipment;

	public UserData(User user, int user_level, int stage_count, int friend_count, int point_max, int point_count, int point_full_second, string favorite_movie, string comment, Equipment equipment) {
		this.user = user;
		this.user_level = user_level;
		this.stage_count = stage_count;
		this.friend_count = friend_count;
		this.point_max = point_max;
		this.point_count = point_count;
		this.point_full_second = point_full_second;
		this.favorite_movie = favorite_movie;
		this.comment = comment;
		this.equipment = equipment;
	}

	public override string ToString() {
		return string.Format("[UserData user={0}, user_level={1}, stage_count={2}, friend_count={3}, point_max={4}, point_count={5}, point_full_second={6}, favorite_movie={7}, comment={8}, equipment={9}]", user, user_level, stage_count, friend_count, point_max, point_count, point_full_second, favorite_movie, comment, equipment);
	}
}
