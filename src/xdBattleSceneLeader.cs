/*
 * Builds a battle once loading is done: CB_LoadingFinish creates the map object with terrain, zone
 * manager and grid pathfinding, loads the battle GUI, adds lgByUseBattleScene, then places the
 * player, the lineup heroes and any PK opponents before starting the battle. Each of these roles
 * goes through putRole, which calls createRole to build the GameObject, role logic, behaviour and
 * skill components, then places the role and calls CopyAi on it. In the expedition mode YzHp
 * scales starting health by the kept health in ten-thousandths. A static inst, cleared in
 * OnDestroy only while it still points here, gives other code access to the leader.
 */
using System.Collections.Generic;
using UnityEngine;
using App.Babies;
using Game.Core;
using AiOrders;
using BattleModel;
using App.GameFlags;
using Attributes;
using Equipment;
using Battle2;
using App.Effects;

//战斗场景的总控: 场景加载, 创建角色
public class xdBattleSceneLeader : MonoBehaviour
{
	public static xdBattleSceneLeader inst;
	public static xdBattleSceneLeader Inst { get { return inst; } }

	public int TihuanId;
	public int Boss_Lav = -1;
	public GameObject guiGroup;
	public AsyncOperation async;
	public string finalBkTexMini;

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

	//载入完成: 场景 (平地寻路格子), 战斗界面, 我方阵营和出战角色, 然后开始战斗
	public void CB_LoadingFinish()
	{
		// MainGameLogic on the same GameObject supplies battleInfo, duType, bossLav, helpRole and
		// pkRole for the steps below.
		MainGameLogic logic = GetComponent<MainGameLogic>();
		GameObject map = new GameObject("mainMap");
		// The 40 by 40 terrain starts at (-20, 0, -20), so the map spans -20 to 20 on x and z,
		// centred on the origin where the player is placed.
		map.transform.position = new Vector3(-20, 0, -20);
		map.AddComponent<Terrain>().terrainData.size = new Vector3(40, 0, 40);
		map.AddComponent<sceneZoneManager>().terrain = map.GetComponent<Terrain>();
		map.AddComponent<xdAIGridPathFind>();
		guiGroup = (GameObject)Instantiate(Resources.Load("UI/GUI"));
		guiGroup.name = "GUI";
		GameObject gui = (GameObject)Instantiate(Resources.Load("UI/roleInfoGui"));
		gui.name = "roleInfoGui";
		foreach (string n in "WaveRewards,Panel_LeftWave,BT_Skill0,BT_Skill1,BT_Skill2,BT_Skill3,Panel_GameResult,Panel_Reborn_New/1BT_RebornY,Panel_Reborn_New/2BT_Cancel,Panel_Reborn_New/LeftTime,Panel_CountTime,Panel_ATMT/Panel_0,HPLine_wanglaoshi,Label_AmountHP,Label_CurrentHP,IMG_AvatarPic,IMG_Disable,Label_Dungeon,1Panel_Status,ExamNpc,Panel_Block,UI_Com_empty,PHero0,PHero1,PHero2,PHero3,PHero4".Split(','))
		{
			gui.transform.Find(n);
		}
		gui.transform.Find("Panel_ATMT/Panel_0").GetComponent<UI_ATMTEvt>();
		UISprite white = gui.transform.Find("WaveRewards/BG_white_panel/BG_white").GetComponent<UISprite>();
		white.atlas = white.GetComponent<UIAtlas>();
		white.atlas.spriteMaterial = new Material();
		gui.transform.Find("Panel_GameResult/BT_Next").GetComponent<UI_gameOver_chooseNext>();
		gui.transform.Find("Panel_GameResult/BT_Again").GetComponent<UI_gameOver_rePlay>();
		gui.transform.Find("ShiftTarget").GetComponent<UI_AutoChooseEnemy>();
		((GameObject)Resources.Load("UI/Training/Button/Battle/Battle1")).GetComponent<xd_ui_trainingPause_event>();	//战斗中的引导框, 点掉继续
		xdBattleUIMgr ui = xdBattleUIMgr.inst;

		// The scene component and its NowDUType are set before any role is created, since YzHp
		// reads NowDUType through lgByUseBattleScene.inst.
		lgByUseBattleScene scene = gameObject.AddComponent<lgByUseBattleScene>();
		// battleInfo is used as is when it already is a BattleInfo; otherwise it is cast to int
		// and used as the map id key into BattleMapDb.
		scene.thisMapInfo = logic.battleInfo as BattleInfo ?? BattleMapDb.Ins.dic_map[(int)logic.battleInfo];
		scene.NowDUType = (BattleModeKind)logic.duType;
		// A boss level of 0 or less is stored as -1, e.g. bossLav 5 stays 5 and 0 becomes -1.
		Boss_Lav = logic.bossLav > 0 ? logic.bossLav : -1;
		// Friendly roles below are all given xdCampList[0], which is this new camp only if the
		// list was empty before.
		BattleData.inst.xdCampList.Add(new CampRelations());
		HeroData me = PlayerManager.Ins.theMe;
		// The player stands at the origin and is stored in both static fields before the UI calls
		// below read it back from mainPlayer.
		xdBaseRoleLogic.mainPlayer = xdMapInfoBulider.mPlayerLogic = putRole(me, new Vector3(0, 0, 0), BattleData.inst.xdCampList[0], YzHp(me, true));
		ui.setMeHeadPic(xdBaseRoleLogic.mainPlayer, me.prop);
		ui.setMeHealthValue(xdBaseRoleLogic.mainPlayer.propIO);
		// One skill icon per entry of the player's mSkillList, with the loop index as the slot.
		for (int i = 0; i < xdBaseRoleLogic.mainPlayer.mSkillList.Count; i++)
		{
			ui.addSetSkillHeadPic(xdBaseRoleLogic.mainPlayer.mSkillList[i], i, xdBaseRoleLogic.mainPlayer.mSkillList);
		}
		// The player's own HeroData is filtered out by reference so it is not placed a second
		// time.
		List<HeroData> friends = BabyPackManager.Instance.LoadBabyList().FindAll(h => h != me);	//阵容出战位上的英雄
		// A hired helper's hero joins the same list and is placed like a lineup hero.
		if (logic.helpRole is EmployData) friends.Add(((EmployData)logic.helpRole).player);
		for (int i = 0; i < friends.Count; i++)
		{
			// Friends stand 2 units apart on x from -3 at z = -1, e.g. the third (i = 2) at (1, 0,
			// -1). A friend is skipped when null or when its kept health is exactly 0; -1 (full)
			// or any other value places it, and a skipped index still leaves its slot empty.
			if (friends[i] != null && YzHp(friends[i], true) != 0) ui.addSetHeroHeadPic(putRole(friends[i], new Vector3(2 * i - 3, 0, -1), BattleData.inst.xdCampList[0], YzHp(friends[i], true)), friends[i]);
		}
		//PK (竞技场, 切磋, 远征): 对手的角色是敌方阵营
		if (logic.pkRole is Battle.WorldPlayer)
		{
			CampRelations foe = new CampRelations();
			foe.campId = 1;
			// Hostility is written on both sides: camp 1 lists camp 0 as against, and camp 0 gets
			// camp 1 as against.
			foe.relativeList.Add(new CampState(0, RelationKind.against));
			BattleData.inst.xdCampList[0].relativeList.Add(new CampState(1, RelationKind.against));
			BattleData.inst.xdCampList.Add(foe);
			List<HeroData> foes = ((Battle.WorldPlayer)logic.pkRole).B().FindAll(h => YzHp(h, false) != 0);	//远征: 血量为 0 的不上场
			for (int i = 0; i < foes.Count; i++)
			{
				// Opponents use the same x spacing as friends but at z = 12, e.g. (-3, 0, 12),
				// (-1, 0, 12), 13 units ahead of the friendly row.
				putRole(foes[i], new Vector3(2 * i - 3, 0, 12), foe, YzHp(foes[i], false));
			}
			// Only opponents that were actually placed are added to the monster count.
			BattleData.inst.i_MonsterNum += foes.Count;
		}
		scene.StartBattle();
	}

