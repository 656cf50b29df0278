/*
 * MapConfig reads a map id, a level, a quality and an enemy list from config, storing each enemy
 * as an EnemyConfig with its id and level. The SkillEntry lists are not filled by init.
 */
namespace App.ServerConfig
{
	public class MapConfig:ConfigBase
	{
		/// <summary>
		/// Defaults 10000, 55 and 5 are overwritten by init.
		/// </summary>
		public int map_id = 10000;
		
		public int MyLevel = 55;
		
		public int me_quality = 5;
		
		public System.Collections.Generic.List<EnemyConfig> list_baby = new System.Collections.Generic.List<EnemyConfig>();
		
		public MapConfig()
		{
		}
		
		public override void init()
		{
			// base.init() is not called. The explicit casts here throw InvalidCastException on a
			// root or enemy row that is not an IDictionary, while a non-list enemy value becomes
			// null and throws at Count.
			System.Collections.IDictionary map_root=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			
			map_id = System.Convert.ToInt32(map_root["mapId"]);
			
			MyLevel = System.Convert.ToInt32(map_root["level"]);
			
			me_quality = System.Convert.ToInt32(map_root["quality"]);
			
			object objv= map_root["enemy"];
			
			System.Collections.Generic.List<object> enemy= objv as System.Collections.Generic.List<object>;
			
			for(int a=enemy.Count,b=0;b<a;b++)
			{
				System.Collections.IDictionary element= (System.Collections.IDictionary)enemy[b];
				EnemyConfig cltemp = new EnemyConfig();
				cltemp.role_id = System.Convert.ToInt32(element["id"]);
				cltemp.Level = System.Convert.ToInt32(element["level"]);
				list_baby.Add(cltemp);
			}
		}
	}
	
	public class EnemyConfig
	{
		public int role_id;
		public int Level;
		public System.Collections.Generic.List<SkillEntry> list_skill = new System.Collections.Generic.List<SkillEntry>();
		public EnemyConfig()
		{
		}
	}
	
	public class SkillEntry
	{
		public int SkillId;
		public int SkillLevel;
		public int quality;
		public SkillEntry()
		{
		}
	}
}
