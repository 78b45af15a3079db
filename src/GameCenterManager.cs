/*
 * Signs the player in through GameCenterUtil and stores in PlayerPrefs whether sign-in should run
 * on the next start on Android. Login records a success as true and a cancel as false. It turns on
 * auto-rotation in both cases and passes the result to onAuthenticated when a handler is set.
 */
using UnityEngine;
using System;

public class GameCenterManager {

	static readonly string PREF_USE_PLAY_GAMES = "usePlayGames";

	static System.Action successCallback, cancelCallback;


	static public OnAuthenticated onAuthenticated { get; set; }

	static public void BootLogin() {
		if (Application.platform == RuntimePlatform.Android) {
			// The saved flag defaults to true, so Android signs in on the first start. Once a
			// cancel stores false, later starts skip sign-in and only enable rotation.
			if (PlayerPrefsUtil.GetBool (PREF_USE_PLAY_GAMES, true)) {
				Login ();
			} else {
				EnableAutoRotateOnAndroid ();
			}
		} else {
			Login ();
		}
	}

	static public void Login() {

		successCallback = new System.Action (() => {
			SetAutoLogin (true);
			EnableAutoRotateOnAndroid ();
			if (onAuthenticated != null) {
				onAuthenticated (true);
			}
			GameCenterUtil.debugLoadAchievements();
		});

		cancelCallback = new System.Action (() => {
			SetAutoLogin (false);
			EnableAutoRotateOnAndroid ();
			if (onAuthenticated != null) {
				onAuthenticated (false);
			}
		});

		GameCenterUtil.Auth (successCallback, cancelCallback);
	}

	static public void SaveAutoLoginSettingForAndroid() {
		if (!Social.localUser.authenticated) {
			SetAutoLogin (false);
		}
	}

	static void SetAutoLogin(bool enabled) {
		PlayerPrefsUtil.SetBool (PREF_USE_PLAY_GAMES, enabled);
		PlayerPrefs.Save ();
	}

	static void EnableAutoRotateOnAndroid() {
	    Screen.orientation = ScreenOrientation.AutoRotation;
	}


	public delegate void OnAuthenticated(bool authenticated);
}