	//远征 (DuType 9) 保留的血量, 万分比, -1 为满血 (别的战斗都是 -1): 我方的在 HeroData.yz_blood, 对手的在本关的 pkPlayerHpList (主角的 realid 为 0)
	double YzHp(HeroData h, bool mine)
	{
		if (lgByUseBattleScene.inst.NowDUType != BattleModeKind.Yuanzheng)
		{
			return -1;
		}
		if (mine)
		{
			return h.yz_blood;
		}
		// Searches the current progress stage's opponent entry by Realid; a hero with real_id 3 or
		// less is looked up as 0, the opponent's main character, e.g. real_id 2 searches for 0 and
		// real_id 57 for 57.
		Callbacks.PkTroopUnit u = Callbacks.YuanzhenManager.Ins.GetPkOpponent(Callbacks.YuanzhenManager.Ins.MySYZInfo.NowProgress).pkPlayerHpList.Find(t => t.Realid == (h.prop.real_id <= 3 ? 0 : h.prop.real_id));
		// No match gives -1, so that hero starts at full health.
		return u == null ? -1 : u.Hp;
	}

	//按保留的血量上场
	xdBaseRoleLogic putRole(HeroData data, Vector3 pos, CampRelations camp, double yzHp)
	{
		xdBaseRoleLogic role = putRole(data, pos, camp);
		// Any value of 0 or more rescales health: propIO.a gets propIO.A's rpHealth times yzHp /
		// 10000, e.g. 8000 and 2500 give 2000; -1 leaves health untouched.
		if (yzHp >= 0)
		{
			role.propIO.a(RoleProperty.rpHealth, role.propIO.A(RoleProperty.rpHealth) * (float)yzHp / 10000);
		}
		return role;
	}

