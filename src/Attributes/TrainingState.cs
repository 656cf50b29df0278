/*
 * Tutorial state that opens the training UI and calls the player manager on entry.
 */
using UnityEngine;
using Game.Core;
using App.GameFlags;

namespace Attributes
{
	//游戏教学状态
	public class TrainingState : State
	{
		public TrainingState (string name) : base()
		{
			this.stateName = name;
		}
		/// <summary>
		/// This OnEnter does not call base.OnEnter.
		/// </summary>
		public override void OnEnter ()
		{
			UIMgr.Ins.EnterTraining();
			PlayerManager.Ins.f();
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
