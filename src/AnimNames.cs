/// <summary>
/// アニメーション名を定義するクラス
/// </summary>
public static class AnimNames {
	
	// 天気兵器待機
	public const string weather_command_ready = "Effect_ready_anim_ssa";
	// バリア待機
	public const string shield_idle = "Effect_shield_idle_anim_ssa";
	// バリア破壊
	public const string shield_break = "Effect_shield_break_anim_ssa";
	// 毒メダ待機
	public const string unime_idle = "Chara_unime_idle_anim_ssa";
	// 毒メダ瀕死
	public const string unime_pinch = "Chara_unime_idle_pinch_anim_ssa";
	// 毒メダ死亡(雨)
	public const string unime_die_ame = "Chara_unime_ame_die_anim_ssa";
	// 毒メダ死亡(地震)
	public const string unime_die_jishin = "Chara_unime_jishin_die_anim_ssa";
	// 毒メダ死亡(雷)
	public const string unime_die_kaminari = "Chara_unime_kaminari_die_anim_ssa";
	// 毒メダ死亡(風)
	public const string unime_die_kaze = "Chara_unime_kaze_die_anim_ssa";
	// ジャキ待機
	public const string jaki_idle = "Effect_jaki_idle_anim_ssa";
	// ジャキ鼓動
	public const string jaki_attack = "Effect_jaki_attack_anim_ssa";
	// 犬ボス待機
	public const string boss_dog_idle = "Chara_boss_dog_idle_anim_ssa";
	// 犬ボス出現
	public const string boss_dog_gole = "Chara_boss_dog_gole_anim_ssa";
	// 犬ボス消滅
	public const string boss_dog_goneloop = "Chara_boss_dog_goneloop_anim_ssa";
	// 犬ボスアタック
	public const string boss_dog_kick = "Chara_boss_dog_kick_anim_ssa";
	// 籠待機
	public const string kago_idle = "Chara_kago_idle_anim_ssa";
	// 籠破壊
	public const string kago_break = "Chara_kago_break_anim_ssa";
	
	// モンスターのアニメーション名を取得します
	public static string GetMonsterAnimName(MonsterSpecies monsterId, string actionName) {
		
		// All three parts start empty, so any part that no check below matches simply drops out of
		// the joined name.
		var speciesName = string.Empty;
		var prefixName = string.Empty;
		var postfixName = string.Empty;
		
		var isBaby = MonsterSpeciesExt.IsBaby(monsterId);
		var colorFlag = MonsterSpeciesExt.GetFlag(monsterId);
		
		// Only the low nine bits pick the species, and each case matches exactly one bit. If none
		// or several of them are set, speciesName stays empty and the name gets two underscores
		// after Chara.
		switch (colorFlag & 0x1ff) {
		case 0x001:
			speciesName = "imomushi";
			break;
		case 0x002:
			speciesName = "kaeru";
			break;
		case 0x004:
			speciesName = "debu";
			break;
		case 0x008:
			speciesName = "kaiju";
			break;
		case 0x010:
			speciesName = "native";
			break;
		case 0x020:
			speciesName = "jishin";
			break;
		case 0x040:
			speciesName = "kaze";
			break;
		case 0x080:
			speciesName = "ame";
			break;
		case 0x100:
			speciesName = "kaminari";
			break;
		}
		
		// The baby_ prefix goes after the species and before any part postfix.
		if (isBaby) {
			prefixName = "baby_";
		} 

		// Bit 0x8000 picks the letter before the action: clear gives G, set gives B.
		var colorPostfix = (colorFlag & 0x00008000) == 0 ? "G" : "B";

		// Only the first set bit in the order 0x400, 0x800, 0x1000, 0x2000, 0x4000 adds a postfix.
		// Any later bit is then ignored, so a flag with both 0x400 and 0x800 yields hane_ alone.
		if ((colorFlag & 0x00000400) != 0) {
			postfixName = "hane_";
		} else if ((colorFlag & 0x00000800) != 0) {
			postfixName = "kiba_";
		} else if ((colorFlag & 0x00001000) != 0) {
			postfixName = "shippo_";
		} else if ((colorFlag & 0x00002000) != 0) {
			postfixName = "tsuno_";
		} else if ((colorFlag & 0x00004000) != 0) {
			postfixName = "white_";
		}

		// Example: flag 0x002 | 0x800 | 0x8000, not a baby, with action idle gives kaeru, no
		// prefix, kiba_ and B, joined as Chara_kaeru_kiba_B_idle_anim_ssa.
		return "Chara_" + speciesName + "_" + prefixName + postfixName + colorPostfix + "_" + actionName + "_anim_ssa";
	}
}
