/*
 * Turns a 1-based stage index into a localized episode title followed by " - " and the stage
 * number within that episode.
 */
using UnityEngine;

public class StageHelper {
	public static string GetStageName(int idx) {
		// If the count were 10, index 23 would give episode 2 and stage 3, and index 10 would give
		// episode 0 and stage 10.
		int episode = (idx - 1) / Const.AREA_STAGE_COUNT;
		int stage = ((idx - 1) % Const.AREA_STAGE_COUNT) + 1;
		
		StringMaster stringMaster = MasterManager.Instance.stringMaster;
		// The key uses the 1-based episode as two digits, so episode 2 looks up "STG_03".
		return stringMaster.GetStringByStringKey(string.Format("STG_{0:d2}", episode + 1)) + string.Format(" - {0}", stage);
	}
}
