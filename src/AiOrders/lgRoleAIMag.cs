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

        public void IniAi(string aiStr, bool b)
        {
            throw new System.NotImplementedException();
        }

        public void IniAi(int type, int param, bool b)
        {
            throw new System.NotImplementedException();
        }

        public void CB_PutInBattleScene()
        {
            throw new System.NotImplementedException();
        }
    }
}
