// Stand-in for the game server's friend, union and trumpet actions: friendships and unions between the players it keeps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Union
    {
        public int Id, Icon, Type, MinLv;
        public string Name, Notice;             // Notice: base64 UTF-8, as the client sends and reads it
        public bool CountAdded;                 // a member has bought the members an extra boss fight
        public readonly List<Player> Members = new List<Player>();
    }

    public partial class Player
    {
        public readonly List<int> Friends = new List<int>(), Invites = new List<int>();   // world ids
        public readonly Dictionary<int, int> StaWaiting = new Dictionary<int, int>(), StaSent = new Dictionary<int, int>();   // per friend
        public int FriendExtends;
        public Union Union;
        public int UnionJob, UnionCoin, WorshipCoin, Worshipped, BattleCount;   // UnionJob: 0 member, 1 core, 2 leader
        public Union LeftUnion;
        public long LeftAt, LastLogin = Now();
    }

    public partial class GameRequests
    {
        const int StaGift = 1, StaGiftsADay = 1;        // stamina a friend's gift gives; gifts to each friend a day
        const int WorshipSta = 1, WorshipCoin = 10;     // a worship gives the worshipper stamina and the worshipped coin
        const int UnionBossDamage = 100;                // damage to the union boss for one union coin
        const int TrumpetTemplate = 99001, TrumpetItem = 1092;   // the broadcast row of a player's trumpet message; the trumpet item
        readonly List<Union> unions = new List<Union>();
        int nextUnionId = 1, lastBroadcast;

        partial void AddSocial()
        {
            actions["friend.init"] = (p, a, res) => {
                res["friends"] = p.Friends.Select(id => FriendEntry(p, Other(id))).ToList();
                res["invites"] = p.Invites.Select(id => WorldPlayer(Other(id))).ToList();
                res["maxCount"] = FriendMax(p);
                res["extendTimes"] = p.FriendExtends;
                res["staMax"] = StaGiftsADay;
                return 0; };
            actions["friend.invite"] = (p, a, res) => {
                Player o = Other(a);
                if (o == null || o == p || o.Role == 0) return 1;
                if (p.Friends.Contains(o.Id)) return 2;
                if (p.Friends.Count >= FriendMax(p) || o.Friends.Count >= FriendMax(o)) return 3;
                if (!o.Invites.Contains(p.Id)) { o.Invites.Add(p.Id); o.Push("friendInvite", WorldPlayer(p)); }
                return 0; };
            actions["friend.processinvitation"] = (p, a, res) => {
                string[] v = a.Split(',');
                Player o = Other(v[0]);
                if (o == null || !p.Invites.Remove(o.Id)) return 1;
                if (v[1] != "1") return 0;
                if (p.Friends.Count >= FriendMax(p) || o.Friends.Count >= FriendMax(o)) return 3;
                p.Friends.Add(o.Id); o.Friends.Add(p.Id);
                res["friend"] = FriendEntry(p, o);
                o.Push("friendAdd", FriendEntry(o, p));
                return 0; };
            actions["friend.delete"] = (p, a, res) => {
                Player o = Other(a);
                if (o == null || !p.Friends.Remove(o.Id)) return 1;
                o.Friends.Remove(p.Id);
                o.Push("friendDelete", new Dictionary<string, object> { ["id"] = p.Id });
                return 0; };
            actions["friend.presentsta"] = (p, a, res) => {
                Player o = Other(a);
                if (o == null || !p.Friends.Contains(o.Id)) return 1;
                if (p.StaSent.GetValueOrDefault(o.Id) >= StaGiftsADay) return 2;
                p.StaSent[o.Id] = p.StaSent.GetValueOrDefault(o.Id) + 1;
                o.StaWaiting[p.Id] = o.StaWaiting.GetValueOrDefault(p.Id) + 1;
                o.Push("friendSta", new Dictionary<string, object> { ["id"] = p.Id, ["pullSta"] = o.StaWaiting[p.Id] });
                return 0; };
            actions["friend.receivesta"] = (p, a, res) => {
                Player o = Other(a);
                if (o == null || p.StaWaiting.GetValueOrDefault(o.Id) <= 0) return 1;
                p.StaWaiting[o.Id]--;
                p.Sta += StaGift;
                return 0; };
            actions["friend.extendmaxcount"] = (p, a, res) => {
                var buy = config.Mixed(7)["friendMax"]["buy"];
                int cost = (int)buy["price"]["base"] + (int)buy["price"]["delta"] * (p.FriendExtends + 1);
                if (p.FriendExtends >= (int)buy["max"]) return 1;
                if (p.Diamond < cost) return 2;
                p.Diamond -= cost;
                p.FriendExtends++;
                res["maxCount"] = FriendMax(p);
                return 0; };

            actions["union.init"] = (p, a, res) => {
                res["is_join"] = p.Union == null ? 0 : 1;
                if (p.Union != null) { p.Push("union", UnionJson(p.Union, true)); p.Push("playerUnion", PlayerUnion(p)); }
                else p.Push("worldUnion", new Dictionary<string, object> { ["canJoin"] = CanJoin(p) });
                return 0; };
            actions["union.randunions"] = (p, a, res) => { p.Push("worldUnion", new Dictionary<string, object> { ["canJoin"] = CanJoin(p) }); return 0; };
            actions["union.find"] = (p, a, res) => {
                res["unions"] = unions.Where(u => u.Id.ToString() == a).Select(u => UnionJson(u, false)).ToList();
                return 0; };
            // name,iconId,condition,param,declaration: 1 in a union already, below the level or short of diamonds; 2 name taken
            actions["union.create"] = (p, a, res) => {
                string[] v = a.Split(',');
                var cfg = config.Mixed(19);
                if (p.Union != null || p.Level < (int)cfg["create_lvl"] || p.Diamond < (int)cfg["create_need"]) return 1;
                if (unions.Any(u => u.Name == v[0])) return 2;
                p.Diamond -= (int)cfg["create_need"];
                var n = new Union { Id = nextUnionId++, Name = v[0], Icon = int.Parse(v[1]), Type = int.Parse(v[2]), MinLv = int.Parse(v[3]), Notice = v[4] };
                unions.Add(n);
                Enter(p, n, 2);
                return 0; };
            // 1 in a union, 2 full, 3 below its level, 5 no such union; 6/7 hours after leaving that union / any union
            actions["union.join"] = (p, a, res) => {
                Union u = unions.FirstOrDefault(x => x.Id.ToString() == a);
                var cfg = config.Mixed(19);
                if (p.Union != null) return 1;
                if (u == null) return 5;
                if (u.Members.Count >= (int)cfg["maxMember"]) return 2;
                if (p.Level < Math.Max(u.MinLv, (int)cfg["join_lvl"])) return 3;
                if (p.LeftUnion == u && Player.Now() - p.LeftAt < (int)cfg["leave_can_join_last_union_time"] * 3600) return 6;
                if (p.LeftUnion != null && Player.Now() - p.LeftAt < (int)cfg["leave_can_join_time"] * 3600) return 7;
                Enter(p, u, 0);
                return 0; };
            actions["union.modify"] = (p, a, res) => {
                string[] v = a.Split(',');
                if (p.Union == null || p.UnionJob == 0) return 1;
                p.Union.Type = int.Parse(v[1]); p.Union.MinLv = int.Parse(v[2]);
                PushUnion(p.Union);
                return 0; };
            actions["union.updatenotice"] = (p, a, res) => {
                if (p.Union == null || p.UnionJob == 0) return 1;
                p.Union.Notice = a;
                PushUnion(p.Union);
                return 0; };
            actions["union.kickout"] = (p, a, res) => {
                Player o = Other(a);
                if (p.Union == null || o == null || o.Union != p.Union || o.UnionJob >= p.UnionJob) return 1;
                Leave(o);
                return 0; };
            // worldId,pos (0 member, 1 core, 2 leader: the leader hands on the lead); 5 the cores are full
            actions["union.appoint"] = (p, a, res) => {
                string[] v = a.Split(',');
                Player o = Other(v[0]);
                int pos = int.Parse(v[1]);
                if (p.Union == null || o == null || o.Union != p.Union || p.UnionJob != 2 || o == p) return 1;
                if (pos == 1 && p.Union.Members.Count(m => m.UnionJob == 1) >= (int)config.Mixed(19)["zh_count_max"]) return 5;
                if (pos == 2) p.UnionJob = 0;
                o.UnionJob = pos;
                PushUnion(p.Union);
                return 0; };
            // 3 oneself, 6 worshipped today already
            actions["union.worship"] = (p, a, res) => {
                Player o = Other(a);
                if (p.Union == null || o == null || o.Union != p.Union) return 1;
                if (o == p) return 3;
                if (p.Worshipped > 0) return 6;
                p.Worshipped++;
                p.Sta += WorshipSta;
                o.WorshipCoin += WorshipCoin;
                p.Push("playerUnion", PlayerUnion(p)); o.Push("playerUnion", PlayerUnion(o));
                return 0; };
            actions["union.claimworshipreward"] = (p, a, res) => {
                if (p.WorshipCoin == 0) return 1;
                p.Coin += p.WorshipCoin;
                p.WorshipCoin = 0;
                p.Push("playerUnion", PlayerUnion(p));
                return 0; };
            actions["union.quit"] = (p, a, res) => {
                if (p.Union == null) return 1;
                p.LeftUnion = p.Union; p.LeftAt = Player.Now();
                p.UnionCoin /= 2;
                Leave(p);
                return 0; };
            // 3 short of diamonds, 4 bought for the union already
            actions["union.addbattlecount"] = (p, a, res) => {
                int price = (int)config.Mixed(19)["boss_refresh_price"];
                if (p.Union == null) return 1;
                if (p.Diamond < price) return 3;
                if (p.Union.CountAdded) return 4;
                p.Diamond -= price;
                p.Union.CountAdded = true;
                foreach (Player m in p.Union.Members) { m.BattleCount++; m.Push("playerUnion", PlayerUnion(m)); }
                return 0; };
            actions["union.members"] = (p, a, res) => {
                if (p.Union == null) return 1;
                res["members"] = p.Union.Members.Select(m => Member(m) + "," + DateTimeOffset.FromUnixTimeSeconds(m.LastLogin).ToString("yyyy-MM-dd HH:mm")).ToList();
                return 0; };
            actions["union.battlestart"] = (p, a, res) => {
                if (p.Union == null || p.BattleCount <= 0) return 1;
                p.BattleCount--;
                p.Push("playerUnion", PlayerUnion(p));
                return 0; };
            // uuid,result (the damage done to the boss): union coin for the damage
            actions["union.battleover"] = (p, a, res) => {
                if (p.Union == null) return 1;
                int coin = Math.Max(0, int.Parse(a.Split(',').Last())) / UnionBossDamage;
                p.UnionCoin += coin;
                res["rwd"] = new Dictionary<string, object> { ["unionCoin"] = coin };
                p.Push("playerUnion", PlayerUnion(p));
                return 0; };

            // type,text (1 a trumpet item, 2 diamonds): the message goes to every player as the br broadcast
            actions["chat.trumpet"] = (p, a, res) => {
                string[] v = a.Split(',', 2);
                int id = v[0] == "1" ? TrumpetItem : 4, price = v[0] == "1" ? 1 : config.Int("SELECT required FROM broadcast WHERE id=" + TrumpetTemplate);
                if (Have(p, id) < price) return 1;
                Add(p, id, -price);
                var br = new Dictionary<string, object> { ["last"] = ++lastBroadcast, ["v"] = new[] { new Dictionary<string, object> {
                    ["id"] = TrumpetTemplate, ["1"] = p.Name + ";" + p.Quality, ["2"] = v[1], ["3"] = "-1" } } };
                foreach (Player o in players.All()) o.Push("br", br);
                return 0; };
            // after each world chat line: one of today's free lines, else 5 diamonds (UIChatMag's price)
            actions["mail.chat"] = (p, a, res) => {
                if (p.Chat > 0) p.Chat--;
                else if (p.Diamond >= 5) p.Diamond -= 5;
                else return 1;
                return 0; };
        }

        Player Other(object id) { return players.Get(Convert.ToString(id)); }

        int FriendMax(Player p) { return (int)config.Mixed(7)["friendMax"]["general"]["init"] + p.FriendExtends; }

        // WorldPlayer (notes/protocol.md B.5) of a player with no heroes, heraldry or partners
        static Dictionary<string, object> WorldPlayer(Player p)
        {
            return new Dictionary<string, object> { ["world_id"] = p.Id, ["name"] = p.Name, ["level"] = p.Level, ["role"] = p.Role, ["qlevel"] = p.Qlevel,
                ["combat_point"] = 0, ["quality"] = p.Quality, ["star"] = p.Star, ["union_name"] = p.Union?.Name ?? "",
                ["skill"] = new Dictionary<string, object>(), ["hero"] = new object[0], ["hallow"] = null, ["partner"] = null };
        }

        // a friend as p sees them: gifts from them waiting, gifts to them today
        static Dictionary<string, object> FriendEntry(Player p, Player friend)
        {
            var d = WorldPlayer(friend);
            d["pullSta"] = p.StaWaiting.GetValueOrDefault(friend.Id);
            d["sendSta"] = p.StaSent.GetValueOrDefault(friend.Id);
            return d;
        }

        List<object> CanJoin(Player p) { return unions.Where(u => u.MinLv <= p.Level).Take(20).Select(u => (object)UnionJson(u, false)).ToList(); }

        static string Member(Player m) { return string.Join(",", m.Name, m.Id, m.Level, m.Quality, m.Role, m.UnionJob); }

        // the union push (id 0: no union) and the find/worldUnion entries
        Dictionary<string, object> UnionJson(Union u, bool members)
        {
            var d = new Dictionary<string, object> { ["id"] = u?.Id ?? 0, ["name"] = u?.Name ?? "", ["icon"] = u?.Icon ?? 0, ["level"] = 1, ["type"] = u?.Type ?? 0,
                ["minLv"] = u?.MinLv ?? 0, ["maxCount"] = (int)config.Mixed(19)["maxMember"], ["currentCount"] = u?.Members.Count ?? 0, ["refreshPlayerName"] = "", ["notice"] = u?.Notice ?? "" };
            if (members) d["members"] = u == null ? new List<string>() : u.Members.Select(Member).ToList();
            return d;
        }

        Dictionary<string, object> PlayerUnion(Player p)
        {
            return new Dictionary<string, object> { ["battle_level"] = 1, ["battle_count"] = p.BattleCount,
                ["worship_coin"] = p.WorshipCoin, ["worship_count"] = p.Worshipped, ["union_coin"] = p.UnionCoin };
        }

        void PushUnion(Union u)
        {
            var d = UnionJson(u, true);
            foreach (Player m in u.Members) m.Push("union", d);
        }

        void Enter(Player p, Union u, int job)
        {
            p.Union = u; p.UnionJob = job;
            p.BattleCount = (int)config.Mixed(19)["boss_default_times"];
            u.Members.Add(p);
            PushUnion(u);
            p.Push("playerUnion", PlayerUnion(p));
        }

        // a member leaves or is kicked out: the push with id 0 tells them; the lead passes on, an empty union ends
        void Leave(Player p)
        {
            Union u = p.Union;
            u.Members.Remove(p);
            p.Union = null; p.UnionJob = 0;
            p.Push("union", UnionJson(null, true));
            if (u.Members.Count == 0) { unions.Remove(u); return; }
            if (!u.Members.Any(m => m.UnionJob == 2)) u.Members[0].UnionJob = 2;
            PushUnion(u);
        }
    }
}
