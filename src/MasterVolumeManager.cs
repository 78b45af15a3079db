/*
 * Keeps a mute flag in PlayerPrefs and applies it to AudioListener.volume, 0 when muted and 1
 * otherwise. SetUp loads the saved flag, which defaults to unmuted.
 */
using UnityEngine;

public class MasterVolumeManager {


	const string PREF_KEY_MUTED = "PREF_KEY_MUTED";

	static bool isMuted = false;

	static public bool IsMuted {
		get { return isMuted; }
		set {
			// Assigning the current value returns early, so nothing is saved or applied.
			if (isMuted == value) {
				return;
			}
			isMuted = value;

			// Save preference
			PlayerPrefsUtil.SetBool(PREF_KEY_MUTED, value);
			PlayerPrefs.Save();

			SetMasterVolume(isMuted);
		}
	}

	static public void SetUp() {
		isMuted = PlayerPrefsUtil.GetBool(PREF_KEY_MUTED, false);
		SetMasterVolume(isMuted);
	}

	static void SetMasterVolume(bool isMuted) {
		AudioListener.volume = isMuted ? 0 : 1;
	}
}
