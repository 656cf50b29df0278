/*
 * Singleton store of reward rows, kept in three lists that A, a and B fill while config is
 * loading. Plain rewards are read back by list index, and area and combo rewards by their area
 * value.
 */
using System.Collections.Generic;

namespace Battle
{
	// 战场/竞技场奖励配置 (RewardConfig, AreaRewardConfig, ComboRewardConfig)
	public class BattleFieldData
	{
		static BattleFieldData ins;
		public static BattleFieldData Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new BattleFieldData();
				}
				return ins;
			}
		}

		public List<RewardEntry> list_reward = new List<RewardEntry>();
		public List<RewardEntry> list_areaReward = new List<RewardEntry>();
		public List<RewardEntry> list_comboReward = new List<RewardEntry>();

		public void A(RewardEntry reward)
		{
			list_reward.Add(reward);
		}

		public void a(RewardEntry reward)
		{
			list_areaReward.Add(reward);
		}

		public void B(RewardEntry reward)
		{
			list_comboReward.Add(reward);
		}

		/// <summary>
		/// Any index outside the list returns null instead of throwing; for example, index 3 on a
		/// three-item list gives null.
		/// </summary>
		public RewardEntry A(int index)
		{
			if (index < 0 || index >= list_reward.Count)
			{
				return null;
			}
			return list_reward[index];
		}

		// 等级段的奖励
		public RewardEntry GetRewardById(int area)
		{
			// Find returns the first row whose area matches, or null if there is none, so any
			// later row with the same area is never returned.
			return list_areaReward.Find(r => r.area == area);
		}

		// 等级段的连胜奖励
		public List<RewardEntry> GetRewardListById(int area)
		{
			// FindAll always returns a new list, which is empty when no row matches, never null.
			return list_comboReward.FindAll(r => r.area == area);
		}
	}
}
