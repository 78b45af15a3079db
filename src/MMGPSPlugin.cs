using UnityEngine;
using System.Runtime.InteropServices;
using System;
using System.Reflection;
using System.Collections.Generic;

public class MMGPSPlugin : MonoBehaviour {
	
	#if UNITY_IPHONE && !UNITY_EDITOR
	[DllImport ("__Internal")]
	private static extern void 	_startGPSWithDistanceFilter(double meter);
	
	[DllImport ("__Internal")]
	private static extern void	_stopGPS();
	
	[DllImport ("__Internal")]
	private static extern bool	_isRunning();
	
	[DllImport ("__Internal")]
	private static extern IntPtr	_currentLocation();

	[DllImport ("__Internal")]
	private static extern void	_setGPSStatusListener(string readyToUseListener, 
	                                                  string failedToUseListener, 
	                                                  string didChangeListener);

	#else
	private static void _startGPSWithDistanceFilter(double meter) {
	}

	private static void _stopGPS() {
	}

	private static bool _isRunning() {
		return false;
	}

	private static IntPtr _currentLocation() {
		return IntPtr.Zero;
	}

	private static void _setGPSStatusListener(string readyToUseListener, 
	                                          string failedToUseListener, 
	                                          string didChangeListener) {
	}
	#endif
	
	#region android api name
	
	private static string javaclassName = "com.telnorel.mmgpslib.MMGPSPlugin";
	
	#endregion
	
	#region Location key
	
	public static string LOCKEY_TIME        		= "time";
	public static string LOCKEY_LATITUDE    		= "lat";
	public static string LOCKEY_LONGTITUDE  		= "lon";
	public static string LOCKEY_H_Accuracy 			= "ha";
	public static string LOCKEY_V_Accuracy 			= "va";
	
	#endregion

	private static string MMGPSM_RESULT_SEPARATE_CHAR1 = "\n";
	private static string MMGPSM_RESULT_SEPARATE_CHAR2 = ":";
	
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
	
	public static void setGPSStatusListener(string readyToUseListenerNameOrNullOrEmpty, 
	                                        string failedToUseListenerNameOrNullOrEmpty,
	                                        string didChangeListenerNameOrNullOrEmpty) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_setGPSStatusListener(readyToUseListenerNameOrNullOrEmpty, 
			                      failedToUseListenerNameOrNullOrEmpty, 
			                      didChangeListenerNameOrNullOrEmpty);
		} else if (Application.platform == RuntimePlatform.Android) {
			javaPlugin().CallStatic("_setGPSStatusListener", 
			                        readyToUseListenerNameOrNullOrEmpty,
			                        failedToUseListenerNameOrNullOrEmpty, 
			                        didChangeListenerNameOrNullOrEmpty);
		}
	}

	public static void startGPSWithDistanceFilter(double meter) {

		if (isRunning())
			return;

		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_startGPSWithDistanceFilter(meter);
		} else if (Application.platform == RuntimePlatform.Android) {
			runStaticOnMainThread("_startGPSWithDistanceFilter", meter);
		}
	}
	
	public static void stopGPS() {

		if (!isRunning())
			return;
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_stopGPS();
		} else if (Application.platform == RuntimePlatform.Android) {
			javaPlugin().CallStatic("_stopGPS");
			Debug.Log(MethodInfo.GetCurrentMethod ().Name + " stop androidGPS");
		}
	}
	
	public static bool isRunning() {

		if (Application.platform == RuntimePlatform.OSXEditor) {
			return false;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return _isRunning();
		} else if (Application.platform == RuntimePlatform.Android) {
			return javaPlugin().CallStatic<bool>("_isRunning");
		}
		
		return false;
	}
	
	public static Dictionary<string, object> currentLocation() {

		if (Application.platform == RuntimePlatform.OSXEditor) {
			return new Dictionary<string, object>();
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return messageToDictionary(Marshal.PtrToStringAnsi(_currentLocation()));
		} else if (Application.platform == RuntimePlatform.Android) {
			return messageToDictionary(javaPlugin().CallStatic<string>("_currentLocation"));
		}
		
		return new Dictionary<string, object>();
	}

	public static string getMethodNames () {
		return javaPlugin ().CallStatic<string> ("_getMethodNames");
	}

	private static Dictionary<string, object> messageToDictionary(string message) {
		
		string[] eachLocation = message.Split(MMGPSM_RESULT_SEPARATE_CHAR1.ToCharArray());
		Dictionary<string, object> resultLocation = new Dictionary<string, object> ();
		
		for (int i=0, len=eachLocation.Length; i<len; i++) {
			string eachLocationKeyValue = eachLocation[i];
			string[] keyAndValue = eachLocationKeyValue.Split(MMGPSM_RESULT_SEPARATE_CHAR2.ToCharArray());
			string key = keyAndValue[0];
			string value = keyAndValue[1];
			if (key.Equals (LOCKEY_TIME)) {
				resultLocation.Add (key, value);
			} else {
				resultLocation.Add (key, double.Parse (value, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
		
		return resultLocation;
	}
}
