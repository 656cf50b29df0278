/*
 * Binds a cooldown button to the main player's skill found by name, and starts the cooldown
 * display when that skill is cast.
 */
namespace AiOrders
{
    // 战斗界面: 纹章(集群行为)技能的冷却按钮
    public class xd_ui_JiQunXingweiCDBtn : xd_ui_CDBtn
    {
        public void rebuildSkill(string skillName, int param1, int param2, int param3)
        {
            // 主角身上这个纹章技能 (没有则按钮隐藏)
            skill = xdBaseRoleLogic.mainPlayer.getModuleNameInAllSkill(skillName);
        }

        // 技能放出, 同步开始冷却
        public void onCDStartSy()
        {
            goSkillUI();
        }
    }
}
