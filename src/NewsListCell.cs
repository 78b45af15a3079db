/*
 * List cell for one news entry. SetData casts the item to NewsData, picks an icon sprite for its
 * type from a fixed table, shows the title, and adds a click delegate that EventDelegate resolves
 * by the method name OnTapped.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// NewsListController の Cell に対する処理
/// </summary>
public class NewsListCell : AbstractListCell {

    /// <summary>
    /// The table has one entry per NewsData factory type, and notice and maintenance share the info
    /// icon. A type missing here makes the dictionary lookup in SetData throw.
    /// </summary>
    private static readonly Dictionary<NewsType, string> kIconTable = new Dictionary<NewsType, string>() {
        { NewsType.LOGIN_BONUS, "news_login_icon" },
        { NewsType.CONSEQUTIVE_LOGIN_BONUS, "news_sequence_icon" },            
        { NewsType.MESSAGE, "news_message_icon" },
        { NewsType.FRIEND_REQUEST, "news_request_icon" },
        { NewsType.NOTICE, "news_info_icon" },
        { NewsType.FRIEND_LEVEL_UP, "news_familiarity_up_icon" },
        { NewsType.SATOGO_GET, "news_satogo_icon" },
        { NewsType.MAINTENANCE, "news_info_icon" },
        { NewsType.CANDY_SENT, "icon_info_gift2" }
    };
        
    public UISprite icon;
    public UILabel label;
    public UIButton button;

    private NewsData newsData;

    public override void SetData(object data, int index)
    {
        newsData = (NewsData)data;
        icon.spriteName = kIconTable[newsData.type];
        label.text = newsData.title;

        EventDelegate onTapped = new EventDelegate (this, "OnTapped");
        button.onClick.Add (onTapped);
    }
}
