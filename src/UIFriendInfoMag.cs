using UnityEngine;

public class UIFriendInfoMag : MonoBehaviour
{
	public void CallFunc(int i)
	{
		throw new System.NotImplementedException();
	}

	public void CallSkillFunc(int i)
	{
		throw new System.NotImplementedException();
	}
}
