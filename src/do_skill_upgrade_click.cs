/*
 * Raises the selected skill's quality by one and keeps its level. It then refreshes the upgrade
 * view and skill list and tells the server with mode 2.
 */
using UnityEngine;

/// <summary>
/// 升级技能
/// </summary>
public class do_skill_upgrade_click : MonoBehaviour
{
    void OnClick()
    {
        //升级，增加一个品质
        Attributes.SkillData sample = ((App.Babies.HeroData)App.GameFlags.PlayerManager.Ins.theMe).GetSkill(App.GameFlags.SkillPanel.Ins.selID);
        if (sample == null)
        {
            Debug.LogError("技能升级错误，玩家技能为空");
            return;
        }
        // Despite its name, addlv holds the new quality, e.g. quality 2 becomes 3.
        int addlv = sample.quality + 1;

        sample.SetQualityAndLevel(addlv, sample.lvl); ;                  //修改技能的数值
        App.GameFlags.SkillPanel.Ins.RefreshUpgradeInfo();
        App.GameFlags.SkillPanel.Ins.RefreshSkillList();

        //通知服务器技能升级
        int slotIndex = ((App.Babies.HeroData)App.GameFlags.PlayerManager.Ins.theMe).GetSkillSlot(sample.ID);
        BattleModel.RequestApi.LevelUpSkill(slotIndex, 2);

        Debug.Log("equip_reinforce_click");
    }

}
