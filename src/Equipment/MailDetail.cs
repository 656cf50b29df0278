namespace Equipment
{
	// 系统信件
	public class MailDetail : MailData
	{
	}
}
