/*
 * Adds a UIButtonScale at Start that tweens to hoverScale on hover and pressedScale on press over
 * 0.05 seconds, with Z kept at 1.
 */
using UnityEngine;

public class CommonButtonBase : MonoBehaviour {

		public float hoverScale = 1.05f;
		public float pressedScale = 1.03f;

		protected virtual void Start() {
				UIButtonScale scale = gameObject.AddComponent<UIButtonScale>();
				scale.tweenTarget = gameObject.transform;
				scale.hover = new Vector3(hoverScale, hoverScale, 1.0f);
				scale.pressed = new Vector3(pressedScale, pressedScale, 1.0f);
				scale.duration = 0.05f;
		}
}
