using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class holds only the enum and the static lookup table, and instances carry no state.
/// </summary>
public class MonsterCategory {
	/// <summary>
	/// A creature's role is decided by its kind and age and not by its gender. Male and female
	/// forms of the same kind always share one category here.
	/// </summary>
	public enum Category {
		/// <summary>
		/// NORMAL is pinned to 0, so it is the default value of this enum. An uninitialised
		/// Category field therefore reads as NORMAL, and it cannot be told apart from a real NORMAL
		/// lookup.
		/// </summary>
		NORMAL = 0,
		/// <summary>
		/// LEADER and BABY take 1 and 2 from the implicit numbering. Inserting a new member before
		/// them would renumber them and change any stored or compared integer values.
		/// </summary>
		LEADER,
		BABY
	}

	/// <summary>
	/// Every species must have exactly one entry here. Reading a key that is absent through the
	/// indexer throws KeyNotFoundException, so a new MonsterSpecies value needs a row of its own,
	/// and callers that may meet an unlisted species should use TryGetValue. A key listed twice
	/// makes the collection initializer throw ArgumentException when the class is first touched, so
	/// the type fails to initialise. The table is public and mutable, so any code can add, change
	/// or remove rows at run time, and every reader sees that change. Rows follow a fixed pattern
	/// per variant block. The same ten worm, frog, kaiju, debu and native kinds are NORMAL. The
	/// eight snail, elephant, kaze and tokage kinds are LEADER, and their eight baby forms are
	/// BABY. That gives 26 rows for the base forms and 26 more for each of the hane, kiba, shippo,
	/// tsuno and white variants. Six blocks times 26 makes 156 entries. A variant never changes the
	/// category of the kind it is based on, so a new variant block should copy this layout.
	/// </summary>
	public static Dictionary<MonsterSpecies, MonsterCategory.Category> kMonsterCategoryTable = new Dictionary<MonsterSpecies, MonsterCategory.Category>() {
		{MonsterSpecies.WORM_M,			MonsterCategory.Category.NORMAL },		// ミミズＭ
		{MonsterSpecies.WORM_F,			MonsterCategory.Category.NORMAL },		// ミミズＦ
		{MonsterSpecies.FROG_M,			MonsterCategory.Category.NORMAL },		// カエルＭ
		{MonsterSpecies.FROG_F,			MonsterCategory.Category.NORMAL },		// カエルＦ
		{MonsterSpecies.KAIJU_M,		MonsterCategory.Category.NORMAL },		// カイジュウＭ
		{MonsterSpecies.KAIJU_F,		MonsterCategory.Category.NORMAL },		// カイジュウＦ
		{MonsterSpecies.DEBU_M,			MonsterCategory.Category.NORMAL },		// デブＭ
		{MonsterSpecies.DEBU_F,			MonsterCategory.Category.NORMAL },		// デブＦ
		{MonsterSpecies.NATIVE_M,		MonsterCategory.Category.NORMAL },		// 先住民Ｍ
		{MonsterSpecies.NATIVE_F,		MonsterCategory.Category.NORMAL },		// 先住民Ｆ

		{MonsterSpecies.SNAIL_M,		MonsterCategory.Category.LEADER },		// カタツムリＭ
		{MonsterSpecies.SNAIL_F,		MonsterCategory.Category.LEADER },		// カタツムリＦ
		{MonsterSpecies.ELEPHANT_M,		MonsterCategory.Category.LEADER },		// ゾウＭ
		{MonsterSpecies.ELEPHANT_F,		MonsterCategory.Category.LEADER },		// ゾウＦ
		{MonsterSpecies.KAZE_M,			MonsterCategory.Category.LEADER },		// カゼＭ
		{MonsterSpecies.KAZE_F,			MonsterCategory.Category.LEADER },		// カゼＦ
		{MonsterSpecies.TOKAGE_M,		MonsterCategory.Category.LEADER },		// トカゲＭ
		{MonsterSpecies.TOKAGE_F,		MonsterCategory.Category.LEADER },		// トカゲＦ

		{MonsterSpecies.SNAIL_BABY_M,	MonsterCategory.Category.BABY },		// カタツムリＢＯＹ
		{MonsterSpecies.SNAIL_BABY_F,	MonsterCategory.Category.BABY },		// カタツムリＧＩＲＬ
		{MonsterSpecies.ELEPHANT_BABY_M,MonsterCategory.Category.BABY },		// ゾウＢＯＹ
		{MonsterSpecies.ELEPHANT_BABY_F,MonsterCategory.Category.BABY },		// ゾウＧＩＲＬ
		{MonsterSpecies.KAZE_BABY_M,	MonsterCategory.Category.BABY },		// カゼＢＯＹ
		{MonsterSpecies.KAZE_BABY_F,	MonsterCategory.Category.BABY },		// カゼＧＩＲＬ
		{MonsterSpecies.TOKAGE_BABY_M,	MonsterCategory.Category.BABY },		// トカゲＢＯＹ
		{MonsterSpecies.TOKAGE_BABY_F,	MonsterCategory.Category.BABY },		// トカゲＧＩＲＬ

		{ MonsterSpecies.WORM_M_HANE,   MonsterCategory.Category.NORMAL },		// ミミズＭ 羽
		{ MonsterSpecies.WORM_F_HANE,   MonsterCategory.Category.NORMAL },		// ミミズＦ 羽
		{ MonsterSpecies.FROG_M_HANE,   MonsterCategory.Category.NORMAL },		// カエルＭ 羽
		{ MonsterSpecies.FROG_F_HANE,   MonsterCategory.Category.NORMAL },		// カエルＦ 羽
		{ MonsterSpecies.KAIJU_M_HANE,  MonsterCategory.Category.NORMAL },		// カイジュウＭ 羽
		{ MonsterSpecies.KAIJU_F_HANE,  MonsterCategory.Category.NORMAL },		// カイジュウＦ 羽
		{ MonsterSpecies.DEBU_M_HANE,   MonsterCategory.Category.NORMAL },		// デブＭ 羽
		{ MonsterSpecies.DEBU_F_HANE,   MonsterCategory.Category.NORMAL },		// デブＦ 羽
		{ MonsterSpecies.NATIVE_M_HANE, MonsterCategory.Category.NORMAL },		// 先住民Ｍ 羽
		{ MonsterSpecies.NATIVE_F_HANE, MonsterCategory.Category.NORMAL },		// 先住民Ｆ 羽

		{ MonsterSpecies.SNAIL_M_HANE,   MonsterCategory.Category.LEADER },		// カタツムリＭ 羽
		{ MonsterSpecies.SNAIL_F_HANE,   MonsterCategory.Category.LEADER },		// カタツムリＦ 羽
		{ MonsterSpecies.ELEPHANT_M_HANE,MonsterCategory.Category.LEADER },		// ゾウＭ 羽
		{ MonsterSpecies.ELEPHANT_F_HANE,MonsterCategory.Category.LEADER },		// ゾウＦ 羽
		{ MonsterSpecies.KAZE_M_HANE,    MonsterCategory.Category.LEADER },		// カゼＭ 羽
		{ MonsterSpecies.KAZE_F_HANE,    MonsterCategory.Category.LEADER },		// カゼＦ 羽
		{ MonsterSpecies.TOKAGE_M_HANE,  MonsterCategory.Category.LEADER },		// トカゲＭ 羽
		{ MonsterSpecies.TOKAGE_F_HANE,  MonsterCategory.Category.LEADER },		// トカゲＦ 羽

		{ MonsterSpecies.SNAIL_BABY_M_HANE,    MonsterCategory.Category.BABY },		// カタツムリＢＯＹ 羽
		{ MonsterSpecies.SNAIL_BABY_F_HANE,    MonsterCategory.Category.BABY },		// カタツムリＧＩＲＬ 羽
		{ MonsterSpecies.ELEPHANT_BABY_M_HANE, MonsterCategory.Category.BABY },		// ゾウＢＯＹ 羽
		{ MonsterSpecies.ELEPHANT_BABY_F_HANE, MonsterCategory.Category.BABY },		// ゾウＧＩＲＬ 羽
		{ MonsterSpecies.KAZE_BABY_M_HANE,     MonsterCategory.Category.BABY },		// カゼＢＯＹ 羽
		{ MonsterSpecies.KAZE_BABY_F_HANE,     MonsterCategory.Category.BABY },		// カゼＧＩＲＬ 羽
		{ MonsterSpecies.TOKAGE_BABY_M_HANE,   MonsterCategory.Category.BABY },		// トカゲＢＯＹ 羽
		{ MonsterSpecies.TOKAGE_BABY_F_HANE,   MonsterCategory.Category.BABY },		// トカゲＧＩＲＬ 羽

		{ MonsterSpecies.WORM_M_KIBA,   MonsterCategory.Category.NORMAL },		// ミミズＭ きば
		{ MonsterSpecies.WORM_F_KIBA,   MonsterCategory.Category.NORMAL },		// ミミズＦ きば
		{ MonsterSpecies.FROG_M_KIBA,   MonsterCategory.Category.NORMAL },		// カエルＭ きば
		{ MonsterSpecies.FROG_F_KIBA,   MonsterCategory.Category.NORMAL },		// カエルＦ きば
		{ MonsterSpecies.KAIJU_M_KIBA,  MonsterCategory.Category.NORMAL },		// カイジュウＭ きば
		{ MonsterSpecies.KAIJU_F_KIBA,  MonsterCategory.Category.NORMAL },		// カイジュウＦ きば
		{ MonsterSpecies.DEBU_M_KIBA,   MonsterCategory.Category.NORMAL },		// デブＭ きば
		{ MonsterSpecies.DEBU_F_KIBA,   MonsterCategory.Category.NORMAL },		// デブＦ きば
		{ MonsterSpecies.NATIVE_M_KIBA, MonsterCategory.Category.NORMAL },		// 先住民Ｍ きば
		{ MonsterSpecies.NATIVE_F_KIBA, MonsterCategory.Category.NORMAL },		// 先住民Ｆ きば

		{ MonsterSpecies.SNAIL_M_KIBA,   MonsterCategory.Category.LEADER },		// カタツムリＭ きば
		{ MonsterSpecies.SNAIL_F_KIBA,   MonsterCategory.Category.LEADER },		// カタツムリＦ きば
		{ MonsterSpecies.ELEPHANT_M_KIBA,MonsterCategory.Category.LEADER },		// ゾウＭ きば
		{ MonsterSpecies.ELEPHANT_F_KIBA,MonsterCategory.Category.LEADER },		// ゾウＦ きば
		{ MonsterSpecies.KAZE_M_KIBA,    MonsterCategory.Category.LEADER },		// カゼＭ きば
		{ MonsterSpecies.KAZE_F_KIBA,    MonsterCategory.Category.LEADER },		// カゼＦ きば
		{ MonsterSpecies.TOKAGE_M_KIBA,  MonsterCategory.Category.LEADER },		// トカゲＭ きば
		{ MonsterSpecies.TOKAGE_F_KIBA,  MonsterCategory.Category.LEADER },		// トカゲＦ きば

		{ MonsterSpecies.SNAIL_BABY_M_KIBA,    MonsterCategory.Category.BABY },		// カタツムリＢＯＹ きば
		{ MonsterSpecies.SNAIL_BABY_F_KIBA,    MonsterCategory.Category.BABY },		// カタツムリＧＩＲＬ きば
		{ MonsterSpecies.ELEPHANT_BABY_M_KIBA, MonsterCategory.Category.BABY },		// ゾウＢＯＹ きば
		{ MonsterSpecies.ELEPHANT_BABY_F_KIBA, MonsterCategory.Category.BABY },		// ゾウＧＩＲＬ きば
		{ MonsterSpecies.KAZE_BABY_M_KIBA,     MonsterCategory.Category.BABY },		// カゼＢＯＹ きば
		{ MonsterSpecies.KAZE_BABY_F_KIBA,     MonsterCategory.Category.BABY },		// カゼＧＩＲＬ きば
		{ MonsterSpecies.TOKAGE_BABY_M_KIBA,   MonsterCategory.Category.BABY },		// トカゲＢＯＹ きば
		{ MonsterSpecies.TOKAGE_BABY_F_KIBA,   MonsterCategory.Category.BABY },		// トカゲＧＩＲＬ きば

		{ MonsterSpecies.WORM_M_SHIPPO, MonsterCategory.Category.NORMAL },		// ミミズＭ しっぽ
		{ MonsterSpecies.WORM_F_SHIPPO, MonsterCategory.Category.NORMAL },		// ミミズＦ しっぽ
		{ MonsterSpecies.FROG_M_SHIPPO, MonsterCategory.Category.NORMAL },		// カエルＭ しっぽ
		{ MonsterSpecies.FROG_F_SHIPPO, MonsterCategory.Category.NORMAL },		// カエルＦ しっぽ
		{ MonsterSpecies.KAIJU_M_SHIPPO,MonsterCategory.Category.NORMAL },		// カイジュウＭ しっぽ
		{ MonsterSpecies.KAIJU_F_SHIPPO,MonsterCategory.Category.NORMAL },		// カイジュウＦ しっぽ
		{ MonsterSpecies.DEBU_M_SHIPPO, MonsterCategory.Category.NORMAL },		// デブＭ しっぽ
		{ MonsterSpecies.DEBU_F_SHIPPO, MonsterCategory.Category.NORMAL },		// デブＦ しっぽ
		{ MonsterSpecies.NATIVE_M_SHIPPO, MonsterCategory.Category.NORMAL },	// 先住民Ｍ しっぽ
		{ MonsterSpecies.NATIVE_F_SHIPPO, MonsterCategory.Category.NORMAL },	// 先住民Ｆ しっぽ

		{ MonsterSpecies.SNAIL_M_SHIPPO,    MonsterCategory.Category.LEADER },		// カタツムリＭ しっぽ
		{ MonsterSpecies.SNAIL_F_SHIPPO,    MonsterCategory.Category.LEADER },		// カタツムリＦ しっぽ
		{ MonsterSpecies.ELEPHANT_M_SHIPPO, MonsterCategory.Category.LEADER },		// ゾウＭ しっぽ
		{ MonsterSpecies.ELEPHANT_F_SHIPPO, MonsterCategory.Category.LEADER },		// ゾウＦ しっぽ
		{ MonsterSpecies.KAZE_M_SHIPPO,     MonsterCategory.Category.LEADER },		// カゼＭ しっぽ
		{ MonsterSpecies.KAZE_F_SHIPPO,     MonsterCategory.Category.LEADER },		// カゼＦ しっぽ
		{ MonsterSpecies.TOKAGE_M_SHIPPO,   MonsterCategory.Category.LEADER },		// トカゲＭ しっぽ
		{ MonsterSpecies.TOKAGE_F_SHIPPO,   MonsterCategory.Category.LEADER },		// トカゲＦ しっぽ

		{ MonsterSpecies.SNAIL_BABY_M_SHIPPO,   MonsterCategory.Category.BABY },		// カタツムリＢＯＹ しっぽ
		{ MonsterSpecies.SNAIL_BABY_F_SHIPPO,   MonsterCategory.Category.BABY },		// カタツムリＧＩＲＬ しっぽ
		{ MonsterSpecies.ELEPHANT_BABY_M_SHIPPO,MonsterCategory.Category.BABY },		// ゾウＢＯＹ しっぽ
		{ MonsterSpecies.ELEPHANT_BABY_F_SHIPPO,MonsterCategory.Category.BABY },		// ゾウＧＩＲＬ しっぽ
		{ MonsterSpecies.KAZE_BABY_M_SHIPPO,    MonsterCategory.Category.BABY },		// カゼＢＯＹ しっぽ
		{ MonsterSpecies.KAZE_BABY_F_SHIPPO,    MonsterCategory.Category.BABY },		// カゼＧＩＲＬ しっぽ
		{ MonsterSpecies.TOKAGE_BABY_M_SHIPPO,  MonsterCategory.Category.BABY },		// トカゲＢＯＹ しっぽ
		{ MonsterSpecies.TOKAGE_BABY_F_SHIPPO,  MonsterCategory.Category.BABY },		// トカゲＧＩＲＬ しっぽ

		{ MonsterSpecies.WORM_M_TSUNO,	MonsterCategory.Category.NORMAL },		// ミミズＭ つの
		{ MonsterSpecies.WORM_F_TSUNO,	MonsterCategory.Category.NORMAL },		// ミミズＦ つの
		{ MonsterSpecies.FROG_M_TSUNO,  MonsterCategory.Category.NORMAL },		// カエルＭ つの
		{ MonsterSpecies.FROG_F_TSUNO,  MonsterCategory.Category.NORMAL },		// カエルＦ つの
		{ MonsterSpecies.KAIJU_M_TSUNO, MonsterCategory.Category.NORMAL },		// カイジュウＭ つの
		{ MonsterSpecies.KAIJU_F_TSUNO, MonsterCategory.Category.NORMAL },		// カイジュウＦ つの
		{ MonsterSpecies.DEBU_M_TSUNO,  MonsterCategory.Category.NORMAL },		// デブＭ つの
		{ MonsterSpecies.DEBU_F_TSUNO,  MonsterCategory.Category.NORMAL },		// デブＦ つの
		{ MonsterSpecies.NATIVE_M_TSUNO, MonsterCategory.Category.NORMAL },		// 先住民Ｍ つの
		{ MonsterSpecies.NATIVE_F_TSUNO, MonsterCategory.Category.NORMAL },		// 先住民Ｆ つの

		{ MonsterSpecies.SNAIL_M_TSUNO,    MonsterCategory.Category.LEADER },		// カタツムリＭ つの
		{ MonsterSpecies.SNAIL_F_TSUNO,    MonsterCategory.Category.LEADER },		// カタツムリＦ つの
		{ MonsterSpecies.ELEPHANT_M_TSUNO, MonsterCategory.Category.LEADER },		// ゾウＭ つの
		{ MonsterSpecies.ELEPHANT_F_TSUNO, MonsterCategory.Category.LEADER },		// ゾウＦ つの
		{ MonsterSpecies.KAZE_M_TSUNO,     MonsterCategory.Category.LEADER },		// カゼＭ つの
		{ MonsterSpecies.KAZE_F_TSUNO,     MonsterCategory.Category.LEADER },		// カゼＦ つの
		{ MonsterSpecies.TOKAGE_M_TSUNO,   MonsterCategory.Category.LEADER },		// トカゲＭ つの
		{ MonsterSpecies.TOKAGE_F_TSUNO,   MonsterCategory.Category.LEADER },		// トカゲＦ つの

		{ MonsterSpecies.SNAIL_BABY_M_TSUNO,   MonsterCategory.Category.BABY },		// カタツムリＢＯＹ つの
		{ MonsterSpecies.SNAIL_BABY_F_TSUNO,   MonsterCategory.Category.BABY },		// カタツムリＧＩＲＬ つの
		{ MonsterSpecies.ELEPHANT_BABY_M_TSUNO,MonsterCategory.Category.BABY },		// ゾウＢＯＹ つの
		{ MonsterSpecies.ELEPHANT_BABY_F_TSUNO,MonsterCategory.Category.BABY },		// ゾウＧＩＲＬ つの
		{ MonsterSpecies.KAZE_BABY_M_TSUNO,    MonsterCategory.Category.BABY },		// カゼＢＯＹ つの
		{ MonsterSpecies.KAZE_BABY_F_TSUNO,    MonsterCategory.Category.BABY },		// カゼＧＩＲＬ つの
		{ MonsterSpecies.TOKAGE_BABY_M_TSUNO,  MonsterCategory.Category.BABY },		// トカゲＢＯＹ つの
		{ MonsterSpecies.TOKAGE_BABY_F_TSUNO,  MonsterCategory.Category.BABY },		// トカゲＧＩＲＬ つの

		{ MonsterSpecies.WORM_M_WHITE,	MonsterCategory.Category.NORMAL },		// ミミズＭ 白
		{ MonsterSpecies.WORM_F_WHITE,	MonsterCategory.Category.NORMAL },		// ミミズＦ 白
		{ MonsterSpecies.FROG_M_WHITE,  MonsterCategory.Category.NORMAL },		// カエルＭ 白
		{ MonsterSpecies.FROG_F_WHITE,  MonsterCategory.Category.NORMAL },		// カエルＦ 白
		{ MonsterSpecies.KAIJU_M_WHITE, MonsterCategory.Category.NORMAL },		// カイジュウＭ 白
		{ MonsterSpecies.KAIJU_F_WHITE, MonsterCategory.Category.NORMAL },		// カイジュウＦ 白
		{ MonsterSpecies.DEBU_M_WHITE,  MonsterCategory.Category.NORMAL },		// デブＭ 白
		{ MonsterSpecies.DEBU_F_WHITE,  MonsterCategory.Category.NORMAL },		// デブＦ 白
		{ MonsterSpecies.NATIVE_M_WHITE, MonsterCategory.Category.NORMAL },	// 先住民Ｍ 白
		{ MonsterSpecies.NATIVE_F_WHITE, MonsterCategory.Category.NORMAL },		// 先住民Ｆ 白

		{ MonsterSpecies.SNAIL_M_WHITE,    MonsterCategory.Category.LEADER },		// カタツムリＭ 白
		{ MonsterSpecies.SNAIL_F_WHITE,    MonsterCategory.Category.LEADER },		// カタツムリＦ 白
		{ MonsterSpecies.ELEPHANT_M_WHITE, MonsterCategory.Category.LEADER },		// ゾウＭ 白
		{ MonsterSpecies.ELEPHANT_F_WHITE, MonsterCategory.Category.LEADER },		// ゾウＦ 白
		{ MonsterSpecies.KAZE_M_WHITE,     MonsterCategory.Category.LEADER },		// カゼＭ 白
		{ MonsterSpecies.KAZE_F_WHITE,     MonsterCategory.Category.LEADER },		// カゼＦ 白
		{ MonsterSpecies.TOKAGE_M_WHITE,   MonsterCategory.Category.LEADER },		// トカゲＭ 白
		{ MonsterSpecies.TOKAGE_F_WHITE,   MonsterCategory.Category.LEADER },		// トカゲＦ 白

		{ MonsterSpecies.SNAIL_BABY_M_WHITE,   MonsterCategory.Category.BABY },		// カタツムリＢＯＹ 白
		{ MonsterSpecies.SNAIL_BABY_F_WHITE,   MonsterCategory.Category.BABY },		// カタツムリＧＩＲＬ 白
		{ MonsterSpecies.ELEPHANT_BABY_M_WHITE,MonsterCategory.Category.BABY },		// ゾウＢＯＹ 白
		{ MonsterSpecies.ELEPHANT_BABY_F_WHITE,MonsterCategory.Category.BABY },		// ゾウＧＩＲＬ 白
		{ MonsterSpecies.KAZE_BABY_M_WHITE,    MonsterCategory.Category.BABY },		// カゼＢＯＹ 白
		{ MonsterSpecies.KAZE_BABY_F_WHITE,    MonsterCategory.Category.BABY },		// カゼＧＩＲＬ 白
		{ MonsterSpecies.TOKAGE_BABY_M_WHITE,  MonsterCategory.Category.BABY },		// トカゲＢＯＹ 白
		{ MonsterSpecies.TOKAGE_BABY_F_WHITE,  MonsterCategory.Category.BABY },		// トカゲＧＩＲＬ 白
	};
}
