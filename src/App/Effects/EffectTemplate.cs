/*
 * Data record for one skill effect: kinds, target side, buff id, duration and level-scaling
 * values. Its buff data list and integer list start empty rather than null.
 */
using System.Collections.Generic;
using Equipment;

namespace App.Effects
{
	// 技能效果模板 (SkillEffectHandler.Template)
	public class EffectTemplate
	{
		public int effectID;
		public int effId_Ex;
		public SkillFunctionKind sf_Type;
		public SkillTeamTarget effectTarget;
		public SkillDamageKind effectType;
		public HealthOverTimeKind hodType;
		public int impact_type;
		public int buffID;
		public float sustainTime;
		public float spellModifyValue;
		public float lvlEffectValue;
		public float lvlBaseValue;
		public float lvlQModifyValue;
		public List<BuffData> list_buff = new List<BuffData>();
		public List<int> list_buff_zk = new List<int>();
	}
}
