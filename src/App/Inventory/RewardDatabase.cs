/*
 * Lazily created singleton holding three reward tables keyed by id, filled through the A overloads
 * and read through B.
 */
using System.Collections.Generic;
using App.GameFlags;
using App.ServerConfig;

namespace App.Inventory
{
	// reward_contents / daily_reward / mainline_reward
	public class RewardDatabase
	{
		static RewardDatabase ins;
		public static RewardDatabase Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new RewardDatabase();
				}
				return ins;
			}
		}

		public Dictionary<int, RewardConfig> dic_reward = new Dictionary<int, RewardConfig>();
		public Dictionary<int, dayReward> dic_daily = new Dictionary<int, dayReward>();
		public Dictionary<int, mainReward> dic_mainline = new Dictionary<int, mainReward>();

		public void A(RewardConfig reward)
		{
			dic_reward[reward.id] = reward;
		}

		public void A(dayReward reward)
		{
			// Rows whose runtime type is mainReward go only to the mainline table; every other
			// dayReward goes to the daily table, and a repeated id replaces the earlier row.
			if (reward is mainReward)
			{
				dic_mainline[reward.id] = (mainReward)reward;
			}
			else
			{
				dic_daily[reward.id] = reward;
			}
		}

		public RewardConfig B(int id)
		{
			RewardConfig reward;
			// Returns null for an unknown id instead of throwing.
			dic_reward.TryGetValue(id, out reward);
			return reward;
		}
	}
}
