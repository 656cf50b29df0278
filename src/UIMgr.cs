/*
 * Loads UI prefabs from Resources/UI by name, keeps one cached instance per name, and shows one
 * main screen at a time through cur_ui. onInitSys does the one-time setup: it loads the notice
 * layer and the login, role-select and index screens, wires their buttons, arrays and panel
 * children, and hides the screens that wait to be shown. The later on* methods switch screens
 * through ShowUI, which hides the previous screen. LoadUI alone activates a screen without hiding
 * others, so a screen loaded that way sits beside the current one.
 */
using UnityEngine;
using System.Collections.Generic;

//界面管理: 按名字加载 Resources/UI/ 下的界面预制体并激活, 同时只显示一个主界面
public class UIMgr
{
	static UIMgr ins;
	public static UIMgr Ins
	{
		get
		{
			if (ins == null)
			{
				ins = new UIMgr();
			}
			return ins;
		}
	}

	//0是游戏从头开始 1是从大厅到战场 2是预加载小地图 (同 PlayerManager.ComeFrom)
	public int cur_mainScene_index;

	Dictionary<string, GameObject> dic_ui = new Dictionary<string, GameObject>();
	GameObject cur_ui;

	GameObject LoadUI(string name)
	{
		GameObject ui;
		// A cached screen that Unity has destroyed compares equal to null, so it is loaded again
		// and the new instance replaces it under the same name.
		if (!dic_ui.TryGetValue(name, out ui) || ui == null)
		{
			ui = Object.Instantiate(Resources.Load("UI/" + name, typeof(GameObject))) as GameObject;
			// Renaming to the plain name drops Unity's "(Clone)" suffix.
			ui.name = name;
			dic_ui[name] = ui;
		}
		// Activated even when cached, so LoadUI also re-shows a hidden screen.
		ui.SetActive(true);
		return ui;
	}

	GameObject ShowUI(string name)
	{
		GameObject ui = LoadUI(name);
		// Showing the current screen again hides nothing.
		if (cur_ui != null && cur_ui != ui)
		{
			cur_ui.SetActive(false);
		}
		cur_ui = ui;
		return ui;
	}

