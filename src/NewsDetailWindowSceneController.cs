/*
 * General news detail window. Notices and maintenance show the stored message, a friend level-up
 * repeats the title, and a sent-candy entry formats a localized string with the sender name. Any
 * other type logs an error and leaves the message label unchanged.
 */
using UnityEngine;

/// <summary>
/// お知らせウィンドウに対する処理
/// </summary>
public class NewsDetailWindowSceneController : NewsDetailWindowSceneBase
{

    public UILabel title;
    public UILabel message;
    
    #region Original Method

    protected override void SetUi(NewsData newsData)
    {
        title.text = newsData.title;
        switch(newsData.type) {
            case NewsType.NOTICE:
            case NewsType.MAINTENANCE:
                message.text = newsData.message;
                break;
            case NewsType.FRIEND_LEVEL_UP:
                message.text = newsData.title;
                break;
            case NewsType.CANDY_SENT:
                var stringMaster = MasterManager.Instance.stringMaster;
                message.text = string.Format(stringMaster.GetStringByStringKey("TXT_D_CANDY_SENT"), newsData.senderUserName);
                break;
            default:
                Debug.LogError("Illegal NewsType, " + newsData);
                break;
        }
    }

    #endregion
}
