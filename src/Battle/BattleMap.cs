/*
 * Groups the battlefield enums inside BattleEnums. In each enum the first member has value 0 and
 * acts as the none or default case, and the rest follow in declaration order.
 */
namespace Battle
{
    #region 地图定义

    public class BattleEnums
    {
     public enum EventKind
    {
        et_none,

        et_item,
        et_player,
        et_other,
    }
    #endregion
        public enum ComboKind
    {
        ct_none,
        ct_add, //加
        ct_succ, //成功
        ct_fail, //失败
        ct_init, //初始化
    }

     

    public enum FightKind
    {
        ft_none,
        ft_monster, //打怪
        ft_player, //pk
    }

    public enum LimitKind
    {
        lt_none,
        lt_combo, //combo奖励
        lt_meet, //遭遇战
        lt_gain_limit, //拿到积分和本次收获达上限

        lt_fight,

        lt_other_event,
    }

    public enum GainType
    {
        gt_none,

        gt_res,
        gt_item,
        gt_basevalue,
    }
        /// <summary>
        /// ft_first is 0 here; this ft_ prefix is separate from the one in FightKind.
        /// </summary>
        public enum FirstTimeKind
    {
        ft_first, //第一次
        ft_other, //第二 三 四 五次
    }

    public enum StepState
    {
        ss_none,

        ss_init, //初始化
        So, //挂机
        ss_inFight_win, //战斗赢了
        ss_inFight_fail, //战斗输了
    }
    

    public enum MonsterKind
    {
        mt_none,

        mt_monster,
        mt_player,
    }
    }
}
