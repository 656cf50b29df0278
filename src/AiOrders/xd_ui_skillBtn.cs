/*
 * Binds a cooldown button to one of the main player's skills. initSkillBtn chooses the skill,
 * copies its cooldown and makes a press set it as the player's action skill. onPressSkill starts
 * the cooldown display when that skill is cast. The remaining methods tint the cooldown mask and
 * the icon on sibling objects under the parent.
 */
using UnityEngine;

namespace AiOrders
{
    // 战斗界面: 主角技能按钮
    public class xd_ui_skillBtn : xd_ui_CDBtn
    {
        /// <summary>
        /// Hides the base getLogic and looks for the child Box_Skill0.
        /// </summary>
        public static new xd_ui_skillBtn getLogic(GameObject sbName)
        {
            return sbName.transform.FindChild("Box_Skill0").GetComponent<xd_ui_skillBtn>();
        }

        public int skillIdx = -1;
        public xdSkillBase curSkill;

        // 按钮上的技能 (主角的第 skillIdx 个, 或光环/自动技能本身): 冷却时间, 按下时主角放这个技能
        public void initSkillBtn()
        {
            xdBaseRoleLogic player = xdBaseRoleLogic.mainPlayer;
            // A non-negative skillIdx takes precedence over curSkill.
            skill = skillIdx >= 0 ? player.mSkillList[skillIdx] : curSkill;
            coolDownTime = skill.skillCoolDownTime;
            // The index is looked up when the button is pressed, not when it is built.
            funcOnStart = () => player.setActionSkill(player.mSkillList.IndexOf(skill));
        }

        public xdSkillBase getInBtnSkill()
        {
            // Prefers curSkill whenever it is set.
            return curSkill != null ? curSkill : skill;
        }

        // 角色放了这个按钮上的技能时开始冷却
        public void onPressSkill(xdBaseRoleLogic role, xdSkillBase sk)
        {
            // Matches by reference, so a different skill object does not start this cooldown.
            if (sk != null && sk == getInBtnSkill())
            {
                goSkillUI();
            }
        }

        public RectMaskEffect getMyCDRectMaskEffect()
        {
            return transform.parent.FindChild("myCDRectMaskEffect").GetComponent<RectMaskEffect>();
        }

        public void setFxAlphaBeSure(float alpha)
        {
            Color rectColor = new Color(0, 0, 0, 0.46f);
            // Scales the fixed 0.46 mask alpha: an alpha of 0.5 gives 0.23.
            rectColor.a *= alpha;
            getMyCDRectMaskEffect().gameObject.renderer.material.SetColor("_Color", rectColor);
        }

        public void setSkillGrayUI(bool gray)
        {
            // 技能被禁用时图标变灰
            transform.parent.Find("Panel_IMG/IMG_Skill0").GetComponent<UISprite>().color = gray ? Color.gray : Color.white;
        }

        public void setSkillTubiaoStyleName(string atlas, string sprite)
        {
            UISprite icon = transform.parent.Find("Panel_IMG/IMG_Skill0").GetComponent<UISprite>();
            icon.atlas = lgAtlasMag.inst.GetThisAtlas(atlas);
            icon.spriteName = sprite;
        }
    }
}
