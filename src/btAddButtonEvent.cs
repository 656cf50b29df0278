/*
 * On click, passes nClickId to accInfoMgrLogic.CallFunc when that reference is assigned.
 */
using Data;
using UnityEngine;

public class btAddButtonEvent : MonoBehaviour {

    public int nClickId;
    public accInfoMgr accInfoMgrLogic;
 
	void OnClick () {
        if (accInfoMgrLogic)
        {           
            accInfoMgrLogic.CallFunc(nClickId);
        }
	}
}
