// Stand-in for the game server's player store: one player per account, kept in memory.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        public int Id, AccountId;       // Id is player_id, world_id and num
        public int Role;                // the class (role.real_id); 0 = no role created yet
        public string Name = "", Guide = "0";
        public int Level = 1, Exp, Coin = 1000, Diamond = 100, Sta, Merit, Repute, Soul, Quality, Qlevel, ExpeCoin, Vip, Sp, Star, HeroMaxBase, HeroMaxAdd, Chat;
        public long StaUpdateTime, SpUpdateTime;
        public readonly Dictionary<string, int> Today = new Dictionary<string, int>();   // today's purchase counts of the info sync (vip_buy_sta ...)
        public readonly List<object> Pushes = new List<object>();   // sync messages sent with the player's next answer

        public void Push(string t, object i) { lock (Pushes) Pushes.Add(new Dictionary<string, object> { ["t"] = t, ["i"] = i }); }

        public static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

        // the player's values: login data (User/login d), role info (Player.init info) and the info sync share them
        public Dictionary<string, object> Values()
        {
            return new Dictionary<string, object> {
                ["player_id"] = Id.ToString(), ["world_id"] = Id, ["num"] = Id.ToString(), ["role"] = Role.ToString(), ["name"] = Name,
                ["level"] = Level, ["exp"] = Exp, ["coin"] = Coin, ["diamond"] = Diamond, ["sta"] = Sta, ["merit"] = Merit, ["repute"] = Repute,
                ["soul"] = Soul, ["quality"] = Quality, ["qlevel"] = Qlevel, ["star"] = Star, ["expe_coin"] = ExpeCoin, ["guide"] = Guide,
                ["vip_level"] = Vip, ["sp"] = Sp, ["sp_update_time"] = SpUpdateTime, ["sta_update_time"] = StaUpdateTime,
                ["hero_max_base"] = HeroMaxBase, ["hero_max_add"] = HeroMaxAdd };
        }

        // the "info" sync message's payload: the values plus today's counts
        public Dictionary<string, object> Info()
        {
            var d = Values();
            foreach (string k in new[] { "vip_map_over", "vip_buy_sta", "vip_buy_coin", "vip_sp", "vip_reborn", "vip_refresh_arena" }) d[k] = Today.TryGetValue(k, out int n) ? n : 0;
            d["chat"] = Chat;
            return d;
        }
    }

    public class Players
    {
        readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();
        int nextId = 10001;

        public Player ForAccount(int accountId)
        {
            lock (this)
            {
                foreach (var p in byId.Values) if (p.AccountId == accountId) return p;
                var n = new Player { Id = nextId++, AccountId = accountId };
                return byId[n.Id] = n;
            }
        }

        public Player Get(string playerId) { lock (this) return int.TryParse(playerId, out int id) && byId.TryGetValue(id, out var p) ? p : null; }

        public List<Player> All() { lock (this) return new List<Player>(byId.Values); }

        public bool NameTaken(string name) { lock (this) { foreach (var p in byId.Values) if (p.Role != 0 && p.Name == name) return true; return false; } }
    }
}
