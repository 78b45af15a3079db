/*
 * Drives a monster's sprite animation, its shield and effect overlays, and its sounds.
 * SetMonsterId must run before anything else. It stores the species and picks per-species overlay
 * offsets and scales. It loads the animation databases, finds the ShieldHolder and EffectHolder
 * siblings and hides them, then shows the ready effect if this is the leader. Each SetAnim method
 * records an AnimStatus and asks ChangeAnim to play the species' named clip. When that clip
 * reaches an "animStart" key on its sound part, OnSoundUserDataKey reads the stored status to pick
 * the action sound and decide whether humming is muted.
 */
using System.Collections;
using UnityEngine;

public class MonsterAnimController : MonoBehaviour
{
	public MonsterController monsterController;
	/// <summary>
	/// Carries the humming loop started by StartHumming; the sound handler mutes and unmutes it
	/// through its volume instead of stopping it.
	/// </summary>
	public AudioSource       audioSrcForHamming;
	public AudioSource       audioSrcForAction;

	private SsAssetDatabase  monsAnimDatabase;
	private SsAssetDatabase  effectAnimDatabase;
	private SsSprite         animSprite;
	private MonsterSpecies  monsterId;

	private GameObject       shieldHolderGO;
	private GameObject       effectHolderGO;
	private SsSprite         shieldAnimSprite;
	private SsSprite         effectAnimSprite;
	/// <summary>
	/// Set only by checkSpritePosition and applied to the holders in SetMonsterId, so they take
	/// effect once per species assignment.
	/// </summary>
	private float            shieldScale;
	private float            effectScale;
	private Vector3          shieldPos;
	private Vector3          effectPos;

	public bool              IsShieldReady                   { get; private set; }
	public bool              IsEffectReady                   { get; private set; }

	public bool              IsPushRock                      { get; set; }

	/// <summary>
	/// Passed to PlayHumming; stays 1 unless SetFamiliarity is called before StartHumming.
	/// </summary>
	private int              familiarity                     = 1;

	/// <summary>
	/// Written by every SetAnim method before the clip starts, so the sound key fired by the new
	/// clip sees the matching status.
	/// </summary>
	private AnimStatus       animStatus;
	private enum AnimStatus
	{
		NONE,
		IDLE,
		FALL,
		GO,
		JOY,
		JAKI,
		ROCK_MUSH,
		TACKLE,
		DIG,
		DRAG_COIN,
		BURY_HOLE,
		PUSH,
		WEATHER,
	}

	public void SetFamiliarity(int familiarity)
	{
		this.familiarity = familiarity;
	}

	public void SetMonsterId(MonsterSpecies monsterId)
	{
		this.monsterId = monsterId;
		// Uniform scale for the monster sprite itself; the overlays get their own per-species
		// scales below.
		var monsterScale = 0.0022f;

		animSprite = GetComponent<SsSprite>();
		animSprite.transform.localScale = new Vector3(monsterScale, monsterScale, monsterScale);

		// Must follow the monsterId assignment, because it branches on it, and must precede the
		// holder setup, which reads the scales and positions it fills in.
		checkSpritePosition();

		// ユニットアニメーションデータベースをキャッシュ管理から取得する
		monsAnimDatabase = AnimationCacheManager.Instance.GetAnimDatabase(monsterId);
		// エフェクトアニメーションデータベースをキャッシュ管理から取得する
		effectAnimDatabase = AnimationCacheManager.Instance.GetCommonAnimDatabase(AnimationCacheManager.ANIM_EFFECT);

		// The holders are looked up by name among the parent's children, so the prefab must
		// contain a "ShieldHolder" and an "EffectHolder" next to this object.
		shieldHolderGO = transform.parent.transform.FindChild("ShieldHolder").gameObject;
		shieldAnimSprite = shieldHolderGO.GetComponent<SsSprite>();
		shieldAnimSprite.transform.localPosition = shieldPos;
		shieldAnimSprite.transform.localScale = new Vector3(shieldScale, shieldScale, shieldScale);
		shieldHolderGO.SetActive(false);

		effectHolderGO = transform.parent.transform.FindChild("EffectHolder").gameObject;
		effectAnimSprite = effectHolderGO.GetComponent<SsSprite>();
		effectAnimSprite.transform.localPosition = effectPos;
		effectAnimSprite.transform.localScale = new Vector3(effectScale, effectScale, effectScale);
		effectHolderGO.SetActive(false);

		// Runs last so the effect holder already has its sprite, position and scale; for a
		// non-leader this does nothing and the holder stays hidden.
		ActivateEffect();
	}

