using UnityEngine;
using System.Runtime.InteropServices;

public class MMHardwareUtilPlugin : MonoBehaviour {
	
	#if UNITY_IPHONE && !UNITY_EDITOR
	[DllImport ("__Internal")]
	private static extern long MMHardWare_totalSize(string path);
	
	[DllImport ("__Internal")]
	private static extern long MMHardWare_freeSize(string path);

	[DllImport ("__Internal")]
	private static extern long MMHardWare_usedSize(string path);

	[DllImport ("__Internal")]
	private static extern long MMHardWare_totalSizeKB(string path);

	[DllImport ("__Internal")]
	private static extern long MMHardWare_freeSizeKB(string path);
	
	[DllImport ("__Internal")]
	private static extern long MMHardWare_usedSizeKB(string path);
	
	[DllImport ("__Internal")]
	private static extern double MMHardWare_freePercent(string path);

	[DllImport ("__Internal")]
	private static extern double MMHardWare_usedPercent(string path);

	#else
	private static long MMHardWare_totalSize(string path) {
		return -2L;
	}

	private static long MMHardWare_freeSize(string path) {
		return -2L;
	}

	private static long MMHardWare_usedSize(string path) {
		return -2L;
	}

	private static long MMHardWare_totalSizeKB(string path) {
		return -2L;
	}

	private static long MMHardWare_freeSizeKB(string path) {
		return -2L;
	}

	private static long MMHardWare_usedSizeKB(string path) {
		return -2L;
	}

	private static double MMHardWare_freePercent(string path) {
		return -2d;
	}

	private static double MMHardWare_usedPercent(string path) {
		return -2d;
	}
	#endif
	
	#region android api name
	
	private static string javaclassName = "com.telnorel.mmhardwareutil.MMHardWareUtil";
	
	#endregion

	public static long totalSize(string path) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return MMHardWare_totalSize(path);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass javaPlugin = new AndroidJavaClass (javaclassName);
			return javaPlugin.CallStatic<long>("totalSize", path);
		}
		
		return -1L;
	}
	
	public static long freeSize(string path) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return MMHardWare_freeSize(path);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass javaPlugin = new AndroidJavaClass (javaclassName);
			return javaPlugin.CallStatic<long>("freeSize", path);
		}
		
		return -1L;
	}
	
	public static long usedSize(string path) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return MMHardWare_usedSize(path);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass javaPlugin = new AndroidJavaClass (javaclassName);
			return javaPlugin.CallStatic<long>("usedSize", path);
		}
		
		return -1L;
	}
	
	public static long totalSizeKB(string path) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return MMHardWare_totalSizeKB(path);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass javaPlugin = new AndroidJavaClass (javaclassName);
			return javaPlugin.CallStatic<long>("totalSizeKB", path);
		}
		
		return -1L;
	}
	
	public static long freeSizeKB(string path) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return MMHardWare_freeSizeKB(path);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass javaPlugin = new AndroidJavaClass (javaclassName);
			return javaPlugin.CallStatic<long>("freeSizeKB", path);
		}
		
		return -1L;
	}
	
	public static long usedSizeKB(string path) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return MMHardWare_usedSizeKB(path);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass javaPlugin = new AndroidJavaClass (javaclassName);
			return javaPlugin.CallStatic<long>("usedSizeKB", path);
		}
		
		return -1L;
	}

	public static double freePercent(string path) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return MMHardWare_freePercent(path);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass javaPlugin = new AndroidJavaClass (javaclassName);
			return javaPlugin.CallStatic<double>("freePercent", path);
		}
		
		return -1d;
	}
	
	public static double usedPercent(string path) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return MMHardWare_usedPercent(path);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass javaPlugin = new AndroidJavaClass (javaclassName);
			return javaPlugin.CallStatic<double>("usedPercent", path);
		}
		
		return -1d;
	}
	
}
