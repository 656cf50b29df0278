/*
 * Loads role-creation settings from the role_create_config table into a shared repository that is
 * created on first use. Rows are keyed by their role_job column, so UI code can look up a job's
 * model paths, name and two detail texts. GetConfig returns null until LoadConfigs has run.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Data;
namespace Interface
{
	public class RoleConfigRepository
	{	
		static RoleConfigRepository Me = null;
		public static RoleConfigRepository Ins
		{
			get
			{
				if (Me == null)
				{
					Me = new RoleConfigRepository();
				}
				return Me;
			}
		}

		public Dictionary<int, RoleCreateConfig> dic_config = new Dictionary<int, RoleCreateConfig>();	

	
		public RoleCreateConfig GetConfig(int role_job)
		{
			// A job with no loaded row gives null, and the selection screen treats that as an
			// invalid job.
			if (dic_config.ContainsKey(role_job))
			{
				return dic_config[role_job];
			}
			return null;
		}

		public void LoadConfigs(App.ServerConfig.DatabaseConnection connection)
		{
			using (Mono.Data.Sqlite.SqliteDataReader reader = connection.QueryTable("role_create_config"))
			{
				while (reader.Read())
				{
					RoleCreateConfig config = new RoleCreateConfig();
					config.role_job = reader.GetInt32(0);
					config.ModelPath = reader.GetString(1);
					config.WeaponModelPath = reader.GetString(2);
					config.name = reader.GetString(3);
					config.detail1 = reader.GetString(4);
					config.detail2 = reader.GetString(5);

					// The first row for a job id wins. Later duplicates are dropped, including
					// rows from a repeated LoadConfigs call.
					if (!dic_config.ContainsKey(config.role_job))
					{
						dic_config.Add(config.role_job, config);	
					}
				}
				
			}

	
		}
	}

	public class RoleCreateConfig
	{
		public int role_job;
		public string ModelPath;
		public string WeaponModelPath;
		public string name;
		public string detail1;
		public string detail2;
		public int hero_type; //玩家职业
	}
}
