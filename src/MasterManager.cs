using System.Collections.Generic;

/// <summary>
/// The master data loaded from the files that MasterDataLoader unpacked. Empty until Init.
/// </summary>
public class MasterManager {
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
}
