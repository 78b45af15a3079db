using UnityEngine;
using System.Runtime.InteropServices;
using System;

public class MMImagePickerPlugin : MonoBehaviour
{
	const int kMaxWidth = 256;
	
	#if UNITY_IPHONE && !UNITY_EDITOR
	[DllImport ("__Internal")]
	private static extern void MMImagePicker_showImagePicker(string callbackObjectName, int imageType, int maxWidth);
	#else
	private static void MMImagePicker_showImagePicker(string callbackObjectName, int imageType, int maxWidth) {
	}
	#endif
	
	#region android api name
	
	private static string	javaclassName			= "com.telnorel.mmimagepicker.MMImagePicker";	
	
	#endregion
	
	private static AndroidJavaClass javaPlugin() {
		return new AndroidJavaClass (javaclassName);
	}
	
	public static void showImagePicker(string callbackObjectName, MMIMAGEPICKER_IMAGE_TYPE type) {
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MMImagePicker_showImagePicker (callbackObjectName, (int)type, kMaxWidth);
		} else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unityplayer = new AndroidJavaClass (javaclassName);
			unityplayer.CallStatic("showImagePicker", callbackObjectName, (int)type, kMaxWidth);
		}
	}
	
	public static Texture2D base64ToTexture2D(string base64) {
		byte [] decoded = Convert.FromBase64String (base64);
		Texture2D texture=new Texture2D (2, 2, TextureFormat.ARGB32, false);
		texture.LoadImage(decoded);
		
		return texture;
	}
}
