/// <summary>
///		モンスター画像のタイプ
/// </summary>
public enum MonsterViewType {
    /// <summary>
    /// UISPRITE is 0 and is therefore the default view type.
    /// </summary>
    UISPRITE,
    SSANIMATION,
}
