/*
 * Holds a skill id with its quality and level; Init sets all three at once.
 */
namespace Equipment
{
	// 技能 id + 品质 + 等级
	public class SkillBuild
	{
		public int skillId;
		public int quality;
		public int level;

		public void Init(int _skillId, int _quality, int _level)
		{
			skillId = _skillId;
			quality = _quality;
			level = _level;
		}
	}
}
