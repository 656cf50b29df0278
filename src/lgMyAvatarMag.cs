using UnityEngine;

public class lgMyAvatarMag : MonoBehaviour
{
	public void CallFunc(int i)
	{
		throw new System.NotImplementedException();
	}
}
