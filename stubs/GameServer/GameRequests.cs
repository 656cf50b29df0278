// Stand-in for the game server's batched requests (Request/unpack/): each module.action answered from the player and the config data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    // Each part of the game adds its actions in its own file (partial Add* methods below).
    public partial class GameRequests
    {
        const int StaMax = 120;         // the client's stamina cap (MainRole.sta_max)
        const int SendPackTime = 60;    // seconds between the client's periodic mail requests
        readonly ConfigDb config;
        readonly Players players;
        readonly Dictionary<string, Func<Player, string, Dictionary<string, object>, int>> actions;

        public GameRequests(ConfigDb config, Players players)
        {
            this.config = config;
            this.players = players;
            actions = new Dictionary<string, Func<Player, string, Dictionary<string, object>, int>> {
                ["player.create"] = Create, ["player.init"] = Init, ["package.init"] = PackageInit };
            AddMapOver();
            AddDungeon(); AddBattle(); AddPvp(); AddHeroes(); AddGear(); AddEconomy(); AddSocial(); AddMisc();
        }

        partial void AddDungeon();
        partial void AddBattle();
        partial void AddPvp();
        partial void AddHeroes();
        partial void AddGear();
        partial void AddEconomy();
        partial void AddSocial();
        partial void AddMisc();
        partial void AddMapOver();

        // pack = [{"RequestId","Module","Action","Param","Sign"}] -> {"r":0,"d":[{"id","r","res"}],"sync":[{"t","i"}]}
        public object Unpack(Player p, string pack)
        {
            var answers = new List<object>();
            var sync = new List<object>();
            lock (players)
            {
                string before = JsonSerializer.Serialize(p.Values());
                foreach (JsonElement q in JsonDocument.Parse(pack).RootElement.EnumerateArray())
                {
                    string key = (q.GetProperty("Module").GetString() + "." + q.GetProperty("Action").GetString()).ToLowerInvariant();
                    string param = q.TryGetProperty("Param", out var pe) ? pe.GetString() ?? "" : "";
                    var res = new Dictionary<string, object>();
                    int r = 1;
                    if (actions.TryGetValue(key, out var act)) r = act(p, param, res);
                    else Console.WriteLine("game server: unknown request " + key + " (" + param + ")");
                    answers.Add(new Dictionary<string, object> { ["id"] = q.GetProperty("RequestId").GetInt32(), ["r"] = r, ["res"] = r == 0 ? res : new Dictionary<string, object>() });
                }
                if (JsonSerializer.Serialize(p.Values()) != before) sync.Add(new Dictionary<string, object> { ["t"] = "info", ["i"] = p.Info() });
                lock (p.Pushes) { sync.AddRange(p.Pushes); p.Pushes.Clear(); }
            }
            return new Dictionary<string, object> { ["r"] = 0, ["d"] = answers, ["sync"] = sync };
        }

        // Player.create "name,job,plat": codes of ServerMessageHandlers.HandleCreateRoleResult
        // (1 failed, 2 already has a role, 3 name taken, 4 illegal character, 5 longer than 6, 6 no such class)
        int Create(Player p, string param, Dictionary<string, object> res)
        {
            string[] a = param.Split(',');
            if (p.Role != 0) return 2;
            if (a.Length > 3 || a[0].Any(c => char.IsControl(c) || c == ';')) return 4;   // a comma in the name makes more fields
            string name = a[0];
            if (a.Length < 2 || name.Trim() == "") return 1;
            if (name.Length > 6) return 5;
            if (!int.TryParse(a[1], out int job) || config.Int("SELECT COUNT(*) FROM role_create_config WHERE role_job=" + job) == 0) return 6;
            if (players.NameTaken(name)) return 3;
            var row = config.Rows("SELECT quality, star FROM role WHERE real_id=" + job + " AND role_type=1 ORDER BY quality LIMIT 1");
            if (row.Count == 0) return 6;
            var shop = config.Mixed(7);
            p.Role = job; p.Name = name; p.Level = 1;
            p.Quality = Convert.ToInt32(row[0][0]); p.Star = Convert.ToInt32(row[0][1]);
            p.Sta = StaMax; p.StaUpdateTime = p.SpUpdateTime = Player.Now();
            p.Sp = (int)shop["sp"]["general"]["recover_max"];
            var hero = shop["heroMax"]["general"];
            p.HeroMaxBase = (int)hero["init"] + (int)hero["delta"] * Math.Clamp(p.Level - (int)hero["incBeginLv"], 0, (int)hero["incEndLv"] - (int)hero["incBeginLv"]);
            return Init(p, param, res);
        }

        // Player.init: info, data (skill, item, soul), map, hallow, hero, heroStatus, config, captain
        int Init(Player p, string param, Dictionary<string, object> res)
        {
            if (p.Role == 0) return 1;
            var info = p.Values();
            info["world_time"] = Player.Now();
            int area = config.Int("SELECT MIN(id) FROM area");
            res["info"] = info;
            res["data"] = new Dictionary<string, object> { ["skill"] = Skills(p), ["item"] = Items(p), ["soul"] = new Dictionary<string, object>() };
            res["map"] = p.MapData(area);
            res["hallow"] = HallowBlock(p);
            res["hero"] = new object[0];
            res["heroStatus"] = new object[0];
            PushHeroes(p);
            res["config"] = new Dictionary<string, object> { ["SendPackTime"] = SendPackTime,
                ["tavern"] = config.Rows("SELECT soul_id FROM TavernShop ORDER BY shopId").Select(r => new Dictionary<string, object> { ["soul_id"] = r[0] }).ToList() };
            res["captain"] = "0";
            return 0;
        }

        // the role's skills {"1":{"id","level","qlt"},...} from role_skill
        Dictionary<string, object> Skills(Player p)
        {
            if (p.Skill != null) return p.Skill;   // kept once raised
            var skill = new Dictionary<string, object>();
            int roleId = config.Int("SELECT ID FROM role WHERE real_id=" + p.Role + " AND quality=" + p.Quality);
            var skills = config.Rows("SELECT skill_id1, skill_id2, skill_id3, skill_id4 FROM role_skill WHERE role_id=" + roleId);
            for (int i = 0; skills.Count > 0 && i < 4; i++)
                if (Convert.ToInt32(skills[0][i]) != 0) skill[(i + 1).ToString()] = new Dictionary<string, object> { ["id"] = skills[0][i], ["level"] = p.Level, ["qlt"] = 1 };
            return p.Skill = skill;
        }

        int PackageInit(Player p, string param, Dictionary<string, object> res)
        {
            var g = config.Mixed(7)["packageMax"]["general"];
            res["packageCount"] = (int)g["init"] + (int)g["giveaway"];
            return 0;
        }
    }
}
