/*
 * Data row for a quest; plain fields filled from config, no logic.
 */
namespace App.GameFlags
{
	// quest
	public class QuestItem
	{
		public int id;
		public string name;
		public string lvl_range;
		public int sta;
		public string type_per;
		public int combo;
		public string combo_reward;
		public string icon;
		public int pkMapID;
		public int SuperAtk_sta;
	}
}
