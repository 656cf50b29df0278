/*
 * One upgrade step: the quality and level it applies to, its costs, and the id of the rule it
 * leads to, resolved through UpgradeRuleManager.
 */
namespace Equipment
{
	using System.Collections.Generic;
	public class UpgradeRule
	{
		public int id;
		public int cur_quality;
		public int lvl_need;
		public int qua_lvl;
		public int prop_per;
		public int up_to_id;
		public int coin_need;
		public string essence_need;
		public List< item_up_need > list_res;
		public UpgradeRule () { }
		public void ParseResources ()
		{
			list_res = new List< item_up_need > ();
			// essence_need holds id,count pairs split by ';': "1001,2;1002,5" gives two entries.
			// Pieces without exactly one comma, such as the empty piece after a trailing ';', are
			// skipped. Non-numeric parts make Convert throw.
			string[] temp = essence_need.Split ( new char[] { ';' } );
			for ( int k = temp.Length, i = 0; i < k; ++ i )
			{
				string sssd = temp [i];
				string[] tempa = sssd.Split ( new char[] { ',' } );
				if ( tempa.Length == 2 )
				{
					int modelID = System.Convert.ToInt32 ( tempa [0] );
					int modelNum = System.Convert.ToInt32 ( tempa [1] );
					item_up_need ee = new item_up_need ();
					ee.itemID = modelID;
					ee.itemCount = modelNum;
					list_res.Add ( ee );
				}
			}
			
		}
		public UpgradeRule GetUpgradeTarget ()
		{
			UpgradeRule yuan = null;
			// Ids below 100 follow up_to_id in the main rule list; other ids follow it in the
			// non-baby list.
			if (id < 100)
			{
				yuan = UpgradeRuleManager.Instance.GetRuleById (up_to_id);
			}
			else
			{
				yuan = GetNextNotBabyRule ();
			}
			return yuan;
		}

		public UpgradeRule GetNextNotBabyRule()
		{
			UpgradeRule yuan = UpgradeRuleManager.Instance.GetNotBabyRuleById(up_to_id);
			return yuan;
		}

		public UpgradeRule GetNextHeraldryRule()
		{
			UpgradeRule yuan = UpgradeRuleManager.Instance.GetHeraldryRuleById(up_to_id);
			
			return yuan;
		}
	}
}
