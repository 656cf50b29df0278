using UnityEngine;

public class MapList : MonoBehaviour
{
	public void CallFunc(int i)
	{
		throw new System.NotImplementedException();
	}
}
