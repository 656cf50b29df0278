/*
 * Evaluates one map event of a battle. A(string) and a(string) store the condition and effect
 * lists, A() marks the start once the check is in MyMag.MyCheckEve, and a() is polled to see
 * whether the condition holds. Time conditions compare the battle timer against the stored start,
 * while role conditions are latched into roleMet by the A(unit) and A(unit, pos) notifications.
 * B() runs every effect, counts the firing, clears the latch and, when del is set, removes the
 * check from the manager's list.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Core;
using Battle2;

namespace AiOrders
{
    // 地图事件: 检查条件(check)满足时执行(dosome)
    // check: "条件(TriggerCondition),参数..." 如 "1,5" 战斗第5秒, "3,2,4" 每2秒共4次, "12,3" 场景id(InBSId)为3的角色死亡,
    //        "14,3,50" 其血量不到50%, "15,3,x,z,半径" 其到达该位置
    // dosome: "效果(GameDirective),参数;..." 如 "1,4,5" 开始检查事件4和5, "2,4" 删除事件4, "10" 胜利, "11" 失败,
    //        "20,3" 暂停战斗弹出引导, 点掉后主角攻击场景id为3的角色, "21" 暂停战斗
    public class MapEventCheck
    {
        public MapEventManager MyMag;
        public int id;
        public int inListId;
        public bool del;
        string[] cdt;
        string[] dos;
        float startTime;
        /// <summary>
        /// Number of times B has run; the time conditions use it to fire once or at growing
        /// multiples.
        /// </summary>
        int times;
        /// <summary>
        /// Latched by role notifications until B or b clears it, so an event reported between polls
        /// is not lost.
        /// </summary>
        bool roleMet;

        public void A(string check)
        {
            cdt = MyMag.SplitCached(check, ',');
        }

        public void a(string dosome)
        {
            dos = MyMag.SplitCached(dosome, ';');
        }

        //加入列表后开始检查
        public void A()
        {
            // Must be called right after the check is appended, since it takes the last index of
            // MyCheckEve as its own position.
            inListId = MyMag.MyCheckEve.Count - 1;
            startTime = lgTimerMag.Instance.GetTimerBaseTime();
        }

        TriggerCondition Kind()
        {
            return (TriggerCondition)MyMag.ParseIntCached(cdt[0]);
        }

        float Arg(int i)
        {
            return MyMag.ParseFloatCached(cdt[i]);
        }

        //条件是否满足
        public bool a()
        {
            float time = lgTimerMag.Instance.GetTimerBaseTime();
            switch (Kind())
            {
                // Fires once only: after the first B, times is 1 and this stays false.
                case TriggerCondition.cdt_AtTime: return times == 0 && time >= Arg(1);
                case TriggerCondition.cdt_AtTimeAfterCreate: return times == 0 && time - startTime >= Arg(1);
                // With Arg(1) = 2 it fires at 2, 4 and 6 seconds after start, one step per B call.
                // The next case works the same way but stops once times reaches Arg(2).
                case TriggerCondition.cdt_GapTime: return time - startTime >= Arg(1) * (times + 1);
                case TriggerCondition.cdt_GapTimeNum: return times < Arg(2) && time - startTime >= Arg(1) * (times + 1);
            }
            // Every other condition, role ones included, reports the latch set by the
            // notifications.
            return roleMet;
        }

        //执行
        public void B()
        {
            times++;
            roleMet = false;
            for (int i = 0; i < dos.Length; i++)
            {
                // Each ';' entry holds a directive id followed by integer arguments, which are all
                // parsed into ids.
                string[] d = MyMag.SplitCached(dos[i], ',');
                List<int> ids = new List<int>();
                for (int j = 1; j < d.Length; j++)
                {
                    ids.Add(MyMag.ParseIntCached(d[j]));
                }
                switch ((GameDirective)MyMag.ParseIntCached(d[0]))
                {
                    case GameDirective.do_CreateNewEve: MyMag.AddChecksById(ids); break;
                    case GameDirective.do_DelEve: MyMag.RemoveChecksById(ids); break;
                    case GameDirective.do_Win: lgByUseBattleScene.inst.ConditionFinishCallBack(OutcomeKind.WinCondition, id); break;
                    case GameDirective.do_Lose: lgByUseBattleScene.inst.ConditionFinishCallBack(OutcomeKind.LoseCondition, id); break;
                    case GameDirective.do_StopAllAiAndLg: lgByUseBattleScene.inst.PauseBattleSceneLogic(true); break;
                    case GameDirective.do_ShowBTTip:
                        // Skips the dialog when MainGameLogic's trainstr is empty.
                        if (GameObject.Find("MainGameLogic").GetComponent<MainGameLogic>().trainstr == string.Empty) break;
                        // The first argument is the target's scene id, and a live entry only
                        // counts when it has a MyLogic.
                        lgRoleAIMag target = ids.Count == 0 ? null : BattleData.inst.RoleListInBattleScene.LiveRoleLogicList.Find(ai => ai.InBSId == ids[0] && ai.MyLogic);
                        MyMag.playerTarget = target ? target.MyLogic.gameObject : null;
                        xdBattleUIMgr.inst.openTrainingDialog(true);
                        break;
                }
            }
            // The Contains check keeps a check already taken out of the list from being removed
            // again by index.
            if (del && MyMag.MyCheckEve.Contains(this))
            {
                MyMag.RemoveCheckAt(inListId);
            }
        }

        //移出列表
        public void b()
        {
            roleMet = false;
        }

        //角色出现、死亡或血量变化
        public void A(lgRoleAIMag unit)
        {
            TriggerCondition kind = Kind();
            // Only kinds ordered at or after cdt_RoleAppear react, and only for the unit whose
            // scene id is the first argument.
            if (kind < TriggerCondition.cdt_RoleAppear || unit.InBSId != MyMag.ParseIntCached(cdt[1]))
            {
                return;
            }
            // A missing or destroyed logic counts as dead.
            bool dead = !unit.MyLogic || unit.MyLogic.isRoleDead();
            switch (kind)
            {
                case TriggerCondition.cdt_RoleAppear:
                case TriggerCondition.cdt_RoleLive: roleMet |= !dead; break;
                case TriggerCondition.cdt_RoleDie: roleMet |= dead; break;
                // Compares propIO.a times 100 against Arg(2) times propIO.A. With Arg(2) = 50, it
                // holds once a is at most half of A.
                case TriggerCondition.cdt_RoleHp: roleMet |= !dead && unit.MyLogic.propIO.a(RoleProperty.rpHealth) * 100 <= Arg(2) * unit.MyLogic.propIO.A(RoleProperty.rpHealth); break;
                case TriggerCondition.cdt_RoleUseSkill: roleMet |= !dead && unit.MyLogic.mActionSkill >= 0; break;
            }
        }

        //角色移动: 到达位置 (x, z) 半径内
        public void A(lgRoleAIMag unit, Vector3 pos)
        {
            // Only x and z count, since y is copied from pos. For a target at (10, 5) with radius
            // 3, pos (12, 7, 5) gives a distance of 2, so the condition is met.
            if (Kind() == TriggerCondition.cdt_RoleAtPos && unit.InBSId == MyMag.ParseIntCached(cdt[1])
                && (pos - new Vector3(Arg(2), pos.y, Arg(3))).magnitude <= Arg(4))
            {
                roleMet = true;
            }
        }
    }
}
