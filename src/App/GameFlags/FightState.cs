using Game.Core;

namespace App.GameFlags
{
	// 战斗状态: 战斗场景由 MainGameLogic 的 loadBattleScene 载入
	public class FightState : State
	{
		public FightState(string name) : base()
		{
			this.stateName = name;
		}

		// 主界面在战斗中隐藏, 回到主状态时 (onIndex) 再显示
		public override void OnEnter()
		{
			base.OnEnter();
			// EnterTraining runs on every entry to this state.
			UIMgr.Ins.EnterTraining();
		}
	}
}
