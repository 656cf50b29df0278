/*
 * Holds hero stat rows, level-to-experience values and tavern records in memory for lookup by id.
 * The lazy Instance getter creates the store and runs InitTables, so the role and level tables
 * exist before any Add call; building the store with new skips that step. Add methods reject
 * duplicate keys by logging and returning -1, and return 0 otherwise. Readers return null, 0 or 1
 * when nothing matches. Role lookups hand back the result of A() on the stored entry rather than
 * the entry itself.
 */
using System.Data;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using BattleModel;
using App.Inventory;
using App.Babies;
using Events;
using App.GameFlags;
using UnityEngine;

namespace Attributes
{
	public class RoleConfigStore
	{
        public Dictionary<int, RoleDestinyInfo> dic_tavern = new Dictionary<int, RoleDestinyInfo>();

        /// <summary>
        /// Floor for the highest known level; AddLevelExp can only raise it.
        /// </summary>
        public int max_role_lvl = 99;
        public string selectSql = string.Empty; 

		private static RoleConfigStore instance = null;

        /// <summary>
        /// Keyed by the row's float ID, so integer ids are cast to float on lookup.
        /// </summary>
        private Dictionary<float, HeroData2> rolesById;

        private Dictionary<int, int> levelExp;

		public static RoleConfigStore Instance
		{
			get
			{
                if (instance == null)
                {
                    instance = new RoleConfigStore();
                    instance.InitTables();
                }
				return RoleConfigStore.instance; //c#懒加载单例模式
			}
		}

		public void InitTables()
		{
            rolesById = new Dictionary<float, HeroData2>();
            levelExp = new Dictionary<int, int>();
		}

		public int AddRole(HeroData2 role)
		{
			if (rolesById.ContainsKey(role.ID))
			{
                Debug.Log("error..... addrole");
				return -1;
			}
            rolesById.Add(role.ID, role);
			return 0;
		}

		private HeroData2 ParseRole(SqliteDataReader reader)
		{
			HeroData2 role = new HeroData2();
			role.ID = reader.GetFloat(0);
			// A row whose id is 0.1 or less yields null instead of a role.
			if(role.ID<= 0.1)
			{
				return null;
			}
            role.Name = reader.GetString(1);
			role.str_normalAttack = reader.GetString(2);
			role.str_magicattack = reader.GetString(3);
			role.str_phyDefense = reader.GetString(4);
			role.str_magicDefense = reader.GetString(5);
			role.str_life = reader.GetString(6);
			role.s_lifeRec = reader.GetString(7);
			// Column 8 is not read; the float stats resume at column 9.
			role.fStrength = reader.GetFloat(9);
			role.strengthAdd = reader.GetFloat(10);
			role.fAgile = reader.GetFloat(11);
			role.agileAdd = reader.GetFloat(12);
			role.fWit = reader.GetFloat(13);
			role.witAdd = reader.GetFloat(14);
			role.fStamina = reader.GetFloat(15);
			role.staminaAdd = reader.GetFloat(16);
			role.s_att_speed = reader.GetString(17);
			role.s_move_speed = reader.GetString(18);
			role.s_att_range = reader.GetString(19);
			role.guardRange = reader.GetFloat(20);
			role.seeRange = reader.GetFloat(21);
			role.s_critProb = reader.GetString(22);
			role.s_critValue = reader.GetString(23);
			role.s_dodgeProb = reader.GetString(24);
			role.s_phyDefense_strike = reader.GetString(25);
			role.s_magicDefense_strike = reader.GetString(26);
			role.shield = reader.GetFloat(27);
			role.s_CDReduce = reader.GetString(28);
			role.quality = reader.GetInt32(29);
			role.exp = reader.GetFloat(30);
			int num = reader.GetInt32(31);
			role.attack_type = (AttackType)num;
			role.rat = (RangeKind)reader.GetInt32(32);
			role.hero_type = (HeroStatKind)reader.GetInt32(33);
			role.fbxName = reader.GetString(34);
			role.real_id = reader.GetInt32(35);
			role.icon = reader.GetString(36);
			role.ai_level = reader.GetInt32(37);
			role.role_type = (RoleType)reader.GetInt32(38);
			role.realDefense = reader.GetFloat(39);
			role.upgrageCfg = reader.GetString(40);
			role.hero_career = reader.GetInt32(41);
			role.music_cfg = reader.GetString(42);
			role.health_recvpre = reader.GetString(43);
			role.star = reader.GetInt32(44);
			role.race = reader.GetInt32(45);
            role.MagicShield = reader.GetFloat(46);
            role.describe = reader.GetString(47);
            role.s_hujiao = reader.GetString(48);
            role.BGdescribe = reader.GetString(49);
            role.damage_reduction = reader.GetFloat(50);
            role.s_teancity = reader.GetString(51);
			role.b();
			return role;
		}

		public HeroData2 GetRole(int id)
		{
			HeroData2 role = null;
			// A missing id leaves role null, and the method returns null before A() is called.
			rolesById.TryGetValue((float)id,out role);
			if (role == null)
			{
				return null;
			}
			role = role.A();
			return role;
		}

		public HeroData2 FindRole(int id, int quality)
		{
			using (var enumerator = rolesById.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<float, HeroData2> kv = enumerator.Current;	
					// This is a linear scan over every stored role; the first entry in enumeration
					// order with the matching id and quality wins.
					if(kv.Value.ID == id && kv.Value.quality == quality)
					{
						return kv.Value.A();
					}
				}
			}
			return null;
		}

		public int GetRoleIdByRealId(int realId, int quality)
		{
            using (var enumerator = rolesById.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<float, HeroData2> kv = enumerator.Current;
                    if (kv.Value.real_id== realId && kv.Value.quality == quality)
					{
                        return (int)kv.Value.ID;
					}
				}
			}
			// When no role matches, 1 is returned as the fallback id.
			return 1;
		}

		public int AddLevelExp(int level, int exp)
		{
			if (levelExp.ContainsKey(level))
			{
				Debug.LogError("error..... addLvl_Exp");
				return -1;
			}
            levelExp.Add(level, exp);
			// Starting from 99, adding level 120 raises max_role_lvl to 120, while adding level 50
			// leaves it at 99.
			if (level >= this.max_role_lvl)
			{
                max_role_lvl = level;
			}
			return 0;
		}

		public int GetLevelExp(int level)
		{
			int result = 0;
            // An unknown level leaves result at its default, so the method returns 0.
            levelExp.TryGetValue(level, out result);
			return result;
		}

		public int AddTavern(RoleDestinyInfo tavern)
		{
			// References are loaded before the duplicate check, so a rejected tavern still has
			// LoadReferences run.
			tavern.LoadReferences();
			if (dic_tavern.ContainsKey(tavern.id))
			{
                Debug.Log("读取酒馆配置错误");
				return -1;
			}
            dic_tavern.Add(tavern.id, tavern);
			return 0;
		}

		public RoleDestinyInfo GetTavern(int id)
		{
			RoleDestinyInfo result = null;
            dic_tavern.TryGetValue(id, out result);
			return result;
		}

		public RoleDestinyInfo FindTavernByRoleId(int roleId)
		{
			RoleDestinyInfo result = null;
            using (var enumerator = dic_tavern.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<int, RoleDestinyInfo> kv = enumerator.Current;
                    // Returns the first tavern whose role_id matches, in dictionary enumeration
                    // order, or null if none does.
                    if (kv.Value.role_id == roleId)
					{
                        return kv.Value;
					}
				}
			}
			return result;
		}
	}
}
