/*
 * Forwards an NGUI click to FriendInfoMagLogic.CallSkillFunc with nClickId, if set.
 */
using UnityEngine;

public class btSkillEvent : MonoBehaviour {
	
	public int nClickId;
	
	public UIFriendInfoMag FriendInfoMagLogic;
	void OnClick()
	{
		if(FriendInfoMagLogic)
		{
			FriendInfoMagLogic.CallSkillFunc(nClickId);
		}
	}
}
