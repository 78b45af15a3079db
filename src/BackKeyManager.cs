using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Android back key: the handler pushed last answers it. Handlers belong to the scenes that are
/// loaded, so a scene load forgets them.
/// </summary>
public class BackKeyManager : MonoBehaviour {
	public delegate void OnBackKeyPressed();

	private static BackKeyManager instance;
	private static List<OnBackKeyPressed> handlers = new List<OnBackKeyPressed>();

	public static void Push(OnBackKeyPressed handler) {
		if(instance == null) {
			instance = new GameObject("BackKeyManager").AddComponent<BackKeyManager>();
		}
		handlers.Add(handler);
	}

	public static void Pop() {
		if(handlers.Count > 0) {
			handlers.RemoveAt(handlers.Count - 1);
		}
	}

	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape) && handlers.Count > 0) {
			handlers[handlers.Count - 1]();
		}
	}

	void OnDestroy() {
		handlers.Clear();
	}
}
