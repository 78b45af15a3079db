/// <summary>
/// Errors that the game shows from its own texts, before the master data (and its string master)
/// is loaded.
/// </summary>
public class LocalError {
	/// <summary>
	/// These types map to fixed English strings in this class rather than string-master keys, so
	/// they can be shown while the master is still empty.
	/// </summary>
	public enum ErrorType {
		MAINTENANCE,
		NEW_VERSION,
		UPGRADE,
		DOWNLOAD_FAILED,
		NETWORK_ERROR,
		IO_ERROR,
		NOT_ENOUGH_STORAGE,
	}

	/// <summary>
	/// NEW_VERSION and UPGRADE share one title, while DOWNLOAD_FAILED, NETWORK_ERROR and IO_ERROR
	/// all fall to the default "Error".
	/// </summary>
	public static string GetErrorTitle(ErrorType errorType) {
		switch(errorType) {
		case ErrorType.MAINTENANCE:
			return "Maintenance";
		case ErrorType.NEW_VERSION:
		case ErrorType.UPGRADE:
			return "Update required";
		case ErrorType.NOT_ENOUGH_STORAGE:
			return "Not enough storage";
		default:
			return "Error";
		}
	}

	public static string GetErrorMessage(ErrorType errorType) {
		switch(errorType) {
		case ErrorType.MAINTENANCE:
			return "The server is under maintenance.\nPlease try again later.";
		case ErrorType.NEW_VERSION:
		case ErrorType.UPGRADE:
			return "A new version is available.\nPlease update the app.";
		case ErrorType.DOWNLOAD_FAILED:
			return "The download failed.\nPlease try again.";
		case ErrorType.NETWORK_ERROR:
			return "Could not connect to the server.\nPlease check your network.";
		case ErrorType.NOT_ENOUGH_STORAGE:
			return "There is not enough free storage.\nPlease free some space.";
		// IO_ERROR has no case of its own and reaches this default, as does any enum value without
		// a case.
		default:
			return "The data could not be saved.";
		}
	}
}
