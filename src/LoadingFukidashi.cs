using UnityEngine;

/// <summary>
/// 進捗状況を表示するダイアログを管理するクラス
/// </summary>
public class LoadingFukidashi : MonoBehaviour
{
    public UILabel percentLabel;

    /// <summary>
    /// ダイアログに進捗率をパーセントで表示します
    /// </summary>
    /// <param name="percent"></param>
    public void SetPercent(int percent)
    {
        // The value is shown as given; it is not clamped to the range 0 to 100.
        percentLabel.text = percent + "%";
    }
}
