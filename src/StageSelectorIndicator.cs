/*
 * Pulses a sprite's alpha in a loop. Start begins a half-second fade in, and when each iTween
 * tween finishes, it starts the opposite fade by method name. UpdateSpriteAlpha receives each
 * tweened value and writes only the alpha channel.
 */
using UnityEngine;

public class StageSelectorIndicator : MonoBehaviour
{
	private const float DURATION = 0.5f;

	public UISprite sprite;

	private void Start()
	{
		FadeIn();
	}

	private void FadeIn()
	{
		FadeFromTo(DURATION, 0f, 1f, "FadeOut");
	}

	private void FadeOut()
	{
		FadeFromTo(DURATION, 1f, 0f, "FadeIn");
	}

	private void FadeFromTo(float duration, float from, float to, string onComplete)
	{
		iTween.ValueTo(gameObject,
			iTween.Hash
				(
					"from", from,
					"to", to, 
					"time", duration, 
					"onupdate", "UpdateSpriteAlpha", 
					"onupdatetarget", gameObject, 
					"oncomplete", onComplete,
					"oncompletetarget", gameObject,
					"easetype", iTween.EaseType.easeInOutQuart
				)
		);
	}

	public void UpdateSpriteAlpha(float value)
	{
		Color color = sprite.color;
		color.a = value;
		sprite.color = color;
	}
}
