/// <summary>
/// 読み込み済みシーンの情報
/// </summary>
public class SceneInfo {
	/// <summary>
	/// Pairs a scene name with the controller found on its root; both are fixed at construction.
	/// </summary>
	public readonly string sceneName;
	public readonly AbstractController controller;

	public SceneInfo(string sceneName, AbstractController controller) {
		this.sceneName = sceneName;
		this.controller = controller;
	}
}
