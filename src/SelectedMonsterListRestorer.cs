/*
 * Keeps the selected monster list in PlayerPrefs as one string and rebuilds it at startup. Restore
 * parses the string into bare User objects. UpdateMonsters swaps each entry for the full record
 * from DataManager and drops entries it cannot find. If the list is still empty, Restore adds the
 * player's own user.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class SelectedMonsterListRestorer
{	
	private static readonly string KEY_SELECTED_MONSTERS = "SelectedMonsters";
	private static char[] kElementDelimitor = new char[]{'\t'};
	private static char[] kParameterDelimitor = new char[]{':'};

	public static void Restore ()
	{
		if (PlayerPrefs.HasKey (KEY_SELECTED_MONSTERS)) {
			Restore (PlayerPrefs.GetString (KEY_SELECTED_MONSTERS));
		}

		Initialize ();
	}

	public static void Save ()
	{
		// Example: the users (12, species 3, equip 1) and (40, species 7, equip 0) are saved as
		// "12:3:1\t40:7:0".
		string savedString = string.Join ("\t", GameSceneDataManager.Instance.ListSelectedMonsters.Select (user => string.Format ("{0}:{1}:{2}", user.user_id, (int)user.monster_id, (int)user.equip)).ToArray ());

		PlayerPrefs.SetString (KEY_SELECTED_MONSTERS, savedString);
		PlayerPrefs.Save ();
	}

	private static void Restore (string savedString)
	{
		List<User> selectedMonsters = GameSceneDataManager.Instance.ListSelectedMonsters;
		selectedMonsters.Clear ();

		foreach (string element in savedString.Split(kElementDelimitor)) {
			// The limit of 3 keeps any extra colons inside the third field. Entries with fewer
			// than two fields, such as the single entry of an empty string, are skipped. A
			// two-field entry leaves equip at its default, and a non-numeric field makes int.Parse
			// throw.
			string[] parameters = element.Split (kParameterDelimitor, 3);
			if (parameters.Length >= 2) {
				User user = new User ();
				user.user_id = int.Parse (parameters [0]);
				user.monster_id = (MonsterSpecies)int.Parse (parameters [1]);
				if (parameters.Length >= 3) {
					user.equip = (Equipment.Type)int.Parse (parameters [2]);
				}
				selectedMonsters.Add (user);
			}
		}
	}

	public static void UpdateMonsters ()
	{
		List<User> selectedMonsters = GameSceneDataManager.Instance.ListSelectedMonsters;

		for (int i = 0; i < selectedMonsters.Count; ++i) {
			User user = DataManager.Instance.GetMonsterByUserAndMonsterId (selectedMonsters [i].user_id, selectedMonsters [i].monster_id);
			if (user != null) {
				selectedMonsters [i] = user;
			} else {
				// Decrementing i after RemoveAt makes the loop check the element that moved into
				// this slot.
				selectedMonsters.RemoveAt( i );
				i--;
			}
		}
	}

	private static void Initialize()
	{
		if (GameSceneDataManager.Instance.ListSelectedMonsters.Count == 0) {
			GameSceneDataManager.Instance.ListSelectedMonsters.Add(DataManager.Instance.myUserData.user);
		}
	}
}
