using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs actions later from code that has no MonoBehaviour of its own, on one object kept across
/// scene loads.
/// </summary>
public class CoroutineUtil : MonoBehaviour {
	private static CoroutineUtil instance;

	private static CoroutineUtil Instance {
		get {
			if (instance == null) {
				GameObject obj = new GameObject("CoroutineUtil");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<CoroutineUtil>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Calls the action on the next frame.
	/// </summary>
	public static void CallWaitForOneFrame(Action action) {
		Instance.StartCoroutine(WaitForOneFrame(action));
	}

	private static IEnumerator WaitForOneFrame(Action action) {
		yield return null;
		action();
	}
}
