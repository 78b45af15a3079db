/// <summary>
/// The analytics service's tracking (how this player came to the game) and its coupons. The
/// service is outside code that cannot be had here: tracking records nothing, and the coupon
/// server answers every code as one that it does not know.
/// </summary>
public class IGAWorksManager {
	private static IGAWorksManager instance;

	public static IGAWorksManager Instance {
		get {
			if(instance == null) {
				instance = new IGAWorksManager();
			}
			return instance;
		}
	}

	public IGATrackStatus trackStatus;

	/// <summary>
	/// Reports the player's first session, with trackStatus, once the service is set up.
	/// </summary>
	public void CheckDidSetUpAndTrackFirstExperience() {
	}

	/// <summary>
	/// Counts a start of the stage, for the analytics.
	/// </summary>
	public void AdbrixTrackForStartStage(int stageId) {
	}

	/// <summary>
	/// Counts a clear of the stage, for the analytics.
	/// </summary>
	public void AdbrixTrackForClearStage(int stageId) {
	}

	/// <summary>
	/// Counts a share of a result, for the analytics.
	/// </summary>
	public void AdbrixTrackForShare() {
	}

	/// <summary>
	/// Counts an ad watched for stamina, for the analytics.
	/// </summary>
	public void AdbrixTrackForWatchAd() {
	}

	/// <summary>
	/// Asks the coupon server for the code's reward; callback gets 1 and the reward's quantity for
	/// a good code, 0 and 0 for any other.
	/// </summary>
	public void CouponConnect(string code, System.Action<int, int> callback) {
		callback(0, 0);
	}
}
