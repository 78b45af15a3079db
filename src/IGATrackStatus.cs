/// <summary>
/// IGA計測用のステータス
/// </summary>
public enum IGATrackStatus {
    /// <summary>
    /// Values are set explicitly, so reordering members keeps their numbers.
    /// </summary>
    NEW = 0, // 新規登録
    ALREADY = 1, // 異なる端末での上書き(利用なし)
    TAKEOVER = 2, // 機種変更者による上書き(利用なし)
}
