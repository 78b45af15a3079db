using System.Collections.Generic;

/// <summary>
/// The game's texts by key, from the master data.
/// </summary>
public class StringMaster {
	private Dictionary<string, string> strings;

	public StringMaster(Dictionary<string, string> strings) {
		this.strings = strings;
	}

	/// <summary>
	/// A key that the master data does not hold is shown as it is.
	/// </summary>
	public string GetStringByStringKey(string key) {
		string value;
		return strings.TryGetValue(key, out value) ? value : key;
	}
}