	public void StartHumming()
	{
		SoundDataManager.Instance.PlayHumming(monsterId, audioSrcForHamming, familiarity);
	}

	public void StopHumming()
	{
		audioSrcForHamming.Stop();
	}

	/// <summary>
	/// Disables all three sprite components together; ResumeMove re-enables the same three.
	/// </summary>
	public void PauseMove()
	{
		animSprite.enabled = false;
		shieldAnimSprite.enabled = false;
		effectAnimSprite.enabled = false;
	}

	public void ResumeMove()
	{
		animSprite.enabled = true;
		shieldAnimSprite.enabled = true;
		effectAnimSprite.enabled = true;
	}

	bool equalsAnim(string name)
	{
		// False when no animation is assigned yet, so the first ChangeAnim call always proceeds.
		return animSprite.Animation && animSprite.Animation.name == name;
	}
	
	/// <summary>
	/// Returns false when the clip is already playing or is missing from the database. It returns
	/// true when it started a clip, and also when no database is loaded and nothing happened. The
	/// SetAnim callers ignore the result.
	/// </summary>
	bool ChangeAnim(string name, int pCnt = 0)
	{
		// Requesting the clip that is already playing neither restarts it nor adds the key
		// handlers again.
		if (equalsAnim(name))
			return false;

		if (monsAnimDatabase != null)
		{
			var anim = monsAnimDatabase.GetAnime(name);
			if (anim == null) {
				Debug.LogError("Cannot find animation: " + name);
				return false;
			}

			animSprite.Animation = anim;
			animSprite.PlayCount = pCnt;
			animSprite.Play();

			// The handlers are attached after Play on the newly assigned clip; OnSoundUserDataKey
			// acts only on the "animStart" key of this part.
			var soundPart = animSprite.GetPart("sound_userdata");
			if (soundPart != null)
				soundPart.OnUserDataKey += OnSoundUserDataKey;

			var userDataPart = animSprite.GetPart("userdata");
			if (userDataPart != null)
				userDataPart.OnUserDataKey += OnUserDataKey;
		}

		return true;
	}

