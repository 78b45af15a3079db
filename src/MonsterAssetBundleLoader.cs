/*
 * Loads one monster's asset bundle on a throwaway GameObject. The bundle holds its animation
 * database and audio clips. The database goes to the callback, and the clips are registered with
 * SoundDataManager by clip name. For monster 12, the file is "monster_12" and the asset is
 * "12_AnimDatabase".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterAssetBundleLoader : AssetBundleLoader
{
	//-----------------------------------------------------------------------------
	// variables
	//-----------------------------------------------------------------------------
	private string targetFileName;
	
	private int targetMonsId;

	//-----------------------------------------------------------------------------
	// public functions
	//-----------------------------------------------------------------------------
	public static MonsterAssetBundleLoader Create()
	{
		GameObject go = new GameObject("MonsterAssetBundleLoader");
		return go.AddComponent<MonsterAssetBundleLoader>();
	}

	public void LoadBundle(System.Action<SsAssetDatabase> callback, int monster_id)
	{
		targetMonsId = monster_id;
		
		targetFileName = "monster_" + monster_id;

		List<AssetBundleInfo> infos = new List<AssetBundleInfo>()
		{
			new AssetBundleInfo { fileName = targetFileName }
		};

		// The info list is captured by the callback, which reads the loaded bundle back from its
		// first entry.
		this.LoadAssetBundle(infos, () =>
		{
			AssetBundle assetBundle = infos[0].assetBundle;

			
            string assetName = targetMonsId + "_AnimDatabase";
            SsAssetDatabase animDatabase = null;
            // When the animation asset is missing, no sounds are registered either, and the
            // callback receives null.
            if (assetBundle.Contains(assetName))
            {
                animDatabase = assetBundle.Load(assetName, typeof(SsAssetDatabase)) as SsAssetDatabase;
                
                // load sound
                var soundDataManager = SoundDataManager.Instance;
                foreach (var asset in assetBundle.LoadAll(typeof(AudioClip)))
                {
                    AudioClip clip = asset as AudioClip;
                    soundDataManager.AddAudioClip(clip.name, clip);
                }
            }
            callback(animDatabase);
		});
	}

	/// <summary>
	/// Destroys the loader's own GameObject, so the loader cannot be used after this call.
	/// </summary>
	public void DestroyAssetBundle()
	{
		// 解散
		Destroy(this.gameObject);
	}
}
