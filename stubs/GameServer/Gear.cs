// Stand-in for the game server's player skills, artifacts (hallow) and heraldry, backpack and item use
// (Skill.*, hallow.*, package.*, player.useItem/useActivityItem): answered from the player's kept stock and the config tables.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Player
    {
        public Dictionary<string, object> Skill;       // skill slot "1".."4" -> {id, level, qlt}
        public Dictionary<int, int> Stock;             // items and resources (ore, scroll, essence) held, by id
        public readonly List<Dictionary<string, object>> Hallows = new List<Dictionary<string, object>>();   // {uuid, id, level, create_time}
        public readonly string[] Slots = new string[6];    // the artifact uuid in each slot of the current heraldry page
        public Dictionary<int, int[]> Equips;          // the player's own equipment: slot (pos 1-6) -> {equip id, level}
        public int Cells, NextUuid = 1;
    }

    public partial class GameRequests
    {
        partial void AddGear()
        {
            actions["skill.lvlup"] = SkillUp;
            actions["skill.qltup"] = (p, a, res) => SkillQuality(p, a);
            actions["player.useitem"] = UseItem;
            actions["player.useactivityitem"] = UseItem;
            actions["package.init"] = (p, a, res) => { PackageInit(p, a, res); p.Cells = Math.Max(p.Cells, Convert.ToInt32(res["packageCount"]));
                res["packageCount"] = p.Cells; return 0; };
            actions["package.extend"] = Extend;
            actions["package.sellitem"] = (p, a, res) => Sell(p, a, "item WHERE Id=", "can_sale");
            actions["package.sellresource"] = (p, a, res) => Sell(p, a, "item_resources WHERE id=", "can_sale");
            actions["equip.lvlup"] = (p, a, res) => EquipUp(p, int.Parse(a), false);
            actions["equip.qltup"] = (p, a, res) => EquipUp(p, int.Parse(a), true);
            actions["hallow.equip"] = (p, a, res) => HallowEquip(p, a.Split(','));
            actions["hallow.unequip"] = (p, a, res) => { var q = a.Split(','); int i = int.Parse(q[0]) - 1;
                if (i < 0 || i > 5 || p.Slots[i] != q[1]) return 1; p.Slots[i] = null; return 0; };
            actions["hallow.exchange"] = (p, a, res) => { int[] q = a.Split(',').Select(int.Parse).ToArray();
                if (q.Any(i => i < 1 || i > 6)) return 1; (p.Slots[q[0] - 1], p.Slots[q[1] - 1]) = (p.Slots[q[1] - 1], p.Slots[q[0] - 1]); return 0; };
            actions["hallow.lvlup"] = HallowLevel;
            actions["hallow.qltup"] = HallowCompose;
            actions["hallow.melt"] = HallowMelt;
            actions["hallow.sell"] = (p, a, res) => { var h = Hallow(p, a); if (h == null) return 1; if (p.Slots.Contains(a)) return 2;
                p.Coin += int.Parse(HallowRow(h)[10].ToString()); p.Hallows.Remove(h); return 0; };
        }

        // a new role's first stock (start_stock: item, resource, coin and artifact ids)
        void Start(Player p)
        {
            if (p.Stock != null) return;
            p.Stock = new Dictionary<int, int>();
            foreach (var r in config.Rows("SELECT id, qtt FROM start_stock"))
            {
                int id = Convert.ToInt32(r[0]), n = Convert.ToInt32(r[1]);
                if (config.Int("SELECT COUNT(*) FROM hallow WHERE id=" + id) == 0) Add(p, id, n, false);
                else for (int i = 0; i < n; i++) p.Hallows.Add(new Dictionary<string, object> { ["uuid"] = (p.NextUuid++).ToString(), ["id"] = id, ["level"] = 1, ["create_time"] = Player.Now() });
            }
        }

        // Player.init's data.item and hallow block; the resources held (ore, scrolls, essence) come as the resource sync message
        List<object> Items(Player p)
        {
            Start(p);
            p.Push("resource", p.Stock.Where(s => !IsItem(s.Key)).Select(s => new Dictionary<string, object> { ["id"] = s.Key, ["qtt"] = s.Value }).ToList());
            return p.Stock.Where(s => s.Value > 0 && IsItem(s.Key)).Select(s => (object)new Dictionary<string, object> { ["id"] = s.Key, ["quantity"] = s.Value }).ToList();
        }

        Dictionary<string, object> HallowBlock(Player p)
        {
            Start(p);
            var row = p.Slots.Where(u => u != null).ToList();
            for (int i = 0; i < p.Slots.Length; i++) p.Slots[i] = i < row.Count ? row[i] : null;   // the client fills its slots in row order: kept so
            int page = row.Count == 0 ? 0 : config.Int("SELECT MIN(id) FROM heraldry");
            return new Dictionary<string, object> { ["items"] = p.Hallows, ["current"] = page,
                ["table"] = page == 0 ? new object[0] : new object[] { new Dictionary<string, object> { ["id"] = page, ["row"] = row } } };
        }

        bool IsItem(int id) { return config.Int("SELECT COUNT(*) FROM item WHERE Id=" + id) > 0; }

        int Have(Player p, int id) { return id == 1 ? p.Coin : id == 4 ? p.Diamond : p.Stock.GetValueOrDefault(id); }

        // adds (or with n < 0 spends) coin, diamond, an item or a resource, and queues its sync message
        void Add(Player p, int id, int n, bool sync = true)
        {
            if (id == 1) p.Coin += n;
            else if (id == 4) p.Diamond += n;
            else { p.Stock[id] = Have(p, id) + n; if (sync) Sync(p, id); }
        }

        void Sync(Player p, int id)
        {
            if (IsItem(id)) p.Push("item", new[] { new Dictionary<string, object> { ["id"] = id, ["qtt"] = Have(p, id) } });
            else if (id >= 5000 && id < 5010 || id == 5085)
            {
                var ids = id < 5005 || id == 5085 ? new[] { 5000, 5001, 5002, 5003, 5004, 5085 } : new[] { 5005, 5006, 5007, 5008, 5009 };
                p.Push(id < 5005 || id == 5085 ? "ore" : "scroll", ids.ToDictionary(i => i.ToString(), i => Have(p, i)));
            }
            else p.Push("essence", new[] { new Dictionary<string, object> { ["id"] = id, ["qtt"] = Have(p, id) } });
        }

        // "id,count;id,count" costs: all held, then spent
        bool Spend(Player p, string costs)
        {
            var list = costs.Split(';').Select(c => c.Split(',')).Where(c => c.Length == 2).Select(c => (id: int.Parse(c[0]), n: int.Parse(c[1]))).ToList();
            if (list.Any(c => Have(p, c.id) < c.n)) return false;
            foreach (var c in list) Add(p, c.id, -c.n);
            return true;
        }

        // skill points come back one each recover_cd seconds up to recover_max
        void RegenSp(Player p)
        {
            var sp = config.Mixed(7)["sp"]["general"];
            int cd = (int)sp["recover_cd"], max = (int)sp["recover_max"];
            int n = (int)((Player.Now() - p.SpUpdateTime) / cd);
            if (p.Sp >= max || p.Sp + n >= max) { p.Sp = Math.Max(p.Sp, max); p.SpUpdateTime = Player.Now(); }
            else { p.Sp += n; p.SpUpdateTime += n * cd; }
        }

        // Skill.lvlup "slot(from 0),type": type 1 raises the level (coin of skill_level_up_need and a skill point), 2 the quality
        // codes: 1 no skill there, 2 not below the player's level, 3 not enough coin, 4 no skill point
        int SkillUp(Player p, string a, Dictionary<string, object> res)
        {
            var q = a.Split(',');
            string slot = (int.Parse(q[0]) + 1).ToString();
            if (q.Length > 1 && q[1] == "2") return SkillQuality(p, slot);
            if (p.Skill == null || !p.Skill.TryGetValue(slot, out var o)) return 1;
            var s = (Dictionary<string, object>)o;
            int lvl = Convert.ToInt32(s["level"]);
            if (lvl >= p.Level) return 2;
            RegenSp(p);
            // skill_level_up_need's coin times the weights of skill_weight (type 1, the skill's quality), as SkillData._lvlUp
            var w = config.Rows("SELECT skill_type, skill_qua FROM skill_weight").Last().Select(c => c.ToString().Split(',').Select(double.Parse).ToArray()).ToArray();
            int coin = (int)Math.Round(config.Int("SELECT coin FROM skill_level_up_need WHERE lvl=" + lvl) * w[0][0] * w[1][Convert.ToInt32(s["qlt"]) - 1]);
            if (p.Coin < coin) return 3;
            if (p.Sp < 1) return 4;
            p.Coin -= coin; p.Sp--; s["level"] = lvl + 1;
            return 0;
        }

        // Skill.qltUp "slot(from 1)": the costs of skill_quality_up_need for the current quality; 5 = no higher quality
        int SkillQuality(Player p, string slot)
        {
            if (p.Skill == null || !p.Skill.TryGetValue(slot, out var o)) return 1;
            var s = (Dictionary<string, object>)o;
            int qlt = Convert.ToInt32(s["qlt"]);
            var need = config.Rows("SELECT str_cfg_1, str_cfg_2, str_cfg_3 FROM skill_quality_up_need WHERE qua=" + qlt);
            if (need.Count == 0) return 5;
            if (!Spend(p, string.Join(";", need[0]))) return 3;
            s["qlt"] = qlt + 1;
            return 0;
        }

        // player.useItem / useActivityItem "itemId,num,uuid": the item's using_type gives what it adds (ItemUseDispatcher's kinds)
        // codes: 1 not held, 2 not usable here
        int UseItem(Player p, string a, Dictionary<string, object> res)
        {
            int[] q = a.Split(',').Take(2).Select(int.Parse).ToArray();
            var item = config.Rows("SELECT using_type, using_param, reward_id FROM item WHERE Id=" + q[0]);
            if (item.Count == 0 || Have(p, q[0]) < q[1] || q[1] < 1) return 1;
            int kind = Convert.ToInt32(item[0][0]), n = (int)Convert.ToDouble(item[0][1]) * q[1];
            switch (kind)
            {
                case 2: p.Diamond += n; break;
                case 3: p.Coin += n; break;
                case 4: p.Sta += n; break;
                case 5: AddExp(p, n); break;
                case 7: p.Repute += n; break;
                case 8: p.Merit += n; break;
                case 15: p.Sp += n; break;
                case 16:
                    var rwd = System.Text.Json.Nodes.JsonNode.Parse(config.Rows("SELECT reward FROM reward_contents WHERE id=" + item[0][2])[0][0].ToString()).AsObject();
                    for (int i = 0; i < q[1]; i++)
                    {
                        p.Coin += (int?)rwd["coin"] ?? 0; p.Diamond += (int?)rwd["diamond"] ?? 0;
                        AddExp(p, (int?)rwd["exp"] ?? 0);
                    }
                    res["rwd"] = rwd;
                    break;
                default: return 2;
            }
            Add(p, q[0], -q[1]);
            return 0;
        }

        void AddExp(Player p, int n)
        {
            p.Exp += n;
            for (int need; (need = config.Int("SELECT exp FROM role_exp WHERE lvl=" + p.Level)) > 0 && p.Exp >= need; p.Level++) p.Exp -= need;
        }

        // package.sellItem "itemId,num" / sellResource "resourceId,num" for price each; codes 1 not that many held, 2 not for sale
        int Sell(Player p, string a, string from, string sale)
        {
            int[] q = a.Split(',').Select(int.Parse).ToArray();
            var row = config.Rows("SELECT price, " + sale + " FROM " + from + q[0]);
            if (row.Count == 0 || q[1] < 1 || Have(p, q[0]) < q[1]) return 1;
            if (Convert.ToInt32(row[0][1]) == 0) return 2;
            Add(p, q[0], -q[1]);
            p.Coin += Convert.ToInt32(row[0][0]) * q[1];
            return 0;
        }

        // package.extend "new cell count": diamonds per cell by page (packageMax.buy, 20 cells a page as the client counts)
        // codes: 1 not more cells, 2 no such page, 3 not enough diamonds
        int Extend(Player p, string a, Dictionary<string, object> res)
        {
            int to = int.Parse(a), cost = 0;
            if (to <= p.Cells) return 1;
            var pages = config.Mixed(7)["packageMax"]["buy"].AsArray();
            for (int i = p.Cells; i < to; i++)
            {
                var page = pages.FirstOrDefault(x => (int)x["page"] == i / 20 + 1);
                if (page == null) return 2;
                cost += (int)page["price"];
            }
            if (p.Diamond < cost) return 3;
            p.Diamond -= cost; p.Cells = to;
            return 0;
        }

        // Equip/info/ (HTTP): {"r":"0","d":[{id, quality, level}]}; a new role has each slot's quality 1 piece at level 1
        public object EquipInfo(Player p)
        {
            lock (players)
            {
                p.Equips ??= config.Rows("SELECT pos, MIN(id) FROM equip WHERE quality=1 GROUP BY pos").ToDictionary(r => Convert.ToInt32(r[0]), r => new[] { Convert.ToInt32(r[1]), 1 });
                return new Dictionary<string, object> { ["r"] = "0", ["d"] = p.Equips.Values.Select(e => new Dictionary<string, object> {
                    ["id"] = e[0], ["quality"] = config.Int("SELECT quality FROM equip WHERE id=" + e[0]), ["level"] = e[1] }).ToList() };
            }
        }

        // Equip.lvlUp "pos": coin = equip_level_up_need x the slot's and quality's equip_weight x level (as EquipUpgradeInfo.GetUpgradeCosts);
        // Equip.qltUp "pos": equip_quality_up_need's materials, to quality_up_to_id. Codes 1 not below the player's level, 2 coin, 3 materials, 4 no higher quality
        int EquipUp(Player p, int pos, bool quality)
        {
            if (p.Equips == null || !p.Equips.TryGetValue(pos, out int[] e)) return 3;
            var row = config.Rows("SELECT quality, quality_up_to_id FROM equip WHERE id=" + e[0])[0];
            int q = Convert.ToInt32(row[0]);
            if (quality)
            {
                if (Convert.ToInt32(row[1]) == 0) return 4;
                var need = config.Rows("SELECT need1, need2, need3, need4, need5 FROM equip_quality_up_need WHERE cur_quality=" + pos + " AND qua_lvl=" + q);
                if (!Spend(p, string.Join(";", need[0]))) return 3;
                e[0] = Convert.ToInt32(row[1]);
                return 0;
            }
            if (e[1] >= p.Level) return 1;
            var w = config.Rows("SELECT type, quality FROM equip_weight").Last().Select(c => c.ToString().Split(',').Select(double.Parse).ToArray()).ToArray();
            int coin = (int)(config.Int("SELECT coin FROM equip_level_up_need WHERE lvl=" + e[1]) * w[0][pos - 1] * w[1][q - 1]) * e[1];
            if (p.Coin < coin) return 2;
            p.Coin -= coin;
            e[1]++;
            return 0;
        }

        Dictionary<string, object> Hallow(Player p, string uuid) { return p.Hallows.FirstOrDefault(h => (string)h["uuid"] == uuid); }

        object[] HallowRow(Dictionary<string, object> h) { return config.Rows("SELECT * FROM hallow WHERE id=" + h["id"])[0]; }

        // hallow.equip "slot,uuid": a slot takes the artifact of its part on the heraldry page (pos<slot> = the hallow's real_id)
        // codes: 1 slot does not take it, 2 no such artifact, 3 already in another slot
        int HallowEquip(Player p, string[] q)
        {
            int slot = int.Parse(q[0]);
            var h = Hallow(p, q[1]);
            if (h == null) return 2;
            if (slot < 1 || slot > 6) return 1;
            if (Array.IndexOf(p.Slots, q[1]) >= 0 && p.Slots[slot - 1] != q[1]) return 3;
            if (slot > 4 || config.Int("SELECT pos" + slot + " FROM heraldry ORDER BY id LIMIT 1") != Convert.ToInt32(HallowRow(h)[12])) return 1;
            p.Slots[slot - 1] = q[1];
            return 0;
        }

        // hallow.lvlUp "uuid": lvlup_coin and lvlup_item a level; codes 1 no such artifact, 2 at lvl_limit, 3 coin, 4 materials
        int HallowLevel(Player p, string uuid, Dictionary<string, object> res)
        {
            var h = Hallow(p, uuid);
            if (h == null) return 1;
            var row = HallowRow(h);
            if (Convert.ToInt32(h["level"]) >= Convert.ToInt32(row[3])) return 2;
            int coin = int.TryParse(row[4].ToString(), out int c) ? c : 0;
            if (p.Coin < coin) return 3;
            if (!Spend(p, row[5].ToString())) return 4;
            p.Coin -= coin;
            h["level"] = Convert.ToInt32(h["level"]) + 1;
            res["lvlup_result"] = 1;
            return 0;
        }

        // hallow.qltUp "uuid,mat_mat": artifacts of the same part, not in a slot, make it the next quality's; code 1 refused
        int HallowCompose(Player p, string a, Dictionary<string, object> res)
        {
            var q = a.Split(',');
            var h = Hallow(p, q[0]);
            var mats = q[1].Split('_').Where(u => u != q[0]).Distinct().Select(u => Hallow(p, u)).ToList();
            if (h == null || mats.Count == 0 || mats.Any(m => m == null || p.Slots.Contains((string)m["uuid"]))) return 1;
            var row = HallowRow(h);
            if (mats.Any(m => Convert.ToInt32(HallowRow(m)[12]) != Convert.ToInt32(row[12]))) return 1;
            int next = config.Int("SELECT id FROM hallow WHERE real_id=" + row[12] + " AND quality=" + (Convert.ToInt32(row[2]) + 1));
            if (next == 0) return 1;
            foreach (var m in mats) p.Hallows.Remove(m);
            h["id"] = next;
            return 0;
        }

        // hallow.melt "uuid": an artifact not in a slot becomes essence of its quality (item_resources type 6), twice on a big melt
        int HallowMelt(Player p, string uuid, Dictionary<string, object> res)
        {
            var h = Hallow(p, uuid);
            if (h == null || p.Slots.Contains(uuid)) return 1;
            int essence = config.Int("SELECT id FROM item_resources WHERE type=6 AND quality=" + HallowRow(h)[2]);
            bool big = Random.Shared.Next(10) == 0;
            int n = Convert.ToInt32(h["level"]) * (big ? 2 : 1);
            p.Hallows.Remove(h);
            Add(p, essence, n);
            res["big"] = big;
            res["reward"] = new Dictionary<string, object> { ["resource"] = new[] { new Dictionary<string, object> { ["id"] = essence, ["qtt"] = n } } };
            return 0;
        }
    }
}
