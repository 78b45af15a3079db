using System;
using System.Collections.Generic;
using UnityEngine;

public class BackGroundAssetBundleLoader : AssetBundleLoader
{
	public static BackGroundAssetBundleLoader Create()
	{
		GameObject gameObject = new GameObject("BackGroundAssetBundleLoader");
		return gameObject.AddComponent<BackGroundAssetBundleLoader>();
	}
	
	/// <summary>
	/// Each bundle covers ten stage buttons, except stages 121..180, which go in groups of fifteen.
	/// For example, 35 gives Backgrounds_210 and 140 gives Backgrounds_520. Values of 0 or below
	/// give the first bundle, as do values above 240.
	/// </summary>
	public void LoadBundle(int stageBtnIndex, Action<AssetBundle> callback)
	{
		string text = string.Empty;
		if (stageBtnIndex <= 10)
		{
			text = "Backgrounds_110";
		}
		else if (stageBtnIndex <= 20)
		{
			text = "Backgrounds_120";
		}
		else if (stageBtnIndex <= 30)
		{
			text = "Backgrounds_130";
		}
		else if (stageBtnIndex <= 40)
		{
			text = "Backgrounds_210";
		}
		else if (stageBtnIndex <= 50)
		{
			text = "Backgrounds_220";
		}
		else if (stageBtnIndex <= 60)
		{
			text = "Backgrounds_230";
		}
		else if (stageBtnIndex <= 70)
		{
			text = "Backgrounds_310";
		}
		else if (stageBtnIndex <= 80)
		{
			text = "Backgrounds_320";
		}
		else if (stageBtnIndex <= 90)
		{
			text = "Backgrounds_330";
		}
		else if (stageBtnIndex <= 100)
		{
			text = "Backgrounds_410";
		}
		else if (stageBtnIndex <= 110)
		{
			text = "Backgrounds_420";
		}
		else if (stageBtnIndex <= 120)
		{
			text = "Backgrounds_430";
		}
		else if (stageBtnIndex <= 135)
		{
			text = "Backgrounds_510";
		}
		else if (stageBtnIndex <= 150)
		{
			text = "Backgrounds_520";
		}
		else if (stageBtnIndex <= 165)
		{
			text = "Backgrounds_610";
		}
		else if (stageBtnIndex <= 180)
		{
			text = "Backgrounds_620";
		}
		else if (stageBtnIndex <= 190)
		{
			text = "Backgrounds_710";
		}
		else if (stageBtnIndex <= 200)
		{
			text = "Backgrounds_720";
		}
		else if (stageBtnIndex <= 210)
		{
			text = "Backgrounds_730";
		}
		else if (stageBtnIndex <= 220)
		{
			text = "Backgrounds_810";
		}
		else if (stageBtnIndex <= 230)
		{
			text = "Backgrounds_820";
		}
		else if (stageBtnIndex <= 240)
		{
			text = "Backgrounds_830";
		}
		else
		{
			text = "Backgrounds_110";
		}
		List<AssetBundleInfo> infos = new List<AssetBundleInfo>
		{
			new AssetBundleInfo
			{
				fileName = text
			}
		};
		// One bundle is requested, so the callback passes on the first entry; its assetBundle is
		// whatever the base loader left there.
		base.LoadAssetBundle(infos, delegate
		{
			AssetBundleInfo assetBundleInfo = infos[0];
			AssetBundle assetBundle = assetBundleInfo.assetBundle;
			callback(assetBundle);
		});
	}
	
	public void DestroyAssetBundle()
	{
		// Destroys the loader object, which does not itself unload the bundle passed to the
		// callback.
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
