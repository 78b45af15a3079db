/// <summary>
/// Holds a friend's profile and heart counts. ToString prints all nine fields in declaration order,
/// under the label UserDetail.
/// </summary>
public class FriendDetail {
	public User user;
	public string favorite_movie;
	public string comment;
	public int level;
	public int heart;
	public int heart_max;
	public int heart_me;
	public int heart_friend;
	public int km;

	public override string ToString() {
		return string.Format("[UserDetail user={0}, favorite_movie={1}, comment={2}, level={3}, heart={4}, heart_max={5}, heart_me={6}, heart_friend={7}, km={8}]", user, favorite_movie, comment, level, heart, heart_max, heart_me, heart_friend, km);
	}
}
