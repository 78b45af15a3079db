/*
 * Animates a unime character: it plays an idle animation, swaps between the normal and pinch idle
 * animations when isPinch changes, and plays one of four weather death animations. Each death path
 * sets isDead and plays its animation once. Three seconds later it calls onDead and destroys the
 * object.
 */
using UnityEngine;
using System.Collections;

public class UnimeController : MonoBehaviour {

	public SsAssetDatabase animDatabase;
	private SsSprite animSprite;
	private bool _isPinch;
	private bool pIsPinch;

	public delegate void OnDead(UnimeController self);
	public OnDead onDead;
	
	public bool isTarget;
	public bool isDead { get; private set;}
	public bool isPinch{
		get{ return this._isPinch; }
		// pIsPinch keeps the old value, so the animation only changes when the value actually
		// flips.
		set{ this.pIsPinch = this._isPinch;
			this._isPinch = value;
			if(this._isPinch != this.pIsPinch){
				if(this._isPinch == true){
					// Once dead, pinch changes leave the death animation alone.
					if(this.isDead == false){
						this.animSprite.Animation = animDatabase.GetAnime("Chara_unime_idle_pinch_anim_ssa");
					}
				}else{
					if(this.isDead == false){
						this.animSprite.Animation = animDatabase.GetAnime("Chara_unime_idle_anim_ssa");
					}
				}
			}
		}
	}

    private void Awake() {
		this.isDead = false;
		this.animDatabase = AnimationCacheManager.Instance.GetCommonAnimDatabase(AnimationCacheManager.ANIM_UIME);

        float unimeScale = 0.005f; // uガイ座標 * 100座標倍率【100％】 = スプライトスケール :  1/200
        // Requires a child named AnimHolder that carries an SsSprite.
        this.animSprite = this.transform.FindChild("AnimHolder").GetComponent<SsSprite> ();
        this.animSprite.transform.localScale = new Vector3(unimeScale, unimeScale, unimeScale);

        Vector3 loc = this.gameObject.transform.position;
        loc.z = 4f;
        this.gameObject.transform.position = loc;
        this.gameObject.layer = 17;
        this.gameObject.tag = "Unime";
        this.pIsPinch = this._isPinch = this.isDead = false;
    }
	// Use this for initialization
	private void Start () {
		
		this.animSprite.Animation = animDatabase.GetAnime("Chara_unime_idle_anim_ssa");
		// The death animations use a play count of 1 instead.
		this.animSprite.PlayCount = 0;
		this.animSprite.Play();
	}

	public void DeadAme() { // 雨で死んじゃう
		this.isDead = true;
		this.animSprite.Animation = this.animDatabase.GetAnime("Chara_unime_ame_die_anim_ssa");
		this.animSprite.PlayCount = 1;
		this.animSprite.Play();
		StartCoroutine(DeadAfterWait());
	}
	
	public void DeadJishin() { 
		this.isDead = true;
		this.animSprite.Animation = this.animDatabase.GetAnime("Chara_unime_jishin_die_anim_ssa");
		this.animSprite.PlayCount = 1;
		this.animSprite.Play();
		StartCoroutine(DeadAfterWait());
	}

	public void DeadKaminari() { // 雷で死んじゃう
		this.isDead = true;
		this.animSprite.Animation = this.animDatabase.GetAnime("Chara_unime_kaminari_die_anim_ssa");
		this.animSprite.PlayCount = 1;
		this.animSprite.Play();
		StartCoroutine(DeadAfterWait());
	}

	public void DeadKaze() { // 風で死んじゃう
		this.isDead = true;
		this.animSprite.Animation = this.animDatabase.GetAnime("Chara_unime_kaze_die_anim_ssa");
		this.animSprite.PlayCount = 1;
		this.animSprite.Play();
		StartCoroutine(DeadAfterWait());
	}

	private IEnumerator DeadAfterWait() {
		yield return new WaitForSeconds(3);
		// onDead runs before Destroy, so listeners still see a live object.
		if(this.onDead != null){
			this.onDead(this);
		}
		Destroy(this.gameObject);
	}
	
}
