// Stand-in for the game's server: the API routes under /v1.1/, each computing its answer from the
// request's form fields and the in-memory State.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class ApiResult
    {
        public int Status;
        public JsonNode Data;
        public ApiResult(int status, JsonNode data) { Status = status; Data = data ?? new JsonObject(); }
    }

    /// <summary>One API call: the caller's account (when signed in), its form and the server's base url.</summary>
    public class Call
    {
        public State S;
        public Account Me;
        public Dictionary<string, string> Form;
        public string BaseUrl;
        public string Arg;   // the path segment after the route, e.g. the stage id

        public string Str(string name) { string v; return Form.TryGetValue(name, out v) ? v : null; }
        public int Int(string name, int def = 0)
        {
            int v;
            return int.TryParse(Str(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def;
        }
        /// <summary>A ":"- or ","-joined list of ints, as the game sends use_item and gained_item.</summary>
        public List<int> Ints(string name)
        {
            var list = new List<int>();
            foreach (var part in (Str(name) ?? "").Split(new[] { ':', ',' }, StringSplitOptions.RemoveEmptyEntries)) {
                int v;
                if (int.TryParse(part, out v)) list.Add(v);
            }
            return list;
        }
    }

    public partial class Api
    {
        const string API_VER = "v1.1/";

        readonly State s;
        readonly MasterFiles master;
        readonly Dictionary<string, Func<Call, ApiResult>> routes = new Dictionary<string, Func<Call, ApiResult>>();
        readonly HashSet<string> open = new HashSet<string> { "api_master", "api_login/start", "api_login/linkage", "api_get_start_monster" };

        public Api(State state, MasterFiles masterFiles)
        {
            s = state;
            master = masterFiles;
            routes["api_master"] = MasterInfo;
            routes["api_login/start"] = LoginStart;
            routes["api_login/linkage"] = LoginLinkage;
            routes["api_login/secret"] = c => Ok(new JsonObject { ["secret_key"] = c.Me.SecretKey });
            routes["api_set_profile"] = SetProfile;
            routes["api_get_user_data"] = c => Ok(UserData(c.Me, c));
            routes["api_get_start_monster"] = StartMonsters;
            routes["api_get_user_mission"] = UserMissions;
            routes["api_game_start"] = GameStart;
            routes["api_game_start/stage"] = c => StageStart(c, true);
            routes["api_game_start/json"] = c => StageStart(c, false);
            routes["api_set_game_score"] = SetScore;
            routes["api_game_recover_stamina"] = RecoverStamina;   // for an ad watched on the result
            routes["api_game_recover_stamina/friend"] = RecoverStamina;   // for friends invited
            routes["api_friend"] = FriendLists;
            routes["api_friend/detail"] = FriendDetail;
            routes["api_friend/request"] = FriendAsk;
            routes["api_friend/accept"] = FriendAccept;
            routes["api_friend/cancel"] = c => WithUser(c, u => c.Me.Requesting.Remove(u.UserId) ? Ok() : Fail(Status.NG));
            routes["api_friend/drop"] = FriendDelete;   // the friend profile's unfriend
            routes["api_friend/delete"] = FriendDelete;
            routes["api_favorite/add"] = Favorite;
            routes["api_black/send"] = Black;
            routes["api_shop"] = c => Ok(new JsonArray(s.JewelPacks.Select(p => (JsonNode)new JsonObject {
                ["purchase_id"] = p.Key, ["product_id"] = "jewel_" + p.Value, ["amount"] = p.Value }).ToArray()));
            routes["api_shop/buy"] = Buy;
            routes["api_collection"] = Collection;
            routes["api_item/apply"] = Apply;
            routes["api_push/set_device"] = SetDevice;
            routes["api_present/send"] = Present;
            routes["api_message"] = Messages;
            routes["api_message/send"] = SendMessage;
            routes["api_equip"] = Equip;
            routes["api_gps/set_geo"] = SetGeo;
            routes["api_information"] = Information;
            routes["api_information/detail"] = InformationDetail;
        }

        /// <summary>Answers one request path (without the leading "/"); null when no route matches.</summary>
        public ApiResult Handle(string path, Dictionary<string, string> form, string baseUrl)
        {
            while (path.StartsWith(API_VER)) path = path.Substring(API_VER.Length);
            path = path.Trim('/');
            string route = path, arg = null;
            foreach (var prefix in new[] { "api_game_start/stage/", "api_game_start/json/" }) {
                if (path.StartsWith(prefix)) { route = prefix.TrimEnd('/'); arg = path.Substring(prefix.Length); }
            }
            Func<Call, ApiResult> handler;
            if (!routes.TryGetValue(route, out handler)) return null;
            var call = new Call { S = s, Form = form, BaseUrl = baseUrl, Arg = arg, Me = s.ByAuthKey(form.TryGetValue("auth_key", out var k) ? k : null) };
            if (call.Me == null && !open.Contains(route)) return Fail(Status.AUTH_ERROR);
            if (call.Me != null) s.RefreshPoints(call.Me);
            return handler(call);
        }

        static ApiResult Ok(JsonNode data = null) { return new ApiResult(Status.OK, data); }
        static ApiResult Fail(int status) { return new ApiResult(status, null); }

        // ---------------------------------------------------------------- shapes

        /// <summary>A user as DataUtils.GetUserFromJSON reads it, seen by viewer.</summary>
        JsonObject UserJson(Account u, Account viewer, Call c)
        {
            var o = new JsonObject {
                ["user_id"] = u.UserId, ["nick_name"] = u.NickName, ["sex"] = u.Sex, ["birthday"] = u.Birthday,
                ["country"] = u.Country, ["monster_id"] = u.MonsterId,
                ["photo_url"] = u.Photo == null ? "" : c.BaseUrl + "photo/" + u.UserId,
                ["equip"] = u.Equip,
            };
            if (viewer != null && viewer != u) {
                o["heart"] = State.FriendLevel(viewer, u);
                o["favorite"] = viewer.Favorites.Contains(u.UserId) ? 1 : 0;
            }
            return o;
        }

        JsonArray UsersJson(IEnumerable<int> ids, Account viewer, Call c)
        {
            var a = new JsonArray();
            foreach (var id in ids) {
                var u = s.ByUserId(id);
                if (u != null) a.Add(UserJson(u, viewer, c));
            }
            return a;
        }

        static JsonArray ItemsJson(Account a)
        {
            var arr = new JsonArray();
            foreach (var p in a.Items) arr.Add(new JsonObject { ["item_id"] = p.Key, ["count"] = p.Value });
            return arr;
        }

        /// <summary>The player's data as GetUserDataFromJSON reads it, with "item" and "new_flg" beside.</summary>
        JsonObject UserData(Account a, Call c)
        {
            var o = UserJson(a, null, c);
            o["user_level"] = 1 + a.ClearedStages / 10;
            o["stage_count"] = a.ClearedStages;
            o["friend_count"] = a.Friends.Count;
            o["point_max"] = s.PointMax;
            o["point_count"] = a.PointCount;
            o["point_full_second"] = s.PointFullSecond(a);
            o["favorite_movie"] = a.FavoriteMovie;
            o["comment"] = a.Comment;
            var eq = new JsonObject();
            foreach (var p in s.Equipment(a)) eq[p.Key] = p.Value;
            o["equipment"] = eq;
            o["item"] = ItemsJson(a);
            o["new_flg"] = new JsonObject {
                ["game"] = 0, ["info"] = HasNews(a, c) ? 1 : 0, ["shop"] = 0,
                ["collection"] = a.NewCollection ? 1 : 0,
                ["friend"] = s.Incoming(a).Count > 0 || s.UnreadMessages(a) > 0 ? 1 : 0,
            };
            return o;
        }

        ApiResult WithUser(Call c, Func<Account, ApiResult> f)
        {
            int id = c.Int("user_id");
            if (id == c.Me.UserId) return Fail(Status.MYSELF);
            var u = s.ByUserId(id);
            return u == null ? Fail(Status.NO_USER) : f(u);
        }

        // ---------------------------------------------------------------- master and login

        ApiResult MasterInfo(Call c)
        {
            var list = new JsonArray();
            foreach (var z in master.Zips) {
                list.Add(new JsonObject {
                    ["version"] = s.AnnouncedVersion ?? z.Version,
                    ["zip_url"] = c.BaseUrl + "master/" + z.Version + ".zip",
                    ["file_size"] = s.AnnouncedFileSize ?? z.Bytes.Length });
            }
            return Ok(new JsonObject {
                ["api_url"] = c.BaseUrl + API_VER,
                ["required_appli_version"] = s.RequiredAppliVersion,
                ["maintenance"] = s.Maintenance ? 1 : 0,
                ["enable_stage"] = s.EnableStage,
                ["interstitial_ratio"] = s.InterstitialRatio,
                ["message_interstitial_ratio"] = s.MessageInterstitialRatio,
                ["master"] = list,
            });
        }

        ApiResult LoginStart(Call c)
        {
            var a = s.CreateAccount(c.Str("device_id"));
            return Ok(new JsonObject { ["user_id"] = a.UserId, ["auth_key"] = a.AuthKey, ["secret_key"] = a.SecretKey });
        }

        /// <summary>Account transfer: the secret key moves the account to this device with a new auth key.</summary>
        ApiResult LoginLinkage(Call c)
        {
            string secret = c.Str("secret_key");
            var a = string.IsNullOrEmpty(secret) ? null : s.Users.Values.FirstOrDefault(u => u.SecretKey == secret);
            if (a == null) return Fail(Status.NO_USER);
            a.AuthKey = State.NewKey();
            a.DeviceId = c.Str("device_id") ?? a.DeviceId;
            return Ok(new JsonObject { ["user_id"] = a.UserId, ["auth_key"] = a.AuthKey });
        }

        ApiResult SetProfile(Call c)
        {
            var a = c.Me;
            string nick = c.Str("nick_name") ?? (a.HasProfile ? a.NickName : null);
            int sex = c.Int("sex", a.Sex);
            string birthday = c.Str("birthday") ?? a.Birthday;
            string photo = c.Str("photo");
            if (string.IsNullOrWhiteSpace(nick) || (sex != 1 && sex != 2)) return Fail(Status.NG);
            if (birthday.Length > 0 && (birthday.Length != 8 || !birthday.All(char.IsDigit))) return Fail(Status.NG);
            if (!string.IsNullOrEmpty(photo)) {
                try { Convert.FromBase64String(photo); } catch (FormatException) { return Fail(Status.NG); }
                a.Photo = photo;
            }
            int monster = c.Int("monster_id", a.MonsterId);
            if (monster != a.MonsterId) a.AddToBook(monster);
            a.NickName = nick;
            a.Sex = sex;
            a.Birthday = birthday;
            a.Country = c.Int("country", a.Country);
            a.MonsterId = monster;
            a.FavoriteMovie = c.Str("favorite_movie") ?? a.FavoriteMovie;
            a.Comment = c.Str("comment") ?? a.Comment;
            a.HasProfile = true;
            return Ok(UserData(a, c));
        }

        // The five families a player may start with (attribute 1..5), male and female ids.
        static readonly int[][] StartFamilies = { new[] { 100, 130 }, new[] { 97, 127 }, new[] { 98, 128 }, new[] { 99, 129 }, new[] { 101, 131 } };
        // The leaders won with monster pieces: tokage, elephant, snail, kaze; male then female.
        static readonly int[] Leaders = { 1, 2, 3, 4, 25, 26, 27, 28 };

        /// <summary>The start monsters; the family fewest players have chosen is recommended.</summary>
        ApiResult StartMonsters(Call c)
        {
            var taken = StartFamilies.Select(f => s.Users.Values.Count(u => f.Contains(u.MonsterId))).ToList();
            int recommended = taken.IndexOf(taken.Min());
            var list = new JsonArray();
            for (int i = 0; i < StartFamilies.Length; i++) {
                for (int sex = 1; sex <= 2; sex++) {
                    list.Add(new JsonObject {
                        ["monster_id"] = StartFamilies[i][sex - 1], ["monster_sex"] = sex, ["monster_type"] = i + 1,
                        ["attribute"] = i + 1, ["rare"] = 1, ["osusume_flg"] = i == recommended ? 1 : 0 });
                }
            }
            return Ok(new JsonObject { ["monster"] = list });
        }

        // ---------------------------------------------------------------- stages and games

        /// <summary>One mission per open stage, keyed by stage id in stage order.</summary>
        ApiResult UserMissions(Call c)
        {
            var o = new JsonObject();
            for (int id = 1; id <= s.OpenStages(c.Me); id++) {
                Mission m;
                c.Me.Missions.TryGetValue(id, out m);
                m = m ?? new Mission();
                o[id.ToString()] = new JsonObject {
                    ["stage_id"] = id, ["result"] = m.Result, ["best_score"] = m.BestScore, ["play"] = m.Play,
                    ["piece_flg"] = m.PieceFlg, ["best_rank"] = m.BestRank };
            }
            return Ok(o);
        }

        /// <summary>Other players in the order they are offered: friends, helpers, then the rest.</summary>
        List<Account> Others(Account me)
        {
            return me.Friends.Concat(me.Recent).Concat(s.Users.Keys.OrderBy(id => id)).Distinct()
                .Select(s.ByUserId).Where(u => u != null && u != me && u.HasProfile && !me.Blocked.Contains(u.UserId)).ToList();
        }

        /// <summary>A new game: a target to rescue (the next player in turn), helpers and history.</summary>
        ApiResult GameStart(Call c)
        {
            var me = c.Me;
            bool itemReload = c.Int("user_reload") != 0;
            if (itemReload) {
                if (me.Count(Items.RELOAD) <= 0) return Fail(Status.NO_ITEM);
                me.Add(Items.RELOAD, -1);
            }
            var candidates = Others(me).OrderBy(u => u.UserId).ToList();
            Account target = me;   // alone on the server: the player's own monster is the target
            if (candidates.Count > 0) {
                target = candidates.FirstOrDefault(u => u.UserId > me.LastTargetId) ?? candidates[0];
            }
            me.LastTargetId = target.UserId;
            var game = new GameRecord { Key = State.NewKey(), UserId = me.UserId, TargetId = target.UserId };
            s.Games[game.Key] = game;
            return Ok(new JsonObject {
                ["game_key"] = game.Key,
                ["target"] = UserJson(target, me, c),
                ["history"] = UsersJson(me.Recent, me, c),
                ["monster"] = UsersJson(Others(me).Take(s.MonsterListMax).Select(u => u.UserId), me, c),
            });
        }

        GameRecord MyGame(Call c)
        {
            GameRecord g;
            string key = c.Str("game_key");
            return key != null && s.Games.TryGetValue(key, out g) && g.UserId == c.Me.UserId ? g : null;
        }

        /// <summary>api_game_start/stage/ID/ (depart: spends a point and the items) and api_game_start/json/ID/ (preview).</summary>
        ApiResult StageStart(Call c, bool depart)
        {
            var me = c.Me;
            var game = MyGame(c);
            int stage;
            if (game == null || !int.TryParse(c.Arg, out stage) || stage < 1 || stage > s.OpenStages(me)) return Fail(Status.NG);
            if (depart) {
                var use = c.Ints("use_item");
                foreach (var g in use.GroupBy(i => i)) {
                    if (me.Count(g.Key) < g.Count()) return Fail(Status.NO_ITEM);
                }
                var helpers = new List<int>();
                foreach (var pair in (c.Str("user_monster") ?? "").Split(':', StringSplitOptions.RemoveEmptyEntries)) {
                    int uid;
                    if (!int.TryParse(pair.Split('_')[0], out uid) || s.ByUserId(uid) == null) return Fail(Status.NO_USER);
                    if (uid != me.UserId && !helpers.Contains(uid)) helpers.Add(uid);
                }
                if (me.PointCount <= 0) return Fail(Status.NG);
                s.ChangePoints(me, -1);
                foreach (var id in use) me.Add(id, -1);
                foreach (var uid in helpers) {
                    var h = s.ByUserId(uid);
                    h.HeartsGiven[me.UserId] = h.Hearts(me.UserId) + 1;
                    AddRecent(me, uid);
                }
                game.StageId = stage;   // departing again with the same key plays it again
                game.Scored = false;
                game.Helpers = helpers;
                Mission m;
                if (!me.Missions.TryGetValue(stage, out m)) me.Missions[stage] = m = new Mission();
                m.Play++;
            }
            return Ok(new JsonObject { ["stage_floor_json"] = stage });
        }

        /// <summary>One point back, once a game.</summary>
        ApiResult RecoverStamina(Call c)
        {
            var game = MyGame(c);
            if (game == null || game.StaminaRecovered) return Fail(Status.NG);
            game.StaminaRecovered = true;
            s.ChangePoints(c.Me, 1);
            return Ok(new JsonObject { ["point_count"] = c.Me.PointCount, ["point_max"] = s.PointMax, ["point_full_second"] = s.PointFullSecond(c.Me) });
        }

        void AddRecent(Account a, int userId)
        {
            a.Recent.Remove(userId);
            a.Recent.Insert(0, userId);
            if (a.Recent.Count > s.RecentMax) a.Recent.RemoveRange(s.RecentMax, a.Recent.Count - s.RecentMax);
        }

        /// <summary>Stars for a result: none for a loss, one for a boosted clear, else by score.</summary>
        static int Rank(bool clear, bool boost, int score)
        {
            if (!clear) return 0;
            if (boost) return 1;
            return score >= 10000 ? 3 : score >= 5000 ? 2 : 1;
        }

        ApiResult SetScore(Call c)
        {
            var me = c.Me;
            var game = MyGame(c);
            // The boost flag and the gained items are also read under the names "open_battle_detail" and "item".
            bool clear = c.Int("result") != 0, boost = c.Int("use_boost", c.Int("open_battle_detail")) != 0;
            // A game is scored once, but a boosted clear may follow its recorded loss.
            if (game == null || game.StageId == 0 || (game.Scored && !(boost && !game.Won))) return Fail(Status.NG);
            var gainedIds = c.Ints(c.Str("gained_item") != null ? "gained_item" : "item");
            int score = Math.Max(0, c.Int("score"));
            if (boost && me.Count(Items.MIRACLE_CLEAR) <= 0) return Fail(Status.NO_ITEM);
            if (boost) me.Add(Items.MIRACLE_CLEAR, -1);
            game.Scored = true;
            game.Won = clear;
            game.Score = score;
            int rank = Rank(clear, boost, score);
            var m = me.Missions[game.StageId];
            var gained = new JsonArray();
            int gainedMonster = 0;
            var data = new JsonObject();
            if (clear) {
                m.Result = 1;
                m.BestScore = Math.Max(m.BestScore, score);
                m.BestRank = Math.Max(m.BestRank, rank);
                m.PieceFlg |= c.Int("piece_flg");
                me.Coins += Math.Max(0, c.Int("gained_coin"));
                foreach (var g in gainedIds.Where(i => i > 0 && i <= Items.LAST).GroupBy(i => i)) {
                    me.Add(g.Key, g.Count());
                    gained.Add(new JsonObject { ["item_id"] = g.Key, ["count"] = g.Count() });
                }
                if (me.Count(Items.PIECE_MONSTER) >= s.PiecesPerLeader) {
                    gainedMonster = Leaders.OrderBy(id => (id < 25 ? 1 : 2) == me.Sex ? 0 : 1).FirstOrDefault(id => !me.Book.ContainsKey(id));
                    if (gainedMonster != 0) {
                        me.Add(Items.PIECE_MONSTER, -s.PiecesPerLeader);
                        me.AddToBook(gainedMonster);
                    }
                }
                var target = s.ByUserId(game.TargetId);
                if (target != null && target != me) {
                    AddRecent(target, me.UserId);
                    me.AddToBook(target.MonsterId);
                    if (!me.RescuedCountries.Contains(target.Country)) {
                        me.RescuedCountries.Add(target.Country);
                        me.NewCountry = target.Country;
                    }
                    data["rescued_friend"] = UserJson(target, me, c);
                }
            }
            data["score"] = score;
            data["best_score"] = m.BestScore;
            data["rank"] = rank;
            data["gained_item"] = gained;
            data["gained_monster"] = gainedMonster;
            data["item"] = ItemsJson(me);
            return Ok(data);
        }

        // ---------------------------------------------------------------- friends

        ApiResult FriendLists(Call c)
        {
            var me = c.Me;
            var areas = new JsonArray();
            foreach (var g in me.RescuedCountries.Where(s.CountryAreas.ContainsKey).GroupBy(id => s.CountryAreas[id]).OrderBy(g => g.Key)) {
                areas.Add(new JsonObject { ["area_id"] = g.Key, ["country_id"] = new JsonArray(g.Select(id => (JsonNode)id).ToArray()) });
            }
            var data = new JsonObject {
                ["friend"] = UsersJson(me.Friends, me, c),
                ["request"] = UsersJson(me.Requesting, me, c),
                ["accept"] = UsersJson(s.Incoming(me).Select(u => u.UserId), me, c),
                ["recent"] = UsersJson(me.Recent, me, c),
                ["friend_max"] = s.FriendMax, ["accept_max"] = s.AcceptMax,
                ["request_max"] = s.RequestMax, ["recent_max"] = s.RecentMax,
                ["map"] = new JsonObject { ["area"] = areas, ["new"] = me.NewCountry },
            };
            me.NewCountry = 0;
            return Ok(data);
        }

        ApiResult FriendDetail(Call c)
        {
            var me = c.Me;
            var u = s.ByUserId(c.Int("user_id"));
            if (u == null) return Fail(Status.NO_USER);
            var o = UserJson(u, me, c);
            int level = u == me ? 1 : State.FriendLevel(me, u);
            o["favorite_movie"] = u.FavoriteMovie;
            o["comment"] = u.Comment;
            o["heart"] = level;
            o["heart_max"] = 3;
            o["level"] = level;
            o["heart_me"] = me.Hearts(u.UserId);       // hearts the caller gave this user
            o["heart_friend"] = u.Hearts(me.UserId);   // hearts this user gave the caller
            o["km"] = Distance(me, u);
            return Ok(o);
        }

        static int Distance(Account a, Account b)
        {
            if (a.Lat == null || b.Lat == null) return -1;
            double r = Math.PI / 180, dLat = (b.Lat.Value - a.Lat.Value) * r, dLon = (b.Lon.Value - a.Lon.Value) * r;
            double h = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(a.Lat.Value * r) * Math.Cos(b.Lat.Value * r) * Math.Pow(Math.Sin(dLon / 2), 2);
            return (int)Math.Round(2 * 6371 * Math.Asin(Math.Min(1, Math.Sqrt(h))));
        }

        ApiResult MakeFriends(Account a, Account b)
        {
            if (a.Friends.Count >= s.FriendMax || b.Friends.Count >= s.FriendMax) return Fail(Status.OVER_LIMIT);
            a.Requesting.Remove(b.UserId);
            b.Requesting.Remove(a.UserId);
            a.Friends.Add(b.UserId);
            b.Friends.Add(a.UserId);
            return Ok();
        }

        ApiResult FriendAsk(Call c)
        {
            var me = c.Me;
            return WithUser(c, u => {
                if (me.Friends.Contains(u.UserId) || me.Requesting.Contains(u.UserId)) return Fail(Status.NG);
                if (u.Requesting.Contains(me.UserId)) return MakeFriends(me, u);
                if (me.Requesting.Count >= s.RequestMax || s.Incoming(u).Count >= s.AcceptMax) return Fail(Status.OVER_LIMIT);
                me.Requesting.Add(u.UserId);
                return Ok();
            });
        }

        ApiResult FriendAccept(Call c)
        {
            return WithUser(c, u => u.Requesting.Contains(c.Me.UserId) ? MakeFriends(c.Me, u) : Fail(Status.NG));
        }

        ApiResult FriendDelete(Call c)
        {
            return WithUser(c, u => {
                if (!c.Me.Friends.Remove(u.UserId)) return Fail(Status.NG);
                u.Friends.Remove(c.Me.UserId);
                c.Me.Favorites.Remove(u.UserId);
                u.Favorites.Remove(c.Me.UserId);
                return Ok();
            });
        }

        ApiResult Favorite(Call c)
        {
            return WithUser(c, u => {
                if (c.Int("favorite") != 0) c.Me.Favorites.Add(u.UserId); else c.Me.Favorites.Remove(u.UserId);
                return Ok();
            });
        }

        ApiResult Black(Call c)
        {
            return WithUser(c, u => {
                s.Reports.Add(new Report { From = c.Me.UserId, To = u.UserId, Reason = c.Str("message") ?? "" });
                c.Me.Blocked.Add(u.UserId);
                return Ok();
            });
        }

        ApiResult Present(Call c)
        {
            return WithUser(c, u => {
                if (!c.Me.Friends.Contains(u.UserId)) return Fail(Status.NG);
                if (c.Me.Count(Items.CANDY) <= 0) return Fail(Status.NO_ITEM);
                c.Me.Add(Items.CANDY, -1);
                int level = State.FriendLevel(c.Me, u);
                c.Me.HeartsGiven[u.UserId] = c.Me.Hearts(u.UserId) + s.PresentHearts;
                u.News.Add(new News { Id = s.NextNewsId++, Type = NewsTypes.CANDY_SENT, From = c.Me.UserId, Count = 1 });
                if (State.FriendLevel(c.Me, u) > level) FriendLevelUp(c.Me, u);
                return Ok(ItemsJson(c.Me));
            });
        }

        ApiResult Messages(Call c)
        {
            return WithUser(c, u => {
                if (!c.Me.Friends.Contains(u.UserId)) return Fail(Status.NG);
                var list = new JsonArray();
                foreach (var m in s.Messages.Where(m => (m.From == c.Me.UserId && m.To == u.UserId) || (m.From == u.UserId && m.To == c.Me.UserId))) {
                    list.Add(new JsonObject {
                        ["message"] = m.Text, ["message_date"] = m.Date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                        ["new_flg"] = m.To == c.Me.UserId && !m.Read ? 1 : 0, ["user_id"] = m.From });
                    if (m.To == c.Me.UserId) m.Read = true;
                }
                return Ok(new JsonObject { ["message"] = list });
            });
        }

        ApiResult SendMessage(Call c)
        {
            return WithUser(c, u => {
                string text = c.Str("message");
                if (!c.Me.Friends.Contains(u.UserId) || string.IsNullOrWhiteSpace(text)) return Fail(Status.NG);
                s.Messages.Add(new Message { From = c.Me.UserId, To = u.UserId, Text = text, Date = DateTime.UtcNow });
                return Ok();
            });
        }

        // ---------------------------------------------------------------- items and the rest

        ApiResult Buy(Call c)
        {
            var me = c.Me;
            int id = c.Int("item_id"), price;
            if (!s.ItemPrices.TryGetValue(id, out price)) return Fail(Status.NO_ITEM);
            if (me.Count(Items.JEWEL) < price) return Fail(Status.NO_JEWEL);
            me.Add(Items.JEWEL, -price);
            me.Add(id, 1);
            return Ok(ItemsJson(me));
        }

        /// <summary>api_item/apply/: item_id 1 eats a small snack (+1 point), 5 a large one (+point_max).</summary>
        ApiResult Apply(Call c)
        {
            var me = c.Me;
            int id = c.Int("item_id");
            int snack = id == 1 ? Items.SMALL_SNACK : id == 5 ? Items.LARGE_SNACK : 0;
            if (snack == 0 || me.Count(snack) <= 0) return Fail(Status.NO_ITEM);
            me.Add(snack, -1);
            s.ChangePoints(me, id == 1 ? 1 : Math.Max(0, s.PointMax - me.PointCount));
            return Ok(new JsonObject {
                ["point_count"] = me.PointCount, ["point_max"] = s.PointMax,
                ["point_full_second"] = s.PointFullSecond(me), ["item"] = ItemsJson(me) });
        }

        ApiResult Collection(Call c)
        {
            var book = new JsonArray();
            foreach (var p in c.Me.Book) book.Add(new JsonObject { ["monster_id"] = p.Key, ["open"] = 1, ["count"] = p.Value });
            c.Me.NewCollection = false;
            return Ok(new JsonObject { ["book"] = book });
        }

        ApiResult SetDevice(Call c)
        {
            c.Me.DeviceToken = c.Str("device_token") ?? c.Me.DeviceToken;
            c.Me.DeviceType = c.Str("device_type") ?? c.Me.DeviceType;
            return Ok();
        }

        static readonly string[] EquipNames = { "none", "wing", "fang", "tail", "horn", "white" };

        /// <summary>api_equip/: equip is a name ("wing") or an Equipment.Type number; it must be unlocked.</summary>
        ApiResult Equip(Call c)
        {
            string v = (c.Str("equip") ?? "").ToLowerInvariant();
            int n;
            if (int.TryParse(v, out n) && n >= 0 && n < EquipNames.Length) v = EquipNames[n];
            if (!EquipNames.Contains(v)) return Fail(Status.NG);
            if (v != "none" && s.Equipment(c.Me)[v] == 0) return Fail(Status.NO_ITEM);
            c.Me.Equip = v;
            return Ok();
        }

        ApiResult SetGeo(Call c)
        {
            double lat, lon;
            if (!double.TryParse(c.Str("lat"), NumberStyles.Float, CultureInfo.InvariantCulture, out lat) ||
                !double.TryParse(c.Str("lon"), NumberStyles.Float, CultureInfo.InvariantCulture, out lon)) return Fail(Status.NG);
            c.Me.Lat = lat;
            c.Me.Lon = lon;
            return Ok();
        }
    }
}
