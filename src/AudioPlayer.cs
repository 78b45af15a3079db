/*
 * Plays sounds from static calls through one object that is made on first use and survives scene
 * loads. It holds two sources, so a sound effect never cuts off the looping background track,
 * though a new effect restarts the effect source.
 */
using UnityEngine;

/// <summary>
/// Plays a sound effect or a looping background sound by resource path.
/// </summary>
public class AudioPlayer : MonoBehaviour {
	private static AudioPlayer instance;

	private AudioSource se;
	private AudioSource bgm;

	private static AudioPlayer Instance {
		get {
			if(instance == null) {
				GameObject obj = new GameObject("AudioPlayer");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<AudioPlayer>();
				instance.se = obj.AddComponent<AudioSource>();
				instance.bgm = obj.AddComponent<AudioSource>();
				// Only bgm loops; se keeps the default, so each effect plays once.
				instance.bgm.loop = true;
			}
			return instance;
		}
	}

	public static void PlaySe(string path) {
		AudioSource source = Instance.se;
		source.clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
		source.Play();
	}

	public static void PlayBgm(string path) {
		AudioSource source = Instance.bgm;
		source.clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
		source.Play();
	}

	public static void StopBgm() {
		Instance.bgm.Stop();
	}
}
