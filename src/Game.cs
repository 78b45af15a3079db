/*
 * Holds a game key, a target user and two lists of users.
 */
using System.Collections.Generic;

public class Game {
	public string game_key;
	public User target_user;
	public List<User> history;
	public List<User> monster;
}
