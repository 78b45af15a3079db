using System.Collections.Generic;

/// <summary>
/// The areas of the world and their countries, from the master data.
/// </summary>
public class AreaMaster {
	private AreaMap areaMap;

	public AreaMaster(AreaMap areaMap) {
		this.areaMap = areaMap;
	}

	/// <summary>
	/// Every country of every area, area by area; null when the master holds none.
	/// </summary>
	public int[] GetCounryIds() {
		List<int> ids = new List<int>();
		foreach (Area area in areaMap.areas) {
			ids.AddRange(area.country_ids);
		}
		return ids.Count > 0 ? ids.ToArray() : null;
	}

	/// <summary>
	/// The country's name from the string master.
	/// </summary>
	public string GetCountryNameById(int countryId) {
		return MasterManager.Instance.stringMaster.GetStringByStringKey(Const.STR_KEY_COUNTRY_NAME_ + countryId);
	}

	/// <summary>
	/// How many countries the area holds; 0 for an unknown area.
	/// </summary>
	public int GetCountryMaxByAreaID(int areaId) {
		Area area = areaMap.areas.Find(a => a.area_id == areaId);
		return area != null ? area.country_ids.Count : 0;
	}
}
