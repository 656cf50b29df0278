using UnityEngine;

namespace App.GameFlags
{
	// 已加入家族的家族信息面板
	public class lgHaveUnionMsg : MonoBehaviour
	{
		public static lgHaveUnionMsg Ins;

		public bool IsOpen
		{
			get { return gameObject.activeInHierarchy; }
		}

		void Awake()
		{
			Ins = this;
		}

		void OnDestroy()
		{
			if (Ins == this)
			{
				Ins = null;
			}
		}

		public void ClosePanel()
		{
			gameObject.SetActive(false);
		}

		public void re_login_game()
		{
			ClosePanel();
		}

		public void InitNow_Union() { throw new System.NotImplementedException(); }
		public void ComeInfoUnion() { throw new System.NotImplementedException(); }
		public void AfterChangeSetUpdateUI() { throw new System.NotImplementedException(); }
		public void AfterChangeWordUpdateUI() { throw new System.NotImplementedException(); }
		public void AfterKickSuccessUndateUI() { throw new System.NotImplementedException(); }
		public void AfterSetSuccessUpdateUI() { throw new System.NotImplementedException(); }
		public void AfterChoseMemberInfoUpdateUI() { throw new System.NotImplementedException(); }
		public void AfterGetLike_Big_Gold() { throw new System.NotImplementedException(); }
		public void AfterQuitUnion() { throw new System.NotImplementedException(); }
		public void AfterAddTimeUpdateUI() { throw new System.NotImplementedException(); }
		public void AfterManageMember() { throw new System.NotImplementedException(); }
	}
}
