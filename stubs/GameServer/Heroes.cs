// Stand-in for the game server's heroes: the tavern summon, troops (team, partners, quality, stars, activation,
// experience, skills) and the hero pack (decompose, lock, extension), kept per player and read from the config tables.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Player
    {
        public readonly Dictionary<int, Dictionary<string, object>> Troops = new Dictionary<int, Dictionary<string, object>>();  // realId -> troop (B.5)
        public readonly List<Dictionary<string, object>> Heroes = new List<Dictionary<string, object>>();   // the hero pack (B.5 hero + "lock")
        public int FreeTickets, HeroCount;
        public long TicketDay;
        public Dictionary<string, object> TroopStatus = new Dictionary<string, object> { ["current"] = 0, ["table"] = new List<object>(), ["partner"] = new List<object>() };
    }

    public partial class GameRequests
    {
        partial void AddHeroes()
        {
            actions["shop.summontroops"] = Summon;
            actions["shop.summon"] = Summon;
            actions["troop.setteam"] = SetTeam;
            actions["troop.setpartner"] = SetPartner;
            actions["troop.setsuming"] = (p, a, res) => 0;
            actions["troop.qualityup"] = QualityUp;
            actions["hero.qualityup"] = HeroQualityUp;
            actions["troop.starup"] = StarUp;
            actions["troop.activate"] = Activate;
            actions["troop.useexpitem"] = UseExpItem;
            actions["troop.skillup"] = TroopSkillUp;
            actions["skill.assistantqltup"] = AssistantQuality;
            actions["hero.dismember"] = Dismember;
            actions["hero.changestatus"] = (p, a, res) => { var h = Hero(p, a.Split(',')[0]); if (h == null) return 1; h["lock"] = a.EndsWith(",2"); return 0; };
            actions["hero.extendmaxcount"] = ExtendMaxCount;
        }

        // at login: the troops, the hero pack, the teams and the day's free summon
        void PushHeroes(Player p)
        {
            if (p.TicketDay != Player.Now() / 86400) { p.TicketDay = Player.Now() / 86400; p.FreeTickets = 1; }
            p.Push("freeTicket", p.FreeTickets);
            p.Push("troop", p.Troops.Values.ToList());
            p.Push("hero", p.Heroes);
            p.Push("troopStatus", p.TroopStatus);
        }

        Dictionary<string, object> Hero(Player p, string uuid) { return p.Heroes.FirstOrDefault(h => (string)h["uuid"] == uuid); }

        // the troop of a hero (role.real_id), created with no soul and not activated on first use
        Dictionary<string, object> Troop(Player p, int realId)
        {
            if (p.Troops.TryGetValue(realId, out var t)) return t;
            var r = config.Rows("SELECT ID, star FROM role WHERE real_id=" + realId + " ORDER BY quality LIMIT 1")[0];
            var skill = config.Rows("SELECT skill_id1 FROM role_skill WHERE skill_id1<>0 AND role_id=" + r[0])
                .Select(s => (object)new Dictionary<string, object> { ["id"] = s[0], ["level"] = 1, ["qlt"] = 1 }).ToList();
            return p.Troops[realId] = new Dictionary<string, object> { ["realId"] = realId, ["id"] = Convert.ToInt32(r[0]), ["level"] = 1,
                ["qlevel"] = 0, ["exp"] = 0, ["star"] = Convert.ToInt32(r[1]), ["soul"] = 0, ["isActivated"] = false, ["skill"] = skill };
        }

        int Get(Dictionary<string, object> d, string k) { return Convert.ToInt32(d[k]); }

        void Add(Dictionary<string, object> d, string k, int n) { d[k] = Get(d, k) + n; }

        // shop.summonTroops "kind,1,num" / shop.summon "type,num": kind 3 draws ten; a free ticket or the weekly summon's
        // diamond price a draw; each draw picks a Tavern row by its weight: the hero joins the pack, its soul the troop
        int Summon(Player p, string param, Dictionary<string, object> res)
        {
            int draws = param.StartsWith("3,") ? 10 : 1;
            int price = (int)config.Mixed(14)["weekly"]["price"]["base"] * draws;
            if (draws == 1 && p.FreeTickets > 0) { p.FreeTickets--; p.Push("freeTicket", p.FreeTickets); }
            else if (p.Diamond >= price) p.Diamond -= price;
            else return 1;
            var rows = config.Rows("SELECT role_id, weight FROM Tavern");
            var got = new List<object>();
            for (int i = 0; i < draws; i++)
            {
                int pick = Random.Shared.Next(rows.Sum(r => Convert.ToInt32(r[1])));
                var row = rows.First(r => (pick -= Convert.ToInt32(r[1])) < 0);
                int roleId = Convert.ToInt32(row[0]);
                var troop = Troop(p, config.Int("SELECT real_id FROM role WHERE ID=" + roleId));
                int soul = config.Int("SELECT soul FROM TavernShop WHERE id=" + roleId);
                Add(troop, "soul", soul);
                var hero = new Dictionary<string, object> { ["uuid"] = (p.Id * 10000 + ++p.HeroCount).ToString(), ["id"] = roleId, ["level"] = 1, ["exp"] = 0,
                    ["qlevel"] = 0, ["create_time"] = Player.Now(), ["skill"] = new object[0], ["lock"] = false };
                p.Heroes.Add(hero);
                p.Push("hero", new[] { hero });
                p.Push("troop", new[] { troop });
                got.Add(new Dictionary<string, object> { ["id"] = roleId, ["star"] = troop["star"], ["soul"] = soul });
            }
            res["reward"] = new Dictionary<string, object> { ["hero"] = got };
            return 0;
        }

        // troop.setTeam "cur,teamId_r1_r2..:captain;...": 1 more heroes than the level's fight slots, 2 a hero twice, 3 not activated
        int SetTeam(Player p, string param, Dictionary<string, object> res)
        {
            string[] a = param.Split(',');
            p.Push("troopStatus", p.TroopStatus);        // the teams as kept, refused or not
            int slots = config.Mixed(11)["qttLimit"].AsArray().Where(q => (int)q["level"] <= p.Level).Select(q => (int)q["qtt"]).DefaultIfEmpty(0).Max();
            var table = new List<object>();
            foreach (string team in a[1].Split(';'))
            {
                int[] ids = team.Split(':')[0].Split('_').Select(int.Parse).ToArray();
                var heroes = ids.Skip(1).Where(r => r > 0).ToList();
                if (heroes.Count > slots) return 1;
                if (heroes.Distinct().Count() != heroes.Count) return 2;
                if (heroes.Any(r => !p.Troops.ContainsKey(r) || !(bool)p.Troops[r]["isActivated"])) return 3;
                table.Add(new Dictionary<string, object> { ["id"] = ids[0], ["captain"] = int.Parse(team.Split(':')[1]), ["row"] = ids.Skip(1).ToList() });
            }
            p.TroopStatus["current"] = int.Parse(a[0]);
            p.TroopStatus["table"] = table;
            return 0;
        }

        // troop.setPartner "r1_r2..." (0 empty): 1 more partners than the level unlocks (Slot xiaohuoban), 2 a hero twice, 3 not activated
        int SetPartner(Player p, string param, Dictionary<string, object> res)
        {
            var ids = param.Split('_').Select(int.Parse).ToList();
            int open = config.Mixed(11)["xiaohuoban"].AsArray().Count(x => (int)x["minLv"] <= p.Level);
            if (ids.Select((r, i) => r != 0 && i >= open).Any(b => b)) return 1;
            if (ids.Where(r => r != 0).Distinct().Count() != ids.Count(r => r != 0)) return 2;
            if (ids.Any(r => r != 0 && (!p.Troops.ContainsKey(r) || !(bool)p.Troops[r]["isActivated"]))) return 3;
            p.TroopStatus["partner"] = ids;
            return 0;
        }

        // the next role_quality_up step of a troop or pack hero ({id, qlevel, level}) or of the player (null): its coins at its level;
        // 1 top quality, else the given codes for coins and level
        int RaiseQuality(Player p, Dictionary<string, object> u, int coinCode, int levelCode)
        {
            int roleId = u == null ? config.Int("SELECT ID FROM role WHERE real_id=" + p.Role + " AND quality=" + p.Quality) : Get(u, "id");
            var rule = config.Rows("SELECT r.up_to_id, r.lvl_need, r.coin_need, o.real_id FROM role_quality_up r, role o WHERE o.ID=" + roleId
                + " AND r.cur_quality=o.quality AND r.qua_lvl=" + (u == null ? p.Qlevel : Get(u, "qlevel")));
            if (rule.Count == 0 || Convert.ToInt32(rule[0][0]) == 0) return 1;
            if (p.Coin < Convert.ToInt32(rule[0][2])) return coinCode;
            if ((u == null ? p.Level : Get(u, "level")) < Convert.ToInt32(rule[0][1])) return levelCode;
            var next = config.Rows("SELECT cur_quality, qua_lvl FROM role_quality_up WHERE id=" + rule[0][0])[0];
            p.Coin -= Convert.ToInt32(rule[0][2]);
            if (u == null) { p.Quality = Convert.ToInt32(next[0]); p.Qlevel = Convert.ToInt32(next[1]); return 0; }
            u["id"] = config.Int("SELECT ID FROM role WHERE real_id=" + rule[0][3] + " AND quality=" + next[0]);
            u["qlevel"] = Convert.ToInt32(next[1]);
            return 0;
        }

        // troop.qualityUp "realId" (0 = the player): 1 top or no troop, 2 coins, 3 level
        int QualityUp(Player p, string param, Dictionary<string, object> res)
        {
            int realId = int.Parse(param);
            var troop = realId == 0 ? null : p.Troops.GetValueOrDefault(realId);
            if (realId != 0 && troop == null) return 1;
            int r = RaiseQuality(p, troop, 2, 3);
            if (r == 0 && troop != null) p.Push("troop", new[] { troop });
            return r;
        }

        // hero.qualityUp "uuid,mat_mat..." (uuid 0 = the player): pack heroes as materials;
        // 1 no such hero or top quality, 2 no materials (or locked, missing, the hero itself), 3 coins, 4 level
        int HeroQualityUp(Player p, string param, Dictionary<string, object> res)
        {
            string[] a = param.Split(',');
            var hero = a[0] == "0" ? null : Hero(p, a[0]);
            if (a[0] != "0" && hero == null) return 1;
            var mats = a.Length < 2 ? new List<Dictionary<string, object>>() : a[1].Split('_').Select(u => Hero(p, u)).ToList();
            if (mats.Count == 0 || mats.Any(m => m == null || m == hero || (bool)m["lock"])) return 2;
            int r = RaiseQuality(p, hero, 3, 4);
            if (r == 0) p.Heroes.RemoveAll(mats.Contains);
            return r;
        }

        // Soul config (mixed 8): the soul a star costs to activate or to rise from
        int SoulNeed(int star, string key) { return config.Mixed(8)["soul"].AsArray().Where(s => (int)s["star"] == star).Select(s => (int)s[key]).FirstOrDefault(); }

        // troop.starUp "realId": 1 no troop, 2 not enough soul, 4 top star
        int StarUp(Player p, string param, Dictionary<string, object> res)
        {
            var troop = p.Troops.GetValueOrDefault(int.Parse(param));
            if (troop == null || !(bool)troop["isActivated"]) return 1;
            int need = SoulNeed(Get(troop, "star"), "upgrade");
            if (SoulNeed(Get(troop, "star") + 1, "upgrade") == 0) return 4;
            if (Get(troop, "soul") < need) return 2;
            Add(troop, "soul", -need);
            Add(troop, "star", 1);
            p.Push("troop", new[] { troop });
            return 0;
        }

        // troop.activate "realId": the troop's soul pays its star's activation; 1 no troop or activated, 2 not enough soul
        int Activate(Player p, string param, Dictionary<string, object> res)
        {
            var troop = p.Troops.GetValueOrDefault(int.Parse(param));
            if (troop == null || (bool)troop["isActivated"]) return 1;
            int need = SoulNeed(Get(troop, "star"), "activate");
            if (Get(troop, "soul") < need) return 2;
            Add(troop, "soul", -need);
            troop["isActivated"] = true;
            p.Push("troop", new[] { troop });
            return 0;
        }

        // troop.useExpItem "realId,itemId_count_...": exp items (item using_type 6) up to the player's level (role_exp);
        // 1 no troop, 2 items missing, 3 already at the player's level
        int UseExpItem(Player p, string param, Dictionary<string, object> res)
        {
            string[] a = param.Split(',');
            var troop = p.Troops.GetValueOrDefault(int.Parse(a[0]));
            if (troop == null) return 1;
            int[] f = a[1].Split('_').Select(int.Parse).ToArray();
            Start(p);
            for (int i = 0; i < f.Length; i += 2)
                if (Have(p, f[i]) < f[i + 1] || config.Int("SELECT using_type FROM item WHERE Id=" + f[i]) != 6) return 2;
            if (Get(troop, "level") >= p.Level && Get(troop, "exp") >= config.Int("SELECT exp FROM role_exp WHERE lvl=" + p.Level) - 1) return 3;
            for (int i = 0; i < f.Length; i += 2)
            {
                Add(p, f[i], -f[i + 1]);
                Add(troop, "exp", config.Int("SELECT using_param FROM item WHERE Id=" + f[i]) * f[i + 1]);
            }
            for (int need; Get(troop, "level") < p.Level && Get(troop, "exp") >= (need = config.Int("SELECT exp FROM role_exp WHERE lvl=" + troop["level"])) && need > 0;)
            {
                Add(troop, "exp", -need);
                Add(troop, "level", 1);
            }
            res["lvl"] = troop["level"];
            res["exp"] = troop["exp"];
            res["items"] = a[1];
            return 0;
        }

        Dictionary<string, object> TroopSkill(Player p, int realId, int skillId)
        {
            var troop = p.Troops.GetValueOrDefault(realId);
            return troop == null ? null : ((List<object>)troop["skill"]).Cast<Dictionary<string, object>>().FirstOrDefault(s => Convert.ToInt32(s["id"]) == skillId);
        }

        // skill.assistantQltUp "realId,skillId": a troop skill's quality for the skill_quality_up_need costs of its quality;
        // 1 no such skill, 3 costs not held, 5 top quality
        int AssistantQuality(Player p, string param, Dictionary<string, object> res)
        {
            int[] a = param.Split(',').Select(int.Parse).ToArray();
            var skill = TroopSkill(p, a[0], a[1]);
            if (skill == null) return 1;
            var need = config.Rows("SELECT str_cfg_1, str_cfg_2, str_cfg_3 FROM skill_quality_up_need WHERE qua=" + skill["qlt"]);
            if (need.Count == 0) return 5;
            if (!Spend(p, string.Join(";", need[0]))) return 3;
            Add(skill, "qlt", 1);
            p.Push("troop", new[] { p.Troops[a[0]] });
            return 0;
        }

        // troop.skillUp "realId|0,skillId,lvl,lvl+1": skill_level_up_need coin of the new level, up to the hero's level;
        // 1 no such skill or level, 2 coins, 3 above the hero's level
        int TroopSkillUp(Player p, string param, Dictionary<string, object> res)
        {
            int[] a = param.Split(',').Select(int.Parse).ToArray();
            var troop = p.Troops.GetValueOrDefault(a[0]);
            var skill = TroopSkill(p, a[0], a[1]);
            if (skill == null || Get(skill, "level") != a[2] || a[3] != a[2] + 1) return 1;
            int coin = config.Int("SELECT coin FROM skill_level_up_need WHERE lvl=" + a[3]);
            if (p.Coin < coin) return 2;
            if (a[3] > Get(troop, "level")) return 3;
            p.Coin -= coin;
            skill["level"] = a[3];
            p.Push("troop", new[] { troop });
            res["lvl"] = a[3];
            return 0;
        }

        // hero.dismember "uuid": the hero leaves the pack for its soul (TavernShop soul of its hero) on its troop; 1 missing or locked
        int Dismember(Player p, string param, Dictionary<string, object> res)
        {
            var hero = Hero(p, param);
            if (hero == null || (bool)hero["lock"]) return 1;
            p.Heroes.Remove(hero);
            int roleId = Get(hero, "id");
            var shop = config.Rows("SELECT soul, soul_id FROM TavernShop WHERE id=" + roleId);
            var special = new List<object>();
            if (shop.Count > 0)
            {
                var troop = Troop(p, config.Int("SELECT real_id FROM role WHERE ID=" + roleId));
                Add(troop, "soul", Convert.ToInt32(shop[0][0]));
                p.Push("troop", new[] { troop });
                special.Add(new Dictionary<string, object> { ["id"] = shop[0][1], ["qtt"] = shop[0][0] });
            }
            res["fragments"] = new Dictionary<string, object> { ["soul"] = 0, ["item"] = new object[0], ["specialSoul"] = special };
            return 0;
        }

        // hero.extendMaxCount: 5 places (the client's BabyPackManager.onceBuyCount) at the heroMax buy price (mixed 7) in
        // diamonds, as the client's GetBuyPrice; 1 at the buy max, 2 diamonds
        int ExtendMaxCount(Player p, string param, Dictionary<string, object> res)
        {
            var buy = config.Mixed(7)["heroMax"]["buy"];
            int price = (int)buy["price"]["base"] + (int)buy["price"]["delta"] * (p.HeroMaxAdd / 5 + 1);
            if (p.HeroMaxAdd >= (int)buy["max"]) return 1;
            if (p.Diamond < price) return 2;
            p.Diamond -= price;
            p.HeroMaxAdd += 5;
            return 0;
        }
    }
}
