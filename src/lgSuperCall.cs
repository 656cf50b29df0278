/*
 * An advanced summon panel reachable through Ins that closes itself on re-login.
 */
using UnityEngine;

//高级召唤面板
public class lgSuperCall : MonoBehaviour
{
	public static lgSuperCall Ins;

	void Awake()
	{
		Ins = this;
	}

	void OnDestroy()
	{
		if (Ins == this)
		{
			Ins = null;
		}
	}

	//重新登录时关闭面板
	public void re_login_game()
	{
		gameObject.SetActive(false);
	}
}
