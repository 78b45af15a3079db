/// <summary>
/// 画像選択の通知を受け取るインターフェース
/// </summary>
internal interface IMMImagePicker {
    /// <summary>
    /// The picked image arrives as a single string argument, not as raw bytes.
    /// </summary>
    void onMMImagePicked(string base64Image);
    void onMMImageCanceled(string emptyString);
}
