/*
 * Shows one monster either as a static atlas sprite or as an SS animation, and the type property
 * picks which child is used. The shown callers set type first, then call SetMonsterId, then
 * SetScale. SetScale reads the atlas sprite chosen by SetMonsterId to position the animation.
 * Clips change through ChangeAnim, which does not restart a clip that is already assigned.
 */
using UnityEngine;

public class MonsterViewController : MonoBehaviour {
	public SsSprite animSprite;
	public UISprite uiSprite;
	public bool isFlipH = false;
	
	SsAssetDatabase animDatabase = null;
	
	private float scale = 1.0f;
	private int depth = 1;
	public MonsterViewAnchor anchor = MonsterViewAnchor.CENTER;
	
	private MonsterSpecies monster_id;
	private MonsterViewType _type;
	public MonsterViewType type {
		get {
			return _type;
		}
		// Setting the type only activates the matching child and applies the stored depth for
		// UISPRITE; SetMonsterId hides the other child.
		set {
			_type = value;
			switch (_type) {
			case MonsterViewType.UISPRITE:
				
				uiSprite.gameObject.SetActive(true);
				uiSprite.depth = depth;
				break;
			case MonsterViewType.SSANIMATION:
				animSprite.gameObject.SetActive (true);
				break;
			}
		}
	}

	void Awake () {
		if(animSprite == null) {
			animSprite = this.gameObject.transform.FindChild("animHolder").GetComponent<SsSprite>();
		}
	}
	
	public UIAtlas monsNormalAtlas;
	public UIAtlas monsLeaderAtlas;
	public UIAtlas monsBabyAtlas;
	
	public void SetScale(float m_scale) {
		scale = m_scale;
		
		UISpriteData atlasSprite = uiSprite.GetAtlasSprite();
		if(isFlipH) {
			// The UI sprite is drawn at twice the given scale and mirrored on x when isFlipH is
			// set.
			float lScale = scale * 2;
			uiSprite.transform.localScale = new Vector3(-lScale,lScale,lScale);
		} else {
			float lScale = scale * 2;
			uiSprite.transform.localScale = new Vector3(lScale,lScale,lScale);
		}
			
		if( type == MonsterViewType.SSANIMATION ) {
			// The animation uses a much smaller factor: SetScale(0.4f) gives 0.4 × 0.0064 =
			// 0.00256. The scale field keeps this reduced value, which SetMonsterId applies to the
			// UI sprite.
			scale = scale * 0.0064f;
			animSprite.transform.localScale = new Vector3(scale,scale,scale);
			
			// With a CENTER anchor the animation is lowered by half the atlas sprite height in
			// scaled units: a height of 200 at scale 0.00256 gives y = -0.256. Other anchors leave
			// the local position unchanged.
			float calcHeight = -atlasSprite.height;
			calcHeight *= scale;
			calcHeight *= 0.5f;
			
			if( anchor == MonsterViewAnchor.CENTER ) {
				Vector3 pos = new Vector3(0,0,0);
				pos.y += calcHeight;
				animSprite.transform.localPosition = pos;
			}
		}
	}
	
	/// <summary>
	/// The depth is stored so that a later switch to UISPRITE through the type setter also applies
	/// it.
	/// </summary>
	public void SetUIDepth(int depth) {
		this.depth = depth;
		if (type == MonsterViewType.UISPRITE) {
			uiSprite.depth = depth;
		}
	}
	
	public void SetMonsterId(MonsterSpecies m_id) {
		
		monster_id = m_id;
		setSprite ();
		
		switch (_type) {
		case MonsterViewType.UISPRITE:
			animSprite.gameObject.SetActive (false);
			uiSprite.gameObject.SetActive (true);
			
			break;
		case MonsterViewType.SSANIMATION:
			
			animSprite.gameObject.SetActive (true);
			if(isFlipH) {
				uiSprite.transform.localScale=new Vector3(-scale, scale, scale);
			} else {
				uiSprite.transform.localScale=new Vector3(scale, scale, scale);
			}
			uiSprite.gameObject.SetActive (false);

			// The database is fetched again on every call in this mode, so the idle clip is always
			// looked up for the new monster.
			animDatabase = AnimationCacheManager.Instance.GetAnimDatabase (monster_id);
			setAnimIdle ();
			break;
		}
	}

	public void ActAnimJoy() {
		if (_type == MonsterViewType.SSANIMATION) {
			animSprite.gameObject.SetActive (true);
			uiSprite.gameObject.SetActive (false);
			
			// SetMonsterId fetches the database only in SSANIMATION mode, so it can still be null
			// here.
			if (animDatabase == null) {
				animDatabase = AnimationCacheManager.Instance.GetAnimDatabase (monster_id);
			}
			setAnimJoy ();
		}
	}

	private void setSprite() {

		if (monster_id.IsBaby ()) {
			uiSprite.atlas = monsBabyAtlas;
		} else if (monster_id.IsWeather ()) {
			uiSprite.atlas = monsLeaderAtlas;
		} else {
			uiSprite.atlas = monsNormalAtlas;
		}
		
		// The sprite name is the lowercase enum name, so atlas entries must match the
		// MonsterSpecies names.
		uiSprite.spriteName = monster_id.ToString ().ToLower ();
		
		UISpriteData atlasSprite = uiSprite.GetAtlasSprite ();
		UIRect uiRect = uiSprite.GetComponent<UIRect> ();
		Vector3 rect_pos = uiRect.transform.localPosition;
		
		//サイズを合わせる
		uiRect.SetRect (0, 0, atlasSprite.width, atlasSprite.height);
		
		//なぜか位置がづれるため戻しておく
		uiRect.transform.localPosition = rect_pos;
	}
	

	private void setAnimIdle() {
		ChangeAnim(AnimNames.GetMonsterAnimName(monster_id, "idle"));
	}

	private void setAnimJoy () {
		ChangeAnim(AnimNames.GetMonsterAnimName(monster_id, "glad"));
	}
	
	private bool equalsAnim (string name) {
		// A missing clip counts as different from any name.
		return animSprite.Animation && animSprite.Animation.name == name;
				
	}

	private bool ChangeAnim(string name, int pCnt = 0 ) {
			
		// Returns false and changes nothing when the named clip is already assigned, which avoids
		// restarting it, or when no database is loaded.
		if (equalsAnim (name) || animDatabase == null) {
			return false;
		}

		animSprite.Animation = animDatabase.GetAnime(name);
		animSprite.PlayCount = 0;
		animSprite.Play();

		// The horizontal flip is applied again after every clip change.
		animSprite.hFlip = isFlipH;
		
		return true;
	}

}
