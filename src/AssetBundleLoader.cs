using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// アセットバンドルを読み込むクラス
/// Each bundle is read from the streaming assets by its file name.
/// </summary>
public class AssetBundleLoader : MonoBehaviour {

	public static AssetBundleLoader Create() {
		GameObject gameObject = new GameObject("AssetBundleLoader");
		return gameObject.AddComponent<AssetBundleLoader>();
	}

	/// <summary>
	/// Sets each info's assetBundle, then calls back once all are read.
	/// </summary>
	public void LoadAssetBundle(List<AssetBundleInfo> infos, System.Action onLoaded) {
		StartCoroutine(DoLoadAssetBundle(infos, onLoaded));
	}

	private IEnumerator DoLoadAssetBundle(List<AssetBundleInfo> infos, System.Action onLoaded) {
		foreach (AssetBundleInfo info in infos) {
			info.assetBundle = AssetBundle.CreateFromFile(Application.streamingAssetsPath + "/" + info.fileName);
			yield return null;
		}
		if (onLoaded != null) onLoaded();
	}
}
