/*
 * A MailData that also carries a world_id.
 */
namespace Equipment
{
	// 玩家留言信件
	public class SavedLeaveMsgMail : MailData
	{
		public int world_id;
	}
}
