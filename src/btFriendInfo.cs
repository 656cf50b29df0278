/*
 * Forwards an NGUI click to FriendInfoMagLogic.CallFunc with nClickId, if set.
 */
using UnityEngine;

public class btFriendInfo : MonoBehaviour {
	
	public int nClickId;
	
	public UIFriendInfoMag FriendInfoMagLogic;
	void OnClick()
	{
		if(FriendInfoMagLogic)
		{
			FriendInfoMagLogic.CallFunc(nClickId);
		}
	}
}
