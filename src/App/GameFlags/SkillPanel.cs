/*
 * Skill panel singleton. RefreshSkillList draws one entry per skill of the player's character,
 * marks the selected one, and refreshes the level-up and quality-up texts and the skill points.
 * Choosing an entry sets selID and redraws everything.
 */
using UnityEngine;
using Attributes;

namespace App.GameFlags
{
	// 技能面板: 主角技能列表 (skill_ui_pack), 选中技能的信息 (UISkillInfoMag), 强化/进阶的花费, 技能点 (lgSkillMag)
	public class SkillPanel : MonoBehaviour
	{
		public static SkillPanel Ins;
		/// <summary>
		/// Id of the selected skill; 0 means none, and the next refresh then picks the first skill.
		/// </summary>
		public int selID;
		public skill_ui_pack SkillPack;
		public UISkillInfoMag SkillInfo;
		public UILabel ReinforceInfo;
		public UILabel UpgradeInfo;
		// 面板上的按钮与技能点显示 (预制体里挂好的)
		public do_skill_reinforce_click ReinforceButton;
		public do_skill_upgrade_click UpgradeButton;
		public lgSkillMag JndInfo;

		void Awake()
		{
			Ins = this;
		}

		void OnDestroy()
		{
			if (Ins == this)
			{
				Ins = null;
			}
		}

		// 每个技能一个条目 skill_<槽位>, 点选后显示它的信息
		public void RefreshSkillList()
		{
			var skills = PlayerManager.Ins.theMe.list_skill;
			if (selID == 0 && skills.Count > 0)
			{
				selID = skills[0].ID;
			}
			for (int i = 0; i < skills.Count; i++)
			{
				// Entries are found by name, so items created on earlier refreshes are reused and
				// only missing ones are cloned from skillItem.
				Transform t = SkillPack.skillPack.transform.Find("skill_" + (i + 1));
				if (t == null)
				{
					t = (Instantiate(SkillPack.skillItem) as GameObject).transform;
					t.name = "skill_" + (i + 1);
					t.parent = SkillPack.skillPack.transform;
				}
				lgInfoItem item = t.GetComponent<lgInfoItem>();
				item.SetItemId(skills[i].ID);
				// For example, level 3 and quality 1 show "Lv.3 +1".
				item.SetShow(skills[i].name, "Lv." + skills[i].lvl + " +" + skills[i].quality);
				// The entry calls back by method name, so renaming OnChooseSkill breaks selection.
				item.SetChooseItemButtonCallBack(gameObject, "OnChooseSkill");
				item.SetItemChoose(skills[i].ID == selID);
			}
			// Re-lays out the grid after new entries were added.
			SkillPack.skillPack.GetComponent<UIGrid>().Reposition();
			RefreshReinforceInfo();
			RefreshUpgradeInfo();
			JndInfo.UpdateNowJnd();
		}

		void OnChooseSkill(int[] info)
		{
			// info[0] is taken as the chosen skill id.
			selID = info[0];
			RefreshSkillList();
		}

		SkillData Selected()
		{
			// Gives null when no skill has this id, and both info refreshes check for that.
			return PlayerManager.Ins.theMe.GetSkill(selID);
		}

		// 选中技能的等级, 下一级的金币花费与数值
		public void RefreshReinforceInfo()
		{
			SkillData skill = Selected();
			if (skill == null)
			{
				// With no selection the labels keep their old text, whereas RefreshUpgradeInfo
				// clears its label.
				return;
			}
			if (skill.describe != null)
			{
				SkillInfo.SetSkillName(skill);
			}
			SkillInfo.SetSkillLevel(skill.lvl);
			var need = skill._lvlUp();
			// The first line is the count of the first cost entry, blank when there is none; the
			// second line is the next-level value.
			ReinforceInfo.text = (need.Count > 0 ? need[0].itemCount.ToString() : string.Empty) + "\n" + skill.GetNextLevelValue(string.Empty);
		}

		// 进阶的材料 (skill_quality_up_need: "资源id,数量") 与进阶后的数值
		public void RefreshUpgradeInfo()
		{
			SkillData skill = Selected();
			SkillQuaCostInfo cost;
			// A quality with no cost row clears the text.
			if (skill == null || !SkillLvlUpCfgMag.Ins.dic_qua_cost.TryGetValue(skill.quality, out cost))
			{
				UpgradeInfo.text = string.Empty;
				return;
			}
			UpgradeInfo.text = cost.str_cfg_1 + ";" + cost.str_cfg_2 + "\n" + skill.GetNextQualityValue(string.Empty);
		}
	}
}
