/*
 * Forwards requests for native Android UI to one static Java class, passing each method's
 * arguments unchanged. The three requests are a yes/no dialog, a date picker and a drum picker.
 * Every method checks the platform and does nothing on the macOS editor, on iOS and on any other
 * non-Android platform. Each Android call builds a fresh AndroidJavaClass, and all three return
 * void, passing callbackObjectName along.
 */
using UnityEngine;

public class MMOKUIPlugin : MonoBehaviour {
	
	#region android api name
	
	/// <summary>
	/// Must match the Java class name in the Android library, or constructing the AndroidJavaClass
	/// fails at each call.
	/// </summary>
	private static string javaclassName = "com.telnorel.mmokuilib.MMOKUIPlugin";
	
	#endregion

	public static void showDialog(string title, string message, 
	                              string yesText, string noText, 
	                              string callbackObjectName) {

		// The editor and iPhone branches are empty, so outside Android the call does nothing.
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
		else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unityplayer = new AndroidJavaClass (javaclassName);
			unityplayer.CallStatic("showDialog", 
			                       title, message,
			                       yesText, noText,
			                       callbackObjectName);
		}
	}

	public static void showDatePicker(string doneTitle, string cancelTitle,
	                                  int minYear, int maxYear, 
	                                  string defaultDate, 
	                                  string callbackObjectName) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
		else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unityplayer = new AndroidJavaClass (javaclassName);
			// minYear and maxYear go as Java ints; defaultDate is passed through as given, without
			// parsing here.
			unityplayer.CallStatic("showDatePicker", 
			                       doneTitle, cancelTitle,
			                       minYear, maxYear, 
			                       defaultDate, 
			                       callbackObjectName);
		}
	}

	public static void showDrumPicker(string doneTitle, string cancelTitle,
	                                  string[] items, int defaultIndex, 
	                                  string callbackObjectName) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
		else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unityplayer = new AndroidJavaClass (javaclassName);
			// items goes as a string array; defaultIndex is not checked against its length here.
			unityplayer.CallStatic("showDrumPicker", 
			                       doneTitle, cancelTitle,
			                       items, defaultIndex,
			                       callbackObjectName);
		}
	}
	
}