	public void SetAnimFall()
	{
		animStatus = AnimStatus.FALL;
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, "drop"), 0);
	}

	public void SetAnimHole()
	{
		// Uses IDLE rather than its own status, so the hole clip triggers the idle sound in
		// OnSoundUserDataKey.
		animStatus = AnimStatus.IDLE;
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, "hole"), 0);
	}

	public void SetAnimIdle()
	{
		animStatus = AnimStatus.IDLE;
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, "idle"), 0);
	}

	public void SetAnimGo()
	{
		animStatus = AnimStatus.GO;
		var anim = "go";
		// With a pushed rock, native species play their "skill" clip, but the status stays GO; the
		// sound handler then plays the push sound because IsPushRock is set.
		if (IsPushRock && monsterId.IsNative())
			anim = "skill";
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, anim), 0);
	}

	public void SetAnimJoy()
	{
		animStatus = AnimStatus.JOY;
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, "glad"), 0);
	}

	public void SetAnimJaki()
	{
		animStatus = AnimStatus.JAKI;
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, "jaki"), 0);
	}

	public void SetAnimDeadRockMush()
	{
		animStatus = AnimStatus.ROCK_MUSH;
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, "iwahit"), 0);
	}

	public void SetAnimTackle()
	{
		animStatus = AnimStatus.TACKLE;
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, "skill"), 0);
	}

	public void SetAnimDig()
	{
		animStatus = AnimStatus.DIG;
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, "skill"), 0);
	}

	public void SetAnimDragCoin()
	{
		animStatus = AnimStatus.DRAG_COIN;
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, "skill"), 0);
	}

	public void SetAnimBuryHole()
	{
		animStatus = AnimStatus.BURY_HOLE;
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, "skill"), 0);
	}

	public void SetAnimPush()
	{
		animStatus = AnimStatus.PUSH;
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, "skill"), 0);
	}

	public void SetAnimWeather()
	{
		animStatus = AnimStatus.WEATHER;
		ChangeAnim(AnimNames.GetMonsterAnimName(monsterId, "skill"), 0);
	}


	public void ActivateShield()
	{
		IsShieldReady = true;
		shieldHolderGO.SetActive(true);

		shieldAnimSprite.Animation = effectAnimDatabase.GetAnime("Effect_shield_idle_anim_ssa");
		shieldAnimSprite.PlayCount = 0;
		shieldAnimSprite.Play();
	}

	public void DeactivateShield()
	{
		shieldAnimSprite.Animation = effectAnimDatabase.GetAnime("Effect_shield_break_anim_ssa");
		// PlayCount 1 plays the break once, where the idle shield used 0.
		shieldAnimSprite.PlayCount = 1;
		shieldAnimSprite.Play();
		SoundDataManager.Instance.PlayShieldBreak(shieldHolderGO.GetComponent<AudioSource>());

		// The coroutine clears IsShieldReady before its first yield, so the flag is already false
		// when this method returns. The holder is hidden 1.8 s later, leaving time for the break
		// clip and sound.
		StartCoroutine("waitForBreakShield");
	}

	IEnumerator waitForBreakShield()
	{
		IsShieldReady = false;
		yield return new WaitForSeconds(1.8f);
		shieldHolderGO.SetActive(false);
	}

	public void ActivateEffect()
	{
		// Only the leader gets the ready effect, so IsEffectReady stays false for other monsters.
		if (monsterController.IsLeaderMonster)
		{
			IsEffectReady = true;
			effectHolderGO.SetActive(true);

			effectAnimSprite.Animation = effectAnimDatabase.GetAnime("Effect_ready_anim_ssa");
			effectAnimSprite.PlayCount = 0;
			effectAnimSprite.Play();
		}
	}

	public void DeactivateEffect()
	{
		IsEffectReady = false;
		effectHolderGO.SetActive(false);
	}

	void OnSoundUserDataKey(SsPart part, SsAttrValueInterface val)
	{
		SsUserDataKeyValue data = val as SsUserDataKeyValue;

		// Keys other than "animStart" are ignored. FALL, JOY, PUSH and NONE have no case, so clips
		// in those states leave both audio sources as they are.
		if (data.String == "animStart")
		{
			var soundDM = SoundDataManager.Instance;

			switch (animStatus)
			{
				case AnimStatus.IDLE:
					audioSrcForHamming.volume = 0;
					soundDM.PlayIdleSound(monsterId, audioSrcForAction);
					break;
				// Walking without a rock cuts any action sound still playing and brings the
				// humming back to full volume. Every other handled state mutes the humming while
				// its action sound plays.
				case AnimStatus.GO:
					if (IsPushRock)
					{
						audioSrcForHamming.volume = 0;
						soundDM.PlayPushSound(audioSrcForAction);
					}
					else
					{
						audioSrcForAction.Stop();
						audioSrcForHamming.volume = 1;
					}
					break;
				case AnimStatus.JAKI:
					audioSrcForHamming.volume = 0;
					soundDM.PlayMushSound(monsterId, audioSrcForAction);
					break;
				case AnimStatus.ROCK_MUSH:
					audioSrcForHamming.volume = 0;
					soundDM.PlayMushSound(monsterId, audioSrcForAction);
					break;
				case AnimStatus.TACKLE:
					audioSrcForHamming.volume = 0;
					soundDM.PlayTackleSound(audioSrcForAction);
					break;
				case AnimStatus.DIG:
					audioSrcForHamming.volume = 0;
					soundDM.PlayDigSound(audioSrcForAction);
					break;
				case AnimStatus.DRAG_COIN:
					audioSrcForHamming.volume = 0;
					soundDM.PlayDragCoin(audioSrcForAction);
					break;
				case AnimStatus.BURY_HOLE:
					audioSrcForHamming.volume = 0;
					soundDM.PlayBurySound(audioSrcForAction);
					break;
				case AnimStatus.WEATHER:
					audioSrcForHamming.volume = 0;
					soundDM.PlayWeatherCommandSound(monsterId, audioSrcForAction);
					break;
			}
		}
	}

	void OnUserDataKey(SsPart part, SsAttrValueInterface val)
	{
	}

	/// <summary>
	/// Species without a branch keep the scales and positions set by any earlier call, or zero on
	/// the first call. The first five branches set only the shield, so the effect keeps those
	/// values for them. For example, WORM_M gets shield scale 0.0034 at (0.06, -0.37, 0) and an
	/// effect scale of 0 on a first call.
	/// </summary>
	void checkSpritePosition()
	{
		if (monsterId == MonsterSpecies.WORM_M || monsterId == MonsterSpecies.WORM_F)
		{
			shieldScale = 0.0034f;
			shieldPos = new Vector3(0.06f, -0.37f, 0f);
		}
		else if (monsterId == MonsterSpecies.DEBU_M || monsterId == MonsterSpecies.DEBU_F)
		{
			shieldScale = 0.0034f;
			shieldPos = new Vector3(0f, -0.09f, 0f);
		}
		else if (monsterId == MonsterSpecies.FROG_M || monsterId == MonsterSpecies.FROG_F)
		{
			shieldScale = 0.0034f;
			shieldPos = new Vector3(0f, -0.28f, 0f);
		}
		else if (monsterId == MonsterSpecies.KAIJU_M || monsterId == MonsterSpecies.KAIJU_F)
		{
			shieldScale = 0.0034f;
			shieldPos = new Vector3(0.094f, -0.28f, 0f);
		}
		else if (monsterId == MonsterSpecies.NATIVE_M || monsterId == MonsterSpecies.NATIVE_F)
		{
			shieldScale = 0.0034f;
			shieldPos = new Vector3(0.094f, -0.28f, 0f);
		}
		else if (monsterId == MonsterSpecies.ELEPHANT_F || monsterId == MonsterSpecies.ELEPHANT_M)
		{
			// This branch and the three after it use the larger adult sizes, with elephant
			// overlays bigger than the rest (0.0054 effect, 0.0038 shield). The baby branches
			// below use 0.0028 for both overlays.
			effectScale = 0.0054f;
			effectPos = new Vector3(0.24f, -0.17f, 0f);

			shieldScale = 0.0038f;
			shieldPos = new Vector3(0.225f, -0.036f, 0f);
		}
		else if (monsterId == MonsterSpecies.KAZE_M || monsterId == MonsterSpecies.KAZE_F)
		{
			effectScale = 0.005f;
			effectPos = new Vector3(0.172f, 0.02f, 0f);

			shieldScale = 0.0034f;
			shieldPos = new Vector3(0.127f, 0.079f, 0f);
		}
		else if (monsterId == MonsterSpecies.SNAIL_M || monsterId == MonsterSpecies.SNAIL_F)
		{
			effectScale = 0.005f;
			effectPos = new Vector3(0.08f, -0.17f, 0f);

			shieldScale = 0.0034f;
			shieldPos = new Vector3(0.084f, -0.17f, 0f);
		}
		else if (monsterId == MonsterSpecies.TOKAGE_M || monsterId == MonsterSpecies.TOKAGE_F)
		{
			effectScale = 0.005f;
			effectPos = new Vector3(0.24f, -0.17f, 0f);

			shieldScale = 0.0034f;
			shieldPos = new Vector3(0.249f, -0.186f, 0f);
		}
		else if (monsterId == MonsterSpecies.ELEPHANT_BABY_M || monsterId == MonsterSpecies.ELEPHANT_BABY_F)
		{
			effectScale = 0.0028f;
			effectPos = new Vector3(0.103f, -0.144f, 0f);
			
			shieldScale = 0.0028f;
			shieldPos = new Vector3(0.094f, -0.242f, 0f);
		}
		else if (monsterId == MonsterSpecies.KAZE_BABY_M || monsterId == MonsterSpecies.KAZE_BABY_F)
		{
			effectScale = 0.0028f;
			effectPos = new Vector3(0.335f, 0.002f, 0f);
			
			shieldScale = 0.0028f;
			shieldPos = new Vector3(0.334f, -0.122f, 0f);
		}
		else if (monsterId == MonsterSpecies.SNAIL_BABY_M || monsterId == MonsterSpecies.SNAIL_BABY_F)
		{
			effectScale = 0.0028f;
			effectPos = new Vector3(0.017f, -0.144f, 0f);
			
			shieldScale = 0.0028f;
			shieldPos = new Vector3(-0.026f, -0.242f, 0f);
		}
		else if (monsterId == MonsterSpecies.TOKAGE_BABY_M || monsterId == MonsterSpecies.TOKAGE_BABY_F)
		{
			effectScale = 0.0028f;
			effectPos = new Vector3(0.19f, -0.026f, 0f);
			
			shieldScale = 0.0028f;
			shieldPos = new Vector3(0.172f, -0.13f, 0f);
		}
	}
}
