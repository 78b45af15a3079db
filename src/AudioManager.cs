using UnityEngine;

/// <summary>
/// The menu screens' background music and the common button sound. Kept across scene loads.
/// </summary>
public class AudioManager : MonoBehaviour {
	private static AudioManager instance;

	public AudioClip Btn01;
	private AudioSource menuBgm;

	public static AudioManager Instance {
		get {
			if(instance == null) {
				GameObject obj = new GameObject("AudioManager");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<AudioManager>();
			}
			return instance;
		}
	}

	void Awake() {
		Btn01 = Resources.Load("Sounds/Common/se_sys_button_01", typeof(AudioClip)) as AudioClip;
		menuBgm = gameObject.AddComponent<AudioSource>();
		menuBgm.clip = Resources.Load("Sounds/Common/bgm_menu", typeof(AudioClip)) as AudioClip;
		menuBgm.loop = true;
	}

	/// <summary>
	/// Starts the menu music unless it is already playing.
	/// </summary>
	public void PlayMenuBGM() {
		if(!menuBgm.isPlaying) {
			menuBgm.Play();
		}
	}

	public void PauseMenuBGM() {
		menuBgm.Pause();
	}

	public void StopMenuBGM() {
		menuBgm.Stop();
	}
}
