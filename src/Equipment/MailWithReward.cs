/*
 * Mail with a reward; lgMailMag offers claiming while is_open is false.
 */
using App.Babies;

namespace Equipment
{
	// 奖励信件 (mailRwd)
	public class MailWithReward : MailData
	{
		public bool is_open;		// 已领取
		public int Icon;
		public RewardBundle exReward;
	}
}
