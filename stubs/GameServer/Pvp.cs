// Stand-in for the game server's player-against-player parts: arena (arena.*), battlefield ladder (battlefield.*),
// trial (trial.*), expedition (Expedition.*) and another player's view (player.worldInfoWithId). Opponents are the
// other players on the stand-in with their roles and skills; attempts, purchases and refreshes are counted per day.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Player
    {
        public int ArenaRank, ArenaTop, ArenaWin, ArenaFoe;   // today's counts are in Today: arenaFights, bfTickets, bfToday, yzRefresh, trial<area>
        public long ArenaCd;                            // the time the arena's cooldown ends
        public readonly List<object> ArenaLog = new List<object>();
        public int BfWin, BfHist, BfYesterday, BfFoe, BfStarted, BfInRun;
        public int TrialArea, TrialPaid;                // the run going on: its area and the last wave paid out
        public int YzProg = 1;
        public readonly Dictionary<int, int> YzFoes = new Dictionary<int, int>();        // progress -> opponent
        public readonly Dictionary<string, int> YzHp = new Dictionary<string, int>();    // "self"/progress + "_" + realid -> hp
        public readonly HashSet<int> YzRewarded = new HashSet<int>();
    }

    public partial class GameRequests
    {
        const int ArenaTimes = 5, ArenaCdSeconds = 600, ArenaCdPrice = 50, BfTicketMax = 5, BfLevel = 30, TrialBatch = 5;

        partial void AddPvp()
        {
            actions["player.worldinfowithid"] = actions["player.arenaworldinfowithid"] = (p, a, res) => {
                Player o = players.Get(a);
                if (o == null || o.Role == 0) return 1;
                res["worldInfo"] = new[] { Foe(o) };
                return 0; };
            actions["arena.init"] = (p, a, res) => { ArenaBlock(p, res); return 0; };
            actions["arena.getopponents"] = (p, a, res) => {
                int me = Rank(p);
                res["list"] = players.All().Where(o => o != p && o.Role != 0).OrderBy(o => Rank(o) < me ? 0 : 1).ThenBy(o => Math.Abs(Rank(o) - me))
                    .Take(5).OrderBy(o => o.ArenaRank).Select(o => { var d = Foe(o); d["rank"] = o.ArenaRank; return d; }).ToList();
                return 0; };
            actions["arena.start"] = actions["arena.revenge"] = ArenaStart;
            actions["arena.over"] = ArenaOver;
            actions["arena.resetbattlecount"] = (p, a, res) => {   // 1 too few diamonds, 2 no purchase left today (vip refresh_JJC)
                int buys = p.Today.GetValueOrDefault("vip_refresh_arena"), price = ArenaCdPrice * (buys + 1);
                if (buys >= config.Int("SELECT refresh_JJC FROM vip WHERE Vip_Level=" + p.Vip)) return 2;
                if (p.Diamond < price) return 1;
                p.Diamond -= price; p.Today["vip_refresh_arena"] = buys + 1; p.Today["arenaFights"] = 0;
                return 0; };
            actions["arena.resetcd"] = (p, a, res) => {
                if (p.Diamond < ArenaCdPrice) return 1;
                p.Diamond -= ArenaCdPrice; p.ArenaCd = 0;
                return 0; };
            actions["battlefield.init"] = (p, a, res) => { BfBlock(p, res); return 0; };
            actions["battlefield.match"] = (p, a, res) => {      // a run begins with a ticket: 1 level too low, 2 no ticket left
                PvpDay(p);
                if (p.Level < BfLevel) return 1;
                if (p.BfInRun == 0 && p.Today.GetValueOrDefault("bfTickets") >= BfTicketMax) return 2;
                if (p.BfInRun == 0) { Add(p, "bfTickets", 1); p.BfInRun = 1; }
                BfBlock(p, res);
                return 0; };
            actions["battlefield.battlestart"] = (p, a, res) => {   // "userId,fullFight": 1 no run, 2 not the matched opponent, 5 level too low
                string[] v = a.Split(',');
                if (p.Level < BfLevel) return 5;
                if (p.BfInRun == 0) return 1;
                if (int.Parse(v[0]) != p.BfFoe) return 2;
                p.BfStarted = p.BfFoe;
                return 0; };
            actions["battlefield.battleover"] = (p, a, res) => {    // "userId,result (1 won)": 1 level too low, 2 no start record, 3 no opponent
                string[] v = a.Split(',');
                if (p.Level < BfLevel) return 1;
                if (p.BfStarted == 0) return 2;
                if (players.Get(v[0]) == null) return 3;
                p.BfStarted = 0;
                var combo = BfResult(p, v[1] == "1", res);
                res["combo"] = new Dictionary<string, object> { ["times"] = combo.Count > 0 ? p.BfWin : 0, ["reward"] = new Dictionary<string, object> { ["comboReward"] = combo.FirstOrDefault() } };
                return 0; };
            actions["battlefield.quickstart"] = (p, a, res) => {    // the matched opponent beaten without a fight
                if (p.BfInRun == 0) return 1;
                var combo = BfResult(p, true, res);
                res["combo"] = new Dictionary<string, object> { ["times"] = combo.Count > 0 ? new object[] { p.BfWin } : new object[0], ["reward"] = new Dictionary<string, object> { ["comboReward"] = combo } };
                return 0; };
            actions["trial.init"] = (p, a, res) => { NewDay(p); p.Push("trial", TrialTimes(p)); return 0; };
            actions["trial.start"] = actions["trial.startsb"] = TrialStart;
            actions["trial.waveover"] = (p, a, res) => {            // "areaId,wave": a batch wave not yet paid pays coin for the waves up to it
                string[] v = a.Split(',');
                int wave = int.Parse(v[1]);
                if (p.TrialArea != int.Parse(v[0])) return 1;
                if (wave % TrialBatch != 0 || wave <= p.TrialPaid) return 2;
                res["reward"] = new Dictionary<string, object> { ["coin"] = TrialPay(p, wave) };
                return 0; };
            actions["trial.over"] = actions["trial.oversb"] = (p, a, res) => {   // "areaId,waves,combo[,result]": the waves not yet paid, 10 exp a wave, and the run ends
                string[] v = a.Split(',');
                if (p.TrialArea != int.Parse(v[0])) return 1;
                res["reward"] = new Dictionary<string, object> { ["coin"] = TrialPay(p, Math.Max(int.Parse(v[1]), p.TrialPaid)), ["exp"] = int.Parse(v[1]) * 10 };
                AddExp(p, int.Parse(v[1]) * 10);
                p.TrialArea = 0;
                p.Push("trial", TrialTimes(p));
                return 0; };
            actions["expedition.init"] = (p, a, res) => { YzPush(p); return 0; };
            actions["expedition.refresh"] = (p, a, res) => {        // start over from the first stage: 1 no refresh left today
                NewDay(p);
                if (p.Today.GetValueOrDefault("yzRefresh") >= 1) return 1;
                Add(p, "yzRefresh", 1); p.YzProg = 1;
                p.YzFoes.Clear(); p.YzRewarded.Clear();
                foreach (string h in p.YzHp.Keys.ToList()) p.YzHp[h] = -1;   // all unhurt again, sent as -1 so that the game's kept hit points go too
                YzPush(p);
                return 0; };
            actions["expedition.start"] = (p, a, res) => YzFoe(p, p.YzProg) == int.Parse(a.Split(',')[0]) && p.YzHp.GetValueOrDefault("self_0", -1) != 0 ? 0 : 1;   // 1 not the stage's opponent, or one's own hit points at 0
            actions["expedition.over"] = (p, a, res) => {           // "userId,rate,realid_hp;..(own),realid_hp;..(opponent),progress": the hit points carry over
                string[] v = a.Split(',');
                int prog = int.Parse(v[4]);
                if (prog != p.YzProg || YzFoe(p, prog) != int.Parse(v[0])) return 1;
                foreach (string s in v[2].Split(';', StringSplitOptions.RemoveEmptyEntries)) p.YzHp["self_" + s.Split('_')[0]] = int.Parse(s.Split('_')[1]);
                foreach (string s in v[3].Split(';', StringSplitOptions.RemoveEmptyEntries)) p.YzHp[prog + "_" + s.Split('_')[0]] = int.Parse(s.Split('_')[1]);
                if (v[1] == "1" && p.YzProg < YzStages()) p.YzProg++;
                YzPush(p);
                return 0; };
            actions["expedition.getreward"] = (p, a, res) => {      // a stage passed, once: 1 not passed, 2 taken
                int prog = int.Parse(a);
                if (prog >= p.YzProg) return 1;
                if (!p.YzRewarded.Add(prog)) return 2;
                p.ExpeCoin += YzReward(prog); p.Coin += 10 * YzReward(prog);
                YzPush(p);
                return 0; };
        }

        // another player as an opponent: with the first heroes of their pack
        Dictionary<string, object> Foe(Player o)
        {
            var d = WorldInfo(o);
            d["hero"] = o.Heroes.Take(4).ToList();
            return d;
        }

        // a new day clears the day's counts (NewDay); yesterday's best battlefield streak is kept
        void PvpDay(Player p)
        {
            long day = Player.Now() / 86400;
            if (p.Day != day) p.BfYesterday = p.Day == day - 1 ? p.Today.GetValueOrDefault("bfToday") : 0;
            NewDay(p);
        }

        // arena places are handed out in the order players first come to the arena (or are met there)
        int Rank(Player p)
        {
            if (p.ArenaRank == 0) p.ArenaTop = p.ArenaRank = players.All().Count(o => o.ArenaRank > 0) + 1;
            return p.ArenaRank;
        }

        // arena.init: own place, best place, streak, attempts, cooldown, the first ten places and the fight log
        void ArenaBlock(Player p, Dictionary<string, object> res)
        {
            NewDay(p);
            res["rank"] = Rank(p); res["topRank"] = p.ArenaTop; res["win"] = p.ArenaWin;
            res["times"] = ArenaTimes - p.Today.GetValueOrDefault("arenaFights"); res["maxTimes"] = ArenaTimes; res["price"] = ArenaCdPrice * (p.Today.GetValueOrDefault("vip_refresh_arena") + 1);
            res["cd"] = Math.Max(0, p.ArenaCd - Player.Now()); res["nextOpen"] = 0;
            res["list"] = players.All().Where(o => o.ArenaRank > 0).OrderBy(o => o.ArenaRank).Take(10).Select(o => new Dictionary<string, object> {
                ["rank"] = o.ArenaRank, ["name"] = o.Name, ["quality"] = o.Quality, ["level"] = o.Level, ["world_id"] = o.Id }).ToList();
            res["log"] = p.ArenaLog;
        }

        // arena.start / revenge "userId": 1 no such opponent, 2 no attempt left today, 3 cooldown running
        int ArenaStart(Player p, string a, Dictionary<string, object> res)
        {
            Player o = players.Get(a);
            NewDay(p);
            if (o == null || o == p || o.Role == 0) return 1;
            if (p.Today.GetValueOrDefault("arenaFights") >= ArenaTimes) return 2;
            if (p.ArenaCd > Player.Now()) return 3;
            p.ArenaFoe = o.Id;
            return 0;
        }

        // arena.over "userId,result (1 won)": an attempt is spent and the cooldown starts; a win over a better placed
        // opponent swaps the places (myArenaRank to both); both get a log line
        int ArenaOver(Player p, string a, Dictionary<string, object> res)
        {
            string[] v = a.Split(',');
            Player o = players.Get(v[0]);
            if (o == null || p.ArenaFoe != o.Id) return 1;
            bool won = v[1] == "1";
            p.ArenaFoe = 0; Add(p, "arenaFights", 1); p.ArenaCd = Player.Now() + ArenaCdSeconds;
            p.ArenaWin = won ? p.ArenaWin + 1 : 0;
            if (won && Rank(o) < Rank(p))
            {
                (p.ArenaRank, o.ArenaRank) = (o.ArenaRank, p.ArenaRank);
                p.ArenaTop = Math.Min(p.ArenaTop, p.ArenaRank);
                o.Push("myArenaRank", new Dictionary<string, object> { ["rank"] = o.ArenaRank, ["topRank"] = o.ArenaTop });
            }
            p.ArenaLog.Insert(0, new Dictionary<string, object> { ["name"] = o.Name, ["world_id"] = o.Id, ["result"] = won ? 1 : 0, ["attack"] = 1 });
            o.ArenaLog.Insert(0, new Dictionary<string, object> { ["name"] = p.Name, ["world_id"] = p.Id, ["result"] = won ? 0 : 1, ["attack"] = 0 });
            var reward = new Dictionary<string, object> { ["coin"] = p.Level * (won ? 20 : 10), ["merit"] = won ? 20 : 5 };
            p.Coin += (int)reward["coin"]; p.Merit += (int)reward["merit"];
            ArenaBlock(p, res);
            res["reward"] = reward;
            return 0;
        }

        // the battle block of battlefield.init/match/battleOver: streaks, tickets, the rank boards by level bracket, the opponent
        void BfBlock(Player p, Dictionary<string, object> res)
        {
            PvpDay(p);
            var brackets = config.Rows("SELECT id, startLv, endLv FROM battlefield ORDER BY id");
            Func<Player, object[]> bracket = x => brackets.FirstOrDefault(b => x.Level >= Convert.ToInt32(b[1]) && x.Level <= Convert.ToInt32(b[2]));
            var mine = players.All().Where(o => o.Role != 0 && bracket(o) == bracket(p)).OrderByDescending(o => o.Today.GetValueOrDefault("bfToday")).ToList();
            Player foe = players.Get(p.BfFoe.ToString()) ?? mine.FirstOrDefault(o => o != p) ?? players.All().FirstOrDefault(o => o != p && o.Role != 0) ?? p;
            p.BfFoe = foe.Id;
            res["enemyModify"] = 0.1; res["win"] = p.BfWin; res["todayMaxWin"] = p.Today.GetValueOrDefault("bfToday"); res["historyMaxWin"] = p.BfHist; res["yesterdayMaxWin"] = p.BfYesterday;
            res["ticketMax"] = BfTicketMax; res["ticket"] = BfTicketMax - p.Today.GetValueOrDefault("bfTickets"); res["leftComboTimes"] = 3 - p.BfWin % 3;
            res["rank"] = p.Today.GetValueOrDefault("bfToday") > 0 ? mine.IndexOf(p) + 1 : -1; res["continueBattle"] = p.BfInRun;
            res["world_times"] = new Dictionary<string, object> { ["current"] = Player.Now(), ["closing"] = (p.Day + 1) * 86400, ["reopening"] = (p.Day + 1) * 86400 };
            res["rankGroup"] = brackets.Select(b => new Dictionary<string, object> { ["area"] = b[0], ["ranks"] = players.All().Where(o => o.Today.GetValueOrDefault("bfToday") > 0 && bracket(o) == b)
                .OrderByDescending(o => o.Today["bfToday"]).Take(10).Select(o => new Dictionary<string, object> { ["win"] = o.Today["bfToday"], ["lv"] = o.Level, ["qlt"] = o.Quality, ["name"] = o.Name, ["world_id"] = o.Id }).ToList() }).ToList();
            res["opponent"] = Foe(foe);
        }

        // a battlefield fight's end: a win adds to the streak (every third pays a streak reward) and meets a new opponent,
        // a loss ends the run; repute for the fight
        List<object> BfResult(Player p, bool won, Dictionary<string, object> res)
        {
            var combo = new List<object>();
            p.BfWin = won ? p.BfWin + 1 : 0;
            p.BfInRun = won ? 1 : 0;
            p.Today["bfToday"] = Math.Max(p.Today.GetValueOrDefault("bfToday"), p.BfWin); p.BfHist = Math.Max(p.BfHist, p.BfWin);
            p.BfFoe = won ? players.All().Where(o => o != p && o.Role != 0 && o.Id != p.BfFoe).Select(o => o.Id).DefaultIfEmpty(p.BfFoe).First() : p.BfFoe;
            int repute = won ? 10 + 2 * p.BfWin : 2;
            p.Repute += repute;
            if (won && p.BfWin % 3 == 0) { combo.Add(new Dictionary<string, object> { ["repute"] = 10 * p.BfWin }); p.Repute += 10 * p.BfWin; }
            BfBlock(p, res);
            res["reward"] = new Dictionary<string, object> { ["repute"] = repute };
            return combo;
        }

        // trial.start / startSB "areaId[,waves]": 1 no such area, 2 level below its first stage, 3 no run left today;
        // answers the waves whose end pays a batch
        int TrialStart(Player p, string a, Dictionary<string, object> res)
        {
            int id = int.Parse(a.Split(',')[0]);
            NewDay(p);
            var area = ((System.Text.Json.Nodes.JsonArray)config.Mixed(1)["trialSB"]).FirstOrDefault(t => (int)t["areaId"] == id);
            if (area == null) return 1;
            if (p.Level < (int)area["mapList"][0]["minLv"]) return 2;
            if (p.Today.GetValueOrDefault("trial" + id) >= (int)area["allTimes"]) return 3;
            Add(p, "trial" + id, 1);
            p.TrialArea = id; p.TrialPaid = 0;
            int waves = System.Text.Json.Nodes.JsonNode.Parse((string)config.Rows("SELECT monsterInfo FROM map WHERE ID=" + area["mapList"][0]["mapID"])[0][0])["TriggerEventList"].AsArray().Sum(e => e["WaveList"]?.AsArray().Count ?? 0);
            res["batch"] = Enumerable.Range(1, waves / TrialBatch).Select(i => i * TrialBatch).ToList();   // every fifth of the map's waves
            p.Push("trial", TrialTimes(p));
            return 0;
        }

        int TrialPay(Player p, int wave)
        {
            int coin = (wave - p.TrialPaid) * 10 * p.Level;
            p.TrialPaid = wave; p.Coin += coin;
            return coin;
        }

        // the trial push: runs used today by area
        static Dictionary<string, object> TrialTimes(Player p)
        {
            return new Dictionary<string, object> { ["list"] = p.Today.Where(t => t.Key.StartsWith("trial")).Select(t => new Dictionary<string, object> { ["areaId"] = int.Parse(t.Key.Substring(5)), ["times"] = t.Value }).ToList() };
        }

        int YzStages() { return ((System.Text.Json.Nodes.JsonArray)config.Mixed(22)["list"]).Count; }

        int YzReward(int prog) { return 50 * prog; }

        // the opponent of an expedition stage: the other players in turn
        int YzFoe(Player p, int prog)
        {
            if (p.YzFoes.TryGetValue(prog, out int id)) return id;
            var others = players.All().Where(o => o != p && o.Role != 0).ToList();
            return p.YzFoes[prog] = others.Count == 0 ? p.Id : others[(prog - 1) % others.Count].Id;
        }

        // expeditionInfo, expeditionProg (every stage) and expeditionSelf; hp in ten-thousandths, -1 = unhurt, realid 0 = the player
        void YzPush(Player p)
        {
            NewDay(p);
            p.Push("expeditionInfo", new Dictionary<string, object> { ["total_prog"] = YzStages(), ["cur_prog"] = p.YzProg, ["can_refresh_times"] = 1 - p.Today.GetValueOrDefault("yzRefresh"), ["opp_blood_add"] = 100 });
            p.Push("expeditionProg", new Dictionary<string, object> { ["list"] = Enumerable.Range(1, YzStages()).Select(k => {
                Player o = players.Get(YzFoe(p, k).ToString());
                return new Dictionary<string, object> { ["progressid"] = k, ["addition"] = 100 + 10 * (k - 1), ["worldinfo"] = Foe(o),
                    ["reward"] = new Dictionary<string, object> { ["has_receive"] = p.YzRewarded.Contains(k) ? 1 : 0, ["str"] = "{\"coin\":" + 10 * YzReward(k) + ",\"yzCoin\":" + YzReward(k) + "}" },
                    ["troop"] = new[] { 0 }.Concat(o.Heroes.Take(4).Select(h => config.Int("SELECT real_id FROM role WHERE ID=" + h["id"])))
                        .Select(r => new Dictionary<string, object> { ["realid"] = r, ["hp"] = p.YzHp.GetValueOrDefault(k + "_" + r, -1) }).ToList() }; }).ToList() });
            p.Push("expeditionSelf", new Dictionary<string, object> { ["self_troop"] = new Dictionary<string, object> { ["self_blood_add"] = 100,
                ["troop"] = p.YzHp.Where(h => h.Key.StartsWith("self_")).Select(h => new Dictionary<string, object> { ["realid"] = int.Parse(h.Key.Substring(5)), ["hp"] = h.Value }).ToList() } });
        }
    }
}
