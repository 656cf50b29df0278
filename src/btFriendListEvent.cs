/*
 * Forwards an NGUI click to FriendListLogic.CallFunc with nClickId, if set.
 */
using UnityEngine;

public class btFriendListEvent : MonoBehaviour {
	
	public int nClickId;
	
	public FriendListEvent FriendListLogic;
	
	void OnClick()
	{
		if(FriendListLogic)
		{
			FriendListLogic.CallFunc(nClickId);
		}
	}
}
