/*
 * Plain data row holding one quality value and three configuration strings.
 */
namespace App.GameFlags
{
	// skill_quality_up_need
	public class SkillQuaCostInfo
	{
		public int qua;
		public string str_cfg_1;
		public string str_cfg_2;
		public string str_cfg_3;
	}
}
