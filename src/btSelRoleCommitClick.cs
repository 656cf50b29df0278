using UnityEngine;

public class btSelRoleCommitClick : UnityEngine.MonoBehaviour
{

	/// <summary>
	/// Called when the object with the specified scriptName gets clicked like Button or Toggle.
	/// </summary>
	void OnClick()
	{
		SoundMag.Ins.Play("BUI1", false, Battle.PlayTrackKind.PT_Effect);
		// A result of 0 means the name is usable. -3 and -2 each get their own notice, and any
		// other code gets the generic one.
		int ret = global::App.Babies.RoleCreator.Ins.ValidateRoleName();

		if (ret == 0)
		{
            // The loading screen is shown before the create request is sent.
            Loading.Ins.StartLoading();
            global::App.Babies.RoleCreator.Ins.ConfirmCreateRole();
		}
		else if (ret == -3)
		{
			NoticeMsg.Ins.CallNoticeMsg1Prefab("DT100", 0);
		}
		else if (ret == -2)
		{
			NoticeMsg.Ins.CallNoticeMsg1Prefab("EF5", 0);
		}
		else
		{
			NoticeMsg.Ins.CallNoticeMsg1Prefab("DT82", 0);
			Debug.Log(ret);
			Debug.LogError("you name is wrongful....");
		}
	}
}
