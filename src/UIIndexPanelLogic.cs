/*
 * Controls the main screen. Each MenuButton value indexes a panel in ActiveButtonControlObjList.
 * IniOpenFun closes the open panel, shows the chosen one and calls that panel's own open method.
 * Awake fills any list slots the inspector left out by looking up children by enum name, and wires
 * each Menu button and the home button through UIButtonMessage. nowOpenFunc tracks the one open
 * panel so that QuitNowOpenFun can close it. Update writes the player's name, level, coins and
 * diamonds to the top labels each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Babies;
using Battle;
using Interface;

//主界面: 菜单功能面板的打开和关闭
public class UIIndexPanelLogic : MonoBehaviour
{
	public static UIIndexPanelLogic Ins;

	//各菜单功能的面板, 下标为 MenuButton
	public List<GameObject> ActiveButtonControlObjList = new List<GameObject>();
	public MenuButton newOpenFunc = MenuButton.ButtonNull;
	/// <summary>
	/// Starts at ButtonNull; QuitNowOpenFun only hides a panel when this value is above ButtonBack.
	/// </summary>
	MenuButton nowOpenFunc = MenuButton.ButtonNull;

	public string LabelColor = "[FFFFFF]";
	//主角信息: 名字, 等级, 银币, 钻石
	public UILabel PlayerName;
	public UILabel PlayerLvl;
	public UILabel PlayerCoin;
	public UILabel PlayerDiamond;
	public GameObject NoticeNumberPreb;
	public GameObject ComeHomeBt;
	public Camera Camera_Summon { get; set; }

	//新手引导回调
	public GameObject CB_Trainobj { get; set; }
	public string CB_Trainfun = string.Empty;

	void Awake()
	{
		Ins = this;
		NoticeNumberPreb.SetActive(false);
		//没有连好的面板按名字找
		for (int i = ActiveButtonControlObjList.Count; i <= (int)MenuButton.RelationShip; i++)
		{
			// The loop starts at the list's current length, so inspector-set slots are kept and
			// only later values up to RelationShip are looked up. For example, with 5 entries
			// already wired, lookups start at value 5.
			Transform panel = transform.Find(((MenuButton)i).ToString());
			if (panel != null)
			{
				panel.gameObject.SetActive(false);
			}
			// A missing child still adds null, which keeps each index equal to its enum value;
			// IniOpenFun then returns early for that slot.
			ActiveButtonControlObjList.Add(panel != null ? panel.gameObject : null);
		}
		//菜单按钮: Menu 下每个 MenuButton 一个, 按钮名为 MenuButton; 回家按钮关掉当前面板
		for (int i = (int)MenuButton.MainTeam; i <= (int)MenuButton.RelationShip; i++)
		{
			// Integers in the range that have no MenuButton name are skipped and need no button.
			if (System.Enum.IsDefined(typeof(MenuButton), i))
			{
				// Each button's GameObject name must equal its enum name, because OnMenuButton
				// parses the name back.
				UIButtonMessage bt = transform.Find("Menu/" + (MenuButton)i).gameObject.AddComponent<UIButtonMessage>();
				bt.target = gameObject;
				bt.functionName = "OnMenuButton";
			}
		}
		UIButtonMessage home = ComeHomeBt.AddComponent<UIButtonMessage>();
		home.target = gameObject;
		home.functionName = "QuitNowOpenFun";
	}

	void OnMenuButton(GameObject bt)
	{
		// Enum.Parse throws if a button's name matches no MenuButton value.
		IniOpenFun((int)System.Enum.Parse(typeof(MenuButton), bt.name));
	}

	//主角信息随同步数据刷新
	void Update()
	{
		// Runs every frame and returns early while there is no player yet.
		RefreshMeInfo();
	}

	void RefreshMeInfo()
	{
		MainRole me = App.GameFlags.PlayerManager.Ins.theMe;
		if (me == null)
		{
			return;
		}
		PlayerName.text = me.NickName;
		PlayerLvl.text = "Lv." + me.lvl;
		PlayerCoin.text = me.coin.ToString();
		PlayerDiamond.text = me.diamond.ToString();
	}

	public void IniOpenFun(int i)
	{
		// Closing first keeps a single panel open, and pressing the same button again reruns its
		// open method.
		QuitNowOpenFun();
		// Set before the null check, so a missing panel still becomes the current function.
		nowOpenFunc = (MenuButton)i;
		GameObject panel = ActiveButtonControlObjList[i];
		if (panel == null)
		{
			return;
		}
		// Activated before the switch so each open method runs on an active panel.
		panel.SetActive(true);
		//面板上界面的打开方法
		switch (nowOpenFunc)
		{
		case MenuButton.Dungeon:
			panel.GetComponent<UIDungeonMag>().OpenUI();
			break;
		case MenuButton.HeroSummo:
			App.GameFlags.MeEventListener.Instance.SummonCreater = panel.GetComponent<lgHeroCall>().gameObject;
			BattleModel.FreeTicketManager.Ins.B((int)SummonCallKind.normalcall);
			break;
		case MenuButton.HeroUI:	//英雄列表: 选中英雄, 打开它的各界面
			panel.GetComponent<lgHeroListPlanMag>().OpenUI();
			break;
		case MenuButton.Camp:
			panel.GetComponent<lgCombatBabyMag>().InitCombatBaby(null, string.Empty, string.Empty, true);
			break;
		case MenuButton.HeroHome:
			panel.GetComponent<lgHeroMag>().UpdateRoleInfo();
			break;
		case MenuButton.DeCompose:	//献祭英雄列表里选中的英雄
			// With no hero chosen in the hero list, no dialog opens, although the panel stays
			// active.
			HeroData chosen = lgHeroListPlanMag.Ins.Chosen;
			if (chosen != null)
			{
				App.Inventory.LocalizedStrings text = App.Inventory.LocalizedStrings.Instance;
				HeroDecomposeMsg decompose = panel.GetComponent<HeroDecomposeMsg>();
				decompose.SetText(text.babytitle, chosen.nickName + ": " + text.babySysTitle, text.babyButtonTitle);
				// The hero is submitted only when the dialog answers yes, using the hero captured
				// when the dialog opened.
				decompose.ShowDecomposePanel(yes => { if (yes) BabyPackManager.Ins.SubmitBabyByUuid(chosen.uuid); }, App.GameFlags.DecomposeKind.BabyDecompose);
			}
			break;
		case MenuButton.Player_UpGrade:
			lgHeroDefine.Instance.ShowHeroMsg.real_Id = App.GameFlags.PlayerManager.Ins.theMe.prop.real_id;
			panel.GetComponent<App.GameFlags.Pop_Dungeon_Panel>();	//材料获取途径弹窗
			panel.GetComponent<UpGradeMag>().OpenUI();
			break;
		case MenuButton.SomeShopS:
			panel.GetComponent<xdShopMgr>().showShop(true);
			break;
		case MenuButton.OpenMail:
			panel.GetComponent<App.GameFlags.lgMailMag>().OpenUI();
			break;
		case MenuButton.DailyQuest:
			panel.GetComponent<App.GameFlags.UITaskMag>().UpdateItems();
			panel.GetComponent<App.GameFlags.UIAwardMag>().UpdateItems();
			break;
		case MenuButton.RelationShip:
			panel.GetComponent<UIFriendMag>().OpenUI();
			break;
		case MenuButton.PVP:
			// Below the arena level, the panel is hidden again and a notice formatted with that
			// level is shown. For example, level 9 with open_jjc_lvl 10 is refused.
			if (App.GameFlags.PlayerManager.Ins.theMe.lvl < App.GameFlags.TriggerManager.Instance.open_jjc_lvl)	//竞技场开放等级, 同副本界面的竞技场页
			{
				panel.SetActive(false);
				NoticeMsg.Ins.CallNoticeMsg1Prefab(string.Format(NoticeMsg.Ins.get_key_info("DT44"), App.GameFlags.TriggerManager.Instance.open_jjc_lvl), 0);
				break;
			}
			panel.GetComponent<UIPVPMag>().OpenUI();
			break;
		case MenuButton.Player_Skill:
			panel.GetComponent<App.GameFlags.SkillPanel>().RefreshSkillList();
			break;
		case MenuButton.Player_UpLv:
			// Started as a coroutine so that OpenUI can run on a later frame.
			StartCoroutine(OpenEquip(panel.GetComponent<lgEquipMag>()));
			break;
		case MenuButton.Player_Heraldry:
			panel.GetComponent<EquipMag>().UpdateItem();
			break;
		case MenuButton.MyAvatar:
			panel.GetComponent<theMeInfo>().SetShowPlayerInfo();
			break;
		case MenuButton.Player_Inventory:
			panel.GetComponent<UIInventoryMag>();
			panel.GetComponent<lgInventoryMag>().OpenUI();
			break;
		}
	}

	//装备界面: 面板上的六个装备位 Equip1..Equip6, 它的 Start 跑过之后再打开
	System.Collections.IEnumerator OpenEquip(lgEquipMag equip)
	{
		// Creates the empty Equip1..Equip6 children only when the array is empty.
		if (equip.PlayerEqList.Length == 0)
		{
			equip.PlayerEqList = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				equip.PlayerEqList[i] = new GameObject("Equip" + (i + 1));
				equip.PlayerEqList[i].transform.parent = equip.transform;
			}
		}
		// yield return null resumes on the next frame.
		yield return null;
		equip.OpenUI();
	}

	public void QuitNowOpenFun()
	{
		// Values not above ButtonBack close no panel, but the settings panel below is closed on
		// every call.
		if (nowOpenFunc > MenuButton.ButtonBack && ActiveButtonControlObjList[(int)nowOpenFunc] != null)
		{
			if (nowOpenFunc == MenuButton.Dungeon)
			{
				ActiveButtonControlObjList[(int)nowOpenFunc].GetComponent<UIDungeonMag>().QuitUI();	//副本地图下次打开时重建
			}
			ActiveButtonControlObjList[(int)nowOpenFunc].SetActive(false);
		}
		// Runs on every call, so PopInformationWindow.ins must already be set.
		PopInformationWindow.ins.SettingPanel.GetComponent<UISettingMag>().CloseUI();	//设置面板也关上
		nowOpenFunc = MenuButton.ButtonNull;
	}

	public bool CheckNowOpenFunIs(MenuButton button)
	{
		return nowOpenFunc == button;
	}

	public void SetCurState(eSTATE state)
	{
		if (state == eSTATE.SHOP)
		{
			// Only the SHOP state opens a panel; other states are ignored.
			IniOpenFun((int)MenuButton.SomeShopS);
		}
	}

	public void ClosePanelCallBack(UITweener tween, UITweener.TweenFinishedCallback callback)
	{
		tween.onFinished = callback;
		// Plays the tween backwards, and the callback runs when it finishes.
		tween.Play(false);
		tween.Reset();
	}

	public void ShowComeHomeBt(bool show)
	{
		ComeHomeBt.SetActive(show);
	}

	public void OpenCome_HomeBt()
	{
		ShowComeHomeBt(true);
	}

	public string GetRewardItemStr(RewardBundle rwd)
	{
		List<string> names = new List<string>();
		// Each part is added only when positive, and the parts are joined with commas. For
		// example, 100 coins and two of one item give "<coin>x100,<item>x2". An empty reward gives
		// an empty string.
		if (rwd.coin > 0)
		{
			names.Add(App.Inventory.LocalizedStrings.Instance.coin + "x" + rwd.coin);
		}
		if (rwd.diamand > 0)
		{
			names.Add(App.Inventory.LocalizedStrings.Instance.diamand + "x" + rwd.diamand);
		}
		if (rwd.exp > 0)
		{
			names.Add(App.Inventory.LocalizedStrings.Instance.exp + "x" + rwd.exp);
		}
		for (int i = 0; i < rwd.itemList.Count; i++)
		{
			names.Add(rwd.itemList[i].item_data.itemRef.name + "x" + rwd.itemList[i].count);
		}
		for (int i = 0; i < rwd.itemResourceList.Count; i++)
		{
			names.Add(rwd.itemResourceList[i].item_data.name + "x" + rwd.itemResourceList[i].count);
		}
		return string.Join(",", names.ToArray());
	}

	public void OpenSomeShop(MallKind kind)
	{
		// The shop kind is set before opening, so the open call sees the new kind.
		ActiveButtonControlObjList[(int)MenuButton.SomeShopS].GetComponent<xdShopMgr>().kind = kind;
		IniOpenFun((int)MenuButton.SomeShopS);
	}

	public void UpdataShopHasNum()
	{
		xdShopMgr.inst.UpdataziyuanLb();
	}

	//主角升级
	public void CB_PlayerLvlUp()
	{
		RefreshMeInfo();
	}

	//召唤展示结束: 回到主界面
	public void End_Showzhaohuan()
	{
		// Ending the summon display closes whatever panel is open.
		QuitNowOpenFun();
	}
}
