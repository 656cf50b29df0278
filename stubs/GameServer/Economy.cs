// Stand-in for the game server's shops (shop.*), the platform's billing service (pay.order / pay.query: every order stays
// unpaid until a test calls MarkPaid), the coupon service (knows no codes until a test adds one to Coupons), mail and
// the daily and mainline rewards (reward.*), computed from the player's state and the config tables.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public partial class Player
    {
        public int Recharged;                                                        // diamonds recharged in all (VIP level)
        public long CardUntil, Day;                                                  // month card paid until (day number); the day of Today's counts
        public readonly HashSet<string> Once = new HashSet<string>();              // rewards that are taken once: mainline tasks, coupons
        public readonly List<Dictionary<string, object>> Mails = new List<Dictionary<string, object>>();
    }

    public partial class GameRequests
    {
        public readonly Dictionary<string, int> Coupons = new Dictionary<string, int>();   // code -> reward_contents id; a test adds them
        readonly Dictionary<string, (Player p, int id, bool paid)> orders = new Dictionary<string, (Player, int, bool)>();
        static int mailId;

        partial void AddEconomy()
        {
            foreach (string key in new[] { "player.create", "player.init" })
            {
                var act = actions[key];
                actions[key] = (p, a, res) => { int r = act(p, a, res); if (r == 0) Login(p); return r; };
            }
            Count("map.over", 1);
            Count("arena.over", 2);
            Count("shop.summon", 3);
            Count("shop.summontroops", 3);
            actions["shop.init"] = (p, a, res) => { Store(p); return 0; };
            actions["shop.buygoods"] = (p, a, res) => { var g = Goods(int.Parse(a.Split(',')[1])).FirstOrDefault(r => Convert.ToInt32(r[0]) == int.Parse(a.Split(',')[0])); return g == null ? 1 : Buy(p, g); };
            actions["shop.buystoregoods"] = BuyStore;
            actions["shop.refreshstore"] = (p, a, res) => Spend(p, 4, Price("refreshDaily", p.Today.GetValueOrDefault("refresh" + a)), () => {
                foreach (var k in p.Today.Keys.Where(k => k.StartsWith("bought" + a + "_")).ToList()) p.Today.Remove(k);
                Add(p, "refresh" + a, 1); Store(p); });
            actions["shop.buysp"] = (p, a, res) => { var sp = config.Mixed(7)["sp"]["buy"]; int n = p.Today.GetValueOrDefault("vip_sp");
                return Spend(p, 4, (int)sp["price"]["base"] + (int)sp["price"]["delta"] * Math.Min(n, (int)sp["price"]["increaseLimit"]), () => { p.Sp += (int)sp["recover_num"]; Add(p, "vip_sp", 1); }); };
            actions["shop.revive"] = (p, a, res) => { var rp = config.Mixed(7)["revivePrice"]; int n = p.Today.GetValueOrDefault("vip_reborn");
                return n >= (int)rp["maxTime"] ? 4 : Spend(p, 4, (int)rp["base"] + (int)rp["delta"] * Math.Min(n, (int)rp["increaseLimit"]), () => Add(p, "vip_reborn", 1)); };
            actions["shop.coupon"] = (p, a, res) => !Coupons.TryGetValue(a, out int rw) ? 5 : !p.Once.Add("coupon" + a) ? 6 : Give(p, rw);
            actions["shop.changename"] = ChangeName;
            actions["pay.order"] = (p, a, res) => { if (config.Int("SELECT COUNT(*) FROM recharge WHERE id=" + int.Parse(a)) == 0) return 1;
                string num = p.Id + "-" + (orders.Count + 1); orders[num] = (p, int.Parse(a), false); res["order_num"] = num; return 0; };
            actions["pay.query"] = (p, a, res) => { res["paid"] = orders.TryGetValue(a, out var o) && o.paid ? 1 : 0; return 0; };
            actions["mail.mailbox"] = (p, a, res) => { long t = long.Parse(a.Split(',')[0]); PushMails(p, p.Mails.Where(m => Convert.ToInt64(m["bornTime"]) > t)); return 0; };
            actions["mail.sendmail"] = SendMail;
            actions["mail.receivereward"] = (p, a, res) => { var m = p.Mails.FirstOrDefault(x => x["id"].Equals(int.Parse(a)) && x.ContainsKey("is_open"));
                if (m == null) return 1; if ((bool)m["is_open"]) return 2; m["is_open"] = true; PushMails(p, new[] { m }); return Give(p, (string)m["rewardContent"]); };
            actions["reward.receivedaily"] = (p, a, res) => Receive(p, "daily", int.Parse(a.Split(',')[0]));
            actions["reward.receivemainline"] = (p, a, res) => Receive(p, "mainline", int.Parse(a.Split(',')[0]));
            actions["reward.finishimmediately"] = (p, a, res) => { var t = Task(p, "daily", int.Parse(a.Split(',')[0]));
                return t == null ? 1 : Spend(p, 4, Convert.ToInt32(t[8]), () => { Add(p, "task" + t[4], Convert.ToInt32(t[5])); Tasks(p); }); };
            actions["reward.refreshdailyreward"] = (p, a, res) => Spend(p, 4, Price("refreshDaily", p.Today.GetValueOrDefault("refreshTasks")), () => {
                foreach (var k in p.Today.Keys.Where(k => k.StartsWith("task") || k.StartsWith("daily")).ToList()) p.Today.Remove(k);
                Add(p, "refreshTasks", 1); Tasks(p); });
        }

        // what the player does counts for the daily tasks of its type: 1 a stage won (Map.over), 2 an arena fight,
        // 3 a summon, 4 a shop purchase
        void Count(string key, int type)
        {
            if (!actions.TryGetValue(key, out var act)) return;
            actions[key] = (p, a, res) => { int r = act(p, a, res); if (r == 0) { NewDay(p); Add(p, "task" + type, 1); Tasks(p); } return r; };
        }

        // with the login answer: the tasks, the store, the month card and its diamonds of the day by mail
        void Login(Player p)
        {
            NewDay(p);
            Tasks(p);
            Store(p);
            long day = Player.Now() / 86400;
            p.Push("yk", new Dictionary<string, object> { ["id"] = config.Int("SELECT id FROM recharge WHERE backUp='yk'"), ["days"] = Math.Max(0, p.CardUntil - day) });
            if (p.CardUntil > day && p.Today.TryAdd("card", 1))
                Mail(p, "月卡", "月卡每日钻石", "系统", JsonSerializer.Serialize(new { diamond = 100 }));
        }

        void NewDay(Player p)
        {
            long day = Player.Now() / 86400;
            if (p.Day != day) { p.Today.Clear(); p.Day = day; }
        }

        static void Add(Player p, string key, int n) { p.Today[key] = p.Today.GetValueOrDefault(key) + n; }

        int Price(string key, int times) { var c = config.Mixed(7)[key]; return (int)c["base"] + (int)c["delta"] * times; }

        // the shop rows of a MallKind: id, need_id (currency), neet_qtt (price), lvl_limit, type, content_id, goods_count
        List<object[]> Goods(int type) { return config.Rows("SELECT * FROM shop WHERE type=" + type + " ORDER BY id"); }

        // store sync: {"<type>":{"times":refreshes today,"goods":[{"id":shop id,"left":0|1}]}}
        void Store(Player p)
        {
            NewDay(p);
            var store = new Dictionary<string, object>();
            foreach (int t in config.Rows("SELECT DISTINCT type FROM shop").Select(r => Convert.ToInt32(r[0])))
                store[t.ToString()] = new Dictionary<string, object> { ["times"] = p.Today.GetValueOrDefault("refresh" + t),
                    ["goods"] = Goods(t).Select((g, i) => new Dictionary<string, object> { ["id"] = g[0], ["left"] = p.Today.ContainsKey("bought" + t + "_" + i) ? 0 : 1 }).ToList() };
            p.Push("store", store);
        }

        // shop.buyStoreGoods "type,pos": each place of the store once until it is refreshed; 4 past that
        int BuyStore(Player p, string param, Dictionary<string, object> res)
        {
            string[] a = param.Split(',');
            var goods = Goods(int.Parse(a[0]));
            int pos = int.Parse(a[1]);
            NewDay(p);
            if (pos < 0 || pos >= goods.Count) return 1;
            if (p.Today.ContainsKey("bought" + a[0] + "_" + pos)) return 4;
            int r = Buy(p, goods[pos]);
            if (r == 0) { p.Today["bought" + a[0] + "_" + pos] = 1; Store(p); }
            return r;
        }

        // one shop row: 2 level too low, 3 too little of the shop's currency; gives the goods
        int Buy(Player p, object[] g)
        {
            if (p.Level < Convert.ToInt32(g[3])) return 2;
            int id = Convert.ToInt32(g[5]), n = Convert.ToInt32(g[6]);
            return Spend(p, Convert.ToInt32(g[1]), Convert.ToInt32(g[2]), () => { Give(p, JsonSerializer.Serialize(new Dictionary<string, object> {
                [IsItem(id) ? "item" : "resource"] = new[] { new Dictionary<string, object> { ["id"] = id, ["qtt"] = n } } })); Add(p, "task4", 1); Tasks(p); });
        }

        // pays with a currency (item_resources id), 3 when there is too little of it
        int Spend(Player p, int currency, int price, Action then)
        {
            NewDay(p);
            if (Purse(p, currency) < price) return 3;
            Purse(p, currency) -= price;
            if (currency == 8) p.Push("playerUnion", PlayerUnion(p));   // union coin reaches the client with the union's sync
            then();
            return 0;
        }

        ref int Purse(Player p, int id)
        {
            switch (id)
            {
                case 1: return ref p.Coin;
                case 2: return ref p.Repute;
                case 3: return ref p.Merit;
                case 8: return ref p.UnionCoin;
                case 9: return ref p.ExpeCoin;
                default: return ref p.Diamond;
            }
        }

        int Give(Player p, int rewardId) { return Give(p, (string)config.Rows("SELECT reward FROM reward_contents WHERE id=" + rewardId)[0][0]); }

        // a reward {"coin","diamond","exp","merit","repute","soul","yzCoin","item":[{id,qtt}],"resource":[{id,qtt}]}
        int Give(Player p, string reward)
        {
            var r = JsonDocument.Parse(reward).RootElement;
            int N(string k) { return r.TryGetProperty(k, out var v) ? v.GetInt32() : 0; }
            p.Coin += N("coin"); p.Diamond += N("diamond"); p.Exp += N("exp"); p.Merit += N("merit"); p.Repute += N("repute"); p.Soul += N("soul"); p.ExpeCoin += N("yzCoin");
            foreach (string k in new[] { "item", "resource" })
                if (r.TryGetProperty(k, out var list)) foreach (var e in list.EnumerateArray()) Add(p, e.GetProperty("id").GetInt32(), e.GetProperty("qtt").GetInt32());
            return 0;
        }

        // shop.changeName: the codes of Player.create (1 empty, 3 taken, 4 illegal character, 5 longer than 6)
        int ChangeName(Player p, string name, Dictionary<string, object> res)
        {
            if (name.Any(c => char.IsControl(c) || c == ';' || c == ',')) return 4;
            if (name.Trim() == "") return 1;
            if (name.Length > 6) return 5;
            if (players.NameTaken(name)) return 3;
            p.Name = name;
            return 0;
        }

        // mail.sendMail "worldId,text": 1 no such role
        int SendMail(Player p, string param, Dictionary<string, object> res)
        {
            string[] a = param.Split(',', 2);
            Player to = players.Get(a[0]);
            if (to == null || to.Role == 0 || a.Length < 2) return 1;
            Mail(to, p.Name, a[1], p.Name, null);
            return 0;
        }

        // a mail kept for the player and pushed: "mail" plain, "mailRwd" with a reward (rewardContent, is_open)
        void Mail(Player to, string title, string text, string from, string reward)
        {
            var m = new Dictionary<string, object> { ["id"] = ++mailId, ["title"] = title, ["bornTime"] = Player.Now(),
                ["validTime"] = Player.Now() + 7 * 86400, ["describe"] = text, ["sendHost"] = from, ["quality"] = 0 };
            if (reward != null) { m["is_open"] = false; m["rewardContent"] = reward; m["icon"] = 0; }
            to.Mails.Add(m);
            PushMails(to, new[] { m });
        }

        static void PushMails(Player p, IEnumerable<Dictionary<string, object>> mails)
        {
            foreach (bool rwd in new[] { false, true })
                if (mails.Any(m => m.ContainsKey("is_open") == rwd)) p.Push(rwd ? "mailRwd" : "mail", mails.Where(m => m.ContainsKey("is_open") == rwd).ToList());
        }

        // a daily_reward / mainline_reward row (id, title, description, icon, type, required, target, reward_id[, finish_need])
        object[] Task(Player p, string table, int id) { return config.Rows("SELECT * FROM " + table + "_reward WHERE id=" + id).FirstOrDefault(); }

        // progress: daily by type from today's counts; mainline 1 the stage `target` won, 2 the level
        int Progress(Player p, string table, object[] t)
        {
            int type = Convert.ToInt32(t[4]);
            if (table == "daily") return p.Today.GetValueOrDefault("task" + type);
            return type == 1 ? (p.Stars.ContainsKey(int.Parse((string)t[6])) ? 1 : 0) : p.Level;
        }

        bool Taken(Player p, string table, int id) { return table == "daily" ? p.Today.ContainsKey("daily" + id) : p.Once.Contains("mainline" + id); }

        // the daily and mainline syncs: [{"id","progress","status"}], status 0 going, 1 can be taken, 2 taken
        void Tasks(Player p)
        {
            foreach (string table in new[] { "daily", "mainline" })
                p.Push(table, config.Rows("SELECT * FROM " + table + "_reward ORDER BY id").Select(t => new Dictionary<string, object> {
                    ["id"] = t[0], ["progress"] = Progress(p, table, t),
                    ["status"] = Taken(p, table, Convert.ToInt32(t[0])) ? 2 : Progress(p, table, t) >= Convert.ToInt32(t[5]) ? 1 : 0 }).ToList());
        }

        // reward.receiveDaily / receiveMainline "id,type": 1 not finished (or no such task), 2 taken already
        int Receive(Player p, string table, int id)
        {
            NewDay(p);
            var t = Task(p, table, id);
            if (t == null || Progress(p, table, t) < Convert.ToInt32(t[5])) return 1;
            if (Taken(p, table, id)) return 2;
            if (table == "daily") p.Today["daily" + id] = 1; else p.Once.Add("mainline" + id);
            Give(p, Convert.ToInt32(t[7]));
            Tasks(p);
            return 0;
        }

        // the billing stand-in's only way to pay: a test marks an order paid; the player gets the diamonds, the VIP level
        // of all recharged (vip.NeedDiamond), a month card for 30 days, and the rc, recharge and yk syncs
        public void MarkPaid(string orderNum)
        {
            lock (players)
            {
                var o = orders[orderNum];
                if (o.paid) return;
                orders[orderNum] = (o.p, o.id, true);
                var row = config.Rows("SELECT ziyuanshu, backUp FROM recharge WHERE id=" + o.id)[0];
                int amount = Convert.ToInt32(row[0]);
                Player p = o.p;
                p.Diamond += amount;
                p.Recharged += amount;
                p.Vip = config.Int("SELECT MAX(Vip_Level) FROM vip WHERE NeedDiamond<=" + p.Recharged);
                p.Push("rc", new[] { new Dictionary<string, object> { ["id"] = o.id, ["order_num"] = orderNum, ["amount"] = amount } });
                p.Push("recharge", new Dictionary<string, object> { ["total"] = p.Recharged });
                p.Push("info", p.Info());
                if ((string)row[1] == "yk") { p.CardUntil = Math.Max(p.CardUntil, Player.Now() / 86400) + 30; Login(p); }
            }
        }
    }
}
