/*
 * Loads a scene additively, then finds its controller on the root object named like the scene.
 * LoadScene keeps each result in a dictionary by scene name and answers from it while the stored
 * controller is set, so a repeated call skips the load. SetLoadedScene registers a scene that is
 * already present. The loaders are coroutines for the caller to run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Loads scenes beside what is there and keeps each loaded scene's controller, so that going back
/// to a scene shows the one already loaded.
/// </summary>
public class SceneCacheManager {
	public delegate void OnLoadScene(SceneInfo sceneInfo);

	private Dictionary<string, SceneInfo> scenes = new Dictionary<string, SceneInfo>();

	public SceneInfo GetSceneInfo(string sceneName) {
		SceneInfo info;
		return scenes.TryGetValue(sceneName, out info) ? info : null;
	}

	public void SetLoadedScene(string sceneName, AbstractController controller) {
		scenes[sceneName] = new SceneInfo(sceneName, controller);
	}

	// 読み込み済みならそれを使う
	public IEnumerator LoadScene(string sceneName, OnLoadScene onLoadScene) {
		SceneInfo info = GetSceneInfo(sceneName);
		// An entry whose controller is null, as a destroyed Unity object compares, falls through
		// to a fresh load.
		if(info != null && info.controller != null) {
			if(onLoadScene != null) onLoadScene(info);
			yield break;
		}
		// Reached only on success, so a failed load caches nothing and onLoadScene is not called.
		yield return LoadSceneWithoutCache(sceneName, delegate(SceneInfo loaded) {
			scenes[sceneName] = loaded;
			if(onLoadScene != null) onLoadScene(loaded);
		});
	}

	// 常に新しく読む
	public IEnumerator LoadSceneWithoutCache(string sceneName, OnLoadScene onLoadScene) {
		yield return Application.LoadLevelAdditiveAsync(sceneName);

		// The scene's root object must carry the scene name and an AbstractController.
		GameObject root = GameObject.Find(sceneName);
		AbstractController controller = root == null ? null : root.GetComponent<AbstractController>();
		if(controller == null) {
			Debug.LogError("SceneCacheManager#LoadSceneWithoutCache, cannot find [" + sceneName + "]");
			yield break;
		}
		if(onLoadScene != null) onLoadScene(new SceneInfo(sceneName, controller));
	}

	public IEnumerator LoadCommonScene(CommonSceneType type, OnLoadScene onLoadScene) {
		return LoadScene(GetCommonSceneName(type), onLoadScene);
	}

	// The loading indicator's scene is named after its controller.
	private static string GetCommonSceneName(CommonSceneType type) {
		switch(type) {
		case CommonSceneType.ERROR_WINDOW:
			return "0102_ConfirmWindowScene";
		case CommonSceneType.LOADING_INDICATOR:
			return "LoadingIndicatorController";
		default:
			return null;
		}
	}
}
