using UnityEngine;

public class UIRunesMag : MonoBehaviour
{
	//符文页的按钮 (界面缺失), 同 RunesItemEvent.CallFunc 只记下点击
	public void CallFunc(int i)
	{
		Debug.Log("Button Click ID" + i);
	}
}
