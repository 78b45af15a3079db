/*
 * Holds the string, item and area masters in one shared instance. The fields start as empty
 * masters, so lookups work before Init. Init replaces each master whole from its JSON file, and a
 * missing file gives an empty master rather than an error.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The master data, read by Init from the files that MasterDataLoader unpacked into the persistent
/// data folder. Empty until then.
/// </summary>
public class MasterManager {
	private const string STRING_MASTER_FILE = "string.json";
	private const string ITEM_MASTER_FILE = "item.json";
	private const string AREA_MASTER_FILE = "area.json";

	private static MasterManager instance;

	public static MasterManager Instance {
		get {
			if(instance == null) {
				instance = new MasterManager();
			}
			return instance;
		}
	}

	public StringMaster stringMaster = new StringMaster(new Dictionary<string, string>());
	public ItemMaster itemMaster = new ItemMaster(new List<Item>());
	public AreaMaster areaMaster = new AreaMaster(new AreaMap { areas = new List<Area>() });

	public void Init() {
		Dictionary<string, string> strings = new Dictionary<string, string>();
		JsonNode stringJSON = Read(STRING_MASTER_FILE);
		if(stringJSON != null) {
			// The string file must be a JSON object. Enumerating it gives nodes that hold a
			// DictionaryEntry, and each value is stored through ToString.
			foreach(JsonNode entry in stringJSON) {
				System.Collections.DictionaryEntry pair = entry.Get<System.Collections.DictionaryEntry>();
				strings[(string)pair.Key] = pair.Value.ToString();
			}
		}
		stringMaster = new StringMaster(strings);

		JsonNode itemJSON = Read(ITEM_MASTER_FILE);
		itemMaster = new ItemMaster(itemJSON != null ? DataUtils.GetItemsFromJSON(itemJSON) : new List<Item>());

		JsonNode areaJSON = Read(AREA_MASTER_FILE);
		areaMaster = new AreaMaster(areaJSON != null ? DataUtils.GetMasterAreaMapFromJSON(areaJSON) : new AreaMap { areas = new List<Area>() });
	}

	private static JsonNode Read(string fileName) {
		string path = Application.persistentDataPath + "/" + fileName;
		if(!File.Exists(path)) {
			Debug.LogWarning("No master file: " + path);
			return null;
		}
		// Parse gives null for blank or "null" text, which Init handles like a missing file, while
		// malformed JSON throws out of Init.
		return JsonNode.Parse(File.ReadAllText(path));
	}
}
