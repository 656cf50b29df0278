/*
 * Forwards pointer events on this object to CB_Obj, calling the method named in the matching
 * string field with Id, so one receiver can tell items apart.
 */
using UnityEngine;

public class lgItemMouseEvent : MonoBehaviour
{
	public int Id;
	public GameObject CB_Obj;
	public string CB_ClickFun;
	public string CB_DragFun;
	public string CB_DropFun;
	public string CB_PressUpFun;
	public string CB_PressDownFun;

	void OnClick()
	{
		if (CB_Obj != null && CB_ClickFun != string.Empty)
		{
			// DontRequireReceiver lets the call pass silently if CB_Obj has no such method.
			CB_Obj.SendMessage(CB_ClickFun, Id, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDrag(Vector2 i)
	{
		if (CB_Obj != null && CB_DragFun != string.Empty)
		{
			CB_Obj.SendMessage(CB_DragFun, Id, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Sends the dropped object instead of Id, and skips a null one.
	/// </summary>
	void OnDrop(GameObject i)
	{
		if (i != null && CB_Obj != null && CB_DropFun != string.Empty)
		{
			CB_Obj.SendMessage(CB_DropFun, i, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnPress(bool i)
	{
		// False marks release and goes to the press-up method, true to press-down.
		if (!i)
		{
			if (CB_Obj != null && CB_PressUpFun != string.Empty)
			{
				CB_Obj.SendMessage(CB_PressUpFun, Id, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (CB_Obj != null && CB_PressDownFun != string.Empty)
		{
			CB_Obj.SendMessage(CB_PressDownFun, Id, SendMessageOptions.DontRequireReceiver);
		}
	}
}
