/*
 * Creates a standalone loader object that fetches the opening asset bundle for the current
 * language and hands its first GameObject to a callback. DestroyAssetBundle destroys that object.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

/// <summary>
/// OpeninAssetBundleLoader.
/// </summary>
public class OpeningAssetBundleLoader : AssetBundleLoader
{
	// Create /////////////////////////////////////////
	
	/// <summary>
	/// Create OpeninAssetBundleLoader.
	/// </summary>
	public static OpeningAssetBundleLoader Create()
	{
		var gameObj = new GameObject("OpeningAssetBundleLoader");
		var instance = gameObj.AddComponent<OpeningAssetBundleLoader>();
		return instance;
	}
	
	/// <summary>
	/// LoadBundle.
	/// </summary>
	public void LoadBundle(System.Action<GameObject> callback)
	{
		// Any language other than Japanese gets the "op_en" bundle.
		string bundleName = "op_en";
		if (LanguageSelector.ChooseLanguage() == LanguageSelector.LanguageType.JAPANESE)
		{
			bundleName = "op_jp";
		}
		var infos = new List<AssetBundleInfo>{new AssetBundleInfo{fileName=bundleName}};
		this.LoadAssetBundle(infos,
			() =>
			{
				var info = infos[0];
				var myBundle = info.assetBundle;
				// Indexing resources[0] needs the bundle to hold at least one GameObject; an empty
				// result throws before the callback runs.
				var resources = myBundle.LoadAll(typeof(GameObject));
				var clone = resources[0] as GameObject;
				callback(clone);
			});

	}

	/// <summary>
	/// DestroyAssetBundle.
	/// </summary>
	public void DestroyAssetBundle()
	{
		Destroy(this.gameObject);
	}
}
