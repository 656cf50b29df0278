using Game.Core;
using App.ServerConfig;

namespace App.GameFlags
{
	// 启动状态: OnStart 进入, 第一帧 mainFrameUpdate 切到 verifyConfigState
	public class LoadingState : State
	{
		public LoadingState(string name) : base()
		{
			this.stateName = name;
		}

		public override void OnEnter()
		{
			base.OnEnter();
			// 公告地址用设置文件的 gg_IP (NoticeState 从 PlayerPrefs svrNotice_url 读, 不用内置地址)
			ServerConfig2 settings = ServerConfig2.Ins;		// 读设置文件
			// ServerConfig2.Ins is touched first, so gg_IP holds the value read from the settings
			// file.
			PlayerManager.Ins.SvrNoticeUrl = ServerConfig2.gg_IP;
		}
	}
}
