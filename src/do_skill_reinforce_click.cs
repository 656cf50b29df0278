/*
 * Raises the selected skill's level by one on the local hero and refreshes the skill panel. It
 * then sends the request to the server with the skill's slot and mode 1.
 */
using UnityEngine;

/// <summary>
/// 强化技能
/// </summary>
public class do_skill_reinforce_click : MonoBehaviour
{
    void OnClick()
    {
        //强化，增加一个等级
        Attributes.SkillData sample = ((App.Babies.HeroData)App.GameFlags.PlayerManager.Ins.theMe).GetSkill(App.GameFlags.SkillPanel.Ins.selID);
        if (sample == null)
        {
            Debug.LogError("技能升级错误，玩家技能为空");
            return;
        }
        int addlv = sample.lvl + 1;

        // Quality is kept and only the level changes, e.g. level 3 becomes 4. The change is
        // applied locally before the server is told.
        sample.SetQualityAndLevel(sample.quality, addlv); ;                  //修改技能的数值
        App.GameFlags.SkillPanel.Ins.RefreshReinforceInfo();
        App.GameFlags.SkillPanel.Ins.RefreshSkillList();

        //通知服务器技能升级
        int slotIndex = ((App.Babies.HeroData)App.GameFlags.PlayerManager.Ins.theMe).GetSkillSlot(sample.ID);
        BattleModel.RequestApi.LevelUpSkill(slotIndex, 1);

        Debug.Log("equip_reinforce_click");
    }

}
