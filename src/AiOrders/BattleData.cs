/*
 * Holds the state of the battle in progress in one lazily created instance: the AI spawner, the
 * camp relations, the scene's role lists and boss data. A looks up how often an AI level thinks,
 * and B gathers a role's living allies from the live list. Clear empties the spawner and drops the
 * instance, so the next access to inst starts with fresh data.
 */
using System.Collections.Generic;
using Game.Core;

namespace AiOrders
{
    // 当前战斗的数据: AI对象, 阵营, 场上角色, 怪物数, 公会BOSS
    public class BattleData
    {
        static BattleData _inst;
        public static BattleData inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new BattleData();
                }
                return _inst;
            }
        }

        public AiObjectSpawner MyAiObjMag = new AiObjectSpawner();
        public CampListData_ RoleListInBattleScene;
        public List<CampRelations> xdCampList = new List<CampRelations>();
        public int i_MonsterNum;
        public float BossIniHeath;
        public xdBaseRoleLogic BossAI;

        public BattleData()
        {
            // Starts each role list empty so later adds and scans never meet a null list.
            RoleListInBattleScene.NewRoleLogicList = new List<lgRoleAIMag>();
            RoleListInBattleScene.LiveRoleLogicList = new List<lgRoleAIMag>();
            RoleListInBattleScene.DeathRoleLogicList = new List<lgRoleAIMag>();
            RoleListInBattleScene.CallRoleLogicList = new List<lgRoleAIMag>();
            RoleListInBattleScene.TaRoleLogicList = new List<lgRoleAIMag>();
        }

        // AI等级对应的思考间隔
        public float A(int aiLevel)
        {
            App.GameFlags.AiLvlItem item;
            // Levels missing from the table fall back to thinking once per second.
            return App.GameFlags.aiLibMag.Ins.dic_ai_lvl.TryGetValue(aiLevel, out item) ? item.thinkTime : 1f;
        }

        // 同阵营的其他角色
        public List<xdBaseRoleLogic> B(xdBaseRoleLogic role)
        {
            List<xdBaseRoleLogic> list = new List<xdBaseRoleLogic>();
            foreach (lgRoleAIMag ai in RoleListInBattleScene.LiveRoleLogicList)
            {
                // Skips the role itself and dead entries, keeping only those the role sees as
                // alliance.
                if (ai.MyLogic != role && !ai.MyLogic.isRoleDead() && role.checkTargetRelative(ai.MyLogic) == RelationKind.alliance)
                {
                    list.Add(ai.MyLogic);
                }
            }
            return list;
        }

        // 战斗结束: 清掉这场战斗的数据
        public static void Clear()
        {
            if (_inst != null)
            {
                // When no battle data exists yet, there is no spawner to clear and only the reset
                // below happens.
                _inst.MyAiObjMag.ClearAll();
            }
            _inst = null;
        }
    }
}
