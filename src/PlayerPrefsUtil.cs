using UnityEngine;

/// <summary>
/// PlayerPrefs for values that PlayerPrefs has no type for.
/// </summary>
public class PlayerPrefsUtil {

	/// <summary>
	/// Kept as an int, 1 for true and 0 for false.
	/// </summary>
	public static void SetBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool GetBool(string key, bool defaultValue) {
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}
}
