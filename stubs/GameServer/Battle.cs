// Stand-in for the game server's battle actions: reviving the player's side in a fight for diamonds.
using System.Collections.Generic;

namespace GameServer
{
    public partial class GameRequests
    {
        partial void AddBattle()
        {
            // shop.revive "2": the first revive price of vip_price in diamonds; 1 too few diamonds
            actions["shop.revive"] = (Player p, string param, Dictionary<string, object> res) =>
            {
                int price = config.Int("SELECT revice_price FROM vip_price ORDER BY NowTime LIMIT 1");
                if (p.Diamond < price) return 1;
                p.Diamond -= price;
                return 0;
            };
        }
    }
}
