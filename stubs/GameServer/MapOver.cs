// Stand-in for the game server's stage results: Map.over (a won stage's stars and rewards, the next stage opened) and
// the sweep of a three-star stage (map.hangingOver, map.geiwojiagongzi).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameRequests
    {
        partial void AddMapOver()
        {
            actions["map.over"] = MapOver;
            actions["map.hangingover"] = actions["map.geiwojiagongzi"] = Sweep;
        }

        // Map.over "areaID,areaPos,mapType,mapId,score,maxCombo,coin", once for the stage Map.start started (else 1);
        // score = the fight's seconds: 3 stars within the map's star_time, 2 within its time, else 1.
        // A stage won past the last one opens the next (mapLastPos push).
        int MapOver(Player p, string param, Dictionary<string, object> res)
        {
            string[] a = param.Split(',');
            object[] map = Stage(param);
            if (map == null || p.StartedMap != Convert.ToInt32(map[0])) return 1;
            p.StartedMap = 0;
            int id = Convert.ToInt32(map[0]), score = int.Parse(a[4]), area = int.Parse(a[0]), pos = int.Parse(a[1]);
            int star = score <= Convert.ToInt32(map[6]) ? 3 : score <= Convert.ToInt32(map[5]) ? 2 : 1;
            p.Stars[id] = Math.Max(star, p.Stars.GetValueOrDefault(id));
            bool elite = a[2] == "2";
            if (area > (elite ? p.LastArea2 : p.LastArea) || area == (elite ? p.LastArea2 : p.LastArea) && pos > (elite ? p.LastPos2 : p.LastPos))
            {
                if (elite) { p.LastArea2 = area; p.LastPos2 = pos; } else { p.LastArea = area; p.LastPos = pos; }
                p.Push("mapLastPos", p.MapData(config.Int("SELECT MIN(id) FROM area"))["last"]);
            }
            return Reward(p, map, res);
        }

        // "areaID,areaPos,mapType": 1 no such stage, 2 not won with three stars, 3 too little stamina (spent otherwise)
        int Sweep(Player p, string param, Dictionary<string, object> res)
        {
            object[] map = Stage(param);
            if (map == null) return 1;
            if (p.Stars.GetValueOrDefault(Convert.ToInt32(map[0])) < 3) return 2;
            if (p.Sta < Convert.ToInt32(map[1])) return 3;
            p.Sta -= Convert.ToInt32(map[1]);
            return Reward(p, map, res);
        }

        // {"star","rwd"}: the map row's reward bundle (coin, resource) and its exp; the level rises by role_exp
        int Reward(Player p, object[] map, Dictionary<string, object> res)
        {
            JsonObject rwd = JsonNode.Parse((string)map[7]).AsObject();
            rwd["exp"] = Convert.ToInt32(map[4]);
            p.Coin += (int?)rwd["coin"] ?? 0;
            p.Exp += (int)rwd["exp"];
            for (int need; (need = config.Int("SELECT exp FROM role_exp WHERE lvl=" + p.Level)) > 0 && p.Exp >= need; p.Level++) p.Exp -= need;
            foreach (JsonNode r in rwd["resource"]?.AsArray() ?? new JsonArray()) Add(p, (int)r["id"], (int)r["qtt"]);   // kept in the stock, synced
            res["star"] = p.Stars[Convert.ToInt32(map[0])];
            res["rwd"] = rwd;
            return 0;
        }
    }
}
