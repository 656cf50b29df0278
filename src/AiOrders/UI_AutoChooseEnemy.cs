/*
 * Cycles the main player's target through the living roles it sees as against.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Core;

namespace AiOrders
{
    // 战斗界面: 切换目标按钮
    public class UI_AutoChooseEnemy : MonoBehaviour
    {
        public void OnClick()
        {
            // 主角换到下一个活着的敌人
            xdBaseRoleLogic me = xdBaseRoleLogic.mainPlayer;
            List<lgRoleAIMag> foes = BattleData.inst.RoleListInBattleScene.LiveRoleLogicList.FindAll(ai => !ai.MyLogic.isRoleDead() && me.checkTargetRelative(ai.MyLogic) == RelationKind.against);
            if (foes.Count > 0)
            {
                // If the current target is not in the list, FindIndex gives -1 and the first foe
                // is chosen; from the last foe the index wraps back to 0.
                me.chooseTarget(foes[(foes.FindIndex(ai => ai.MyLogic == me.attackTarget) + 1) % foes.Count].MyLogic.footMan);
            }
        }
    }
}
