/*
 * Platform login state: entering shows the platform login UI and calls into the player manager,
 * while updating and leaving only defer to the base State.
 */
using UnityEngine;
using Game.Core;
using App.GameFlags;

namespace Attributes
{
	// 平台登入
	public class PlatformLoginState : State
	{
		public PlatformLoginState (string name) : base()
		{
			this.stateName = name;
		}
		public override void OnEnter ()
		{
			base.OnEnter ();
			UIMgr.Ins.onPlatformLogin ();
			PlayerManager.Ins.b ();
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
