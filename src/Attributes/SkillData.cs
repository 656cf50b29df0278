using System.Collections.Generic;
using UnityEngine;
using App.Babies;
using Equipment;

namespace Attributes
{
	// 技能: 配置(ConfigManager.GetSkill 生成) + 品质/等级
	public class SkillData
	{
		public int ID;
		public int uuid;
		public string name;
		public string describe;
		public int coldTime;
		public bool isOpen;
		public int lvl;
		public int quality;
		public SkillTargetFlag type;
		public string className;
		public SkillTeamTarget sttType;
		public string ai_param;
		public string icon_atlas;
		public string icon_spriteName;

		public void setLvl(int _quality, int _lvl)
		{
			quality = _quality;
			lvl = _lvl;
		}

		public void Setup(int _quality, int _lvl)
		{
			setLvl(_quality, _lvl);
		}

		public void SetQualityAndLevel(int _quality, int _lvl)
		{
			setLvl(_quality, _lvl);
		}

		// 服务器纠正的等级
		public void Callbackrefdata(int _quality, int _lvl)
		{
			setLvl(_quality, _lvl);
		}

		// 升一级所需 (同 BabyPackManager.PlanSkillUpgrade 的单级花费, 1 = 铜币)
		public List<item_up_need> _lvlUp()
		{
			List<item_up_need> list = new List<item_up_need>();
			Gq cfg = GQ.Ins.b(lvl);
			if (cfg == null)
			{
				return list;
			}
			int typeFactor = type == SkillTargetFlag.mustKill ? 2 : 1;
			item_up_need item = new item_up_need();
			item.itemID = 1;
			item.itemCount = Mathf.RoundToInt(cfg.baseMerit * GQ.Ins.A(typeFactor - 1) * GQ.Ins.a(quality));
			list.Add(item);
			return list;
		}

		public float GetCurrentValue(string key)
		{
			throw new System.NotImplementedException();
		}

		public float GetNextLevelValue(string key)
		{
			throw new System.NotImplementedException();
		}

		public float GetNextQualityValue(string key)
		{
			throw new System.NotImplementedException();
		}
	}
}
