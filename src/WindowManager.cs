/*
 * Drives one window scene. Opening loads the scene additively, finds the root object named after
 * the scene, links its window controller back to this manager and shows it. CloseWindowScene only
 * asks the controller to hide. OnCompleteCloseWindowScene then destroys the window and this
 * manager and fires the stored callback. The lock stays set from each open or close until that
 * step finishes.
 */
using UnityEngine;
using System.Collections;

public class WindowManager : MonoBehaviour {
	public object selectedData;

	public static WindowManager Create()
	{
		GameObject obj = new GameObject("WindowManager");
		return obj.AddComponent<WindowManager>();
	}

	protected OnSceneComplete onSceneComplete;

	protected bool locked = false;
	private AbstractWindowController windowController;
	
	public void OpenWindowScene(string sceneName, OnSceneComplete onSceneComplete)
	{
		if(locked) {
			Debug.LogWarning("[ATTENTION] WindowManager is locked !!");
			return;
		}
		this.onSceneComplete = onSceneComplete;
		locked = true;

		StartCoroutine(DoOpenWindowScene(sceneName));
	}
	
	private IEnumerator DoOpenWindowScene(string sceneName) {
		AsyncOperation async = Application.LoadLevelAdditiveAsync(sceneName);
		yield return async;

		// The root object may not be findable right after loading, so this polls up to 100 times,
		// 0.01 seconds apart.
		for(int i = 0; i < 100; i++) {
			GameObject root = GameObject.Find(sceneName);
			windowController = root == null ? null : root.GetComponent<AbstractWindowController>();
			if(windowController != null) break;
			Debug.LogError("WindowManager#DoOpenWindowScene, cannot find [" + sceneName + "]");
			yield return new WaitForSeconds(0.01f);
		}
		
		windowController.windowManager = this;
		windowController.Show();
		locked = false;
	}
	
	public void CloseWindowScene()
	{
		if(locked) {
			Debug.LogWarning("[ATTENTION] WindowManager is locked !!");
			return;
		}
		// Stays locked until OnCompleteCloseWindowScene runs.
		locked = true;
		windowController.Hide();
	}
	
	public virtual void OnCompleteCloseWindowScene()
	{
		Destroy(windowController.gameObject);
		
		// The callback runs before this manager's own GameObject is destroyed.
		if(onSceneComplete != null) onSceneComplete();
		locked = false;

		Destroy(gameObject);
	}
}
