/*
 * State with no behaviour of its own; entering, updating and leaving only call the base State
 * hooks.
 */
using UnityEngine;

namespace Game.Core
{
	public class IdleState : State
	{
		public IdleState (string name) : base()
		{
			this.stateName = name;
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
