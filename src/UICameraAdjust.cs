using UnityEngine;

public class UICameraAdjust : MonoBehaviour {
	void Awake() {
		var camera = GetComponent<Camera>();
		// Both values are int, so the division truncates: 1920/1080 gives 1, and portrait screens
		// give 0.
		if (Screen.height / Screen.width > 0.6666667f) {
			camera.orthographicSize = Screen.height / Screen.width / 0.6666667f;
		}
	}
}
