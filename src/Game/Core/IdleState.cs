using UnityEngine;

namespace Game.Core
{
	public class IdleState : State
	{
		public IdleState (string ci) : base()
		{
			this.stateName = ci;
		}
		public override void OnEnter ()
		{
			base.OnEnter ();

		}
		public override void OnUpdate ()
		{
			base.OnUpdate ();
		}
		//从该状态退出
		public override void OnExit() 
		{
			base.OnExit();
		}
	}
}
