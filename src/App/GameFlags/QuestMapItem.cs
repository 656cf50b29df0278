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

		public void A()
		{
			throw new System.NotImplementedException();
		}
	}
}
