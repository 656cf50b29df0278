/*
 * Fills the hero info panel with a hero's stats and, for heroes in the player's own troop, shows
 * up to four skill buttons that request a skill upgrade. Start wires the close button and the
 * Skill0..Skill3 children to click components pointing back here. SetRoleProp stores the hero and
 * draws the stats. Update then redraws the skill buttons every frame, so new skill levels appear
 * without another call. Close clicks leave through the callback set by SetButtonCallBack.
 */
using UnityEngine;
using App.Babies;
using App.Inventory;
using Attributes;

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
	/// <summary>
	/// Null until SetRoleProp runs, so Update skips the skill refresh until then; CallSkillFunc
	/// reads it without a check.
	/// </summary>
	HeroData hero;
	//技能按钮 Skill0..Skill3 (role_skill 的四个技能)
	const int SkillCount = 4;

	//按钮在 Start 里挂上: 关闭 (btHeroInfo 0), 技能 (btHeroSkillEvent i)
	void Start()
	{
		btHeroInfo closeBt = CloseButton.AddComponent<btHeroInfo>();
		closeBt.nClickId = 0;
		closeBt.HeroInfoLogic = this;
		for (int i = 0; i < SkillCount; i++)
		{
			btHeroSkillEvent skillBt = transform.Find("Skill" + i).gameObject.AddComponent<btHeroSkillEvent>();
			skillBt.nClickId = i;
			skillBt.HeroInfoLogic = this;
		}
	}

	//按钮 0 关闭: 交给 SetButtonCallBack 设的回调
	public void CallFunc(int i)
	{
		if (buttonCallBack != null)
		{
			// Passes true for the close button (id 0) and false for any other id; with no callback
			// set, the click is dropped.
			buttonCallBack(i == 0);
		}
	}

	//技能按钮 i: 升级显示英雄的第 i 个技能 (troop/skillUp)
	public void CallSkillFunc(int i)
	{
		// Skill i is read straight from list_skill; ShowSkills only shows button i when that skill
		// exists.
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
		// quality indexes the colour table directly, not as quality - 1. A qualityLvl of 2 adds "
		// +2" before the colour end tag.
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
		// Skill attack takes entry 17 of the UI_HeroInfo names, while the other stats use entries
		// 0 to 3.
		SkillAttackLabel.text = names[17] + ": " + hero.prop.skillAttack;
		PhyDefenseLabel.text = names[2] + ": " + hero.prop.phyDefense;
		MagicDefenseLabel.text = names[3] + ": " + hero.prop.magicDefense;
		ShowSkills();
	}

	void Update()
	{
		if (hero != null)
		{
			ShowSkills();
		}
	}

	//自己兵团的技能: 名字和等级, 点按钮升级
	void ShowSkills()
	{
		// A hero counts as the player's own troop only when the baby pack's lookup by real id
		// gives back this hero.
		bool troop = BabyPackManager.Ins.FindBabyByRealId(hero.prop.real_id) == hero;
		for (int i = 0; i < SkillCount; i++)
		{
			GameObject skillBt = transform.Find("Skill" + i).gameObject;
			// Heroes with fewer than four skills leave the later buttons hidden.
			SkillData skill = i < hero.list_skill.Count ? hero.list_skill[i] : null;
			skillBt.SetActive(troop && skill != null);
			if (troop && skill != null)
			{
				skillBt.GetComponent<UILabel>().text = skill.name + " Lv." + skill.lvl;
			}
		}
	}
}
