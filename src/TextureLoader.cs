/*
 * Synchronously reads an image from StreamingAssets into a Texture2D. URL-style paths go through
 * WWW and file paths are read directly. LoadAndSetToUITexture puts the result on a UITexture and
 * sizes it, filling in a missing width or height from the image's aspect ratio.
 */
using UnityEngine;
using System;
using System.IO;

public static class TextureLoader {
	/// <summary>
	/// 画像をローカルパスから読み込む
	/// </summary>
	/// <returns>読み込んだ画像</returns>
	/// <param name="path">ローカルパス</param>
	public static Texture2D LoadFromStreamingAssets(string path) {
		
		string fullPath = System.IO.Path.Combine(Application.streamingAssetsPath, path);
		
		// WebPlayer
		bool isWebPlayer = false;
		
		byte[] imgBuffer = null;
		if(!isWebPlayer && fullPath.Contains("://")) {
			// URL形式のパスはWWWで読み込む
			
			bool complete = true;
			WWW www = new WWW(fullPath);
			
			float startTime = Time.realtimeSinceStartup;
			// Busy-waits on the calling thread for up to 5 seconds of real time. On a timeout or a
			// WWW error the buffer stays null, and the method returns null.
			while(!www.isDone) {
				if(Time.realtimeSinceStartup - startTime > 5f) {
					complete = false;
					break;
				}
			}
			
			if(complete && string.IsNullOrEmpty(www.error)) {
				imgBuffer = www.bytes;
			}
			www.Dispose();
		} else if(!isWebPlayer) {
			// 端末で実行時はファイルから読み込む
			imgBuffer = System.IO.File.ReadAllBytes(fullPath);
		}
		
		if(imgBuffer != null) {
			
			// The 4x4 size is only a starting point, because LoadImage resizes the texture to the
			// decoded image.
			Texture2D texture = new Texture2D (4, 4, TextureFormat.RGBA32, false);
			texture.filterMode = FilterMode.Bilinear;
			texture.anisoLevel = 0;
			texture.wrapMode = TextureWrapMode.Clamp;
			texture.LoadImage(imgBuffer);
			return texture;
		}
		
		return null;
	}

	/// <summary>
	/// A negative w or h means that side is unspecified. A texture that fails to load leaves the
	/// widget unchanged.
	/// </summary>
	public static void LoadAndSetToUITexture(UITexture ui, string path,  int w = -1, int h = -1)
	{
		Texture2D tex = LoadFromStreamingAssets (path);
		if (tex != null) {
			ui.mainTexture = tex;
			float fullW = (float)tex.width;
			float fullH = (float)tex.height;
			float ratio = fullW / fullH;

			// もし片側が指定されていなければ、アスペクトを維持するように設定
			if(w < 0 && h < 0) {
				// 画像のサイズから
				w = (int)fullW;
				h = (int)fullH;
			} else if(w < 0) {
				// For a 200x100 image (ratio 2), h = 50 gives w = 100 and w = 300 gives h = 150.
				// Casting to int truncates the results.
				w = (int)(h * ratio);
			} else if(h < 0) {
				h = (int)(w / ratio);
			}
			
			ui.width = w;
			ui.height = h;
		}
	}
}
