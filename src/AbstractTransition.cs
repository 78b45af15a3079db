/// <summary>
/// シーン切り替え演出
/// </summary>
public interface AbstractTransition {

	/// <summary>
	/// Show and Hide take different delegate types for their completion callbacks.
	/// </summary>
	void Show(OnShowTransitionComplete onShowTransitionComplete);

	void Hide(OnHideTransitionComplete onHideTransitionComplete);

	void OnTransitionClosed();
}
