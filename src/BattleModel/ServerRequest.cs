using Events;

namespace BattleModel
{
	// 一条游戏请求: M 模块, aji 动作, P 参数, E 战斗签名; 由 NetworkManager 打包发送
	public class ServerRequest
	{
		public int id;
		public string M = string.Empty;
		public string aji = string.Empty;
		public string P = string.Empty;
		public string E = string.Empty;
		public int sendTimes = 2;		// 网络失败时还可重发的次数 (战斗结算置 0: 不重发)
		public DataCallback callback;

		// 旧接口名 (HeroUpgradeManager)
		public string cmd { get { return M; } set { M = value; } }
		public string method { get { return aji; } set { aji = value; } }
		public string data { get { return P; } set { P = value; } }

		public void A(DataCallback cb)
		{
			callback = cb;
		}

		public void SetCallback(DataCallback cb)
		{
			callback = cb;
		}
	}
}
