/*
 * Builds one card per hero, legion heroes first and then spare ones, and rebuilds the cards in
 * Update whenever that set changes. Clicking a card stores the hero by index. Chosen returns that
 * hero only while it is still in either list, so each action checks Chosen before using chosen.
 * Start wires the buttons to private methods by name through UIButtonMessage. Several actions pass
 * this object and a method name to managers so that their replies call back here.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Babies;
using App.GameFlags;
using App.Inventory;
using BattleModel;
using Interface;

//英雄列表面板: 兵团和背包里的英雄 (头像卡 lgHeroCardMag), 点卡选中一个, 按钮打开选中英雄的各界面
public class lgHeroListPlanMag : MonoBehaviour
{
	public static lgHeroListPlanMag Ins;

	public GameObject TeamBigBox;
	public UILabel PackageValue;
	public GameObject HeroCard;		//卡片预制体: lgHeroCardMag, 格子 EvolutionItem
	public GameObject HeroGrid;
	public UILabel ChosenHero;		//选中英雄: 名字, 等级, 经验, 星级, 战魂
	//按钮
	public GameObject InfoButton;		//信息与技能
	public GameObject QualityButton;	//升阶
	public GameObject FightButton;		//出战 / 小伙伴
	public GameObject ExpButton;		//经验道具
	public GameObject LockButton;
	public GameObject UnlockButton;
	public GameObject SacrificeButton;	//献祭 (分解)
	public GameObject ExtendButton;		//扩充英雄背包
	//选中英雄的界面
	public HeroInfo Info;
	public EvolutionMag Evolution;
	public UpGradeMag UpGrade;

	/// <summary>
	/// The raw selection, which can go stale after the hero leaves both lists; Chosen filters that
	/// case.
	/// </summary>
	HeroData chosen;
	//选中的英雄 (已不在兵团或背包里则无)
	public HeroData Chosen { get { return Heroes().Contains(chosen) ? chosen : null; } }
	/// <summary>
	/// The list the cards were built from. It is index-aligned with cards, so card i maps to
	/// shown[i].
	/// </summary>
	List<HeroData> shown = new List<HeroData>();
	List<GameObject> cards = new List<GameObject>();

	void Awake()
	{
		Ins = this;
		// The template card and sub-panels start hidden; only copies are activated, in UpdateList.
		HeroCard.SetActive(false);
		Info.gameObject.SetActive(false);
		Evolution.gameObject.SetActive(false);
		UpGrade.gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (Ins == this)
		{
			Ins = null;
		}
	}

	void Start()
	{
		Button(InfoButton, "OpenInfo");
		Button(QualityButton, "OpenUpGrade");
		Button(FightButton, "OpenCombatBaby");
		Button(ExpButton, "UseExpItem");
		Button(LockButton, "LockHero");
		Button(UnlockButton, "UnlockHero");
		Button(SacrificeButton, "SacrificeHero");
		Button(ExtendButton, "ExtendPack");
	}

	void Button(GameObject bt, string fun)
	{
		// UIButtonMessage calls functionName on target when clicked, so each name must match a
		// method here exactly.
		UIButtonMessage m = bt.AddComponent<UIButtonMessage>();
		m.target = gameObject;
		m.functionName = fun;
	}

	//兵团在前, 背包英雄在后
	List<HeroData> Heroes()
	{
		List<HeroData> heroes = new List<HeroData>(BabyPackManager.Ins.list_baby_SB);
		heroes.AddRange(BabyPackManager.Ins.list_rest_babys);
		return heroes;
	}

	public void OpenUI()
	{
		UpdateList();
	}

	public void UpdateList()
	{
		List<HeroData> heroes = Heroes();
		for (int i = 0; i < cards.Count; i++)
		{
			// Unparenting takes the card out of the grid at once, because Destroy only takes
			// effect at the end of the frame.
			cards[i].transform.parent = null;
			Destroy(cards[i]);
		}
		cards.Clear();
		for (int i = 0; i < heroes.Count; i++)
		{
			GameObject card = Instantiate(HeroCard) as GameObject;
			card.transform.parent = HeroGrid.transform;
			card.SetActive(true);
			card.GetComponent<lgHeroCardMag>().InitTouxiang(heroes[i], true, true);
			card.GetComponent<EvolutionItem>().Index = i;
			cards.Add(card);
		}
		// Asks the grid to lay out the new cards on its next update.
		HeroGrid.GetComponent<UIGrid>().repositionNow = true;
		shown = heroes;
		// For example, 12 spare heroes with a total of 50 show "12/50".
		SetPackageValue(BabyPackManager.Ins.list_rest_babys.Count, BabyPackManager.Ins.GetTotalBabyCount());
	}

	//英雄增减时重建卡片; 选中英雄的信息随同步数据刷新
	void Update()
	{
		List<HeroData> heroes = Heroes();
		// Rebuilds when the count changes or a new hero appears. A reorder with the same members
		// does not rebuild.
		if (heroes.Count != shown.Count || heroes.Exists(h => !shown.Contains(h)))
		{
			UpdateList();
		}
		HeroData hero = Chosen;
		ChosenHero.text = hero == null ? string.Empty : Describe(hero);
	}

	string Describe(HeroData hero)
	{
		LocalizedStrings s = LocalizedStrings.Instance;
		// Quality indexes the colour table from 0 (quality 1 uses entry 0). A qualityLvl of 2 adds
		// " +2" after the name.
		string text = s.UI_QualityFrontColor[hero.prop.quality - 1] + hero.nickName + (hero.qualityLvl > 0 ? " +" + hero.qualityLvl : string.Empty)
			+ s.UI_ColorEnd + " Lv." + hero.lvl + " " + s.exp + hero.exp;
		// Star, soul and partner state are shown only for legion heroes.
		if (BabyPackManager.Ins.list_baby_SB.Contains(hero))
		{
			text += " " + hero.star + s.s_xing + " " + s.soul + hero.soul + " " + (hero.is_call ? s.friendjihuo : s.friendnotjihuo);
		}
		return text;
	}

	//卡片 (EvolutionItem) 选中第 i 个英雄
	public void ChooseHero(int i)
	{
		// i comes from EvolutionItem.Index, which UpdateList assigns.
		chosen = shown[i];
		lgHeroDefine.Instance.ShowHeroMsg.real_Id = chosen.prop.real_id;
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

	//英雄信息: 属性和技能 (技能按钮 btHeroSkillEvent)
	void OpenInfo()
	{
		if (Chosen == null)
		{
			return;
		}
		Info.gameObject.SetActive(true);
		Info.SetHeroName(chosen.nickName, chosen.prop.quality - 1, chosen.qualityLvl);
		Info.SetRoleProp(chosen);
		// The callback hides the info view when it is passed true.
		Info.SetButtonCallBack(close => Info.gameObject.SetActive(!close));
	}

	//升星与激活 (lgMyAvatarMag 的进化按钮)
	public void OpenEvolution()
	{
		if (Chosen == null)
		{
			return;
		}
		Evolution.gameObject.SetActive(true);
		Evolution.Exchange.gameObject.SetActive(true);
	}

	//选中英雄升阶
	void OpenUpGrade()
	{
		if (Chosen == null)
		{
			return;
		}
		UpGrade.gameObject.SetActive(true);
		UpGrade.OpenUI();
	}

	//出战阵容: 点出战位放上选中英雄, 点小伙伴位设为小伙伴
	void OpenCombatBaby()
	{
		if (Chosen == null)
		{
			return;
		}
		// The line-up panel calls OnFightPos or OnPartnerPos by name with the clicked slot.
		UIIndexPanelLogic.Ins.ActiveButtonControlObjList[(int)MenuButton.Camp].GetComponent<lgCombatBabyMag>().InitCombatBaby(gameObject, "OnFightPos", "OnPartnerPos", false);
	}

	void OnFightPos(int posid)
	{
		// The callback fields are set before the request so that the reply reaches
		// OnCombatBabySet.
		BabyPackManager.Ins.BabyObj = gameObject;
		BabyPackManager.Ins.BabyFun = "OnCombatBabySet";
		BabyPackManager.Ins.Baby_realId = chosen.prop.real_id;
		BabyPackManager.Ins.Baby_NeedSpId = -1;
		BabyPackManager.Ins.RequestBabyUpgrade(chosen, 1, posid);
	}

	void OnPartnerPos(int posid)
	{
		// Slot ids arrive 1-based and are passed 0-based. Any non-zero result aborts, and only -2
		// shows a notice.
		int result = DestinyManager.Instance.SetPartner(posid - 1, chosen);
		if (result != 0)
		{
			if (result == -2)	//已在出战阵容里
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("HaveCombat", 0);
			}
			return;
		}
		DestinyManager.Instance.Fun_XHB_Job = gameObject;
		DestinyManager.Instance.Fun_XHB_String = "OnCombatBabySet";
		DestinyManager.Instance.Real_Id = chosen.prop.real_id;
		DestinyManager.Instance.SavePartners();
	}

	//应答后阵容界面显示放上的英雄
	void OnCombatBabySet(int realId)
	{
		// Reopening the line-up panel shows the hero that was just placed.
		OpenCombatBaby();
	}

	//背包里第一个经验道具用在选中英雄上
	void UseExpItem()
	{
		if (Chosen == null)
		{
			return;
		}
		// Takes the first backpack item whose use type is exp ball. If there is none, nothing
		// happens.
		ItemSlot<ItemEntry> item = BackpackManager.Instance.list_items.Find(i => i.item_data.itemRef.using_type == ItemTypes.UseType.iut_exp_ball);
		if (item == null)
		{
			return;
		}
		// The callback is registered before the item is used. The manager's UseExpItem runs only
		// if the local use succeeds.
		HeroUpgradeManager.Instance.BeginHeroUpgrade(chosen);
		HeroUpgradeManager.Instance.CB_Obj = gameObject;	//应答后卡片显示新等级
		HeroUpgradeManager.Instance.CB_Fun = "UpdateList";
		if (PlayerManager.Ins.theMe.UseItemOnBaby(chosen.prop.real_id, item.uuID, 1))
		{
			HeroUpgradeManager.Instance.UseExpItem();
		}
	}

	void LockHero()
	{
		if (Chosen != null)
		{
			RequestApi.SetHeroLocked(0, chosen.uuid);
		}
	}

	void UnlockHero()
	{
		if (Chosen != null)
		{
			RequestApi.SetHeroUnlocked(0, chosen.uuid);
		}
	}

	//献祭: 分解面板 (菜单 DeCompose) 问选中英雄
	void SacrificeHero()
	{
		UIIndexPanelLogic.Ins.IniOpenFun((int)MenuButton.DeCompose);
	}

	void ExtendPack()
	{
		BabyPackManager.Ins.RequestBabyReset(0);
	}
}
