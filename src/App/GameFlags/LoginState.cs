using Game.Core;

namespace App.GameFlags
{
	// 账号登录状态
	public class LoginState : State
	{
		public LoginState(string ci) : base()
		{
			this.stateName = ci;
		}

		public override void OnEnter()
		{
			base.OnEnter();
			if (PlayerManager.Ins.AccInfo == null)
			{
				PlayerManager.Ins.AccInfo = new AccInfo();
			}
			UIMgr.Ins.onLogin();
		}
	}
}
