/*
 * Blinks the assigned sprite by toggling it on and off every half second in an endless coroutine,
 * and restarts the blink cleanly each time.
 */
using UnityEngine;
using System.Collections;
 
public class CrossArrowSprite : MonoBehaviour
{
	const float kWait = 0.5f;
	public UISprite sprite;

	public void StartBlink()
	{
		if(sprite == null)
		{
			return;
		}
		gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine(Blink());
	}

	IEnumerator Blink()
	{
		while (true) 
		{
			sprite.enabled = true;
			yield return new WaitForSeconds(kWait);
			sprite.enabled = false;
			yield return new WaitForSeconds(kWait);
		} 
	}
}
