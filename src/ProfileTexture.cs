using System.Collections;
using UnityEngine;

/// <summary>
/// A player's photo on this object's UITexture, loaded from the photo's address.
/// </summary>
public class ProfileTexture : MonoBehaviour {
	private string loadingUrl;

	/// <summary>
	/// An empty address leaves the picture as it is; of two loads, the later one wins.
	/// </summary>
	public void LoadImage(string url) {
		if (string.IsNullOrEmpty(url)) {
			return;
		}
		loadingUrl = url;
		StartCoroutine(DoLoadImage(url));
	}

	/// <summary>
	/// Shows the texture, and drops a load that is still running.
	/// </summary>
	public void SetTexture(Texture texture) {
		loadingUrl = null;
		GetComponent<UITexture>().mainTexture = texture;
	}

	/// <summary>
	/// No picture, until the next load.
	/// </summary>
	public void Reset() {
		SetTexture(null);
	}

	private IEnumerator DoLoadImage(string url) {
		WWW www = new WWW(url);
		yield return www;

		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogError("Load image failed: " + www.error);
		} else if (url == loadingUrl) {
			Texture2D tex = www.texture;
			tex.filterMode = FilterMode.Bilinear;
			GetComponent<UITexture>().mainTexture = tex;
		}
		www.Dispose();
	}
}
