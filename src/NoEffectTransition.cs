/*
 * Create makes a new GameObject that carries this transition and sets its delays. Show and Hide
 * each start a coroutine that waits the delay in scaled game time and then runs the callback.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A transition that shows nothing: it waits its delays and reports.
/// </summary>
public class NoEffectTransition : SceneTransitioner {
	float showDelay = 0f;
	float hideDelay = 0f;

	public static NoEffectTransition Create(float showDelay = 0f, float hideDelay = 0f) {
		GameObject obj = new GameObject("NoEffectTransition");
		NoEffectTransition transition = obj.AddComponent<NoEffectTransition>();
		transition.Init(showDelay, hideDelay);
		return transition;
	}

	public void Init(float showDelay, float hideDelay) {
		this.showDelay = showDelay;
		this.hideDelay = hideDelay;
	}

	public override void Show(OnShowTransitionComplete onShowTransitionComplete) {
		// Show always reports true and calls its callback with no null check, so a caller must
		// pass one; Hide skips a null callback.
		StartCoroutine(After(showDelay, delegate() { onShowTransitionComplete(true); }));
	}

	public override void Hide(OnHideTransitionComplete onHideTransitionComplete) {
		StartCoroutine(After(hideDelay, delegate() {
			if(onHideTransitionComplete != null) onHideTransitionComplete();
		}));
	}

	private IEnumerator After(float delay, System.Action action) {
		yield return new WaitForSeconds(delay);
		action();
	}
}
