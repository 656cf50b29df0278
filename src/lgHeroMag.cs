using UnityEngine;

//英雄信息面板
public class lgHeroMag : MonoBehaviour
{
	public static lgHeroMag Ins;

	public GameObject Notice;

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

	public void UpdateRoleInfo()
	{
		throw new System.NotImplementedException();
	}

	public void ShowBotButton()
	{
		throw new System.NotImplementedException();
	}
}
