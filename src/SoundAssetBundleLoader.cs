/*
 * Loads the "sounds" asset bundle and registers each AudioClip in it with SoundDataManager under
 * the clip's name, then runs the caller's callback. Create gives the loader its own GameObject,
 * and DestroyAssetBundle removes that object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundAssetBundleLoader : AssetBundleLoader {
	public static SoundAssetBundleLoader Create() {
		GameObject gameObject = new GameObject("SoundAssetBundleLoader");
		return gameObject.AddComponent<SoundAssetBundleLoader>();
	}

	public void LoadBundle (System.Action callback) {
		List<AssetBundleInfo> infos = new List<AssetBundleInfo> ();
		infos.Add(new AssetBundleInfo { fileName = "sounds" });

		LoadAssetBundle (infos, () => {
			// The list holds a single entry, so infos[0] is the bundle just requested.
			AssetBundleInfo info = infos[0];
			AssetBundle bundle = info.assetBundle;
			SoundDataManager manager = SoundDataManager.Instance;
			foreach (object asset in bundle.LoadAll(typeof (AudioClip))) {
				AudioClip audioClip = asset as AudioClip;
				manager.AddAudioClip(audioClip.name, audioClip);
			}
			callback();
		});
	}

	public void DestroyAssetBundle () {
		Destroy(gameObject);
	}
}
