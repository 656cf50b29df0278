/*
 * An info panel that shows the name and stats of the hero selected in lgHeroDefine. It falls back
 * to the main character when no pack hero has that real id.
 */
using UnityEngine;
using App.Babies;

//英雄信息面板
public class lgHeroMag : MonoBehaviour
{
	public static lgHeroMag Ins;

	public GameObject Notice;
	public HeroInfo Info;
	public GameObject BotButton;	//底部按钮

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

	//所选英雄 (无则主角) 的名字和属性
	public void UpdateRoleInfo()
	{
		HeroData hero = BabyPackManager.Ins.FindBabyByRealId(lgHeroDefine.Instance.ShowHeroMsg.real_Id) ?? App.GameFlags.PlayerManager.Ins.theMe;
		Info.SetHeroName(hero.nickName, hero.prop.quality - 1, hero.qualityLvl);
		Info.SetRoleProp(hero);
	}

	//重新登录时显示底部按钮
	public void ShowBotButton()
	{
		BotButton.SetActive(true);
	}
}
