/*
 * Draws a full-screen tinted overlay with IMGUI, blending from a start to a target color over the
 * time given to fade(). Update advances the timer that OnGUI reads, and until fade() is called the
 * overlay is opaque black.
 */
using UnityEngine;

public class FadeController : MonoBehaviour {

	private Texture2D tex;
	private float timer;
	private float fadeTime;
	private Color colorStart;
	private Color colorTarget;

	void Awake() {
		this.tex = new Texture2D (1, 1, TextureFormat.ARGB32, false);
		this.timer = 0f;
		this.fadeTime = 0f;
		this.colorStart = new Color(0f,0f,0f,1f);
		this.colorTarget = new Color(0f,0f,0f,1f);
	}

	void Update() {
		this.timer += Time.deltaTime;
	}

	void OnGUI() {
		float blend;
		// A zero duration jumps straight to the target; otherwise Color.Lerp clamps blend, so
		// fade(2, black, clear) draws alpha 0.5 at one second.
		if( this.fadeTime == 0f ){
			blend = 1f;
		} else {
			blend = this.timer / this.fadeTime;
		}
		Color color = Color.Lerp (this.colorStart, this.colorTarget, blend);
		if( color.a <= 0f ) return;
		GUI.depth = 0;
		this.tex.SetPixel (0, 0, color);
		this.tex.Apply ();
		GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), this.tex);
	}

	public void fade( float time, Color start, Color target ){
		this.fadeTime = time;
		this.timer = 0f;
		this.colorStart = start;
		this.colorTarget = target;
	}

	/// <summary>
	/// Right after a zero-length fade this is true, since timer 0 equals fadeTime 0, until Update
	/// moves timer past 0.
	/// </summary>
	public bool isActive() {
		return ( this.timer <= this.fadeTime ) ? true : false;
	}

	void OnApplicationQuit() {
		Destroy (this.tex);
	}
}
