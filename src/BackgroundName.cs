/// <summary>
/// 背景の種類
/// </summary>
public enum BackgroundName
{

	// おはな
	OHANA_1 = 110,			// おはなレイヤー①
	/// <summary>
	/// The hundreds digit picks the scene and the tens digit the layer, so 120 is OHANA layer 2.
	/// </summary>
	OHANA_2 = 120,			// おはなレイヤー②
	OHANA_3 = 130,			// おはなレイヤー③

	// もり
	MORI_1 = 210,			// もりレイヤー①
	MORI_2 = 220,			// もりレイヤー②
	MORI_3 = 230,			// もりレイヤー③

	// いわやま
	IWAYAMA_1 = 310,		// いわやまレイヤー①
	IWAYAMA_2 = 320,		// いわやまレイヤー②
	IWAYAMA_3 = 330,		// いわやまレイヤー③

	// みずうみ
	MUZUUMI_1 = 410,		// みずうみレイヤー①
	MUZUUMI_2 = 420,		// みずうみレイヤー②
	MUZUUMI_3 = 430,		// みずうみレイヤー③

	// さばく
	SABAKU_1 = 510,			// さばくレイヤー①
	/// <summary>
	/// SABAKU and HAKABA define only two layers; neither has a _3 value.
	/// </summary>
	SABAKU_2 = 520,			// さばくレイヤー②

	// はかば
	HAKABA_1 = 610,			// はかばレイヤー①
	HAKABA_2 = 620,			// はかばレイヤー②

	// あくま
	AKUMA_1 = 710,			// あくまレイヤー①
	AKUMA_2 = 720,			// あくまレイヤー②
	AKUMA_3 = 730,			// あくまレイヤー③	

	// じくーー
	JIKUU_1 = 810,			// じくーーレイヤー①
	JIKUU_2 = 820,			// じくーーレイヤー②
	JIKUU_3 = 830,			// じくーーレイヤー③
}
