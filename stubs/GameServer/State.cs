// Stand-in for the game's server: the in-memory state (accounts, friends, items, missions,
// messages, games) and the settings that tests may change.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>Status codes of the answers, as src/ErrorCode.cs numbers them.</summary>
    public static class Status
    {
        public const int OK = 1, NG = 2, AUTH_ERROR = 9, NO_JEWEL = 10, NO_USER = 11,
            NO_ITEM = 13, OVER_LIMIT = 16, MYSELF = 17;
    }

    /// <summary>Item ids, as src/ItemId.cs numbers them.</summary>
    public static class Items
    {
        public const int LARGE_SNACK = 1, SMALL_SNACK = 2, MIRACLE_CLEAR = 7, RELOAD = 8,
            CANDY = 9, JEWEL = 10, PIECE_MONSTER = 11, LAST = 11;
    }

    public class Mission
    {
        public int Result, BestScore, Play, PieceFlg, BestRank;
    }

    public class Message
    {
        public int From, To;
        public string Text;
        public DateTime Date;
        public bool Read;
    }

    /// <summary>Type numbers of the news, as src/NewsType.cs numbers them.</summary>
    public static class NewsTypes
    {
        public const int LOGIN_BONUS = 1, MESSAGE = 2, FRIEND_REQUEST = 3, NOTICE = 4, FRIEND_LEVEL_UP = 5,
            CONSEQUTIVE_LOGIN_BONUS = 6, SATOGO_GET = 7, MAINTENANCE = 8, CANDY_SENT = 9;
    }

    /// <summary>A news item kept for one account until it is read.</summary>
    public class News
    {
        public long Id;
        public int Type, From, Count, Day, MonsterId;
        public bool Read;
    }

    public class Report
    {
        public int From, To;
        public string Reason;
    }

    public class GameRecord
    {
        public string Key;
        public int UserId, TargetId, StageId;
        public bool Scored, Won, StaminaRecovered;
        public int Score;
        public List<int> Helpers = new List<int>();
    }

    public class Account
    {
        public int UserId;
        public string AuthKey, SecretKey, DeviceId, DeviceToken, DeviceType;
        public string NickName = "", Birthday = "", Photo, Equip = "none";
        public string FavoriteMovie = "", Comment = "";
        public int Sex = 1, Country, MonsterId;
        public bool HasProfile;
        public int PointCount;
        public DateTime PointTime;
        public int Coins;
        public double? Lat, Lon;
        public SortedDictionary<int, int> Items = new SortedDictionary<int, int>();
        public List<int> Friends = new List<int>();
        public List<int> Requesting = new List<int>();   // requests this account sent, pending
        public List<int> Recent = new List<int>();       // users who helped this one, newest first
        public HashSet<int> Favorites = new HashSet<int>();
        public HashSet<int> Blocked = new HashSet<int>();
        public Dictionary<int, int> HeartsGiven = new Dictionary<int, int>();
        public SortedDictionary<int, Mission> Missions = new SortedDictionary<int, Mission>();
        public SortedDictionary<int, int> Book = new SortedDictionary<int, int>(); // monster id -> count
        public bool NewCollection;
        public List<int> RescuedCountries = new List<int>();
        public int NewCountry;
        public int LastTargetId;
        public List<News> News = new List<News>();
        public DateTime? LastBonusDay;
        public int BonusDays;

        public int Count(int itemId) { int n; return Items.TryGetValue(itemId, out n) ? n : 0; }
        public void Add(int itemId, int n) { Items[itemId] = Count(itemId) + n; }
        public int ClearedStages { get { return Missions.Values.Count(m => m.Result == 1); } }
        public int HighestCleared { get { return Missions.Where(p => p.Value.Result == 1).Select(p => p.Key).DefaultIfEmpty(0).Max(); } }
        public int Hearts(int toUserId) { int n; return HeartsGiven.TryGetValue(toUserId, out n) ? n : 0; }
        public void AddToBook(int monsterId)
        {
            if (monsterId <= 0) return;
            int n;
            Book.TryGetValue(monsterId, out n);
            Book[monsterId] = n + 1;
            NewCollection = true;
        }
    }

    /// <summary>Everything the stand-in knows. Public fields are the settings tests may change.</summary>
    public class State
    {
        public bool Maintenance;
        /// <summary>When set, the master list announces this version name or file size instead of
        /// the zip's own (a server whose list is wrong).</summary>
        public string AnnouncedVersion;
        public long? AnnouncedFileSize;
        public int RequiredAppliVersion = 1;
        public int EnableStage = 240;
        public int InterstitialRatio = 0, MessageInterstitialRatio = 0;
        public int PointMax = 5, PointRecoverSeconds = 1800;
        public int FriendMax = 50, AcceptMax = 50, RequestMax = 50, RecentMax = 20, MonsterListMax = 20;
        public int PiecesPerLeader = 5;
        public int PresentHearts = 10;
        /// <summary>Items a new account starts with, by item id.</summary>
        public Dictionary<int, int> StartItems = new Dictionary<int, int> {
            { Items.JEWEL, 10 }, { Items.CANDY, 3 }, { Items.SMALL_SNACK, 1 }, { Items.LARGE_SNACK, 1 } };
        /// <summary>Price in jewels of each item the shop sells.</summary>
        public Dictionary<int, int> ItemPrices = new Dictionary<int, int> {
            { 1, 5 }, { 2, 2 }, { 3, 3 }, { 4, 3 }, { 5, 3 }, { 6, 3 }, { 7, 5 }, { 8, 2 }, { 9, 1 } };
        /// <summary>The jewel packs that the store sells, by purchase id: how many jewels each gives.</summary>
        public SortedDictionary<string, int> JewelPacks = new SortedDictionary<string, int> { { "1", 10 }, { "2", 50 } };
        /// <summary>Area id (src/AreaID.cs) of each country id (ISO numeric), for the rescue map.</summary>
        public Dictionary<int, int> CountryAreas = new Dictionary<int, int> { { 392, 1 }, { 410, 1 }, { 840, 5 } };

        public readonly Dictionary<int, Account> Users = new Dictionary<int, Account>();
        public readonly Dictionary<string, GameRecord> Games = new Dictionary<string, GameRecord>();
        public readonly List<Message> Messages = new List<Message>();
        public readonly List<Report> Reports = new List<Report>();
        /// <summary>The notice that every player gets, and a maintenance to announce (UTC), if any.</summary>
        public string NoticeTitle = "Welcome", NoticeText = "Thank you for playing. Rescue the monsters of the world!";
        public DateTime? MaintenanceFrom, MaintenanceTo;
        public long NextNewsId = 100;
        int nextUserId = 1;

        public static string NewKey() { return Guid.NewGuid().ToString("N"); }

        public Account CreateAccount(string deviceId)
        {
            var a = new Account {
                UserId = nextUserId++, AuthKey = NewKey(), SecretKey = NewKey().Substring(0, 10),
                DeviceId = deviceId, PointCount = PointMax, PointTime = DateTime.UtcNow
            };
            foreach (var p in StartItems) a.Items[p.Key] = p.Value;
            Users[a.UserId] = a;
            return a;
        }

        public Account ByAuthKey(string key)
        {
            if (string.IsNullOrEmpty(key)) return null;
            return Users.Values.FirstOrDefault(u => u.AuthKey == key);
        }

        public Account ByUserId(int id) { Account a; return Users.TryGetValue(id, out a) ? a : null; }

        /// <summary>Users who sent a pending friend request to this one.</summary>
        public List<Account> Incoming(Account a)
        {
            return Users.Values.Where(u => u.Requesting.Contains(a.UserId)).OrderBy(u => u.UserId).ToList();
        }

        public int UnreadMessages(Account a) { return Messages.Count(m => m.To == a.UserId && !m.Read); }

        /// <summary>Friendship level 1..3 from the hearts each side gave the other.</summary>
        public static int FriendLevel(Account a, Account b)
        {
            int least = Math.Min(a.Hearts(b.UserId), b.Hearts(a.UserId));
            return least < 50 ? 1 : least < 150 ? 2 : 3;
        }

        /// <summary>Adds the points recovered since the last update, one per PointRecoverSeconds.</summary>
        public void RefreshPoints(Account a)
        {
            var now = DateTime.UtcNow;
            if (a.PointCount >= PointMax) { a.PointTime = now; return; }
            int n = (int)((now - a.PointTime).TotalSeconds / PointRecoverSeconds);
            if (n <= 0) return;
            a.PointCount = Math.Min(PointMax, a.PointCount + n);
            a.PointTime = a.PointCount >= PointMax ? now : a.PointTime.AddSeconds((double)n * PointRecoverSeconds);
        }

        public int PointFullSecond(Account a)
        {
            if (a.PointCount >= PointMax) return 0;
            double left = (double)(PointMax - a.PointCount) * PointRecoverSeconds - (DateTime.UtcNow - a.PointTime).TotalSeconds;
            return Math.Max(0, (int)Math.Ceiling(left));
        }

        public void ChangePoints(Account a, int delta)
        {
            RefreshPoints(a);
            if (a.PointCount >= PointMax) a.PointTime = DateTime.UtcNow;
            a.PointCount = Math.Max(0, a.PointCount + delta);
        }

        /// <summary>Equipment unlocked by friend count (10, 30, 60, 100) and, for white, every stage cleared.</summary>
        public Dictionary<string, int> Equipment(Account a)
        {
            int f = a.Friends.Count;
            return new Dictionary<string, int> {
                { "wing", f >= 10 ? 1 : 0 }, { "fang", f >= 30 ? 1 : 0 }, { "tail", f >= 60 ? 1 : 0 },
                { "horn", f >= 100 ? 1 : 0 }, { "white", a.ClearedStages >= EnableStage ? 1 : 0 } };
        }

        /// <summary>Stages the player may start: those cleared and the one after, up to EnableStage.</summary>
        public int OpenStages(Account a) { return Math.Min(EnableStage, a.HighestCleared + 1); }
    }
}
