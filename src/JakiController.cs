using UnityEngine;

/// <summary>
/// A jaki on the stage: it idles with its loop sound, and beats once when a monster runs into it.
/// </summary>
public class JakiController : MonoBehaviour {

	public SsSprite animSprite;
	private SsAssetDatabase animDatabase;
	private AudioSource audioSrc;

	private void Awake() {
		this.audioSrc = this.GetComponent<AudioSource>();
		this.animDatabase = AnimationCacheManager.Instance.GetCommonAnimDatabase(AnimationCacheManager.ANIM_JAKI);
	}

	private void Start() {
		this.animSprite.Animation = this.animDatabase.GetAnime(AnimNames.jaki_idle);
		this.animSprite.PlayCount = 0;
		this.animSprite.Play();
		SoundDataManager.Instance.PlayJakiIdle(this.audioSrc);
	}

	public void ShowAttack() {
		this.animSprite.Animation = this.animDatabase.GetAnime(AnimNames.jaki_attack);
		this.animSprite.PlayCount = 1;
		this.animSprite.Play();
		SoundDataManager.Instance.PlayJakiHit(this.audioSrc);
	}
}
