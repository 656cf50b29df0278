/*
 * Plain record of one mail; lgMailMag lists it and raises read_time from bornTime.
 */
namespace Equipment
{
	// 信件 (mail 推送): bornTime/validTime 为秒
	public class MailData
	{
		public int id;
		public string title = string.Empty;
		public int bornTime;
		public int validTime;
		public string describe = string.Empty;
		public string sendHost = string.Empty;
		public int quality;
	}
}
