using Game.Core;

namespace App.GameFlags
{
	// 启动状态: OnStart 进入, 第一帧 mainFrameUpdate 切到 verifyConfigState
	public class LoadingState : State
	{
		public LoadingState(string ci) : base()
		{
			this.stateName = ci;
		}
	}
}
