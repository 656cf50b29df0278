using UnityEngine;

public class UIInventoryLeftMag : MonoBehaviour
{
	//背包左侧的按钮 (界面缺失), 同 RunesItemEvent.CallFunc 只记下点击
	public void CallFunc(int i)
	{
		Debug.Log("Button Click ID" + i);
	}
}
