using UnityEngine;

//商店面板
public class xdShopMgr : MonoBehaviour
{
	public static xdShopMgr inst;
	public static xdShopMgr Inst { get { return inst; } }

	public bool NowOpen;

	void Awake()
	{
		inst = this;
	}

	void OnDestroy()
	{
		if (inst == this)
		{
			inst = null;
		}
	}

	public void showShop(bool show)
	{
		NowOpen = show;
		gameObject.SetActive(show);
	}

	//刷新资源数 (金币/钻石) 显示
	public void UpdataziyuanLb()
	{
		throw new System.NotImplementedException();
	}

	//重新登录时关闭面板
	public void re_login_game()
	{
		NowOpen = false;
		gameObject.SetActive(false);
	}
}
