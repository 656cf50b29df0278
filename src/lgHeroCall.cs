using UnityEngine;

//英雄召唤面板
public class lgHeroCall : MonoBehaviour
{
	public static lgHeroCall Ins;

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
