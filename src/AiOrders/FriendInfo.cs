/*
 * Adds two per-day counters to a player's EmployData fields.
 */
namespace AiOrders
{
    // 好友: 今日可领取体力次数, 今日已赠送次数
    public class FriendInfo : EmployData
    {
        public int thisDayLeftPullStaTimes;
        public int thisDaySendStaCount;
    }
}
