/*
 * Holds settings that are set once through the constructor and kept in readonly fields. The stage
 * limit is private and read only through EnableStage.
 */
using System;
using System.Collections.Generic;

public class MasterData {
	public readonly string api_url;
	public readonly int required_appli_version;
	readonly int enable_stage;
	public readonly bool maintenance;
	public readonly List<MasterZip> master;
	public readonly int interstitial_ratio;
	public readonly int message_interstitial_ratio;

	public MasterData(string api_url, int required_appli_version, bool maintenance, List<MasterZip> master, int interstitial_ratio, int message_interstitial_ratio, int enable_stage) {
		this.api_url = api_url;
		this.required_appli_version = required_appli_version;
		this.enable_stage = enable_stage;
		this.maintenance = maintenance;
		this.master = master;
		this.interstitial_ratio = interstitial_ratio;
		this.message_interstitial_ratio = message_interstitial_ratio;
		// enable_stage is assigned twice, and this later line wins, clamping it to
		// Const.MAX_STAGE_INDEX. If that cap were 50, an input of 60 would become 50, while 30
		// would stay 30.
		this.enable_stage = Math.Min(enable_stage, Const.MAX_STAGE_INDEX);
	}

	public int EnableStage {
		get { return enable_stage; }
	}

	/// <summary>
	/// The text shows four fields and then an ellipsis; the list and ratio fields are left out.
	/// </summary>
	public override string ToString() {
		return string.Format("[MasterData required_appli_version={0}, enable_stage={1}, maintenance={2}, api_url={3}, ...]", required_appli_version, enable_stage, maintenance, api_url);
	}
}
