/*
 * Shows the login window on every entry, and the server notice only on the first.
 */
using Game.Core;

namespace App.GameFlags
{
	// 账号登录状态: 登录窗口; 本次启动第一次进入时先出服务器公告 (svrNotice 的位置: 登录之前)
	public class LoginState : State
	{
		/// <summary>
		/// Held per instance, so the notice shows once for the life of this state object.
		/// </summary>
		bool notice_shown;

		public LoginState(string name) : base()
		{
			this.stateName = name;
		}

		public override void OnEnter()
		{
			base.OnEnter();
			if (PlayerManager.Ins.AccInfo == null)
			{
				PlayerManager.Ins.AccInfo = new AccInfo();
			}
			UIMgr.Ins.onLogin();
			if (!notice_shown)
			{
				notice_shown = true;
				UIMgr.Ins.onSvrNotice();
			}
		}
	}
}
