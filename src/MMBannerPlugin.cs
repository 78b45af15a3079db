using UnityEngine;
using System.Runtime.InteropServices;
using System;
using GoogleMobileAds.Api;

public class MMBannerPlugin : MonoBehaviour {
	
	#if UNITY_IPHONE && !UNITY_EDITOR
	[DllImport ("__Internal")]
	private static extern void MMBannerManager_showAdViewWithUnitId(int adWith, int adHeight, 
	                                                                string publisherId, 
	                                                                int xposition, int yposition, 
	                                                                string callbackObjectName);
	[DllImport ("__Internal")]
	private static extern void MMBannerManager_showInterstitialWithUnitId(string publisherId, string callbackObjectName);

	[DllImport ("__Internal")]
	private static extern IntPtr MMBannerManager_getActualSize(int width, int height);
	
	[DllImport ("__Internal")]
	private static extern void MMBannerManager_setTestMode(bool mode);
	
	[DllImport ("__Internal")]
	private static extern void MMBannerManager_removeAdView();

	#else
	private static void MMBannerManager_showAdViewWithUnitId(int adWith, int adHeight, 
	                                                         string publisherId, 
	                                                         int xposition, int yposition, 
	                                                         string callbackObjectName) {
	}

	private static void MMBannerManager_showInterstitialWithUnitId(string publisherId, string callbackObjectName) {
	}

	private static IntPtr MMBannerManager_getActualSize(int width, int height) {
		return IntPtr.Zero;
	}

	private static void MMBannerManager_setTestMode(bool mode) {
	}

	private static void MMBannerManager_removeAdView() {
	}
	#endif

	#region android api name
	
	private static string javaclassName = "com.telnorel.mmbannermanager.MMBannerManager";
	
	#endregion
	
	private static string MMBN_RESULT_SEPARATE_CHAR1 = ",";

	private static AndroidJavaClass javaPlugin() {
		return new AndroidJavaClass (javaclassName);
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
	
	public static void showAdViewWithUnitId(AdSize adSize, string publisherId,
	                                        int xposition, int yposition, string callbackObjectName) {
		
		MMBannerPlugin.showAdViewWithUnitId(adSize.Width, adSize.Height, 
		                                    publisherId, 
		                                    xposition, yposition, 
		                                    callbackObjectName);
	}

	public static void showAdViewWithUnitId(int adWith, int adHeight, string publisherId,
	                                        int xposition, int yposition, string callbackObjectName)
	{
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MMBannerManager_showAdViewWithUnitId(adWith, adHeight, publisherId, xposition, yposition, callbackObjectName);
		} else if (Application.platform == RuntimePlatform.Android) {
			runStaticOnMainThread ("showAdViewWithUnitId", adWith, adHeight, publisherId, xposition, yposition, callbackObjectName);
		}
	}
	
	public static void showInterstitialWithUnitId(string publisherId, string callbackObjectName) {
		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MMBannerManager_showInterstitialWithUnitId(publisherId, callbackObjectName);
		} else if (Application.platform == RuntimePlatform.Android) {
			runStaticOnMainThread ("showInterstitialWithUnitId", publisherId, callbackObjectName);
		}
	}
	
	public static AdSize getActualSize(AdSize adSize) {
		return getActualSize (adSize.Width, adSize.Height);
	}

	public static AdSize getActualSize(int width, int height) {
		
		if (Application.isEditor)
			return new AdSize (width, height);
		
		string resultSize;
		if (Application.platform == RuntimePlatform.OSXEditor) {
			resultSize = string.Empty;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			resultSize = Marshal.PtrToStringAnsi (MMBannerManager_getActualSize (width, height));
		} else if (Application.platform == RuntimePlatform.Android) {
			resultSize = javaPlugin ().CallStatic<string>("getActualBannerSize", width, height);
		} else {
			resultSize = string.Empty;
		}
		
		string[] sizes= resultSize.Split(MMBN_RESULT_SEPARATE_CHAR1.ToCharArray());
		return new AdSize (int.Parse (sizes [0]), int.Parse (sizes[1]));
	}

	public static void setTestMode(bool mode) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MMBannerManager_setTestMode (mode);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			runStaticOnMainThread("setTesteMode", mode);
		}
	}

	public static void removeAdView() {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MMBannerManager_removeAdView();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			runStaticOnMainThread("removeAdView");
		}
	}


}
