using UnityEngine;

//背包界面
public class UIInventoryMag : MonoBehaviour
{
	public static UIInventoryMag Ins;

	void Awake()
	{
		Ins = this;
	}

	void OnDestroy()
	{
		Ins = null;
	}

	public void CallFunc(int i)
	{
		throw new System.NotImplementedException();
	}

	public void OnNetOK()
	{
		throw new System.NotImplementedException();
	}

	public void re_login_game()
	{
		gameObject.SetActive(false);
	}
}
