using UnityEngine;

public class UICameraAdjust : MonoBehaviour {
	void Awake() {
		var camera = GetComponent<Camera>();
		// The screen's height to width ratio, in floating point: a 4:3 landscape screen gives 0.75.
		if ((float)Screen.height / Screen.width > 0.6666667f) {
			camera.orthographicSize = (float)Screen.height / Screen.width / 0.6666667f;
		}
	}
}
