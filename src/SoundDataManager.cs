/*
 * Holds named AudioClips in a dictionary and plays them on AudioSources that callers pass in.
 * Awake loads a fixed set from Resources, and AddAudioClip registers or replaces others; each Play
 * method maps to a key, through per-species tables for monster sounds. Ordinary sounds play only
 * while PlayDataManager reports STATUS_PLAY, and their sources are recorded so muteAllSound can
 * reach them. Jingles mute those recorded sources first, and the coin counter keeps its own source
 * so it can be stopped later; initSound forgets the recorded sources.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundDataManager : MonoBehaviour
{
    static SoundDataManager instance;
    /// <summary>
    /// Keyed by the short names the Play methods use; a value can be null when Resources.Load found
    /// no clip.
    /// </summary>
    private readonly Dictionary<string, AudioClip> audioClipDic = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Gains an entry on every playSound that passes the status check, so a reused source appears
    /// more than once; only initSound empties it.
    /// </summary>
    private readonly List<AudioSource> listAudioSource = new List<AudioSource>();
    /// <summary>
    /// Only the latest source given to PlayCoinCount is kept, and stopCoinSound stops this one.
    /// </summary>
    private AudioSource coinCountAudio;

    /// <summary>
    /// Indexed by the type argument of PlayMainBGM after clamping.
    /// </summary>
    static string[] kMainBgmTable = { "bgm_0_base", "bgm_1_base", "bgm_2_base", "bgm_3_base" };

    /// <summary>
    /// Looping idle keys per species; male and female babies share one key.
    /// </summary>
    static readonly Dictionary<MonsterSpecies, string> kIdleSoundTable = new Dictionary<MonsterSpecies, string>() {
		{ MonsterSpecies.FROG_M, "se_kaeru_b_idling" },
		{ MonsterSpecies.FROG_F, "se_kaeru_g_idling" },
		{ MonsterSpecies.WORM_M, "se_imomushi_b_idling" },
		{ MonsterSpecies.WORM_F, "se_imomushi_g_idling" },
		{ MonsterSpecies.DEBU_M, "se_debu_b_idling" },
		{ MonsterSpecies.DEBU_F, "se_debu_g_idling" },
		{ MonsterSpecies.KAIJU_M, "se_kaiju_b_idling" },
		{ MonsterSpecies.KAIJU_F, "se_kaiju_g_idling" },
		{ MonsterSpecies.NATIVE_M, "se_native_b_idling" },
		{ MonsterSpecies.NATIVE_F, "se_native_g_idling" },
		{ MonsterSpecies.SNAIL_M, "se_ame_b_idling" },
		{ MonsterSpecies.SNAIL_F, "se_ame_g_idling" },
		{ MonsterSpecies.ELEPHANT_M, "se_jishin_b_idling" },
		{ MonsterSpecies.ELEPHANT_F, "se_jishin_g_idling" },
		{ MonsterSpecies.KAZE_M, "se_kaze_b_idling" },
		{ MonsterSpecies.KAZE_F, "se_kaze_g_idling" },
		{ MonsterSpecies.TOKAGE_M, "se_kaminari_b_idling" },
		{ MonsterSpecies.TOKAGE_F, "se_kaminari_g_idling" },
		{ MonsterSpecies.SNAIL_BABY_M, "se_ame_baby_idling" },
		{ MonsterSpecies.SNAIL_BABY_F, "se_ame_baby_idling" },
		{ MonsterSpecies.ELEPHANT_BABY_M, "se_jishin_baby_idling" },
		{ MonsterSpecies.ELEPHANT_BABY_F, "se_jishin_baby_idling" },
		{ MonsterSpecies.KAZE_BABY_M, "se_kaze_baby_idling" },
		{ MonsterSpecies.KAZE_BABY_F, "se_kaze_baby_idling" },
		{ MonsterSpecies.TOKAGE_BABY_M, "se_kaminari_baby_idling" },
		{ MonsterSpecies.TOKAGE_BABY_F, "se_kaminari_baby_idling" },
	};
	
	/// <summary>
	/// Three keys per species, picked by familiarity in PlayHumming; none of these species appear
	/// in kGoSoundTable, so this table takes them.
	/// </summary>
	static readonly Dictionary<MonsterSpecies, string[]> kGoNormalSoundTable = new Dictionary<MonsterSpecies, string[]>() {
		{ MonsterSpecies.FROG_M, new string[] {"bgm_1_ainote_kaeru_b","bgm_2_ainote_kaeru_b","bgm_3_ainote_kaeru_b"} },
		{ MonsterSpecies.FROG_F, new string[] {"bgm_1_ainote_kaeru_g","bgm_2_ainote_kaeru_g","bgm_3_ainote_kaeru_g"} },
		{ MonsterSpecies.WORM_M, new string[] {"bgm_1_ainote_imomushi_b","bgm_2_ainote_imomushi_b","bgm_3_ainote_imomushi_b"} },
		{ MonsterSpecies.WORM_F, new string[] {"bgm_1_ainote_imomushi_g","bgm_2_ainote_imomushi_g","bgm_3_ainote_imomushi_g"} },
		{ MonsterSpecies.DEBU_M, new string[] {"bgm_1_ainote_debu_b","bgm_2_ainote_debu_b","bgm_3_ainote_debu_b"} },
		{ MonsterSpecies.DEBU_F, new string[] {"bgm_1_ainote_debu_g","bgm_2_ainote_debu_g","bgm_3_ainote_debu_g"} },
		{ MonsterSpecies.KAIJU_M, new string[] {"bgm_1_ainote_kaiju_b","bgm_2_ainote_kaiju_b","bgm_3_ainote_kaiju_b"} },
		{ MonsterSpecies.KAIJU_F, new string[] {"bgm_1_ainote_kaiju_g","bgm_2_ainote_kaiju_g","bgm_3_ainote_kaiju_g"} },
		{ MonsterSpecies.NATIVE_M, new string[] {"bgm_1_ainote_native_b","bgm_2_ainote_native_b","bgm_3_ainote_native_b"} },
		{ MonsterSpecies.NATIVE_F, new string[] {"bgm_1_ainote_native_g","bgm_2_ainote_native_g","bgm_3_ainote_native_g"} },
	};
	
	/// <summary>
	/// A single humming key for species that have no familiarity list.
	/// </summary>
	static readonly Dictionary<MonsterSpecies, string> kGoSoundTable = new Dictionary<MonsterSpecies, string>() {
		{ MonsterSpecies.SNAIL_M, "bgm_1_song_ame_b" },
		{ MonsterSpecies.SNAIL_F, "bgm_1_song_ame_g" },
		{ MonsterSpecies.ELEPHANT_M, "bgm_1_song_jishin_b" },
		{ MonsterSpecies.ELEPHANT_F, "bgm_1_song_jishin_g" },
		{ MonsterSpecies.KAZE_M, "bgm_1_song_kaze_b" },
		{ MonsterSpecies.KAZE_F, "bgm_1_song_kaze_g" },
		{ MonsterSpecies.TOKAGE_M, "bgm_1_song_kaminari_b" },
		{ MonsterSpecies.TOKAGE_F, "bgm_1_song_kaminari_g" },
		{ MonsterSpecies.SNAIL_BABY_M, "bgm_1_baby_ame" },
		{ MonsterSpecies.SNAIL_BABY_F, "bgm_1_baby_ame" },
		{ MonsterSpecies.ELEPHANT_BABY_M, "bgm_1_baby_jishin" },
		{ MonsterSpecies.ELEPHANT_BABY_F, "bgm_1_baby_jishin" },
		{ MonsterSpecies.KAZE_BABY_M, "bgm_1_baby_kaze" },
		{ MonsterSpecies.KAZE_BABY_F, "bgm_1_baby_kaze" },
		{ MonsterSpecies.TOKAGE_BABY_M, "bgm_1_baby_kaminari" },
		{ MonsterSpecies.TOKAGE_BABY_F, "bgm_1_baby_kaminari" },
	};


	/// <summary>
	/// Looping keys for PlayWeatherCommandSound; a species missing here plays nothing.
	/// </summary>
	static readonly Dictionary<MonsterSpecies, string> kWeatherCommandSoundTable = new Dictionary<MonsterSpecies, string>() {
		{ MonsterSpecies.SNAIL_M, "se_ame_b_skill" },
		{ MonsterSpecies.SNAIL_F, "se_ame_g_skill" },
		{ MonsterSpecies.ELEPHANT_M, "se_jishin_b_skill" },
		{ MonsterSpecies.ELEPHANT_F, "se_jishin_g_skill" },
		{ MonsterSpecies.KAZE_M, "se_kaze_b_skill" },
		{ MonsterSpecies.KAZE_F, "se_kaze_g_skill" },
		{ MonsterSpecies.TOKAGE_M, "se_kaminari_b_skill" },
		{ MonsterSpecies.TOKAGE_F, "se_kaminari_g_skill" },
		{ MonsterSpecies.SNAIL_BABY_M, "se_ame_baby_skill" },
		{ MonsterSpecies.SNAIL_BABY_F, "se_ame_baby_skill" },
		{ MonsterSpecies.ELEPHANT_BABY_M, "se_jishin_baby_skill" },
		{ MonsterSpecies.ELEPHANT_BABY_F, "se_jishin_baby_skill" },
		{ MonsterSpecies.KAZE_BABY_M, "se_kaze_baby_skill" },
		{ MonsterSpecies.KAZE_BABY_F, "se_kaze_baby_skill" },
		{ MonsterSpecies.TOKAGE_BABY_M, "se_kaminari_baby_skill" },
		{ MonsterSpecies.TOKAGE_BABY_F, "se_kaminari_baby_skill" },
	};

	public static SoundDataManager Instance {
		get {
			// The field is assigned only here, so the first access creates a new GameObject, and
			// its Awake loads the clips.
			if( instance == null ) {
				GameObject go = new GameObject ("SoundDataManager");
				instance = go.AddComponent<SoundDataManager>();
			}
			return instance;
		}
	}   

	/**
	 * Logoのジングル
	 */
	public void PlayLogoSE (AudioSource source)
	{
		playSound (source, "se_logo", false);
	}

	/**
	 * メインBGM
	 */
	public void PlayMainBGM (AudioSource source, int type)
	{
		// Clamps into the table range: -1 plays bgm_0_base and 7 plays bgm_3_base.
		int typeNum = 0;
		if (type < 0) {
			typeNum = 0;
		} else if (type > kMainBgmTable.Length - 1) {
			typeNum = kMainBgmTable.Length - 1;
		} else {
			typeNum = type;
		}
		playSound (source, kMainBgmTable [typeNum], true);
	}

	/**
	 * パワーとり効果音
	 */
	public void PlayGetTanpopo (AudioSource source)
	{
		playSound (source, "se_tanpopo", false);
	}

	/**
	 * 粉とり効果音
	 */
	public void PlayGetEnergyBall (AudioSource source)
	{
		playSound (source, "se_energyball", false);
	}

	/**
	 * かけらとり効果音
	 */
	public void PlayGetKakera (AudioSource source)
	{
		playSound (source, "se_kakera", false);
	}

	/**
	 * アタック効果音
	 */
	public void PlayTackleSound (AudioSource source)
	{
		playSound (source, "se_debu_rockcrash", false);
	}

	/**
	 * アタック効果音
	 */
	public void PlayDigSound (AudioSource source)
	{
		playSound (source, "se_kaiju_dig", false);
	}

	/**
	 * アタック効果音
	 */
	public void PlayBurySound (AudioSource source)
	{
		playSound (source, "se_imomushi_plug", false);
	}

	/**
	 *　カエルの舌打ち効果音
	 */
	public void PlayDragCoin (AudioSource source)
	{
		playSound (source, "se_kaeru_tongue", false);
	}

	/**
	 *　グリコ押す時のループ効果音
	 */
	public void PlayPushSound (AudioSource source)
	{
		playSound (source, "se_native_b_skill", true);
	}
	
	/**
	 *　ジャキIdle時のループ効果音
	 */
	public void PlayJakiIdle (AudioSource source)
	{
		playSound (source, "se_jyaki_idling", true);
	}
	
	/**
	 *　ジャキHit効果音
	 */
	public void PlayJakiHit (AudioSource source)
	{
		playSound (source, "se_jyaki_attack", false);
	}

	/**
	 * Idle時のループ効果音
	 */
	public void PlayIdleSound (MonsterSpecies monster_id, AudioSource source)
	{
		// A species with no idle entry plays nothing, and the source is left as it was.
		if (!kIdleSoundTable.ContainsKey(monster_id)) {
			return;
		}
		playSound (source, kIdleSoundTable[monster_id], true);
	}

	/**
	 * 鼻歌
	 */
	public void PlayHumming(MonsterSpecies species, AudioSource source, int familiarity)
	{
		// 通常鼻歌
		if (kGoNormalSoundTable.ContainsKey(species)) {
			string[] table = kGoNormalSoundTable[species];
			// Familiarity 1 gives index 0, the first key; 0 or below also uses index 0, and 5
			// gives index 4, clamped to 2, the last key.
			int index = familiarity - 1;
			string key = table[index >= 0 ? (index > table.Length - 1 ? table.Length - 1:index ) : 0];
			playSound (source, key, true);
			return;
		}
		
		// 特殊鼻歌
		if (!kGoSoundTable.ContainsKey(species)) {
			return;
		}
		playSound (source, kGoSoundTable[species], true);
	}
	
	/**
	 *　インパクト
	 */
	public void PlayMushSound (MonsterSpecies monster_id, AudioSource source)
	{
		// monster_id is not used, so every species gets the same sound.
		playSound (source, "se_mons_mash", false);
	}

	/**
	 * インパクト・アストラル
	 */
	public void PlayWeatherCommandSound (MonsterSpecies monster_id, AudioSource source)
	{
		if (!kWeatherCommandSoundTable.ContainsKey(monster_id)) {
			return;
		}
		playSound (source, kWeatherCommandSoundTable[monster_id], true);
	}
	
	/**
	 * エモーション・アメ
	 */
	public void PlayWetherAme (AudioSource source)
	{
		playSound (source, "se_ame_skilleffect", false);
	}
	
	/**
	 * エモーション・じしん
	 */
	public void PlayWetherJishin (AudioSource source)
	{
		playSound (source, "se_jishin_skilleffect", false);
	}
	
	/**
	 * エモーション・かぜ
	 */
	public void PlayWetherKaze (AudioSource source)
	{
		playSound (source, "se_kaze_skilleffect", false);
	}
	
	/**
	 * エモーション・かみなり
	 */
	public void PlayWetherKaminari (AudioSource source)
	{
		playSound (source, "se_kaminari_skilleffect", false);
	}
	
	/**
	 * シールド破壊
	 */
	public void PlayShieldBreak (AudioSource source)
	{
		playSound (source, "se_shield_crash", false);
	}
	
	/**
	 * 岩
	 */
	public void PlayRockDownSound (AudioSource source)
	{
		playSound (source, "se_mons_rockdown", false);
	}
	
	/**
	 * 睨みSE
	 */
	public void PlayBossIdle (AudioSource source)
	{
		playSound (source, "se_akame_idling", false);
	}
	
	/**
	 * 発射SE
	 */
	public void PlayBossGoal (AudioSource source)
	{
		playSound (source, "se_akame_goal", false);
	}
	
	/**
	 * 戻りSE
	 */
	public void PlayBossKick (AudioSource source)
	{
		playSound (source, "se_akame_goal_back", false);
	}

	/**
	 * クリアジングル
	 */
	public void PlayJingleClear (AudioSource source)
	{
		// Jingles skip the play-status check and are not recorded; the recorded sources they mute
		// stay muted until muteAllSound(false) is called.
		playJingle (source, "bgm_jingle_clear");
	}

	/**
	 * ゲームオーバー
	 */
	public void PlayJingleFail (AudioSource source)
	{
		playJingle (source, "bgm_jingle_fail");
	}

	/**
	 * 新しいモンスの登場
	 */
	public void PlayJingleNewMonster (AudioSource source)
	{
		playJingle (source, "bgm_jingle_newmons");
	}

	/**
	 * コインカウント
	 */
	public void PlayCoinCount (AudioSource source)
	{
		// Loops until StopCoinCount. Like jingles, it ignores play status and is not recorded.
		playCoinSound (source, "se_sys_counter");
	}
	
	/**
	 * コインカウントSE停止
	 */
	public void StopCoinCount ()
	{
		// Does nothing if no coin sound has been started.
		this.stopCoinSound ();
	}

	/**
	 * ポーズボタンSE
	 */
	public void PlayPuaseBtnSE (AudioSource source)
	{
		// Indexes the dictionary directly, so the key must be loaded; play status is not checked,
		// the source is not recorded, and its mute state is left unchanged.
		AudioClip clip = this.audioClipDic ["se_sys_pause"];
		source.clip = clip;
		source.loop = false;
		source.Play ();
	}

	/**
	 * Openingアニメの音
	 */
	public void PlayOpeningAnimationSound (AudioSource source)
	{
		playSound (source, "bgm_opendemo", false);
	}



	/// <summary>
	/// Does the playing for the string overload, and unmutes the source so one muted by
	/// muteAllSound or a jingle sounds again.
	/// </summary>
	private void playSound (AudioSource source, AudioClip clip, bool isloop = true) {
		// Outside play status nothing plays and the source is not recorded.
		if (PlayDataManager.Instance.gameStatus != GameSceneStatus.STATUS_PLAY)
			return;

		source.clip = clip;
		source.loop = isloop;
		source.mute = false;
		source.Play ();

		this.listAudioSource.Add (source);
	}

	/// <summary>
	/// Returns the clip it looked up even when the status check stops playback; it returns null
	/// only when the key is missing.
	/// </summary>
	private AudioClip playSound (AudioSource source, string key, bool isLoop = true) {

		if (!this.audioClipDic.ContainsKey (key)) {
			Debug.LogWarning ("No AudioClip in Dic: " + key);
			return null;
		}

		AudioClip clip = this.audioClipDic [key];
		
		this.playSound (source, clip, isLoop);

		return clip;
	}

	/// <summary>
	/// Drops all recorded sources so muteAllSound no longer reaches them; it neither stops nor
	/// unmutes them.
	/// </summary>
	public void initSound () {
		this.listAudioSource.Clear ();
	}

	/// <summary>
	/// Unity reports destroyed sources as null, so the loop skips them.
	/// </summary>
	public void muteAllSound (bool isMute) {
		foreach (AudioSource source in this.listAudioSource) {
			if (source != null)
				source.mute = isMute;
		}
	}

	private void playJingle (AudioSource source, AudioClip clip) {
		this.muteAllSound (true);
		// The jingle's own source may also be in the recorded list, so it is unmuted after the
		// mass mute.
		source.mute = false;
		source.clip = clip;
		source.loop = false;
		source.Play ();
	}

	private AudioClip playJingle (AudioSource source, string key) {

		if (!this.audioClipDic.ContainsKey (key)) {
			Debug.LogWarning ("No AudioClip in Dic: " + key);
			return null;
		}
		
		AudioClip clip = this.audioClipDic [key];
		
		this.playJingle (source, clip);
		
		return clip;
	}
	
	/// <summary>
	/// A new call replaces the kept source without stopping the earlier one.
	/// </summary>
	private void playCoinSound (AudioSource source, AudioClip clip) {
		coinCountAudio = source;
		source.mute = false;
		source.clip = clip;
		source.loop = true;
		source.Play ();
	}
	
	private AudioClip playCoinSound (AudioSource source, string key) {
		
		if (!this.audioClipDic.ContainsKey (key)) {
			Debug.LogWarning ("No AudioClip in Dic: " + key);
			return null;
		}
		
		AudioClip clip = this.audioClipDic [key];
		
		this.playCoinSound (source, clip);
		
		return clip;
	}
	
	private void stopCoinSound () {
		if( coinCountAudio != null ){
			coinCountAudio.Stop();
		}
	}












	/// <summary>
	/// Each key here must be unique, because LoadAudioClip uses Dictionary.Add, which throws on a
	/// repeat.
	/// </summary>
	void Awake(){
		this.LoadAudioClip ("se_logo", "Sounds/Common/Bramedex_soundlogo3");

 		// These four keys match kMainBgmTable, so every clamped PlayMainBGM type finds an entry.
 		this.LoadAudioClip ("bgm_0_base", "Sounds/Common/bgm_0_base");
 		this.LoadAudioClip ("bgm_1_base", "Sounds/Common/bgm_1_base");
 		this.LoadAudioClip ("bgm_2_base", "Sounds/Common/bgm_2_base");
		this.LoadAudioClip ("bgm_3_base", "Sounds/Common/bgm_3_base");

		this.LoadAudioClip ("se_tanpopo", "Sounds/Common/se_tanpopo");

		this.LoadAudioClip ("se_sys_counter", "Sounds/Common/se_sys_counter");

		this.LoadAudioClip ("bgm_jingle_clear", "Sounds/Common/bgm_jingle_clear");
		this.LoadAudioClip ("bgm_jingle_fail", "Sounds/Common/bgm_jingle_fail");
		this.LoadAudioClip ("bgm_jingle_newmons", "Sounds/Common/bgm_jingle_newmons");

		this.LoadAudioClip ("se_sys_pause", "Sounds/Common/se_sys_pause");
		this.LoadAudioClip ("bgm_opendemo", "Sounds/Common/bgm_opendemo");
	}

	/// <summary>
	/// Resources.Load returns null for a missing resource, and that null is still stored under the
	/// key.
	/// </summary>
	private void LoadAudioClip( string key, string resourcePath)
	{
		AudioClip clip = Resources.Load(resourcePath, typeof(AudioClip)) as AudioClip;
		audioClipDic.Add(key, clip);
	}

	/// <summary>
	/// Removing first lets a key loaded in Awake be replaced, where Add alone would throw.
	/// </summary>
	public void AddAudioClip( string key, AudioClip clip)
	{
		if(audioClipDic.ContainsKey(key))
		{
			audioClipDic.Remove(key);
		}
		audioClipDic.Add(key, clip);
	}
}
