/*
 * Forwards an NGUI click to AddFriendListLogic.CallFunc with nClickId, if set.
 */
using UnityEngine;

public class btAddFriendListEvent : MonoBehaviour {
	
	public int nClickId;
	
	public AddFriendListEvent AddFriendListLogic;
	
	void OnClick()
	{
		if(AddFriendListLogic)
		{
			AddFriendListLogic.CallFunc(nClickId);
		}
	}
}
