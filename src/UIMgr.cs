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
		if (!dic_ui.TryGetValue(name, out ui) || ui == null)
		{
			ui = Object.Instantiate(Resources.Load("UI/" + name, typeof(GameObject))) as GameObject;
			ui.name = name;
			dic_ui[name] = ui;
		}
		ui.SetActive(true);
		return ui;
	}

	GameObject ShowUI(string name)
	{
		GameObject ui = LoadUI(name);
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
		notice.GetComponent<Loading>().StopLoading();
		LoadUI("UI_Login (2D)").GetComponent<UICollector>().SetShowLogin_Window(false);
		GameObject selRole = LoadUI("UI_SelRole (2D)");
		selRolePack pack = selRole.GetComponent<selRolePack>();
		//选人界面的按钮: 职业, 随机名, 确认; 每个职业一个显示挂点 (下标为 JobKind)
		pack.bt_fighter.GetComponent<btFighterSelClick>();
		pack.bt_wizard.GetComponent<btWizardSelClick>();
		pack.bt_shooter.GetComponent<btShooterSelClick>();
		selRole.transform.Find("bt_random_name").GetComponent<btRandomNameClick>();
		selRole.transform.Find("bt_commit").GetComponent<btSelRoleCommitClick>();
		pack.active_fighter = new GameObject[4];
		for (int job = 1; job < pack.active_fighter.Length; job++)
		{
			pack.active_fighter[job] = selRole.transform.Find("active_" + (Attributes.JobKind)job).gameObject;
		}
		selRole.SetActive(false);
		GameObject index = LoadUI("UI_Index (2D)");
		WirePvp(index);
		index.GetComponent<UIIndexPanelLogic>();
		index.GetComponent<PopInformationWindow>();
		index.SetActive(false);
	}

	//竞技场 (菜单的 PVP 面板, 也是副本的 PVP 页), 查看玩家, 战场奖励: 面板关掉前先醒来; 预制体里连好的数组
	void WirePvp(GameObject index)
	{
		UIPVPMag pvp = index.transform.Find("PVP").GetComponent<UIPVPMag>();
		Object.DestroyImmediate(pvp.thismag.gameObject);	//所属的副本界面, 不是另一个
		pvp.thismag = index.transform.Find("Dungeon").GetComponent<UIDungeonMag>();
		pvp.thismag.obj_PVP = pvp.gameObject;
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
		index.transform.Find("BattleFieldReward").GetComponent<uiBattleFieldRewardMag>().gameObject.SetActive(false);
	}

	//name0..name(n-1) 子物体 (或其上的组件)
	static T[] Children<T>(Component c, string name, int n)
	{
		T[] a = new T[n];
		for (int i = 0; i < n; i++)
		{
			GameObject g = c.transform.Find(name + i).gameObject;
			a[i] = g is T ? (T)(object)g : g.GetComponent<T>();
		}
		return a;
	}

	//服务器公告 (登录界面上的公告面板), 地址见 PlayerManager.SvrNoticeUrl
	public void onSvrNotice()
	{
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
		UICollector.Ins.SetShowLogin_Window(false);
	}

	public void onSelAvatar()
	{
		ShowUI("UI_SelRole (2D)");
	}

	public void onIndex()
	{
		ShowUI("UI_Index (2D)");
	}

	//登录完成进入游戏: 关掉登录/选人界面
	public void EnterTraining()
	{
		if (cur_ui != null)
		{
			cur_ui.SetActive(false);
			cur_ui = null;
		}
	}
}