	//角色放进场景 (camp 为我方阵营时是我方), AI 开始工作
	public xdBaseRoleLogic putRole(HeroData data, Vector3 pos, CampRelations camp)
	{
		// Kind 1, intensity 1 and monster type 0 for every placed role; data goes by ref so
		// createRole can fill prop, level and skills when prop is null.
		xdBaseRoleLogic role = createRole(1, (int)data.prop.ID, data.lvl, 1, camp, 0, false, ref data, null);
		role.putRoleInMap(pos);
		AiFunctions.inst.CopyAi(role, role, 0);
		return role;
	}

	//创建角色: 没有配置的 (怪物) 按 role 表和等级算属性
	public xdBaseRoleLogic createRole(int kind, int roleId, int level, float intensity, CampRelations camp, int monsterType, bool b, ref HeroData roleData, List<int> skillIds)
	{
		// Only a HeroData without prop is filled from config: prop from RoleConfigStore by roleId,
		// the given level, stats refreshed for quality and level, and skills from skillIds or,
		// when that is null, the monster skill ids for roleId. A HeroData that already has prop
		// keeps its values and the level argument is then ignored.
		if (roleData.prop == null)
		{
			roleData.prop = RoleConfigStore.Instance.GetRole(roleId);
			roleData.lvl = level;
			ServerSyncHandlers.RefreshUnitStats(ref roleData.prop, roleData.qualityLvl, level);
			roleData.SetSkillIds(skillIds ?? ConfigManager.Instance.GetMonsterSkillIds(roleId));
		}
		GameObject go = new GameObject(roleData.prop.Name);
		xdBaseRoleLogic role = go.AddComponent<xdBaseRoleLogic>();
		role.footMan = go;
		role.camp = camp;
		role.setRoleProp(roleData, intensity);
		role.mRoleBehaviorLg = go.AddComponent<roleBehaviorEvent>();
		// The behaviour component gets the role's mCombat, which is read only after setRoleProp
		// has run.
		role.mRoleBehaviorLg.inner = role.mCombat;
		//技能: 配置的技能组件, 效果数值按角色持有的等级/品质
		foreach (SkillData sd in roleData.list_skill)
		{
			// Null skill entries are skipped.
			if (sd == null) continue;
			// The component type is resolved from SkillData.className, and the cast requires it to
			// derive from xdSkillBase; a name Type.GetType can't resolve gives null.
			xdSkillBase sk = (xdSkillBase)go.AddComponent(System.Type.GetType(sd.className));
			sk.skTpl = sd;
			sk.mRole = role;
			sk.clickMode = sd.clickMode;
			sk.skillCoolDownTime = sd.coldTime;
			SkillEffectHandler eff = new SkillEffectHandler();
			// Each skill gets exactly one direct-type effect in its first-stage list, built from
			// the SkillData's target, effect, impact and modifier settings, with the level value
			// from GetCurrentValue.
			eff.start(new EffectTemplate { sf_Type = SkillFunctionKind.sft_direct, effectTarget = sd.sttType, effectType = sd.effectType, impact_type = sd.impact_type, spellModifyValue = sd.spellModifyValue, lvlEffectValue = sd.GetCurrentValue("") }, sk);
			sk.spell1EffList.Add(eff);
			// initSkill runs last, after template, role, cooldown and effect are set, so overrides
			// can read them.
			sk.initSkill();
			role.mSkillList.Add(sk);
			role.mSkillTolList.Add(sk);
		}
		return role;
	}

	//复制一个角色 (技能召唤的分身), 和 owner 同阵营
	public xdBaseRoleLogic copyCreateRole(xdBaseRoleLogic src, xdBaseRoleLogic owner)
	{
		// Builds the copy from src's roleData with owner's camp and kind 0 instead of putRole's 1,
		// placed at src's current position; unlike putRole, no CopyAi call follows.
		HeroData data = src.roleData;
		xdBaseRoleLogic role = createRole(0, (int)data.prop.ID, data.lvl, 1, owner.camp, 0, false, ref data, null);
		role.putRoleInMap(src.footMan.transform.position);
		return role;
	}
}
