/*
 * Blinks the UISprite on the same object on for 0.4 seconds and off for 0.4 seconds for as long as
 * the object lives, and does nothing if there is no sprite.
 */
using UnityEngine;
using System.Collections;

public class TutorialArrowController : MonoBehaviour {
	private const float kWait = 0.4f;
	private void Start() {
		StartCoroutine(Animate());
	}
	
	private IEnumerator Animate() {
		UISprite sprite = this.GetComponent<UISprite>();
		if(sprite != null) { // UISprite
			while(true) {
				sprite.enabled = true;
				yield return new WaitForSeconds(kWait);
				sprite.enabled = false;
				yield return new WaitForSeconds(kWait);
			}
		}
	}
}
