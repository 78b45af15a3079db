/*
 * Caches background prefabs by integer id, loading each from Resources the first time it is
 * requested. Awake builds a path and an empty slot for every BackgroundName value, and the
 * Instance getter creates the hosting GameObject on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundCacheManager : MonoBehaviour {

// prefab をロードせずについてくる安全なやつ
    private Dictionary<int,string> dicBackgroundPath;
    private Dictionary<int,GameObject> dicBackgroundPrefab;

    private static BackgroundCacheManager instance;
    public static BackgroundCacheManager Instance
    {
        get
        {
            if(instance == null)
            {
                var g = new GameObject("BackgroundCacheManager");
                instance = g.AddComponent<BackgroundCacheManager>();
            }
            return instance;
        }
    }

// Use this for initialization
    void Awake()
    {
        this.dicBackgroundPath = new Dictionary<int, string>();
        this.dicBackgroundPrefab = new Dictionary<int, GameObject>();

				foreach (BackgroundName item in System.Enum.GetValues(typeof(BackgroundName)))
				{
                    // Example: a BackgroundName whose value is 5 gives
                    // Prefabs/stages/Backgrounds_5.
                    string path = "Prefabs/stages/Backgrounds_" + ((int)item).ToString();
                    this.dicBackgroundPath.Add((int)item, path);

                    // 初期になにも入れとかないと使用するとき悲惨なことになる
                    this.dicBackgroundPrefab.Add((int)item, null);
				}        
    }

// ほんとに必要なものを返す
    public GameObject GetBackgroundPrefab(int bg_id)
    {
        // An id that is not a BackgroundName value throws KeyNotFoundException here; a failed load
        // leaves the slot null, so the next call retries.
        var prefab = this.dicBackgroundPrefab[bg_id];
        if (prefab == null)
        {
            var path = this.dicBackgroundPath[bg_id];
            prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
            this.dicBackgroundPrefab.Remove(bg_id);
            this.dicBackgroundPrefab.Add(bg_id, prefab);
        }
        return prefab;
    }

}
