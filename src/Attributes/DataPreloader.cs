/*
 * Throttles the per-frame mailbox poll: a sends DataLoader's request once SyncUpdateTime seconds
 * of real time have passed since the last one, and B restarts that wait.
 */
using UnityEngine;

namespace Attributes
{
	// 按服务器给的间隔(config.SendPackTime, 秒)定时请求邮箱, 推送数据随回复到达
	public class DataPreloader
	{
		static DataPreloader ins;
		public static DataPreloader Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new DataPreloader();
				}
				return ins;
			}
		}

		public int SyncUpdateTime;
		private float lastTime;

		// 每帧调用
		public void a()
		{
			// Zero or a negative value turns polling off.
			if (SyncUpdateTime <= 0)
			{
				return;
			}
			if (Time.realtimeSinceStartup - lastTime >= SyncUpdateTime)
			{
				lastTime = Time.realtimeSinceStartup;
				DataLoader.Ins.a();
			}
		}

		// 刚请求过, 重新计时
		public void B()
		{
			lastTime = Time.realtimeSinceStartup;
		}
	}
}
