/*
 * State that picks the server notice address and opens the notice UI on entry.
 */
using UnityEngine;
using App.GameFlags;

namespace Game.Core
{
	//远程通知view状态
	public class NoticeState : State
	{
		public NoticeState (string name) : base()
		{
			this.stateName = name;
		}

		// 远程更新Url
		static string default_notice_url = "http://203.0.113.14/dotatest/login/index.php/notice/";

		public override void OnEnter ()
		{
			base.OnEnter ();
			// A saved "svrNotice_url" preference wins; when it is absent, GetString returns an
			// empty string and the built-in default is used.
			string _Url = PlayerPrefs.GetString("svrNotice_url");
			if(_Url == string.Empty){
				_Url = default_notice_url;
			}

			PlayerManager.Ins.SvrNoticeUrl = _Url;
			UIMgr.Ins.onSvrNotice();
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
