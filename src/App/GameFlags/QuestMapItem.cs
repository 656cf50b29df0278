/*
 * Data row for a quest map; A builds list_monsterID from the comma-separated strMonsterID.
 */
using System.Collections.Generic;
using BattleModel;
using App.Inventory;

namespace App.GameFlags
{
	// quest_map
	public class QuestMapItem
	{
		public int ID;
		public string describe;
		public MapDefs.LevelType levelType;
		public MapDefs.MapVariant mapType;
		public string sceneName;
		public AiActionKindAlt meAction;
		public AiActionKindAlt friendAction;
		public int KillThisId;
		public int KillThisNum;
		public string monsterInfo;
		public int time;
		public int reward_id;
		public string strMonsterID;
		public List<int> list_monsterID = new List<int>();

		// strMonsterID 为 "怪物id,怪物id,..."
		public void A()
		{
			// Empty entries are skipped, so "3,,5" gives 3 and 5; int.Parse throws on a
			// non-number, and the list is appended to without clearing, so a second call
			// duplicates every id.
			foreach (string id in strMonsterID.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				list_monsterID.Add(int.Parse(id));
			}
		}
	}
}
