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
}