	//常驻界面: 提示框和加载圈, 登录窗口; 选人界面和主界面先加载再隐藏
	public void onInitSys()
	{
		GameObject notice = LoadUI("UI_Notice (2D)");
		notice.GetComponent<NoticeMsg>().TrainingMag.gameObject.SetActive(false);
		// Calling StopLoading with the count still at zero just hides the loading panel at start.
		notice.GetComponent<Loading>().StopLoading();
		//问题框: 按钮、文字、输入框和动画在各自的面板里, 面板弹出前隐藏
		NewNoticeMsg n = notice.GetComponent<NewNoticeMsg>();
		// Into moves each listed object under its panel and then hides the panel, so that showing
		// the panel later shows them together.
		Into(n.Notice8Panel, n.Notice8Tween.gameObject, n.Notice8CancelButton, n.Notice8ConfirmButton, n.Notice8Descrip.gameObject);
		Into(n.Notice9Panel, n.Notice9Tween.gameObject, n.Notice9ClosePanelButton, n.Notice9ConfirmButton, n.Notice9CostDiamondNum.gameObject, n.Notice9Line1Descrip.gameObject, n.Notice9Line2Descrip.gameObject);
		Into(n.CustomServerPanel, n.CustomServerTween.gameObject, n.CustomServerClosePanelButton, n.CustomServerConfirmButton, n.CustomServerInput.gameObject);
		Into(n.SharePicPanel, n.SharePicTween.gameObject, n.SharePicButton, n.ShareClosePicButton, n.SharePicInput.gameObject, n.SharePicTex.gameObject);
		//小喇叭: 滚动显示挂在 MainGameLogic 上, 输入框和系统公告在提示界面上
		Transform share = notice.transform.Find("Camera_UI/Anchor/Panel_Share");
		xiaoLaBaInput labaInput = share.Find("xiaoLaBaInput").GetComponent<xiaoLaBaInput>();
		labaInput.okBtn = labaInput.transform.Find("Panel/okBtn").gameObject;
		labaInput.okBtn.GetComponent<xiaoLaBaInputOk>();
		labaInput.transform.Find("Panel/cancelBtn").GetComponent<xiaoLaBaInputCancel>();
		labaInput.editInput.GetComponent<UIInput>();
		// The trumpet display is added to the MainGameLogic scene object, which must exist when
		// this runs; it takes input from labaInput and writes to Label1.
		xiaoLaBaShowMgr laba = GameObject.Find("MainGameLogic").AddComponent<xiaoLaBaShowMgr>();
		laba.msgInputBoard = labaInput;
		laba.CurMsgLabel = share.Find("Panel_Trumpet/Panel_Label/Label1").GetComponent<UILabel>();
		share.Find("Panel_System").GetComponent<xiaoLaBaSysShow>();
		// The login screen is loaded with its account window hidden, and onLogin shows it later.
		LoadUI("UI_Login (2D)").GetComponent<UICollector>().SetShowLogin_Window(false);
		GameObject selRole = LoadUI("UI_SelRole (2D)");
		selRolePack pack = selRole.GetComponent<selRolePack>();
		//选人界面的按钮: 职业, 随机名, 确认; 每个职业一个显示挂点 (下标为 JobKind)
		pack.bt_fighter.GetComponent<btFighterSelClick>();
		pack.bt_wizard.GetComponent<btWizardSelClick>();
		pack.bt_shooter.GetComponent<btShooterSelClick>();
		selRole.transform.Find("bt_random_name").GetComponent<btRandomNameClick>();
		selRole.transform.Find("bt_commit").GetComponent<btSelRoleCommitClick>();
		// Four slots, with index 0 left null. Slots 1 to 3 are filled from active_<JobKind name>
		// children, so each index matches its JobKind value.
		pack.active_fighter = new GameObject[4];
		for (int job = 1; job < pack.active_fighter.Length; job++)
		{
			pack.active_fighter[job] = selRole.transform.Find("active_" + (Attributes.JobKind)job).gameObject;
		}
		// Hidden after wiring; onSelAvatar shows it later.
		selRole.SetActive(false);
		GameObject index = LoadUI("UI_Index (2D)");
		// WirePvp must run before WireDungeon, because it sets obj_PVP and DuTypeNum on the
		// Dungeon panel, which WireDungeon then reads.
		WirePvp(index);
		WireHeroes(index);
		index.GetComponent<UIIndexPanelLogic>();
		index.GetComponent<PopInformationWindow>();
		index.transform.Find("showRole").GetComponent<showRoleMgr>();
		WireDungeon(index.transform.Find("Dungeon").GetComponent<UIDungeonMag>());
		//聊天, 陌陌面板, 小喇叭按钮; 公会面板的输入框显示在各自的文字上
		UIChatMag chat = index.transform.Find("Chat").GetComponent<UIChatMag>();
		// Points the input at the chat edit label so that typed text shows there.
		chat.editInputText.label = chat.editInput;
		index.transform.Find("MOMO").GetComponent<UIMOMOMag>();
		index.transform.Find("xiaoLaBaInner").GetComponent<xiaoLaBaInner>();
		UIButtonMessage unionButton = index.transform.Find("Union").GetComponent<UIButtonMessage>();
		// ShowUnion lives on PopInformationWindow, a component of index itself, so the message
		// reaches it there.
		unionButton.target = index;
		unionButton.functionName = "ShowUnion";
		// Reads PopInformationWindow.ins, which that window's Awake sets.
		lgUnionMsg union = PopInformationWindow.ins.UnionJoinMsg.GetComponent<lgUnionMsg>();
		union.NameInputText.label = union.UnionName;
		union.WordInputText.label = union.UnionWord;
		union.UnionSearchId.label = union.UnionId;
		//加入页的公会列表和搜索页的结果在各自的面板里 (切页时一起隐藏)
		Into(union.JoinUnionPanel, union.UnionDraPanel.gameObject, union.UnionItemsGrid);
		Into(union.SearchUnionPanel, union.UnionSearchId.gameObject, union.SearchButton, union.SearchUnionFather);
		//顶部账号信息栏; 玩家信息的属性面板点开前隐藏; 设置按钮打开设置面板
		index.transform.Find("accInfo").GetComponent<accInfoMgr>();
		index.transform.Find("PlayerPicture").GetComponent<lgPlayerPictureMag>();
		theMeInfo meInfo = index.transform.Find("MyAvatar").GetComponent<theMeInfo>();
		// Reads Stars0..Stars4 under the avatar panel.
		meInfo.Stars = Children<GameObject>(meInfo, "Stars", 5);
		meInfo.DetialPanel.SetActive(false);
		UIButtonMessage settingButton = index.transform.Find("Setting").GetComponent<UIButtonMessage>();
		settingButton.target = index;
		settingButton.functionName = "ShowSetting";
		index.transform.Find("SettingPanel").GetComponent<UISettingMag>().gameObject.SetActive(false);
		// The index screen starts hidden, and onIndex shows it through ShowUI.
		index.SetActive(false);
	}

