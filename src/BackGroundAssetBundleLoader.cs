/*
 * Picks one background asset bundle from a stage button index and loads it through the base
 * AssetBundleLoader, passing the loaded bundle to the caller. Create makes a GameObject to hold
 * the component. LoadBundle chooses the bundle and loads it. DestroyAssetBundle removes that
 * GameObject when the caller is done with it.
 */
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
	
	public void LoadBundle(int stageBtnIndex, Action<AssetBundle> callback)
	{
		string bundleName = string.Empty;
		// The ranges include their upper bound and are tested in order. They step by 10 up to 120,
		// by 15 from 121 to 180, and by 10 again up to 240. For example, 125 passes no test up to
		// 120 and matches the 135 branch, so it gives Backgrounds_510. Zero and negative indexes
		// match this first branch.
		if (stageBtnIndex <= 10)
		{
			bundleName = "Backgrounds_110";
		}
		else if (stageBtnIndex <= 20)
		{
			bundleName = "Backgrounds_120";
		}
		else if (stageBtnIndex <= 30)
		{
			bundleName = "Backgrounds_130";
		}
		else if (stageBtnIndex <= 40)
		{
			bundleName = "Backgrounds_210";
		}
		else if (stageBtnIndex <= 50)
		{
			bundleName = "Backgrounds_220";
		}
		else if (stageBtnIndex <= 60)
		{
			bundleName = "Backgrounds_230";
		}
		else if (stageBtnIndex <= 70)
		{
			bundleName = "Backgrounds_310";
		}
		else if (stageBtnIndex <= 80)
		{
			bundleName = "Backgrounds_320";
		}
		else if (stageBtnIndex <= 90)
		{
			bundleName = "Backgrounds_330";
		}
		else if (stageBtnIndex <= 100)
		{
			bundleName = "Backgrounds_410";
		}
		else if (stageBtnIndex <= 110)
		{
			bundleName = "Backgrounds_420";
		}
		else if (stageBtnIndex <= 120)
		{
			bundleName = "Backgrounds_430";
		}
		else if (stageBtnIndex <= 135)
		{
			bundleName = "Backgrounds_510";
		}
		else if (stageBtnIndex <= 150)
		{
			bundleName = "Backgrounds_520";
		}
		else if (stageBtnIndex <= 165)
		{
			bundleName = "Backgrounds_610";
		}
		else if (stageBtnIndex <= 180)
		{
			bundleName = "Backgrounds_620";
		}
		else if (stageBtnIndex <= 190)
		{
			bundleName = "Backgrounds_710";
		}
		else if (stageBtnIndex <= 200)
		{
			bundleName = "Backgrounds_720";
		}
		else if (stageBtnIndex <= 210)
		{
			bundleName = "Backgrounds_730";
		}
		else if (stageBtnIndex <= 220)
		{
			bundleName = "Backgrounds_810";
		}
		else if (stageBtnIndex <= 230)
		{
			bundleName = "Backgrounds_820";
		}
		else if (stageBtnIndex <= 240)
		{
			bundleName = "Backgrounds_830";
		}
		else
		{
			// Any index above 240 falls back to the same bundle used for indexes of 10 or less.
			bundleName = "Backgrounds_110";
		}
		List<AssetBundleInfo> infos = new List<AssetBundleInfo>
		{
			new AssetBundleInfo
			{
				fileName = bundleName
			}
		};
		// The callback reads infos[0].assetBundle once the base load finishes, so the loaded
		// bundle must have been stored on that same info object.
		base.LoadAssetBundle(infos, delegate
		{
			callback(infos[0].assetBundle);
		});
	}
	
	/// <summary>
	/// Destroys the whole GameObject made in Create, which also removes this component.
	/// </summary>
	public void DestroyAssetBundle()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
