// Stand-in for the game server's stamina regained over time (one every StaSeconds since sta_update_time, up to the cap,
// counted before each request) and player.setGuide (the tutorial step kept for the next login).
using System;
using System.Linq;

namespace GameServer
{
    public partial class GameRequests
    {
        const int StaSeconds = 300;     // MainRole.staUpdateTime

        partial void AddMisc()
        {
            foreach (var k in actions.Keys.ToList())
            {
                var act = actions[k];
                actions[k] = (p, a, res) => { RegenSta(p); return act(p, a, res); };
            }
            actions["player.setguide"] = (p, a, res) => { p.Guide = a; return 0; };
        }

        void RegenSta(Player p)
        {
            int n = (int)((Player.Now() - p.StaUpdateTime) / StaSeconds);
            if (n == 0) return;
            p.StaUpdateTime = p.Sta + n >= StaMax ? Player.Now() : p.StaUpdateTime + n * StaSeconds;
            if (p.Sta < StaMax) p.Sta = Math.Min(StaMax, p.Sta + n);
        }
    }
}
