/// <summary>
/// The analytics service's tracking: how this player came to the game.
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
}
