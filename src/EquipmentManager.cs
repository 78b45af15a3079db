using UnityEngine;

/// <summary>
/// The equipment that the player has newly won, kept in PlayerPrefs as bit flags by
/// Equipment.Type.
/// </summary>
public class EquipmentManager {
	private const string PREF_KEY_EQUIPMENT_NEW_FLAG = "PREF_KEY_EQUIPMENT_NEW_FLAG";

	/// <summary>
	/// No piece shows as new any more.
	/// </summary>
	public static void ClearNewFlags() {
		PlayerPrefs.DeleteKey(PREF_KEY_EQUIPMENT_NEW_FLAG);
		PlayerPrefs.Save();
	}
}
