/*
 * Couples another player's hero data with a world id and heraldry. Setting heraldry also passes
 * its equipment list, or null, to the hero, and fight power reads 0 when there is no hero.
 */
using App.Babies;

namespace AiOrders
{
    // 可雇佣/查看的其他玩家: 主角数据, 世界id, 神器
    public class EmployData
    {
        public HeroData player;
        public int world_uuid;
        public Heraldry heraldry;

        public void SetHeraldry(Heraldry h)
        {
            heraldry = h;
            if (player != null)
            {
                player.A(h == null ? null : h.list_equip);
            }
        }

        public int GetFightPower()
        {
            return player == null ? 0 : player.getFightValue();
        }

        // 助战加的战斗力
        public int b()
        {
            return GetFightPower();
        }
    }
}
