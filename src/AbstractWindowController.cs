using UnityEngine;

/// <summary>
/// Base of a window scene's controller. A window is opened and closed by its WindowManager and is
/// never part of the scene stack.
/// </summary>
public abstract class AbstractWindowController : AbstractController {

	[System.NonSerialized]
	public WindowManager windowManager;

	public override void Start() {
	}

	/// <summary>
	/// Puts the window at its own place in the world before anything else runs, so that windows
	/// open at the same time do not overlap.
	/// </summary>
	protected void StartWithPosition(Vector3 position) {
		transform.position = position;
	}
}