	//副本面板: 预制体里连好的数组 (类型页签, 普通/精英按钮, 三行关卡格, 关卡星星) 和 PVP 页 (UIPVPMag)
	void WireDungeon(UIDungeonMag du)
	{
		// Reads DuTypeNum, which WirePvp set to 8, so eight obj_DuType children are looked up.
		du.obj_DuType = Children<GameObject>(du, "obj_DuType", du.DuTypeNum);
		du.DuTypeBt = Children<App.GameFlags.lgInfoItem>(du, "DuTypeBt", 2);
		du.obj_SmallDuRoot = Children<GameObject>(du, "obj_SmallDuRoot", 3);
		// The same three obj_SmallDuRoot children supply both the objects and their UIGrid
		// components.
		du.SmallDuRootUIGrid = Children<UIGrid>(du, "obj_SmallDuRoot", 3);
		AiOrders.UISmallDuButtonMag cell = du.SmallDuPrefabNormal.GetComponent<AiOrders.UISmallDuButtonMag>();
		cell.Stars = Children<GameObject>(cell, "Star", 3);
		du.obj_PVP.GetComponent<UIPVPMag>();
		// The inspector-made MyyuanzhenMag object is destroyed, and the field then points at the
		// component on obj_Yuanzhen.
		du.MyyuanzhenMag = On(du.MyyuanzhenMag, du.obj_Yuanzhen);
		foreach (GameObject info in new GameObject[] { du.NormalDuInfo, du.EliteDuInfo })
		{
			UIDUInfoMag m = info.GetComponent<UIDUInfoMag>();
			m.StarRatings = Children<UISprite>(m, "StarRatings", 3);
			m.HeadGob = Children<GameObject>(m, "HeadGob", 4);
			m.HeroIconS = Children<UISprite>(m, "HeroIconS", 4);
			m.HeroLvS = Children<UILabel>(m, "HeroLvS", 4);
			m.HeroQualityBG = Children<UISprite>(m, "HeroQualityBG", 4);
			m.HeroQualityFG = Children<UISprite>(m, "HeroQualityFG", 4);
			m.CaptionIconS = Children<UISprite>(m, "CaptionIconS", 5);
			m.HeroNameS = Children<UILabel>(m, "HeroNameS", 5);
			m.HeroExpS = Children<UISlider>(m, "HeroExpS", 5);
		}
	}

	//字段所指的组件在另一个物体上: 换掉占位时给它新建的
	static T On<T>(T made, GameObject where) where T : Component
	{
		// Object.Destroy takes effect at the end of the frame. GetComponent returns null when
		// where carries no T.
		Object.Destroy(made.gameObject);
		return where.GetComponent<T>();
	}

	//竞技场 (菜单的 PVP 面板, 也是副本的 PVP 页), 查看玩家, 战场奖励: 面板关掉前先醒来; 预制体里连好的数组
	void WirePvp(GameObject index)
	{
		UIPVPMag pvp = index.transform.Find("PVP").GetComponent<UIPVPMag>();
		// DestroyImmediate removes the old object at once, before thismag is pointed at the
		// index's own Dungeon panel.
		Object.DestroyImmediate(pvp.thismag.gameObject);	//所属的副本界面, 不是另一个
		pvp.thismag = index.transform.Find("Dungeon").GetComponent<UIDungeonMag>();
		pvp.thismag.obj_PVP = pvp.gameObject;
		pvp.thismag.obj_BattleField.GetComponent<uiBattleFieldMag>();
		pvp.thismag.DuTypeNum = 8;	//页签 0-7 (UpdataBTOpen: 试炼 obj_DuType[6], 远征 [7])
		pvp.Rankprefb.GetComponent<PVPRankListItem>().CrownSprite = new string[] { "UI_JM_Index_IMG_PVP_Rank1", "UI_JM_Index_IMG_PVP_Rank2", "UI_JM_Index_IMG_PVP_Rank3" };
		pvp.ChallengeCount = Children<UILabel>(pvp, "ChallengeCount", 5);
		pvp.ColdTime = Children<UILabel>(pvp, "ColdTime", 8);
		pvp.LeftTimes = Children<UILabel>(pvp, "LeftTimes", 6);
		lgPKChooseMag choose = pvp.ChooseMag.GetComponent<lgPKChooseMag>();
		choose.objrolelist = Children<GameObject>(choose, "Role", 5);
		choose.PKRoleName = new UILabel[5];
		choose.PKRoleRank = new UILabel[5];
		choose.PKRoleLv = new UILabel[5];
		choose.objFightBT = new GameObject[5];
		// Each of the rows Role0..Role4 needs Name, Rank and Lv children plus a Fight<i> child;
		// for example, row 2 looks for Fight2.
		for (int i = 0; i < 5; i++)
		{
			Transform row = choose.objrolelist[i].transform;
			choose.PKRoleName[i] = row.Find("Name").GetComponent<UILabel>();
			choose.PKRoleRank[i] = row.Find("Rank").GetComponent<UILabel>();
			choose.PKRoleLv[i] = row.Find("Lv").GetComponent<UILabel>();
			choose.objFightBT[i] = row.Find("Fight" + i).gameObject;
		}
		uiRoleWatchMag watch = index.transform.Find("RoleWatch").GetComponent<uiRoleWatchMag>();
		watch.roleModuleDir = Children<GameObject>(watch, "roleModuleDir", 5);
		watch.roleModuleStaticFx = Children<ParticleSystem>(watch, "roleModuleStaticFx", 5);
		watch.roleModuleEmptyFx = Children<ParticleSystem>(watch, "roleModuleEmptyFx", 5);
		watch.roleInfoList = Children<App.GameFlags.lgInfoItem>(watch, "roleInfo", 5);
		// These buttons call applyAddFriend and applyDeleteFriend by name on the watch object.
		Button(watch.applyFriendBtn, watch.gameObject, "applyAddFriend");
		Button(watch.deleteFriendBtn, watch.gameObject, "applyDeleteFriend");
		index.transform.Find("BattleFieldReward").GetComponent<uiBattleFieldRewardMag>().gameObject.SetActive(false);
	}

