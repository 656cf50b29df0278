/*
 * Plain data holder that pairs the new arena rank with its reward bundle.
 */
using App.Babies;

namespace Battle
{
	// 竞技场战斗结果
	public class PvpResultInfo
	{
		public int thisRank;
		public RewardBundle reward;
	}
}
