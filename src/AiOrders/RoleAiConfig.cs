/*
 * One row per role: four skill ids, each paired by number with its AI parameter string.
 */
namespace AiOrders
{
    // role_skill 表: 角色的4个技能及其AI参数
    public class RoleAiConfig
    {
        public int role_id;
        public int skill_id1;
        public int skill_id2;
        public int skill_id3;
        public int skill_id4;
        public string ai_param1;
        public string ai_param2;
        public string ai_param3;
        public string ai_param4;
    }
}
