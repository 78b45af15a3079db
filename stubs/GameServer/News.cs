// Stand-in for the game's server: the news (api_information), computed from the in-memory state.
// Kept items (bonuses, candy sent, level ups, foster monsters) go once read; messages and friend
// requests are news while they are unread or pending; the notice and a maintenance stay.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Api
    {
        const long NoticeId = 1, MaintenanceId = 2, MessageIds = 1000000, RequestIds = 2000000;
        const int MaxBonusCandy = 5;

        /// <summary>The account's news, newest first, the notice last; with grant, today's login bonus
        /// is given first when it is not yet.</summary>
        List<JsonObject> NewsFor(Account a, Call c, bool grant)
        {
            DateTime today = DateTime.UtcNow.Date;
            var list = new List<JsonObject>();
            if (a.LastBonusDay != today) {
                int days = a.LastBonusDay == today.AddDays(-1) ? a.BonusDays + 1 : 1;
                var bonus = new News { Type = days > 1 ? NewsTypes.CONSEQUTIVE_LOGIN_BONUS : NewsTypes.LOGIN_BONUS,
                    Day = days, Count = Math.Min(days, MaxBonusCandy) };
                if (grant) {
                    bonus.Id = s.NextNewsId++;
                    a.LastBonusDay = today;
                    a.BonusDays = days;
                    a.News.Add(bonus);
                } else {
                    list.Add(NewsJson(bonus, c));   // id 0: not given yet
                }
            }
            foreach (var n in a.News.Where(n => !n.Read).OrderByDescending(n => n.Id)) list.Add(NewsJson(n, c));
            foreach (var from in s.Messages.Where(m => m.To == a.UserId && !m.Read).Select(m => m.From).Distinct())
                list.Add(NewsJson(new News { Id = MessageIds + from, Type = NewsTypes.MESSAGE, From = from }, c));
            foreach (var u in s.Incoming(a))
                list.Add(NewsJson(new News { Id = RequestIds + u.UserId, Type = NewsTypes.FRIEND_REQUEST, From = u.UserId }, c));
            if (s.MaintenanceFrom != null && s.MaintenanceTo != null)
                list.Add(NewsJson(new News { Id = MaintenanceId, Type = NewsTypes.MAINTENANCE }, c));
            list.Add(NewsJson(new News { Id = NoticeId, Type = NewsTypes.NOTICE }, c));
            return list;
        }

        JsonObject NewsJson(News n, Call c)
        {
            var o = new JsonObject { ["id"] = n.Id, ["type"] = n.Type, ["count"] = n.Count, ["day"] = n.Day, ["monster_id"] = n.MonsterId };
            var from = s.ByUserId(n.From);
            if (from != null) {
                o["user_id"] = from.UserId;
                o["nick_name"] = from.NickName;
                o["photo_url"] = from.Photo == null ? "" : c.BaseUrl + "photo/" + from.UserId;
            }
            if (n.Type == NewsTypes.NOTICE) { o["title"] = s.NoticeTitle; o["message"] = s.NoticeText; }
            if (n.Type == NewsTypes.MAINTENANCE) {
                o["from"] = s.MaintenanceFrom.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                o["to"] = s.MaintenanceTo.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return o;
        }

        /// <summary>Whether the account has news besides the notice, which the top screen marks.</summary>
        bool HasNews(Account a, Call c)
        {
            return NewsFor(a, c, false).Any(o => (int)o["type"] != NewsTypes.NOTICE);
        }

        ApiResult Information(Call c)
        {
            var list = new JsonArray();
            foreach (var o in NewsFor(c.Me, c, true)) list.Add(o);
            return Ok(list);
        }

        /// <summary>Reads one item: a login bonus gives its candy. An item that is gone answers an
        /// empty object.</summary>
        ApiResult InformationDetail(Call c)
        {
            long id;
            long.TryParse(c.Str("id"), NumberStyles.Integer, CultureInfo.InvariantCulture, out id);
            var kept = c.Me.News.FirstOrDefault(n => n.Id == id && !n.Read);
            if (kept != null) {
                kept.Read = true;
                if (kept.Type == NewsTypes.LOGIN_BONUS || kept.Type == NewsTypes.CONSEQUTIVE_LOGIN_BONUS) c.Me.Add(Items.CANDY, kept.Count);
                return Ok(NewsJson(kept, c));
            }
            var item = NewsFor(c.Me, c, false).FirstOrDefault(o => (long)o["id"] == id);
            return Ok(item == null ? null : (JsonNode)item.DeepClone());
        }

        /// <summary>A friendship level rose: the giver hears of it and fosters the friend's monster.</summary>
        void FriendLevelUp(Account giver, Account friend)
        {
            giver.News.Add(new News { Id = s.NextNewsId++, Type = NewsTypes.FRIEND_LEVEL_UP, From = friend.UserId });
            giver.News.Add(new News { Id = s.NextNewsId++, Type = NewsTypes.SATOGO_GET, From = friend.UserId, MonsterId = friend.MonsterId });
            giver.AddToBook(friend.MonsterId);
        }
    }
}
