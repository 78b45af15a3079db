using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System;

public class MMPurchaseManager : MonoBehaviour {

	#if UNITY_IPHONE && !UNITY_EDITOR
	[DllImport ("__Internal")]
	private static extern void MMPurchaseManager_purchaseWithProductID(string productID, string callbackObjectName);
	
	[DllImport ("__Internal")]
	private static extern void MMPurchaseManager_priceListWithProductIDs(string[] productIDs, int itemCount, 
	                                                                     string callbackObjectName);
	#else
	private static void MMPurchaseManager_purchaseWithProductID(string productID, string callbackObjectName) {
	}

	private static void MMPurchaseManager_priceListWithProductIDs(string[] productIDs, int itemCount, 
	                                                              string callbackObjectName) {
	}
	#endif
	
	#region android api name
	
	private static string	javaclassName			= "com.telnorel.mmpurchasemanager.MMPurchaseManager";	

	#endregion

	public static string 	MMPurchaseManager_RESULT_SEPARATE_CHAR = "\n";
	
	private static AndroidJavaClass javaPlugin() {
		return new AndroidJavaClass (javaclassName);
	}
	
	public static void registorAndroidPublicKey(string base64EncodedPublicKey) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// do nothing
		} else if (Application.platform == RuntimePlatform.Android) {
			javaPlugin().CallStatic ("registorPublicKey", base64EncodedPublicKey);
		}
	}
	
	public static Dictionary<string, string> messageToDictionary(string message) {
		
		string[] eachLocation = message.Split(MMPurchaseManager_RESULT_SEPARATE_CHAR.ToCharArray());
		Dictionary<string, string> resultLocation = new Dictionary<string, string> ();
		
		for (int i=0, len=eachLocation.Length; i<len; i+=2) {
			try {
				resultLocation.Add (eachLocation [i], eachLocation[i+1]);
			} catch (Exception e) {
				string	eachMessageReturned = string.Empty;
				for (int j=0, length=eachLocation.Length; j<length; j++) {
					eachMessageReturned += "\n[" + j + "]" + eachLocation[j];
				}
				Debug.Log (e.StackTrace + "\nargument:message->\n" + eachMessageReturned);
			}
		}
		
		return resultLocation;
	}

	public static string[] messageToArray(string message) {

		string[] eachLocation = message.Split(MMPurchaseManager_RESULT_SEPARATE_CHAR.ToCharArray());

		return eachLocation;
	}

	public static void purchaseWithProductID(string productID, 
	                                         string callbackObjectName) {

		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			 MMPurchaseManager_purchaseWithProductID (productID, callbackObjectName);
		} else if (Application.platform == RuntimePlatform.Android) {
			javaPlugin().CallStatic ("purchaseWithProductID", productID, callbackObjectName);
		}
	}
	
	public static void priceListWithProductIDs(string[] productIDs, string callbackObjectName) {

		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MMPurchaseManager_priceListWithProductIDs (productIDs, productIDs.Length, callbackObjectName);
		} else if (Application.platform == RuntimePlatform.Android) {
			javaPlugin().CallStatic ("priceListWithProductIDs", productIDs, productIDs.Length, callbackObjectName);
		}
	}
}
