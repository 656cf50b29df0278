/*
 * Holds one skill's configuration with its current quality and level, and derives display numbers
 * from them. Value returns a raw field for type, impact and ratio keys and otherwise computes the
 * level and quality formula; the three Get methods feed it the current level and quality or one
 * step above either. The level-up cost is a single item with id 1, priced from lookups on GQ.Ins.
 */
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
		public App.Effects.SkillCastKind clickMode;
		// 效果: 伤害类型, 参考属性 (RoleProperty) 及倍数, 数值 = 基础 + 每级 * 等级 + 每品质 * 品质
		public SkillDamageKind effectType;
		public int impact_type;
		public float spellModifyValue;
		public float lvlBaseValue;
		public float lvlAddValue;
		public float lvlQModifyValue;

		/// <summary>
		/// MemberwiseClone is shallow: numbers are copied and strings are shared, which is harmless
		/// since strings are immutable.
		/// </summary>
		public SkillData Clone()
		{
			return (SkillData)MemberwiseClone();
		}

		// 描述里的 @<key>@: 类型, 参考属性, 倍数, 其余为按等级/品质的数值
		float Value(string key, int _lvl, int _quality)
		{
			// Keys are matched with Contains in this order, so a key containing both effecttype
			// and DamagePer returns effectType.
			if (key.Contains("effecttype"))
			{
				return (float)effectType;
			}
			if (key.Contains("impacttype"))
			{
				return impact_type;
			}
			if (key.Contains("DamagePer"))
			{
				return spellModifyValue;
			}
			// E.g. base 10, per level 2, per quality 5 at level 3 and quality 1 gives 10 + 6 + 5 =
			// 21.
			return lvlBaseValue + lvlAddValue * _lvl + lvlQModifyValue * _quality;
		}

		/// <summary>
		/// Setup, SetQualityAndLevel and Callbackrefdata all route here and only assign the two
		/// fields.
		/// </summary>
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
				// An empty list means there is no cost row for the current level.
				return list;
			}
			// mustKill skills pass 1 to GQ.Ins.A and all others 0; the product is rounded to the
			// nearest integer.
			int typeFactor = type == SkillTargetFlag.mustKill ? 2 : 1;
			item_up_need item = new item_up_need();
			item.itemID = 1;
			item.itemCount = Mathf.RoundToInt(cfg.baseMerit * GQ.Ins.A(typeFactor - 1) * GQ.Ins.a(quality));
			list.Add(item);
			return list;
		}

		public float GetCurrentValue(string key)
		{
			return Value(key, lvl, quality);
		}

		public float GetNextLevelValue(string key)
		{
			// Quality stays the same, so going from level 3 to 4 adds exactly one lvlAddValue.
			return Value(key, lvl + 1, quality);
		}

		public float GetNextQualityValue(string key)
		{
			return Value(key, lvl, quality + 1);
		}
	}
}
