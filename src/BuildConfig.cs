/// <summary>
/// Holds build-wide enums for region and build type, plus a static region field.
/// </summary>
public class BuildConfig
{
	public enum Region{
		JAPAN,
		KOREA,
	};

	public static readonly Region REGION;
		
		public enum Type{
				DEBUG, 			// デバッグ用
				RELEASE, 		// リリース用
				DISTRIBUTION,	// 内部配布用
		}
}
