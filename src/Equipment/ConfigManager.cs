/*
 * Lazily built singleton holding monster tier settings, power levels, and lookup tables for skills
 * and role AI. The first read of Instance or Ins creates it and runs InitConfigs once, filling two
 * tier entries and nine power levels. The random skill list, the role AI table and dic_skill start
 * empty and are filled by callers. Keyed lookups return null when nothing matches.
 */
namespace Equipment
{
	using Attributes;
	using System.Collections.Generic;
	public class ConfigManager
	{
		static private ConfigManager instance;
		static public ConfigManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ConfigManager ();
					instance.InitConfigs ();
				}
				return instance;
			}
		}
		private List< UnitTypeConfig > unitConfigs = new List< UnitTypeConfig > ();
		private List< PowerLevelConfig > powerLevels = new List< PowerLevelConfig > ();

		public UnitTypeConfig GetUnitConfig ( MonsterTier type )
		{
			// Linear scan returning the first config of that tier; running InitConfigs again would
			// only append duplicates behind the originals.
			foreach ( UnitTypeConfig temp in unitConfigs )
			{
				if ( temp.UnitType == type )
				{
					return temp;
				}
			}
			return null;
		}
		
		public PowerLevelConfig GetPowerLevelByModify ( float power )
		{
			for ( int i = 0; i < powerLevels.Count; ++ i )
			{
				// Matches by exact float equality, so callers must pass one of the listed values
				// exactly: 2.5 finds level 4, 2.4 finds nothing.
				if ( powerLevels [i].power_modify == power )
				{
					return powerLevels [i];
				}
			}
			return null;
		}

		public void InitConfigs ()
		{
			UnitTypeConfig elite = new UnitTypeConfig ();
			elite.UnitType = MonsterTier.mmt_elite;
			elite.lifeParam = 2.0f;
			elite.attackParam = 0.0f;
			elite.moveSpeedParam = 100.0f;
			elite.attSpeedParam = 1.0f;
			elite.aiParam = 10;
			elite.fbxParam = 1.5f;
			unitConfigs.Add ( elite );
			
			UnitTypeConfig boss = new UnitTypeConfig ();
			boss.UnitType = MonsterTier.mmt_supper;
			boss.lifeParam = 4.0f;
			boss.attackParam = 0.0f;
			boss.moveSpeedParam = 150.0f;
			boss.attSpeedParam = 1.0f;
			boss.aiParam = 20;
			boss.fbxParam = 2.0f;
			unitConfigs.Add ( boss );

			PowerLevelConfig power_lvl_1 = new PowerLevelConfig ();
			power_lvl_1.power_lvl = 1;
			power_lvl_1.power_modify = 1.0f;
			powerLevels.Add ( power_lvl_1 );

			PowerLevelConfig power_lvl_2 = new PowerLevelConfig ();
			power_lvl_2.power_lvl = 2;
			power_lvl_2.power_modify = 1.5f;
			powerLevels.Add ( power_lvl_2 );

			PowerLevelConfig power_lvl_3 = new PowerLevelConfig ();
			power_lvl_3.power_lvl = 3;
			power_lvl_3.power_modify = 2.0f;
			powerLevels.Add ( power_lvl_3 );

			PowerLevelConfig power_lvl_4 = new PowerLevelConfig ();
			power_lvl_4.power_lvl = 4;
			power_lvl_4.power_modify = 2.5f;
			powerLevels.Add ( power_lvl_4 );

			PowerLevelConfig power_lvl_5 = new PowerLevelConfig ();
			power_lvl_5.power_lvl = 5;
			power_lvl_5.power_modify = 3.0f;
			powerLevels.Add ( power_lvl_5 );

			PowerLevelConfig power_lvl_6 = new PowerLevelConfig ();
			power_lvl_6.power_lvl = 6;
			power_lvl_6.power_modify = 3.5f;
			powerLevels.Add ( power_lvl_6 );
			
			PowerLevelConfig power_lvl_7 = new PowerLevelConfig ();
			power_lvl_7.power_lvl = 7;
			power_lvl_7.power_modify = 4.0f;
			powerLevels.Add ( power_lvl_7 );

			PowerLevelConfig power_lvl_8 = new PowerLevelConfig ();
			power_lvl_8.power_lvl = 8;
			power_lvl_8.power_modify = 5.0f;
			powerLevels.Add ( power_lvl_8 );

			PowerLevelConfig power_lvl_9 = new PowerLevelConfig ();
			power_lvl_9.power_lvl = 9;
			power_lvl_9.power_modify = 6.0f;
			powerLevels.Add ( power_lvl_9 );
		}

		public static ConfigManager Ins { get { return Instance; } }
		private List< int > randomSkillIds = new List< int > ();
		private Dictionary< int, AiOrders.RoleAiConfig > roleAiConfigs = new Dictionary< int, AiOrders.RoleAiConfig > ();

		public void a ( int skillId )
		{
			randomSkillIds.Add ( skillId );
		}

		public int GetRandomSkillId ()
		{
			// The integer Random.Range excludes its upper bound, so every stored id can be picked.
			// With no ids stored the index is out of range, so at least one must be added through
			// a first.
			return randomSkillIds [UnityEngine.Random.Range ( 0, randomSkillIds.Count )];
		}

		public void A ( AiOrders.RoleAiConfig config )
		{
			// Indexer assignment replaces any earlier config with the same role_id instead of
			// throwing.
			roleAiConfigs [config.role_id] = config;
		}

		public AiOrders.RoleAiConfig b ( int roleId )
		{
			return GetRoleAiConfig ( roleId );
		}

		public AiOrders.RoleAiConfig GetRoleAiConfig ( int roleId )
		{
			AiOrders.RoleAiConfig config;
			// A role with no entry leaves config null, and that null is returned.
			roleAiConfigs.TryGetValue ( roleId, out config );
			return config;
		}

		public List< int > GetMonsterSkillIds ( int roleId )
		{
			AiOrders.RoleAiConfig config = GetRoleAiConfig ( roleId );
			if ( config == null )
			{
				return null;
			}
			// Builds a fresh four-element list on each call, in skill_id1 to skill_id4 order.
			return new List< int > { config.skill_id1, config.skill_id2, config.skill_id3, config.skill_id4 };
		}

		public SkillData A ( int skillId )
		{
			return GetSkill ( skillId );
		}

		// 技能表 (skill, PlayerManager.init_reserved_1 读入); 每次给一份副本, 品质/等级由调用者 Setup
		public Dictionary< int, SkillData > dic_skill = new Dictionary< int, SkillData > ();

		public SkillData GetSkill ( int skillId )
		{
			SkillData skill;
			// Unknown ids give null.
			return dic_skill.TryGetValue ( skillId, out skill ) ? skill.Clone () : null;
		}
	}
}
