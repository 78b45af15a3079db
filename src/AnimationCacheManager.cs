/*
 * Lazily loads and caches an animation database per monster species and an effect prefab per
 * weather effect from Resources. It also loads six shared animation databases up front, keyed by
 * the ANIM_ string constants. Instance creates a hosting GameObject on first access, and
 * AddComponent runs Awake at once, so the path tables and empty cache slots exist before any
 * getter is used. The species and effect getters share one pattern: read the cached slot, and if
 * it is null, load from the precomputed path and store the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationCacheManager : MonoBehaviour {

    /// <summary>
    /// Resource path for each species, built once in Awake from the species' numeric value.
    /// </summary>
    private Dictionary<MonsterSpecies, string> dicAnimDatabasePath;
    private Dictionary<MonsterSpecies, SsAssetDatabase> dicAnimDatabase;

    private Dictionary<WeatherEffect, string> dicEffectPath;
    private Dictionary<WeatherEffect, GameObject> dicEffectPrefab;

    /// <summary>
    /// Filled only in Awake; its keys are the six ANIM_ constants below.
    /// </summary>
    private Dictionary<string, SsAssetDatabase> dicCommonAnimDatabase;

    /// <summary>
    /// These values are the keys of dicCommonAnimDatabase, not resource paths; the paths are
    /// written out in Awake.
    /// </summary>
    public static string ANIM_JAKI = "jaki_animData";
    public static string ANIM_UIME = "unime_animData";
    public static string ANIM_LOADING = "loading_animData";
    public static string ANIM_EFFECT = "effects_animData";
    public static string ANIM_BOSS = "boss_animData";
    public static string ANIM_KAGO = "kago_animData";
    
    private static AnimationCacheManager instance;
    public static AnimationCacheManager Instance
    {
        get
        {
            if (instance == null)
            {
                var g = new GameObject("AnimationCacheManager");
                instance = g.AddComponent<AnimationCacheManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        this.dicAnimDatabasePath = new Dictionary<MonsterSpecies, string>();
        this.dicAnimDatabase = new Dictionary<MonsterSpecies, SsAssetDatabase>();
        foreach (MonsterSpecies item in System.Enum.GetValues(typeof(MonsterSpecies)))
        {
            // Example: a species whose value is 3 maps to Prefabs/ssDatabases/3_AnimDatabase.
            string path = "Prefabs/ssDatabases/" + ((int)item).ToString() + "_AnimDatabase";
            this.dicAnimDatabasePath.Add(item, path);
            // A null slot means not loaded yet, and it makes every enum value a valid key for the
            // indexer in GetAnimDatabase.
            this.dicAnimDatabase.Add(item, null);
        }

        this.dicEffectPath = new Dictionary<WeatherEffect, string>();
        this.dicEffectPrefab = new Dictionary<WeatherEffect, GameObject>();
        foreach (WeatherEffect item in System.Enum.GetValues(typeof(WeatherEffect)))
        {
            // ToStringExt throws for any WeatherEffect without a case there, which would abort
            // Awake at this point.
            string path = "Prefabs/Effects/" + item.ToStringExt();
            this.dicEffectPath.Add(item, path);
            this.dicEffectPrefab.Add(item, null);
        }

        this.dicCommonAnimDatabase = new Dictionary<string, SsAssetDatabase>();
        this.dicCommonAnimDatabase.Add(ANIM_UIME, Resources.Load("Prefabs/anims/unime_AnimDatabase", typeof(SsAssetDatabase)) as SsAssetDatabase);
        this.dicCommonAnimDatabase.Add(ANIM_JAKI, Resources.Load("Prefabs/anims/jaki_AnimDatabase", typeof(SsAssetDatabase)) as SsAssetDatabase);
        this.dicCommonAnimDatabase.Add(ANIM_LOADING, Resources.Load("Prefabs/anims/loading_AnimDatabase", typeof(SsAssetDatabase)) as SsAssetDatabase);
        this.dicCommonAnimDatabase.Add(ANIM_EFFECT, Resources.Load("Prefabs/anims/effects_AnimDatabase", typeof(SsAssetDatabase)) as SsAssetDatabase);
        this.dicCommonAnimDatabase.Add(ANIM_BOSS, Resources.Load("Prefabs/anims/boss_AnimDatabase", typeof(SsAssetDatabase)) as SsAssetDatabase);
        this.dicCommonAnimDatabase.Add(ANIM_KAGO, Resources.Load("Prefabs/anims/kago_AnimDatabase", typeof(SsAssetDatabase)) as SsAssetDatabase);

    }

    public SsAssetDatabase GetAnimDatabase(MonsterSpecies species)
    {
        var ssDatabase = this.dicAnimDatabase[species];
        // If Resources.Load finds nothing, the slot stays null, so the next call tries the load
        // again.
        if (ssDatabase == null)
        {
            var path = this.dicAnimDatabasePath[species];
            ssDatabase = Resources.Load(path, typeof(SsAssetDatabase)) as SsAssetDatabase; ;
            this.dicAnimDatabase.Remove(species);
            this.dicAnimDatabase.Add(species, ssDatabase);
        }
        return ssDatabase;
    }

    public GameObject GetEffectPrefab(WeatherEffect effc)
    {
        var effect = this.dicEffectPrefab[effc];
        if (effect == null)
        {
            var path = this.dicEffectPath[effc];
            effect = Resources.Load(path, typeof(GameObject)) as GameObject;
            this.dicEffectPrefab.Remove(effc);
            this.dicEffectPrefab.Add(effc, effect);
        }
        return effect;
    }

    public SsAssetDatabase GetCommonAnimDatabase(string str)
    {
        // Throws KeyNotFoundException for any string other than the six ANIM_ keys; the value is
        // null if its load in Awake found nothing.
        return this.dicCommonAnimDatabase[str];
    }
}
