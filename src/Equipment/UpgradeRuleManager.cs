/*
 * Holds three rule lists (main, non-baby and heraldry), filled through the Add methods. Each is
 * searched linearly for the first match, with null when none fits. The singleton is created on
 * first access with empty lists. Only heraldry rules get ParseResources when added, so list_res is
 * filled only for them unless a caller parses the others.
 */
namespace Equipment
{
	using System.Collections.Generic;
	using System;
	using Attributes;
	public class UpgradeRuleManager
	{
		static private UpgradeRuleManager instance;
		static public UpgradeRuleManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new UpgradeRuleManager ();
				}
				return instance;
			}
		}
		public List< UpgradeRule > list_rule = new List< UpgradeRule > ();
		public List< UpgradeRule > list_rule_not_baby = new List< UpgradeRule > ();
		public List< UpgradeRule > list_heraldry = new List< UpgradeRule > ();
		
		public UpgradeRule GetRuleForItem ( App.Babies.HeroData hero )
		{
			RoleType type = hero.prop.role_type;
			// Baby and role heroes use the main list; every other role type is matched in the
			// non-baby list on the same quality and quality level.
			if (type == RoleType.RT_BABY || type == RoleType.RT_ROLE)
			{
				return GetRuleByQuality ( hero.prop.quality, hero.qualityLvl );
			}
			else
			{
				int allCount = list_rule_not_baby.Count;
				int quality = hero.prop.quality;
				int lvl = hero.qualityLvl;
				for (int i = 0; i < allCount; ++ i)
				{
					UpgradeRule cfsd = list_rule_not_baby [i];
					if (cfsd.cur_quality == quality && cfsd.qua_lvl == lvl)
					{
						return cfsd;
					}
				}
				return null;
			}
		}
		
		public UpgradeRule GetRuleByQuality ( int quality, int lvl )
		{
			// Rules match on both cur_quality and qua_lvl, so quality 3, level 2 only finds a rule
			// with exactly those values.
			for ( int i = list_rule.Count, j = 0; j < i; ++ j )
			{
				UpgradeRule cfsd = list_rule [j];
				 if ( cfsd.cur_quality == quality && cfsd.qua_lvl == lvl )
				{
					return cfsd;
				}
			}
			return null;
		}
		
		public UpgradeRule GetRuleById ( int id )
		{
			for ( int i = list_rule.Count, j = 0; j < i; ++ j )
			{
				UpgradeRule cfsd = list_rule [j];
				if ( cfsd.id == id ) 
				{
					return cfsd;
				}
			}
			return null;
		}
		
		public UpgradeRule GetNotBabyRuleById ( int id )
		{
			for ( int i = list_rule_not_baby.Count, j = 0; j < i; ++ j )
			{
				UpgradeRule cfsd = list_rule_not_baby [j];
				if ( cfsd.id == id ) 
				{
					return cfsd;
				}
			}
			return null;
		}
		
		public void AddRule ( UpgradeRule advanced )
		{
			list_rule.Add ( advanced );
		}
		public void AddNotBabyRule ( UpgradeRule advanced )
		{
			list_rule_not_baby.Add ( advanced );
		}

		public void AddHeraldryRule(UpgradeRule advanced)
		{
			// Parsing runs before the rule is listed, so a malformed essence_need throws and the
			// rule is not added.
			advanced.ParseResources();
			list_heraldry.Add(advanced);
		}
		
		public UpgradeRule GetHeraldryRuleById ( int id )
		{
			for ( int i = list_heraldry.Count, j = 0; j < i; ++ j )
			{
				UpgradeRule cfsd = list_heraldry [j];
				if ( cfsd.id == id ) 
				{
					return cfsd;
				}
			}
			return null;
		}
		
		public UpgradeRule GetHeraldryRuleByQuality ( int quality, int lvl )
		{
			for ( int i = list_heraldry.Count, j = 0; j < i; ++ j )
			{
				UpgradeRule cfsd = list_heraldry [j];
				 if ( cfsd.cur_quality == quality && cfsd.qua_lvl == lvl )
				{
					return cfsd;
				}
			}
			return null;
		}
	}
}
