/*
 * Lazily created singleton for skill upgrade costs. A(lvl, coin) maps a level to its coin cost,
 * and A(info) maps a quality to its cost row. A() parses the weight strings skill_type and
 * skill_qua, so it must run after they are set.
 */
using System.Collections.Generic;

namespace App.GameFlags
{
	// skill_level_up_need / skill_quality_up_need / skill_weight
	public class SkillLvlUpCfgMag
	{
		static SkillLvlUpCfgMag ins;
		public static SkillLvlUpCfgMag Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new SkillLvlUpCfgMag();
				}
				return ins;
			}
		}

		public string skill_type;
		public string skill_qua;
		public float[] list_type = new float[0];
		public float[] list_qua = new float[0];
		public Dictionary<int, int> dic_lvl_coin = new Dictionary<int, int>();
		public Dictionary<int, SkillQuaCostInfo> dic_qua_cost = new Dictionary<int, SkillQuaCostInfo>();

		public void A(int lvl, int coin)
		{
			// A repeated level replaces the earlier coin cost, and the same holds for quality
			// rows.
			dic_lvl_coin[lvl] = coin;
		}

		public void A(SkillQuaCostInfo info)
		{
			dic_qua_cost[info.qua] = info;
		}

		// 权重: 逗号分隔的数
		public void A()
		{
			list_type = ParseWeights(skill_type);
			list_qua = ParseWeights(skill_qua);
		}

		static float[] ParseWeights(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return new float[0];
			}
			string[] parts = s.Split(',');
			float[] res = new float[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				// A part that does not parse becomes 0, so "1,x,2.5" gives [1, 0, 2.5].
				float.TryParse(parts[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out res[i]);
			}
			return res;
		}
	}
}
