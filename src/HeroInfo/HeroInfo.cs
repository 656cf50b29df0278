using UnityEngine;
using App.Babies;
using App.Inventory;

//英雄信息面板
public class HeroInfo : MonoBehaviour
{
	public GameObject CloseButton;
	public UILabel HeroName;
	public UILabel LifeLabel;
	public UILabel AttackLabel;
	public UILabel SkillAttackLabel;
	public UILabel PhyDefenseLabel;
	public UILabel MagicDefenseLabel;

	public HeroInfoModuleEvent.ModuleDragHandler dragHandler;
	public System.Action<bool> buttonCallBack;
	HeroData hero;

	//按钮 0 关闭: 交给 SetButtonCallBack 设的回调
	public void CallFunc(int i)
	{
		if (buttonCallBack != null)
		{
			buttonCallBack(i == 0);
		}
	}

	//技能按钮 i: 升级显示英雄的第 i 个技能 (troop/skillUp)
	public void CallSkillFunc(int i)
	{
		BattleModel.RequestApi.UpgradeTroopSkillById(hero.prop.real_id.ToString(), hero.list_skill[i]);
	}

	public void SetButtonCallBack(System.Action<bool> callBack)
	{
		buttonCallBack = callBack;
	}

	public void setDragEvent(HeroInfoModuleEvent.ModuleDragHandler handler)
	{
		dragHandler = handler;
	}

	public void SetHeroName(string name, int quality, int qualityLvl)
	{
		string text = LocalizedStrings.Instance.UI_QualityFrontColor[quality] + name;
		if (qualityLvl > 0)
		{
			text += " +" + qualityLvl;
		}
		HeroName.text = text + LocalizedStrings.Instance.UI_ColorEnd;
	}

	public void SetRoleProp(HeroData hero)
	{
		this.hero = hero;
		string[] names = LocalizedStrings.Instance.UI_HeroInfo;
		LifeLabel.text = names[0] + ": " + hero.prop.life;
		AttackLabel.text = names[1] + ": " + hero.prop.normalAttack;
		SkillAttackLabel.text = names[17] + ": " + hero.prop.skillAttack;
		PhyDefenseLabel.text = names[2] + ": " + hero.prop.phyDefense;
		MagicDefenseLabel.text = names[3] + ": " + hero.prop.magicDefense;
	}
}