	//英雄: 列表面板关掉前先醒来 (lgHeroListPlanMag.Ins, HeroListMag.Ins); 召唤结果的英雄展示是面板自己的, 它的名字在展示面板上
	void WireHeroes(GameObject index)
	{
		GameObject list = index.transform.Find("HeroUI").gameObject;
		list.GetComponent<lgHeroListPlanMag>();
		list.GetComponent<App.GameFlags.HeroListMag>();
		list.GetComponent<lgMyAvatarMag>();
		lgSummonShowResultMag result = index.transform.Find("HeroSummo").GetComponent<lgSummonShowResultMag>();
		// thisSummonHero becomes the SummonHeroAnimation on the result object itself, and the
		// object it pointed at before is destroyed.
		result.thisSummonHero = On(result.thisSummonHero, result.gameObject);
		// The name label is taken from the SummonPanel's HeroName child.
		result.thisSummonHero.HeroName = result.thisSummonHero.SummonPanel.transform.Find("HeroName").GetComponent<UILabel>();
	}

	static void Into(GameObject panel, params GameObject[] parts)
	{
		foreach (GameObject g in parts)
		{
			// Setting Transform.parent keeps each object's world position.
			g.transform.parent = panel.transform;
		}
		// Hidden after its parts move in, so they start hidden with it.
		panel.SetActive(false);
	}

	static void Button(GameObject bt, GameObject target, string function)
	{
		UIButtonMessage m = bt.AddComponent<UIButtonMessage>();
		m.target = target;
		m.functionName = function;
	}

	//name0..name(n-1) 子物体 (或其上的组件)
	static T[] Children<T>(Component c, string name, int n)
	{
		T[] a = new T[n];
		for (int i = 0; i < n; i++)
		{
			GameObject g = c.transform.Find(name + i).gameObject;
			// When T is GameObject, the child itself is stored; otherwise its T component is
			// stored, which is null when missing. For example, Children<UILabel>(m, "HeroLvS", 4)
			// reads HeroLvS0..HeroLvS3.
			a[i] = g is T ? (T)(object)g : g.GetComponent<T>();
		}
		return a;
	}

	//服务器公告 (登录界面上的公告面板), 地址见 PlayerManager.SvrNoticeUrl
	public void onSvrNotice()
	{
		// Uses LoadUI, not ShowUI, so the notice appears without hiding or replacing cur_ui.
		LoadUI("UI_Login (2D)");
		UICollector.Ins.ShowNotice(App.GameFlags.PlayerManager.Ins.SvrNoticeUrl);
	}

	public void onLogin()
	{
		ShowUI("UI_Login (2D)");
		UICollector.Ins.SetShowLogin_Window(true);
	}

	public void onPlatformLogin()
	{
		ShowUI("UI_Login (2D)");
		// Shows the login screen with the account window hidden, which also cancels any pending
		// server wait in UICollector.
		UICollector.Ins.SetShowLogin_Window(false);
	}

	public void onSelAvatar()
	{
		ShowUI("UI_SelRole (2D)");
	}

	public void onIndex()
	{
		ShowUI("UI_Index (2D)");
		//战斗后回到主界面: 打开着的关卡详情按现在的星星和精英次数再显示
		if (UIDungeonMag.Ins != null) UIDungeonMag.Ins.FlashSmallDuInfo();
	}

	//登录完成进入游戏: 关掉登录/选人界面
	public void EnterTraining()
	{
		// cur_ui is cleared so the next ShowUI hides nothing; screens opened with LoadUI alone
		// stay as they are.
		if (cur_ui != null)
		{
			cur_ui.SetActive(false);
			cur_ui = null;
		}
	}
}
