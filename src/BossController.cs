using UnityEngine;

/// <summary>
/// The enemy king at the goal: it idles, and kicks when the game tells it to. Its sounds play only
/// while IsSeEnable is set, as the stage preview clears it.
/// </summary>
public class BossController : MonoBehaviour {

	public SsSprite animSprite;
	private SsAssetDatabase animDatabase;
	private AudioSource audioSrc;

	public bool IsSeEnable { get; set; }

	private void Awake() {
		this.IsSeEnable = true;
		this.audioSrc = this.GetComponent<AudioSource>();
		this.animDatabase = AnimationCacheManager.Instance.GetCommonAnimDatabase(AnimationCacheManager.ANIM_BOSS);
	}

	private void Start() {
		this.animSprite.Animation = this.animDatabase.GetAnime(AnimNames.boss_dog_idle);
		this.animSprite.PlayCount = 0;
		this.animSprite.Play();
		if (this.IsSeEnable) {
			SoundDataManager.Instance.PlayBossIdle(this.audioSrc);
		}
	}

	public void bossKick() {
		this.animSprite.Animation = this.animDatabase.GetAnime(AnimNames.boss_dog_kick);
		this.animSprite.PlayCount = 1;
		this.animSprite.Play();
		if (this.IsSeEnable) {
			SoundDataManager.Instance.PlayBossKick(this.audioSrc);
		}
	}
}
