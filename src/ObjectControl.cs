/*
 * Builds two static lookups keyed by the resource path from ToStringExt. One maps each map-object
 * type to its layer number, tag and z depth. The other maps each type to its prefab loaded from
 * Resources under "Prefabs/". Both are filled by explicit calls. GetLoadedPrefab works only after
 * LoadPrefabResources.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectData 
{
	/// <summary>
	/// Holds a layer number, not a name, despite the property name.
	/// </summary>
	public int LayerName{ get; set;}
	public string TagName{ get; set;}
	public float PosZ{ get; set;}

	public PrefType prefType;

	public ObjectData(PrefType prefType)
	{
		this.prefType = prefType;
	}
}

public class ObjectControl : MonoBehaviour {

	/// <summary>
	/// Filled by makeDictionaryData. Calling it again overwrites each entry with a fresh
	/// ObjectData.
	/// </summary>
	public static Dictionary<string, ObjectData> myDic = new Dictionary<string, ObjectData>();

	private static readonly Dictionary<string, GameObject> dicPrefab = new Dictionary<string, GameObject>();

    void Awake () {
    }

    //-------------------------------------
    // Use this for initialization
    void Start () {

    }

	public static void makeDictionaryData()
    {
		// Every PrefType value must have a case below; any value without one throws and stops the
		// build partway through.
		foreach(PrefType prefType in System.Enum.GetValues(typeof(PrefType)))
        {
			ObjectData objectData = new ObjectData(prefType);

			switch (prefType)
			{
				case PrefType.TYPE_NONE:
					objectData.LayerName = 0;
					objectData.TagName = string.Empty;
					// Placed items sit at z 3 or 4, rocks at 5, and all floor pieces at 7.
					objectData.PosZ = 2.0f;
					break;

				case PrefType.TYPE_JAKI:
					objectData.LayerName = 14;
					objectData.TagName = "Jaki";
					objectData.PosZ = 4.0f;
					break;

				case PrefType.TYPE_UNIME:
					objectData.LayerName = 17;
					objectData.TagName = "Unime";
					objectData.PosZ = 4.0f;
					break;

				case PrefType.TYPE_KAKERA:
					objectData.LayerName = 18;
					objectData.TagName = "Kakera";
					objectData.PosZ = 3.0f;
					break;

				case PrefType.TYPE_ENERGYBALL:
					objectData.LayerName = 18;
					objectData.TagName = "EnergyBall";
					objectData.PosZ = 3.0f;
					break;

				case PrefType.TYPE_COIN:
					objectData.LayerName = 11;
					objectData.TagName = "Coin";
					objectData.PosZ = 3.0f;
					break;

				case PrefType.TYPE_ROCK:
					objectData.LayerName = 10;
					objectData.TagName = "Rock";
					objectData.PosZ = 5.0f;
					break;

				case PrefType.TYPE_ROCK2x:
					objectData.LayerName = 10;
					objectData.TagName = "Rock2x";
					objectData.PosZ = 5.0f;
					break;

				case PrefType.HOLE1:
				case PrefType.HOLE2:
					objectData.LayerName = 15;
					objectData.TagName = "Hole";
					objectData.PosZ = 7.0f;
					break;

				case PrefType.STEP_DOWN_BK:
				case PrefType.STEP_DOWN_WH:
					objectData.LayerName = 9;
					objectData.TagName = "SlopeDown";
					objectData.PosZ = 7.0f;
					break;

				case PrefType.STEP_HALF_DOWN_BK:
				case PrefType.STEP_HALF_DOWN_WH:
					objectData.LayerName = 9;
					objectData.TagName = "SlopeDown";
					objectData.PosZ = 7.0f;
					break;

				case PrefType.STEP_UP_BK:
				case PrefType.STEP_UP_WH:
					objectData.LayerName = 9;
					objectData.TagName = "SlopeUp";
					objectData.PosZ = 7.0f;
					break;

				case PrefType.STEP_HALF_UP_BK:
				case PrefType.STEP_HALF_UP_WH:
					objectData.LayerName = 9;
					objectData.TagName = "SlopeUp";
					objectData.PosZ = 7.0f;
					break;

				case PrefType.BLOCK_BK:
				case PrefType.BLOCK_HALF_BK:
				case PrefType.BLOCK_WH:
				case PrefType.BLOCK_HALF_WH:
					objectData.LayerName = 9;
					objectData.TagName = "Block";
					objectData.PosZ = 7.0f;
					break;

				default:
					throw new System.ArgumentOutOfRangeException("errrrror = " + prefType);
			}

			myDic[prefType.ToStringExt()] = objectData; // update
		}
    }

	public static void LoadPrefabResources()
	{
		foreach(PrefType prefType in System.Enum.GetValues(typeof (PrefType)))
        {
			// TYPE_NONE maps to "none" and has no prefab, so it is skipped.
			if(prefType.ToStringExt() == "none")
			{
				continue;
			}
			// Resources.Load returns null for a missing path, and that null is stored under the
			// key.
			dicPrefab[prefType.ToStringExt()] = (GameObject)Resources.Load("Prefabs/" + prefType.ToStringExt());
		}
	}

	public static GameObject GetLoadedPrefab(string str)
	{
		// The indexer throws KeyNotFoundException for a key not loaded here, such as "none".
		return dicPrefab[str];
	}
}
