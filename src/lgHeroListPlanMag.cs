using UnityEngine;

//英雄列表面板
public class lgHeroListPlanMag : MonoBehaviour
{
	public static lgHeroListPlanMag Ins;

	public GameObject TeamBigBox;
	public UILabel PackageValue;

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

	//背包中英雄数 / 英雄背包容量
	public void SetPackageValue(int count, int total)
	{
		PackageValue.text = count + "/" + total;
	}

	//重新登录时关闭面板
	public void re_login_game()
	{
		gameObject.SetActive(false);
	}
}
