using UnityEngine;

public class UIInventoryLeftMag : MonoBehaviour
{
	public void CallFunc(int i)
	{
		throw new System.NotImplementedException();
	}
}
