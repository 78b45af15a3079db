using UnityEngine;
using System.Runtime.InteropServices;

public class MMNetworkUtilPlugin : MonoBehaviour {
	
	#if UNITY_IPHONE && !UNITY_EDITOR
	[DllImport ("__Internal")]
	private static extern bool MMNetworkUtil_isReachable();
	
	[DllImport ("__Internal")]
	private static extern bool MMNetworkUtil_isReachableViaWWAN();
	
	[DllImport ("__Internal")]
	private static extern bool MMNetworkUtil_isReachableViaWiFi();
	#else
	private static bool MMNetworkUtil_isReachable() {
		return false;
	}

	private static bool MMNetworkUtil_isReachableViaWWAN() {
		return false;
	}

	private static bool MMNetworkUtil_isReachableViaWiFi() {
		return false;
	}
	#endif
	
	#region android api name
	
	private static string javaclassName = "com.telnorel.mmnetworkutil.MMNetworkUtil";
	
	#endregion

	private static AndroidJavaClass javaPlugin() {
		return new AndroidJavaClass (javaclassName);
	}
	
	public static bool isReachable() {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return false;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return MMNetworkUtil_isReachable ();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			return javaPlugin().CallStatic<bool>("isReachable");
		}
		
		return false;
	}
	
	public static bool isReachableViaWWAN() {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return false;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return MMNetworkUtil_isReachableViaWWAN ();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			return javaPlugin().CallStatic<bool>("isReachableViaWWAN");
		}
		
		return false;
	}
	
	public static bool isReachableViaWiFi() {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return false;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return MMNetworkUtil_isReachableViaWiFi();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			return javaPlugin().CallStatic<bool>("isReachableViaWiFi");
		}
		
		return false;
	}
}
