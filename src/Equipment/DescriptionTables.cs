/*
 * Holds static tables of Chinese display labels, each read with a numeric type code as the array
 * index. The impact-type table has 40 entries, covering codes 0 to 39.
 */
namespace Equipment
{
	public class DescriptionTables
	{
		public DescriptionTables () { }
		static public string[] SkillSpllType = new string[]
		{
			"",
			"山东省地方",
			"山东省",
		};
		/// <summary>
		/// Eight entries, for codes 0 to 7.
		/// </summary>
		static public string[] des_shengXiaoType_cn = new string[]
		{
			"",
			"",
			"物理伤害",
			"魔法伤害",
			"真实伤害",
			"生命回复",
			"魔法回复",
			"",
		};
		
		static public string[] des_effect_impact_type_cn = new string[]
		{
			"",
		    "生命值",
		    "生命恢复",
		    "魔法值",
		    "魔法恢复",
			"白天视野",
			"晚上视野",
			"转身速度",
			"移动速度",
			"物防穿透",
			"魔防穿透",
			"攻击",
			"不能攻击",
			"攻击速度",
			"暴击伤害",
			"暴击强度",
			"物防",
			"魔防",
			"闪避强度",
			"生命偷取",
			"护盾",
			
			"伤害类型",
			"角色等级",
			"角色品质",
			
			"攻击距离",
			"警戒范围",
			"AI范围",
			"视野范围",
			
			"28",
			"29",
			
			"力量",
			"敏捷",
			"智力",
			"耐力",
			
			"生命恢复百分比",
			"抗性",
			"冷却缩减",
			"法术",
			"法术护盾",
			
			"39"
		};
	}
}
