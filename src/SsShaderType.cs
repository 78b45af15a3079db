/// <summary>
/// SS6用シェーダ指定
/// </summary>
[System.FlagsAttribute]
public enum SsShaderType
{
	NonColor = 0x0000,
	MixColor = 0x0001,
	MulColor = 0x0002,
	AddColor = 0x0003,
	SubColor = 0x0004,
	ColorMask = 0x000F,
	/// <summary>
	/// Color blend codes 0 to 4 use the low four bits, and the alpha codes are the same values
	/// shifted up four bits, so MulAlpha is 2&lt;&lt;4, or 0x20.
	/// </summary>
	AlphaShift = 4,
	NonAlpha = (0x0000 << AlphaShift),
	MixAlpha = (0x0001 << AlphaShift),
	MulAlpha = (0x0002 << AlphaShift),
	AddAlpha = (0x0003 << AlphaShift),
	SubAlpha = (0x0004 << AlphaShift),
	AlphaMask = (0x0F << AlphaShift),
	/// <summary>
	/// Material color starts at bit 8, so MulMatColor is 0x100 and Mask is 0x0F|0xF0|0x100, or
	/// 0x1FF.
	/// </summary>
	MatColShift = (4 + 4),
	NonMatColor = (0x0000 << MatColShift),
	MulMatColor = (0x0001 << MatColShift),
	Mask = (ColorMask | AlphaMask | MulMatColor),
	Num = 50,
}
