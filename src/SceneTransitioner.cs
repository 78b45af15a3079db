/*
 * A base transition that finishes at once: Show reports true to its callback immediately, Hide
 * calls its callback if one is given, and OnTransitionClosed destroys the object. Subclasses may
 * override each virtual step.
 */
using UnityEngine;

public class SceneTransitioner : MonoBehaviour, AbstractTransition {
	float _showDelay = 0f;
	float _hideDelay = 0f;

	public virtual void Show (OnShowTransitionComplete onShowTransitionComplete) {
		onShowTransitionComplete (true);
	}
	
	public virtual void OnTransitionClosed () {
		if (gameObject != null) {
			Destroy(gameObject);
		}
	}
	
	public virtual void Hide (OnHideTransitionComplete onHideTransitionComplete) {
		if (onHideTransitionComplete != null) {
			onHideTransitionComplete();
		}
	}
}
