/*
 * Shifts six background layers, found by name, sideways by a fraction of the camera's x movement
 * since the last frame, with each later layer moving less. StartCamera collects the layers and
 * parents BgPattern to the camera, and Update does nothing outside StartCamera and EndCamera.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCameraParallaxController : MonoBehaviour {

    public float parallaxScale;
	public float parallaxReductionFactor;
	public float smoothing;
	public tk2dCamera tk2dCam;

	static readonly string[] BG_LAYER_NAMES = { "BgLayer1", "BgLayer2", "BgLayer3", "BgLayer4", "BgLayer5", "BgLayer6" };

	private Transform cam;
	private Vector3 previousCamPos;
	private GameObject bgPattern;
	private List<GameObject> listBackgrounds;
	private bool isStart = false;

	void Awake() {
		cam = tk2dCam.transform;
	}

	public void StartCamera() {

		listBackgrounds = new List<GameObject>();
		bgPattern = GameObject.Find("BgPattern");
		foreach (string layerName in BG_LAYER_NAMES) {
			GameObject bg = GameObject.Find(layerName);
			listBackgrounds.Add(bg);
		}
		bgPattern.transform.SetParent(tk2dCam.transform);

		previousCamPos = cam.position;
		isStart = true;
	}

	public void EndCamera() {

		isStart = false;
	}

	void Update() {

		if (!isStart) {
			return;
		}

		float parallax = (cam.position.x - previousCamPos.x);
		float backgroundTargetPosX = parallax * parallaxScale;

		int numBg = listBackgrounds.Count;
		for (int i = 0; i < numBg; i++) {
			GameObject bg = listBackgrounds[i];
			if (bg == null) { continue; }
			Vector3 targetPos = bg.transform.position;
			// Layer i moves by delta * parallaxScale * parallaxReductionFactor^i: with delta 1,
			// scale 0.5 and factor 0.5, the layers move 0.5, 0.25 and 0.125. Lerping by
			// 1/smoothing applies only that share of the step, and a smoothing of 1 or less
			// applies all of it.
			float targetPosX = targetPos.x + backgroundTargetPosX * Mathf.Pow(parallaxReductionFactor, i);
			Vector3 backgroundTargetPos = new Vector3( targetPosX, targetPos.y, targetPos.z );
			bg.transform.position = Vector3.Lerp( bg.transform.position, backgroundTargetPos, 1.0f / smoothing );
		}

		previousCamPos = cam.position;
	}

}
