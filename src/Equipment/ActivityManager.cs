/*
 * Stores the latest activity info and daily log pushes for the activity screen. Each Apply call
 * replaces the previous value, and loginInfo becomes null for data that is not an IDictionary.
 */
namespace Equipment
{
	// 活动数据: 保存 info / dailyLog 推送, 供活动界面读取
	public class ActivityManager
	{
		static ActivityManager instance;
		public static ActivityManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ActivityManager();
				}
				return instance;
			}
		}

		public System.Collections.IDictionary loginInfo;
		public object dailyLog;

		public void ApplyLoginInfo(object data)
		{
			loginInfo = data as System.Collections.IDictionary;
		}

		public void ApplyDailyLog(object data)
		{
			dailyLog = data;
		}
	}
}
