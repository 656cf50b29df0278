/*
 * Rotates the displayed selection model while dragging, sending the negated horizontal delta to
 * its lbi child.
 */
using UnityEngine;

public class selRoleEvent : MonoBehaviour {

	/// <summary>
	/// 拖动时旋转当前角色模型
	/// </summary>
	void OnDrag(Vector2 delta)
	{
		if (selRolePack.Ins && selRolePack.Ins.obj_curObj != null)
		{
			selRolePack.Ins.obj_curObj.transform.Find("lbi").
				SendMessage("explorerModeRotRole", -delta.x);
		}
	}
}
