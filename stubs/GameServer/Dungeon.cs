// Stand-in for the game server's dungeon part: Map.start, the helpers (friend.mercenaryInfo) and the purchases with
// diamonds (stamina, coins, elite attempts), priced and limited by the vip and vip_price tables.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Player
    {
        public int LastArea, LastPos, LastArea2, LastPos2;   // the last stage cleared, normal and elite (area 0 = none yet)
        public int StartedMap;                               // the map id of the last Map.start
        public readonly Dictionary<int, int> Stars = new Dictionary<int, int>(), EpicTimes = new Dictionary<int, int>();   // map id -> stars, elite attempts today

        // the map block of Player.init: {"last":{...},"star":[{id,star}],"epic":[{id,times,refresh}]}
        public Dictionary<string, object> MapData(int firstArea)
        {
            return new Dictionary<string, object> {
                ["last"] = new Dictionary<string, object> { ["area_id"] = LastArea == 0 ? firstArea : LastArea, ["map_pos"] = LastPos,
                    ["area_id2"] = LastArea2 == 0 ? firstArea : LastArea2, ["map_pos2"] = LastPos2 },
                ["star"] = Stars.Select(s => new Dictionary<string, object> { ["id"] = s.Key, ["star"] = s.Value }).ToList(),
                ["epic"] = Epic() };
        }

        public List<Dictionary<string, object>> Epic()
        {
            return EpicTimes.Select(e => new Dictionary<string, object> {
                ["id"] = e.Key, ["times"] = e.Value, ["refresh"] = Today.GetValueOrDefault("refresh_epic_" + e.Key) }).ToList();
        }
    }

    public partial class GameRequests
    {
        partial void AddDungeon()
        {
            actions["map.start"] = MapStart;
            actions["friend.mercenaryinfo"] = (p, a, res) => { res["mercenary"] = players.All().Where(o => o != p && o.Role != 0).Select(WorldInfo).ToList(); return 0; };
            actions["player.recoverstawithdiamond"] = (p, a, res) => Buy(p, "vip_buy_sta", "sta_times", "sta_price", () => p.Sta += (int)config.Mixed(7)["diamondToSta"]["amount"]);
            actions["player.addcoinwithdiamond"] = (p, a, res) => Buy(p, "vip_buy_coin", "coin_times", "coin_price",
                () => p.Coin += config.Int("SELECT coin_amount FROM vip_price WHERE NowTime=" + (p.Today.GetValueOrDefault("vip_buy_coin") + 1)));
            // map.refreshEpic "areaID,areaPos,type[,mapId]": today's elite attempts of the stage back to none
            actions["map.refreshepic"] = (p, a, res) => Stage(a) is object[] m ? Buy(p, "refresh_epic_" + m[0], "refresh_epic", "epic_price",
                () => { p.EpicTimes[Convert.ToInt32(m[0])] = 0; p.Push("refreshEpic", p.Epic()); }) : 3;
        }

        // the stage of "areaID,areaPos,mapType,...": ID, stamina, lvl_need, dayTimes, exp, time, star_time, reward
        object[] Stage(string param)
        {
            string[] a = param.Split(',');
            var rows = config.Rows("SELECT ID, stamina, lvl_need, dayTimes, exp, time, star_time, reward FROM map WHERE areaID=" + int.Parse(a[0]) + " AND areaPos=" + int.Parse(a[1]) + " AND mapType=" + int.Parse(a[2]));
            return rows.Count == 0 ? null : rows[0];
        }

        // Map.start "areaID,areaPos,mapType,helperWorldId,isNPC": 1 no such stage, 2 too little stamina, 3 level too low,
        // 4 no elite attempts left today; spends the stamina and, for an elite stage, one attempt (refreshEpic push)
        int MapStart(Player p, string param, Dictionary<string, object> res)
        {
            var m = Stage(param);
            if (m == null) return 1;
            int id = Convert.ToInt32(m[0]), dayTimes = Convert.ToInt32(m[3]);
            if (p.Sta < Convert.ToInt32(m[1])) return 2;
            if (p.Level < Convert.ToInt32(m[2])) return 3;
            if (dayTimes > 0 && p.EpicTimes.GetValueOrDefault(id) >= dayTimes) return 4;
            p.Sta -= Convert.ToInt32(m[1]);
            p.StartedMap = id;
            if (dayTimes > 0)
            {
                p.EpicTimes[id] = p.EpicTimes.GetValueOrDefault(id) + 1;
                p.Push("refreshEpic", p.Epic());
            }
            return 0;
        }

        // a purchase with diamonds, counted today under the key: 1 past the VIP level's limit, 2 too few diamonds
        int Buy(Player p, string count, string limit, string price, Action give)
        {
            int n = p.Today.GetValueOrDefault(count);
            if (n >= config.Int("SELECT " + limit + " FROM vip WHERE Vip_Level=" + p.Vip)) return 1;
            int cost = config.Int("SELECT " + price + " FROM vip_price WHERE NowTime=" + (n + 1));
            if (p.Diamond < cost) return 2;
            give();
            p.Diamond -= cost;
            p.Today[count] = n + 1;
            return 0;
        }

        // another player as the game shows them (WorldPlayer): a helper, an opponent, a friend
        Dictionary<string, object> WorldInfo(Player o)
        {
            return new Dictionary<string, object> { ["world_id"] = o.Id, ["name"] = o.Name, ["level"] = o.Level, ["role"] = o.Role, ["qlevel"] = o.Qlevel,
                ["combat_point"] = 0, ["quality"] = o.Quality, ["star"] = o.Star, ["union_name"] = "", ["skill"] = Skills(o), ["hero"] = new object[0],
                ["hallow"] = null, ["partner"] = new object[0] };
        }
    }
}
