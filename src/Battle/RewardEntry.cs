/*
 * Reward config row; A looks up the reward contents for reward_id through RewardDatabase and
 * stores them in refData.
 */
using App.Inventory;
using App.ServerConfig;

namespace Battle
{
	public class RewardEntry
	{
		public string icon;
		public int reward_id;
		public string name;
		public int area;
		public int times;
		public int uuid;
		public RewardConfig refData;

		// 关联奖励内容 (reward_contents)
		public void A()
		{
			refData = RewardDatabase.Ins.B(reward_id);
		}
	}
}
