using UnityEngine;

/// <summary>
/// The equipment that the player has newly won, kept in PlayerPrefs as bit flags by
/// Equipment.Type: a piece that the player owns and has not been shown is acquired; once shown,
/// it is new until it is used.
/// </summary>
public class EquipmentManager {
	private const string PREF_KEY_EQUIPMENT_KNOWN_FLAG = "PREF_KEY_EQUIPMENT_KNOWN_FLAG";
	private const string PREF_KEY_EQUIPMENT_NEW_FLAG = "PREF_KEY_EQUIPMENT_NEW_FLAG";

	/// <summary>
	/// The pieces owned by the player in the last user data; NONE is always owned.
	/// </summary>
	private static int OwnedFlag {
		get {
			var userData = DataManager.Instance.myUserData;
			return userData == null ? 1 : userData.equipment.Flag;
		}
	}

	/// <summary>
	/// The pieces owned and not yet shown to the player; 0 when there is none.
	/// </summary>
	public static int AcquiredFlag {
		get {
			return OwnedFlag & ~PlayerPrefs.GetInt(PREF_KEY_EQUIPMENT_KNOWN_FLAG, 1);
		}
	}

	/// <summary>
	/// The acquired pieces have been shown: they are new from now on.
	/// </summary>
	public static void ClearAcquired() {
		PlayerPrefs.SetInt(PREF_KEY_EQUIPMENT_NEW_FLAG, PlayerPrefs.GetInt(PREF_KEY_EQUIPMENT_NEW_FLAG, 0) | AcquiredFlag);
		PlayerPrefs.SetInt(PREF_KEY_EQUIPMENT_KNOWN_FLAG, OwnedFlag);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Every piece owned counts as shown, and none as new.
	/// </summary>
	public static void ClearNewFlags() {
		PlayerPrefs.SetInt(PREF_KEY_EQUIPMENT_KNOWN_FLAG, OwnedFlag);
		PlayerPrefs.DeleteKey(PREF_KEY_EQUIPMENT_NEW_FLAG);
		PlayerPrefs.Save();
	}

	public static bool IsNew(int type) {
		return (PlayerPrefs.GetInt(PREF_KEY_EQUIPMENT_NEW_FLAG, 0) & (1 << type)) != 0;
	}

	/// <summary>
	/// The piece has been put on: it is no longer new.
	/// </summary>
	public static void Use(int type) {
		PlayerPrefs.SetInt(PREF_KEY_EQUIPMENT_NEW_FLAG, PlayerPrefs.GetInt(PREF_KEY_EQUIPMENT_NEW_FLAG, 0) & ~(1 << type));
		PlayerPrefs.Save();
	}
}
