using UnityEngine;

public class UIRunesMag : MonoBehaviour
{
	public void CallFunc(int i)
	{
		throw new System.NotImplementedException();
	}
}
