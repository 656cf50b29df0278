/*
 * Game state for choosing a character: entering opens the selection UI and starts role creation,
 * and leaving destroys the role selection.
 */
using UnityEngine;
using Game.Core;
using App.Babies;

namespace Attributes
{
	//选择角色状态
	public class AvatarSelectState : State
	{
		public AvatarSelectState (string name) : base()
		{
			this.stateName = name;
		}
		public override void OnEnter ()
		{
			base.OnEnter ();
			UIMgr.Ins.onSelAvatar ();
			// 开始随机角色ui数据
			RoleCreator.Ins.EnterCreateRole();
		}
		public override void OnUpdate ()
		{
			base.OnExit ();
		}
		//从该状态退出
		public override void OnExit() 
		{
			RoleCreator.Ins.DestroyRoleSelection();
			base.OnExit();
		}
	}
}
