/// <summary>
///		モンスターImageのアンカー
/// </summary>
public enum MonsterViewAnchor {
    /// <summary>
    /// UNDER is 0, so the default anchor is UNDER, not CENTER.
    /// </summary>
    UNDER,
    CENTER
}
