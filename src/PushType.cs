/// <summary>
/// プッシュ通知の種類
/// </summary>
public enum PushType{
    /// <summary>
    /// FRIEND_REQUEST is 0 here, unlike in NewsType, where it is 3.
    /// </summary>
    FRIEND_REQUEST, //友達申請
    MESSAGE,        //メッセージ
    LEVEL_UP,       //レベルアップ
}
