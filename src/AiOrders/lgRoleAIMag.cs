/*
 * Drives one role in battle each frame. Update waits out f_WaitPutInTime, then adds the role to
 * the live list, turns on its foot-man module and calls CB_PutInBattleScene, which starts the
 * skill AI with this role's think interval. After that, while the role lives and the battle is not
 * paused, Update runs the skill AI when it is enabled and advances the role's fight logic.
 */
using UnityEngine;
using App.Babies;
using Game.Core;

namespace AiOrders
{
    // 战斗中一个角色的AI
    public class lgRoleAIMag : MonoBehaviour
    {
        public xdBaseRoleLogic MyLogic;
        public HeroData thisRoleData;
        public lgRoleAIMag MyCaptainLogic;
        public RelationKind thisRoleCampState;
        public int CreaterInListId;
        public int InBSId;
        public int RoleId;
        public int Intensity;
        public int MonsterType;
        public int WaveTipId;
        public int AI_data1;
        public int Ta_Type;
        public bool IsCaptain;
        public bool UseRoleSkillAI = true;
        public bool b_AIWork;
        public bool b_SkillAiWork;
        public bool b_PutInBattleScene;
        public bool b_CanSound_Appears;
        public float f_ThinkOnceCD;
        public float f_WaitPutInTime;
        public Vector3 CreateMePos;

        SkillAiController mSkillAi = new SkillAiController();

        // AI 由技能AI和角色的走打组成
        public void IniAi(string aiStr, bool b)
        {
            mSkillAi.AiManager = this;
        }

        public void IniAi(int type, int param, bool b)
        {
            mSkillAi.AiManager = this;
        }

        // 进入战斗场景
        public void CB_PutInBattleScene()
        {
            b_PutInBattleScene = true;
            mSkillAi.ThinkSkillCD = f_ThinkOnceCD;
            // Initialize runs in every case; the skill AI stays on only if it was already on and
            // Initialize returned true.
            b_SkillAiWork = mSkillAi.Initialize() && b_SkillAiWork;
        }

        // 等到出场时间放进场景; 活着时放技能, 走向目标攻击 (玩家防守时不追)
        void Update()
        {
            if (thisRoleData == null || !lgByUseBattleScene.inst || lgByUseBattleScene.inst.paused)
            {
                return;
            }
            if (!b_PutInBattleScene)
            {
                f_WaitPutInTime -= Time.deltaTime;
                // With 1.5 s to wait and 0.5 s frames, the third frame brings the wait to 0 and
                // the role enters.
                if (f_WaitPutInTime > 0)
                {
                    return;
                }
                // b_PutInBattleScene is set in CB_PutInBattleScene, so this entry is added to the
                // live list only once.
                BattleData.inst.RoleListInBattleScene.LiveRoleLogicList.Add(this);
                MyLogic.setFootManModuleActive(true);
                CB_PutInBattleScene();
                b_AIWork = true;
            }
            if (!b_AIWork || MyLogic.isRoleDead())
            {
                return;
            }
            if (b_SkillAiWork && UseRoleSkillAI)
            {
                mSkillAi.ExecuteAiSkill();
            }
            // The second argument is false only for the main player while the battle has
            // playerDefend set.
            MyLogic.fightUpdate(Time.deltaTime, MyLogic != xdBaseRoleLogic.mainPlayer || !lgByUseBattleScene.inst.playerDefend);
        }
    }
}
