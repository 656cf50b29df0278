/*
 * Waits on the client update check, then hands off to a login state.
 */
using Game.Core;
using App.Babies;
using App.ServerConfig;

namespace App.GameFlags
{
	// 配置校验完成后的第一个状态: 转入登录
	public class FirstBoardState : State
	{
		public FirstBoardState(string name) : base()
		{
			this.stateName = name;
		}

		bool mustUpdate;

		public override void OnEnter()
		{
			base.OnEnter();
			// A result of 0 keeps this state from ever leaving; any other result lets the next
			// OnUpdate move on.
			mustUpdate = ServerConfig2.Ins.CheckClientUpdate() == 0;
		}

		public override void OnUpdate()
		{
			base.OnUpdate();
			if (mustUpdate) return;
			// Develop builds and ut_bx users go to the direct login state, all others to platform
			// login.
			if (GameConfig.Ins.is_develop || GameConfig.Ins.cur_users == ServerRole.ut_bx)
			{
				PlayerManager.Ins.mainState.TryChangeState("login");
			}
			else
			{
				PlayerManager.Ins.mainState.TryChangeState("platformLoginState");
			}
		}
	}
}
