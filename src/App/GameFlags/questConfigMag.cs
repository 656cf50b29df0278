/*
 * Lazily created singleton holding three quest tables keyed by id; each A overload stores one row
 * type, and a later row with the same key replaces the earlier one.
 */
using System.Collections.Generic;

namespace App.GameFlags
{
	// 任务配置: quest, quest_map, quest_special_event (按 id)
	public class questConfigMag
	{
		static questConfigMag ins;
		public static questConfigMag Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new questConfigMag();
				}
				return ins;
			}
		}

		public Dictionary<int, QuestItem> dic_quest = new Dictionary<int, QuestItem>();
		public Dictionary<int, QuestMapItem> dic_quest_map = new Dictionary<int, QuestMapItem>();
		public Dictionary<int, QuestSpecialEventItem> dic_special_event = new Dictionary<int, QuestSpecialEventItem>();

		public void A(QuestItem item)
		{
			dic_quest[item.id] = item;
		}

		public void A(QuestMapItem item)
		{
			// Quest map rows are keyed by their ID field, not by a lowercase id.
			dic_quest_map[item.ID] = item;
		}

		public void A(QuestSpecialEventItem item)
		{
			dic_special_event[item.id] = item;
		}
	}
}
