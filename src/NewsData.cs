/*
 * Holds one news entry, built only through the static factory methods, one per NewsType. Each
 * factory calls the private constructor, which sets id, type and title and resets the optional
 * fields. The factory then fills only the fields its type uses. Most titles come from a localized
 * string in the string master, formatted with the candy count or the sender name. Other code can
 * read the fields but not change them, and the list and detail windows choose what to show by
 * type.
 */
using UnityEngine;

public class NewsData {
    public readonly long id;
    public readonly NewsType type;
    public readonly string title;
    /// <summary>
    /// These fields are set only inside the factories and stay zero or null for types that do not
    /// use them.
    /// </summary>
    public int senderUserId { get; private set; }
    public string senderUserName { get; private set; }
    public string senderUserPhotoUrl { get; private set; }
    public string message { get; private set; }
    public int day { get; private set; }
    public int candyCount { get; private set; }
    public MonsterSpecies monsterId { get; private set; }

    /// <summary>
    /// The constructor is private, so every instance comes from a factory with its type fixed at
    /// creation.
    /// </summary>
    private NewsData(long id, NewsType type, string title) {
        this.id = id;
        this.type = type;
        this.title = title;
        
        senderUserId = 0;
        senderUserName = null;
        message = null;
        senderUserName = null;
        day = 0;
        candyCount = 0;
        monsterId = 0;
    }

    /// <summary>
    /// A single login bonus always has day 1. The title is the login bonus string formatted with
    /// the candy count.
    /// </summary>
    public static NewsData NewLoginBonus(long id, int candyCount) {
		var stringMaster = MasterManager.Instance.stringMaster;
		var title = string.Format(stringMaster.GetStringByStringKey("TXT_D_LOGIN_BONUS"), candyCount); //ログインボーナス
		var newsData = new NewsData(id, NewsType.LOGIN_BONUS, title);
        newsData.day = 1;
        newsData.candyCount = candyCount;
        return newsData;
    }

    /// <summary>
    /// The caller's day count is stored, but the title is formatted only with the candy count,
    /// using the continue-bonus key.
    /// </summary>
    public static NewsData NewConsequtiveLoginBonus(long id, int day, int candyCount) {
		var stringMaster = MasterManager.Instance.stringMaster;
		var title = string.Format(stringMaster.GetStringByStringKey("TXT_D_LOGIN_CONTINUE_BONUS"), candyCount);
        var newsData = new NewsData(id, NewsType.CONSEQUTIVE_LOGIN_BONUS, title);
        newsData.day = day;
        newsData.candyCount = candyCount;
        return newsData;
    }

    /// <summary>
    /// Message and friend request entries keep the sender's id, name and photo URL. Their titles
    /// put the sender name into the localized string.
    /// </summary>
    public static NewsData NewMessage(long id, int senderUserId, string senderUserName, string senderUserPhotoUrl) {
		var stringMaster = MasterManager.Instance.stringMaster;
		var title = string.Format(stringMaster.GetStringByStringKey("TXT_D_MESSAGE"), senderUserName);
		var newsData = new NewsData(id, NewsType.MESSAGE, title);
        newsData.senderUserId = senderUserId;
        newsData.senderUserName = senderUserName;
        newsData.senderUserPhotoUrl = senderUserPhotoUrl;
        return newsData;
    }

    public static NewsData NewFriendRequest(long id, int senderUserId, string senderUserName, string photoUrl) {
		var stringMaster = MasterManager.Instance.stringMaster;
		var title = string.Format(stringMaster.GetStringByStringKey("TXT_D_APPLICANT"), senderUserName);
		var newsData = new NewsData(id, NewsType.FRIEND_REQUEST, title);
        newsData.senderUserId = senderUserId;
        newsData.senderUserName = senderUserName;
        newsData.senderUserPhotoUrl = photoUrl;
        return newsData;
    }

    /// <summary>
    /// A notice uses the given title and message as they are, with no string master lookup.
    /// </summary>
    public static NewsData NewNotice(long id, string title, string message) {
        var newsData = new NewsData(id, NewsType.NOTICE, title);
        newsData.message = message;
        return newsData;
    }

    /// <summary>
    /// A friend level-up title is formatted with the sender name. The detail window later shows
    /// this same title as the message.
    /// </summary>
    public static NewsData NewFriendLevelUp(long id, int senderUserId, string senderUserName) {
		var stringMaster = MasterManager.Instance.stringMaster;
		var title = string.Format(stringMaster.GetStringByStringKey("TXT_D_FRIENDLY_UP"), senderUserName);

		var newsData = new NewsData(id, NewsType.FRIEND_LEVEL_UP, title);
        newsData.senderUserId = senderUserId;
        newsData.senderUserName = senderUserName;
        return newsData;
    }

    /// <summary>
    /// The monster id is kept so the fostered-monster window can draw that monster.
    /// </summary>
    public static NewsData NewSatogoGet(long id, int senderUserId, string senderUserName, MonsterSpecies monsterId) {
		var stringMaster = MasterManager.Instance.stringMaster;
		var title = string.Format(stringMaster.GetStringByStringKey("TXT_D_FOSTER_MONS"), senderUserName);

        var newsData = new NewsData(id, NewsType.SATOGO_GET, title);
        newsData.senderUserId = senderUserId;
        newsData.senderUserName = senderUserName;
        newsData.monsterId = monsterId;
        return newsData;
    }

    /// <summary>
    /// The candy count is stored with the sender, but the title is formatted only with the sender
    /// name.
    /// </summary>
    public static NewsData NewCandySent(long id, int senderUserId, string senderUserName, int candyCount) {
        var stringMaster = MasterManager.Instance.stringMaster;
        var title = string.Format(stringMaster.GetStringByStringKey("TXT_D_CANDY_SENT_TITLE"), senderUserName);
        var newsData = new NewsData(id, NewsType.CANDY_SENT, title);
        newsData.senderUserId = senderUserId;
        newsData.senderUserName = senderUserName;
        newsData.candyCount = candyCount;
        return newsData;
    }

    /// <summary>
    /// The UTC maintenance window is turned into local time by adding the offset in effect at
    /// DateTime.Now to both ends. For example, an offset of +9 hours turns 01:00 UTC into 10:00.
    /// </summary>
    public static NewsData NewMaintenance(long id, System.DateTime fromUtc, System.DateTime toUtc) {
        var timeZone = System.TimeZone.CurrentTimeZone;
        var offset = timeZone.GetUtcOffset(System.DateTime.Now);
        
        System.DateTime from = fromUtc + offset;
        System.DateTime to = toUtc + offset;

        var stringMaster = MasterManager.Instance.stringMaster;
        var title = stringMaster.GetStringByStringKey("TXT_D_MAINTENANCE_TITLE");
        // Both ends are passed to the format string as DateTime values, so how they print depends
        // on that string and the current culture.
        var message = string.Format(stringMaster.GetStringByStringKey("TXT_D_MAINTENANCE_FORMAT"),from, to);

        var newsData = new NewsData(id, NewsType.MAINTENANCE, title);
        newsData.message = message;
        return newsData;
    }

    /// <summary>
    /// This text is used in debug logs, such as the detail window's illegal-type error. The doubled
    /// braces print literal braces.
    /// </summary>
    public override string ToString() {
        return string.Format ("NewsData{{type={0}, title={1}, senderUserName={2}, message={3}, candyCount={4}}}", type, title, senderUserName, message, candyCount);
    }
}
