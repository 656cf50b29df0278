/*
 * Per-tier monster multipliers; ConfigManager.InitConfigs fills mmt_elite and mmt_supper entries,
 * leaving both defence fields at 0.
 */
namespace Equipment
{
	using Attributes;
	public class UnitTypeConfig
	{
		public MonsterTier UnitType;
		public float lifeParam;
		public float attackParam;
		public float defanceParam;
		public float magicDefanceParam;
		
		public float moveSpeedParam;
		public float attSpeedParam;
		public int aiParam;
		public float fbxParam;
	}
}
