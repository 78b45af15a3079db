using UnityEngine;

/// <summary>
/// Base of every scene's root controller. The first scene that starts while the scene stack is
/// empty becomes its root.
/// </summary>
public abstract class AbstractController : MonoBehaviour {

	public abstract void Show();

	public abstract void Hide();

	public virtual void Start() {
		if(SceneManager.Instance.IsScenesEmpty) {
			SceneManager.Instance.SetRootController(gameObject.name, this);
		}
	}
}
