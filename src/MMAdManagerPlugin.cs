using UnityEngine;
using System.Runtime.InteropServices;

public class MMAdManagerPlugin : MonoBehaviour {

	#if UNITY_IPHONE && !UNITY_EDITOR
	[DllImport ("__Internal")]
	private static extern void MMAdManager_initWithMopubKeyAndTapJoyKey(string mopubUnitID, string tapjoySDKKey);
	
	[DllImport ("__Internal")]
	private static extern void MMAdManager_mopubInit(string mopubUnitID);
	
	[DllImport ("__Internal")]
	private static extern void MMAdManager_tapjoyInit(string tapjoySDKKey);

	[DllImport ("__Internal")]
	private static extern void MMAdManager_show(string callbackObjectName);

	[DllImport ("__Internal")]
	private static extern bool MMAdManager_isTablet();

	#else
	private static void MMAdManager_initWithMopubKeyAndTapJoyKey(string mopubUnitID, string tapjoySDKKey) {
	}

	private static void MMAdManager_mopubInit(string mopubUnitID) {
	}

	private static void MMAdManager_tapjoyInit(string tapjoySDKKey) {
	}

	private static void MMAdManager_show(string callbackObjectName) {
	}

	private static bool MMAdManager_isTablet() {
		return false;
	}
	#endif
	#region android api name
	
	private static string javaclassName = "com.telnorel.mmadlib.MMAdManager";

	#endregion

	private static AndroidJavaClass javaPlugin() {
		return new AndroidJavaClass (javaclassName);
	}

	public static bool isTablet() {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return false;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return MMAdManager_isTablet();
		} else if (Application.platform == RuntimePlatform.Android) {
			return javaPlugin().CallStatic<bool>("isTablet");
		}
		
		return false;
	}

	private static void runStaticOnMainThread (string methodName, params object[] args) {

		// Android main activity
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		
		// Android context
		AndroidJavaObject context = activity.Call<AndroidJavaObject> ("getApplicationContext");
		
		// run code on main thread
		activity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			javaPlugin ().CallStatic (methodName, args);
		}));
	}
	
	public static void initWithMopubKeyAndTapJoyKey(string mopubUnitID, string tapjoySDKKey) {

		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MMAdManager_initWithMopubKeyAndTapJoyKey(mopubUnitID, tapjoySDKKey);
		} else if (Application.platform == RuntimePlatform.Android) {
			javaPlugin().CallStatic("initWithMopubKeyAndTapJoyKey", mopubUnitID, tapjoySDKKey);
		}
	}
	
	public static void mopubInit(string mopubUnitID) {

		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MMAdManager_mopubInit(mopubUnitID);
		} else if (Application.platform == RuntimePlatform.Android) {
			runStaticOnMainThread("mopubInit", mopubUnitID);
		}
	}
	
	public static void tapjoyInit(string tapjoySDKKey) {

		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MMAdManager_tapjoyInit(tapjoySDKKey);
		} else if (Application.platform == RuntimePlatform.Android) {
			javaPlugin().CallStatic("tapjoyInit", tapjoySDKKey);
		}
	}

	public static void show(string callbackObjectName) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MMAdManager_show(callbackObjectName);
		} else if (Application.platform == RuntimePlatform.Android) {
			javaPlugin().CallStatic("show", callbackObjectName);
		}
	}

}
