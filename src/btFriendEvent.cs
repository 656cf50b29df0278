/*
 * Forwards an NGUI click to FriendMagLogic.CallFunc with nClickId, if set.
 */
using UnityEngine;

public class btFriendEvent : MonoBehaviour {
	
	public int nClickId;
	
	public UIFriendMag FriendMagLogic;
	
	void OnClick()
	{
		if(FriendMagLogic)
		{
			FriendMagLogic.CallFunc(nClickId);
		}
	}
}
