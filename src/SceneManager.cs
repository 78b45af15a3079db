/*
 * Keeps a stack of scene names, whose last entry is the current scene, and moves between scenes
 * behind a transition. Each switch, push or pop follows the same order: show the transition, hide
 * the current controller, load the target scene through the cache manager in a coroutine, show its
 * controller, update the stack, and then hide the transition. The locked flag turns away any new
 * request while one is running. The flag is cleared in HideTransition's callback, or at once when
 * a switch or push transition fails to show. Pops go ahead even if their transition fails.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SceneManager : MonoBehaviour {
	private static SceneManager instance;
	
	/// <summary>
	/// The first access creates a new GameObject named SceneManager with this component attached,
	/// and later accesses return that same component.
	/// </summary>
	public static SceneManager Instance {
		get {
			if(instance == null) {
				GameObject obj = new GameObject("SceneManager");
				obj.AddComponent<SceneManager>();
				instance = obj.GetComponent<SceneManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Set when a switch, push or pop starts, and cleared only when its transition has finished
	/// hiding or a switch/push transition fails to show.
	/// </summary>
	private bool locked = false;
	
	private SceneCacheManager cacheManager = new SceneCacheManager();
	private List<string> scenes = new List<string>();
	
	public bool IsScenesEmpty { get { return scenes.Count == 0; } }
	/// <summary>
	/// With scenes [A, B, C], the current scene is C and the previous one is B. On an empty stack
	/// the current scene is null, and with fewer than two entries the previous one is null.
	/// </summary>
	private string CurrentSceneName { get { return scenes.Count < 1 ? null : scenes[scenes.Count - 1]; } }
	private string PrevSceneName { get { return scenes.Count < 2 ? null : scenes[scenes.Count - 2]; } }
	
	/// <summary>
	/// Appends to the stack without clearing it or taking the lock, and registers the already-shown
	/// controller with the cache so that later loads can find it.
	/// </summary>
	public void SetRootController(string sceneName, AbstractController controller) {
		scenes.Add(sceneName);
		controller.Show();
		cacheManager.SetLoadedScene(sceneName, controller);
	}
	
	//-------------------------------------------------------------------------

	public void LoadCommonScene(CommonSceneType type, SceneCacheManager.OnLoadScene onLoadScene = null) {
		StartCoroutine(cacheManager.LoadCommonScene(type, onLoadScene));
	}

	public void LoadSceneWithoutCache(string sceneName, SceneCacheManager.OnLoadScene onLoadScene = null) {
		StartCoroutine(cacheManager.LoadSceneWithoutCache(sceneName, onLoadScene));
	}

	//-------------------------------------------------------------------------
	
	public void SwitchSceneController(string sceneName, AbstractController controller, AbstractTransition transition, 
		OnSceneComplete onSceneComplete = null)
	{
		if(locked) {
			Debug.LogWarning("[ATTENTION] SceneManager is locked !!");
			return;
		}
		locked = true;

		// On failure nothing is hidden or loaded: the lock is released and the callback still
		// fires.
		transition.Show(delegate(bool success) {
			if(!success) {
				Debug.LogError("Failed switching scene to " + sceneName + ", transition=" + transition);
				locked = false;
				if(onSceneComplete != null) onSceneComplete();
				return;
			}
			
			// Hides the controller passed in, which is not necessarily the one on top of the
			// stack.
			controller.Hide();
			StartCoroutine(cacheManager.LoadScene(sceneName, delegate(SceneInfo si) {
				si.controller.Show();
				// A switch replaces the whole history with the single new scene, so a later pop
				// has nowhere to go back to.
				scenes.Clear();
				scenes.Add(sceneName);
				HideTransition(transition, onSceneComplete);
			}));
		});
	}

	//-------------------------------------------------------------------------

	public void PushSceneController(string sceneName, AbstractTransition transition, 
		OnSceneComplete onSceneComplete = null)
	{
		if(locked) {
			Debug.LogWarning("[ATTENTION] SceneManager is locked !!");
			return;
		}
		locked = true;
		
		transition.Show(delegate(bool success) {
			if(!success) {
				Debug.LogError("Failed push scene to " + sceneName + ", transition=" + transition);
				locked = false;
				if(onSceneComplete != null) onSceneComplete();
				return;
			}
			
			// The outgoing scene stays on the stack underneath, so a pop can show it again.
			HideCurrentScene();
			
			StartCoroutine(cacheManager.LoadScene(sceneName, delegate(SceneInfo si) {
				si.controller.Show();
				scenes.Add(si.sceneName);
				HideTransition(transition, onSceneComplete);
			}));
		});
	}

	//-------------------------------------------------------------------------

	public void PopSceneController(AbstractTransition transition, OnSceneComplete onSceneComplete = null)
	{
		if(locked) {
			Debug.LogWarning("[ATTENTION] SceneManager is locked !!");
			return;
		}
		
		string targetSceneName = PrevSceneName;
		if(targetSceneName == null) {
			Debug.LogWarning("Cannot pop scene: #" + scenes.Count);
			return;
		}
		locked = true;
		
		// Unlike push and switch, a failed transition does not abort the pop; the scene change
		// still happens.
		transition.Show(delegate(bool success) {
			if(!success) {
				Debug.LogError("Failed pop scene, transition=" + transition);
			}
			OnPopShowTransitionComplete(targetSceneName, transition, onSceneComplete);
		});
	}

	public bool PopToTargetSceneController(string sceneName, AbstractTransition transition, 
		OnSceneComplete onSceneComplete = null)
	{
		if(locked) {
			Debug.LogWarning("[ATTENTION] SceneManager is locked !!");
			return false;
		}

		// Only checks that the name is somewhere on the stack. Returns true as soon as the
		// transition has started, before the scene has changed.
		if(scenes.Find(delegate(string s) {
			return s == sceneName;
		}) == null)
		{
			Debug.LogWarning("Cannot find target scene: " + sceneName);
			return false;
		}

		locked = true;
		transition.Show(delegate(bool success) {
			if(!success) {
				Debug.LogError("Failed pop to target scene: " + sceneName + ", transition=" + transition);
			}
			OnPopShowTransitionComplete(sceneName, transition, onSceneComplete);
		});
		return true;
	}

	public void PopToRootSceneController(AbstractTransition transition, OnSceneComplete onSceneComplete = null)
	{
		if(locked) {
			Debug.LogWarning("[ATTENTION] SceneManager is locked !!");
			return;
		}

		locked = true;
		transition.Show(delegate(bool success) {
			if(!success) {
				Debug.LogError("Failed pop to root scene, transition=" + transition);
			}
			// Reads the bottom of the stack when the callback runs, so at least one scene must be
			// on the stack by then.
			OnPopShowTransitionComplete(scenes[0], transition, onSceneComplete);
		});
	}

	//-------------------------------------------------------------------------

	private void OnPopShowTransitionComplete(string targetSceneName, AbstractTransition transition, 
		OnSceneComplete onSceneComplete)
	{
		HideCurrentScene();
		StartCoroutine(cacheManager.LoadScene(targetSceneName, delegate(SceneInfo si) {
			si.controller.Show();
			// Removes entries from the top down to the last occurrence of the target. For example,
			// [A, B, C, D] with target B removes D and C and leaves [A, B]. If the target is
			// absent, every entry is removed.
			int i = scenes.Count;
			while(--i >= 0) {
				if(scenes[i] == targetSceneName) break;
				scenes.RemoveAt(i);
			}
			HideTransition(transition, onSceneComplete);
		}));
	}
	
	//-------------------------------------------------------------------------
	
	private void HideTransition(AbstractTransition transition, OnSceneComplete onSceneComplete)
	{
		// The lock is released before the callback runs, so the callback can start another scene
		// change.
		transition.Hide(delegate() {
			locked = false;
			if(onSceneComplete != null) onSceneComplete();
			transition.OnTransitionClosed();
		});
	}
	
	//-------------------------------------------------------------------------
	
	private void HideCurrentScene()
	{
		// On an empty stack there is nothing to hide.
		string sceneName = CurrentSceneName;
		if(sceneName == null) return;
		SceneInfo info = cacheManager.GetSceneInfo(sceneName);
		info.controller.Hide();
	}
}
