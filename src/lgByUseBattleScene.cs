/*
 * Runs one battle scene. StartBattle registers win conditions (all enemies down, optional kill
 * count) and lose conditions (all allies down, time limit), starts the timer and spawns the first
 * waves. Each frame Update turns queued spawn messages into waves, moves dead roles to the death
 * list, feeds map events and asks for revival when no ally is alive. When all enemies are down it
 * spawns the next waves or queues msg_EnemyAllDown. It then dispatches messages so conditions can
 * call ConditionFinishCallBack. That callback routes the result by mode, and server replies come
 * back through the CB_ methods by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BattleModel;
using Battle2;
using AiOrders;
using App.Babies;
using App.GameFlags;
using Game.Core;
using Attributes;

//战斗场景逻辑: 当前地图, 副本类型, 胜负条件和场景事件
public class lgByUseBattleScene : MonoBehaviour
{
	public static lgByUseBattleScene inst;

	public BattleInfo thisMapInfo;
	public BattleModeKind NowDUType;
	public int TimeEnd;

	MapEventManager mapEveMag = new MapEventManager();
	public bool paused;			//暂停 (结算后也停)
	public bool playerDefend;	//玩家防守: 只打攻击距离内的敌人
	/// <summary>
	/// Set by the first ConditionFinishCallBack so that conditions finishing later are ignored.
	/// </summary>
	bool over;
	/// <summary>
	/// Guarantees that msg_EnemyAllDown is queued only once.
	/// </summary>
	bool enemyAllDownSent;
	/// <summary>
	/// Limits the revive prompt to once per wipe. Revive clears it after a successful revival.
	/// </summary>
	bool rebornAsked;
	/// <summary>
	/// Counts the spawn messages handled so far and is shown as the current wave. waveTotal is
	/// summed once in StartBattle.
	/// </summary>
	int waveOrder;
	int waveTotal;
	/// <summary>
	/// 1 means won and 0 means lost. The CB_ reply handlers read it after the server answers.
	/// </summary>
	int pvpWon;		//竞技场/战场结算回复前的胜负

	//开始战斗: 胜负条件, 限时, 场景数据和出怪
	public void StartBattle()
	{
		MessageDispatcher.Instance.Init();
		lgTimerMag.Instance.TimerGo(true);
		// Conditions get ids 1 to 4. Lord deaths use id 5 through ZhuchengDie and
		// MosterZhuchengDie.
		EnemyAllDownCondition.Instance.Activate(OutcomeKind.WinCondition, 1);
		if (thisMapInfo.KillThisNum > 0)
		{
			KillCountCondition.Instance.Activate(OutcomeKind.WinCondition, 2, thisMapInfo.KillThisId, thisMapInfo.KillThisNum);
		}
		FriendAllDownCondition.Instance.Activate(OutcomeKind.LoseCondition, 3);
		TimeLimitCondition.Instance.Activate(OutcomeKind.LoseCondition, 4);
		// This timer posts msg_SceneLimTimeOut once the timer reaches thisMapInfo.time.
		TimerData_ limit = new TimerData_();
		limit.GoToThisTime = thisMapInfo.time;
		limit.ToTimeSendThisMsg = GameMessageKind.msg_SceneLimTimeOut;
		lgTimerMag.Instance.AddOneTimer(limit);
		xdBattleUIMgr.inst.setBattleStageName(thisMapInfo.Name, thisMapInfo.ID);
		lgBattleSceneDataAnalyze.Instance.GetSceneDataAndAnalyze(thisMapInfo.monsterInfo);
		lgBattleSceneDataAnalyze data = lgBattleSceneDataAnalyze.Instance;
		// For example, two timed creators with 3 and 2 waves plus one same-time creator with 4
		// waves give waveTotal 9, shown as "n/9".
		waveTotal = data.thisCreaterByTimeS.Sum(c => c.TimeAddWaveList.Count) + data.thisCreaterBySameTime.Sum(c => c.WaveList.Count)
			+ data.thisCreaterByLoopList.Sum(c => c.WaveList.Count) + data.thisCreaterByNoMonster.Sum(c => c.WaveList.Count);
		data.CreateBatchAll();
	}

	//每帧: 到时的出怪消息, 死亡的角色, 全灭判断, 再派发消息给胜负条件
	void Update()
	{
		if (paused)
		{
			return;
		}
		// Iterating over a copy lets the received list change during the loop without breaking
		// enumeration.
		foreach (MessageData_ m in MessageDispatcher.Instance.ReceiveMessageList.ToArray())
		{
			CreateWave(m);
		}
		CampListData_ roles = BattleData.inst.RoleListInBattleScene;
		// The loop runs backwards so that RemoveAt(i) does not skip the next entry. A destroyed
		// MyLogic counts as dead.
		for (int i = roles.LiveRoleLogicList.Count - 1; i >= 0; i--)
		{
			if (!roles.LiveRoleLogicList[i].MyLogic || roles.LiveRoleLogicList[i].MyLogic.isRoleDead())
			{
				mapEveMag.OnRoleChanged(roles.LiveRoleLogicList[i]);
				roles.DeathRoleLogicList.Add(roles.LiveRoleLogicList[i]);
				roles.LiveRoleLogicList.RemoveAt(i);
			}
		}
		// Every survivor is reported each frame, for both state and position.
		foreach (lgRoleAIMag ai in roles.LiveRoleLogicList)
		{
			mapEveMag.OnRoleChanged(ai);
			mapEveMag.OnRoleMove(ai, ai.MyLogic.footMan.transform.position);
		}
		mapEveMag.UpdateChecks();
		// Counts every non-alliance role that has died in this battle, across all waves.
		int enemyDown = roles.DeathRoleLogicList.FindAll(ai => ai.thisRoleCampState != RelationKind.alliance).Count;
		// The ally-wipe check comes first. Normal mode pauses and shows a dialog, while other
		// modes go straight to CB_Reborn(0), which means defeat.
		if (!roles.LiveRoleLogicList.Exists(ai => ai.thisRoleCampState == RelationKind.alliance) && !rebornAsked)
		{
			rebornAsked = true;
			if (NowDUType == BattleModeKind.Normal)
			{
				PauseBattleSceneLogic(true);
				xdBattleUIMgr.inst.setRebornDialog(CB_Reborn);
			}
			else
			{
				CB_Reborn(0);
			}
		}
		else if (BattleData.inst.i_MonsterNum > 0 && enemyDown >= BattleData.inst.i_MonsterNum && lgTimerMag.Instance.BatchInTimer == 0 && !enemyAllDownSent)
		{
			// This branch is reached only when the monster count is known, all those monsters are
			// dead, and no batch timer is pending. In trial mode, waves listed in jiesuanpici are
			// reported as finished. Then either every same-time, loop and no-monster creator
			// spawns its next wave, or the victory message is queued once.
			if (NowDUType == BattleModeKind.Shilian && lgBattleSceneDataAnalyze.Instance.jiesuanpici.Contains(waveOrder))
			{
				RequestApi.FinishTrialWave(App.Inventory.TrialManager.Ins.curArea.nZYType, waveOrder);	//试炼: 结算奖励的波次打完
			}
			if (lgBattleSceneDataAnalyze.Instance.HasBatch())
			{
				lgBattleSceneDataAnalyze.Instance.thisCreaterBySameTime.ForEach(c => c.CreateNextWave());
				lgBattleSceneDataAnalyze.Instance.thisCreaterByLoopList.ForEach(c => c.CreateNextWave());
				lgBattleSceneDataAnalyze.Instance.thisCreaterByNoMonster.ForEach(c => c.CreateNextWave());
			}
			else
			{
				enemyAllDownSent = true;
				Send(GameMessageKind.msg_EnemyAllDown);
			}
		}
		// The remaining time shown is the map limit minus the elapsed timer, truncated; e.g. time
		// 180 and 42.7 give 138.
		xdBattleUIMgr.inst.setBattleTimeValue(thisMapInfo.time - (int)lgTimerMag.Instance.GetTimerBaseTime());
		// Dispatching last lets messages queued this frame, including msg_EnemyAllDown, reach the
		// conditions in the same frame.
		MessageDispatcher.Instance.DispatchQueuedMessages();
	}

	void Send(GameMessageKind kind)
	{
		MessageData_ msg = new MessageData_();
		msg.ThisMessage = kind;
		MessageDispatcher.Instance.QueueMessage(msg);
	}

	//到时的出怪消息: 创建一波怪物或塔, 倒计时到了提前出下一波
	void CreateWave(MessageData_ m)
	{
		// f_data carries the group id as a float, which is truncated here.
		int gid = (int)m.f_data;
		// This range test relies on the enum order of the spawn messages. Each matching message
		// advances the shown wave number.
		if (m.ThisMessage >= GameMessageKind.msg_CreateEnemyVariableTime && m.ThisMessage <= GameMessageKind.msg_CreateEnemyNoMonsterNow)
		{
			xdBattleUIMgr.inst.showWaveCount(true, ++waveOrder, waveTotal);
		}
		switch (m.ThisMessage)
		{
			case GameMessageKind.msg_CreateEnemyVariableTime:
			case GameMessageKind.msg_CreateEnemySameTime:
			case GameMessageKind.msg_CreateEnemyLoopList:
				// Each timed batch message lowers BatchInTimer, which must reach 0 before Update
				// can declare all enemies down.
				lgTimerMag.Instance.BatchInTimer--;
				lgCreateRoleMag.Instance.CreateNewWaveMonster(m.str_data, gid);
				break;
			case GameMessageKind.msg_CreateEnemyNoMonsterNow:
				lgTimerMag.Instance.BatchInTimer--;
				lgCreateRoleMag.Instance.CreateNewWaveMonster(m.str_data, gid, EventKind.eve_NoMonsterNow);
				break;
			case GameMessageKind.msg_CreateEnemyNoMonsterNowLimitTime:
				lgBattleSceneDataAnalyze.Instance.CreatOneBatchTimerEve(EventKind.eve_NoMonsterNow, gid);
				break;
			case GameMessageKind.msg_GailvCreateEnemy:
				// f_data2 acts as a percentage: with 30, Random.Range(0, 100) returns 0 to 29
				// about 30% of the time, and only then does the group spawn.
				if (Random.Range(0, 100) < m.f_data2)
				{
					lgCreateRoleMag.Instance.CreateNewWaveMonster(m.str_data, gid);
				}
				break;
			case GameMessageKind.msg_CreatTaByTime:
				// A str_data value beginning with "{" is treated as tower data and created now.
				// Any other value schedules a timer event for the group instead.
				if (m.str_data.StartsWith("{"))
				{
					lgCreateRoleMag.Instance.CreatNewWaveTa(m.str_data, gid);
				}
				else
				{
					lgBattleSceneDataAnalyze.Instance.CreatOneBatchTimerEve(EventKind.eve_CreateTaByTime, gid);
				}
				break;
		}
	}

	//我方全灭后的复活框: 1 花钻石复活, 否则失败
	void CB_Reborn(int result)
	{
		// Result 1 asks the server to revive, and the battle stays paused until Revive gets the
		// reply. Any other result unpauses and queues msg_FriendAllDown so the lose condition
		// fires.
		if (result == 1)
		{
			RequestApi.ReviveTroop();
			return;
		}
		PauseBattleSceneLogic(false);
		Send(GameMessageKind.msg_FriendAllDown);
	}

	//复活的回应: 成功则我方角色满血回到场上, 否则失败
	public void Revive(int r)
	{
		// Any non-zero reply code is treated as a failed revive and leads to defeat.
		if (r != 0)
		{
			CB_Reborn(0);
			return;
		}
		CampListData_ roles = BattleData.inst.RoleListInBattleScene;
		// FindAll returns a separate list, so Remove can run on DeathRoleLogicList inside this
		// loop.
		foreach (lgRoleAIMag ai in roles.DeathRoleLogicList.FindAll(ai => ai.thisRoleCampState == RelationKind.alliance))
		{
			ai.MyLogic.propIO.a(RoleProperty.rpHealth, ai.MyLogic.propIO.A(RoleProperty.rpHealth));
			ai.MyLogic.activeSelfDirect();
			roles.DeathRoleLogicList.Remove(ai);
			roles.LiveRoleLogicList.Add(ai);
		}
		xdBattleUIMgr.inst.setMeHealthValue(xdBaseRoleLogic.mainPlayer.propIO);
		// Clearing rebornAsked lets a later wipe prompt again.
		rebornAsked = false;
		PauseBattleSceneLogic(false);
	}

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

	public void ConditionFinishCallBack(OutcomeKind outcome, int conditionId)
	{
		if (over)
		{
			return;
		}
		over = true;
		PauseBattleSceneLogic(true);
		if (NowDUType == BattleModeKind.GuildDu)
		{
			//公会副本: 打出的伤害报给服务器, 奖励回来后显示 (CB_UnionOver)
			BattleData data = BattleData.inst;
			UnionManager.Instance.CB_EndObj = gameObject;
			UnionManager.Instance.CB_EndFun = "CB_UnionOver";
			// The reported damage is BossIniHeath minus propIO.B(rpHealth), e.g. 50000 - 12000 =
			// 38000. It is 0 when BossAI is missing.
			UnionManager.Instance.RequestBossBattle(0, data.BossAI ? (int)(data.BossIniHeath - data.BossAI.propIO.B(RoleProperty.rpHealth)) : 0, 0);
			return;
		}
		// Modes that send a settlement request return true and show their dialog from the reply.
		// Yuanzheng reports both sides' health and then falls through to the dialogs below.
		if (SendPvpOver(outcome == OutcomeKind.WinCondition ? 1 : 0))
		{
			return;
		}
		if (outcome != OutcomeKind.WinCondition)
		{
			xdBattleUIMgr.inst.setFaildDialog(-1);
		}
		else if (NowDUType == BattleModeKind.Normal)
		{
			// A Normal-mode win sends the elapsed time to the server. Wins in other modes show a
			// default gain.
			RequestApi.FinishMapFight(thisMapInfo, thisMapInfo.ID, (int)lgTimerMag.Instance.GetTimerBaseTime(), 0, 0);
		}
		else
		{
			js_map_gain gain = new js_map_gain();
			gain.Init();
			xdBattleUIMgr.inst.setVictroyDialog(gain);
		}
	}

	void CB_UnionOver(js_map_over over)
	{
		xdBattleUIMgr.inst.setFaildDialogDKP(over.data.gain);
	}

	//竞技场/战场/试炼的结算请求, 回复后出结果框 (CB_ArenaOver, CB_BattlefieldOver, CB_TrialOver); 远征报双方血量, 试炼报打过的波数
	bool SendPvpOver(int won)
	{
		pvpWon = won;
		Battle.WorldPlayer foe = GameObject.Find("MainGameLogic").GetComponent<MainGameLogic>().pkRole as Battle.WorldPlayer;
		// The battlefield is a PK battle entered from the battlefield menu, so it must be tested
		// before plain arena PK.
		if (NowDUType == BattleModeKind.PK && PlayerManager.Ins.From2Menu == (int)App.Inventory.DungeonCategory.BattleField)
		{
			Battle.BattleManager.Instance.QS_PK_OBJ = gameObject;
			Battle.BattleManager.Instance.PkCallback = "CB_BattlefieldOver";
			RequestApi.FinishBattlefieldBattle(foe.world_uuid, won);
			return true;
		}
		if (NowDUType == BattleModeKind.PK)
		{
			Battle.ArenaCallbacks.Ins.QS_PK_OBJ = gameObject;
			Battle.ArenaCallbacks.Ins.QS_Fun = "CB_ArenaOver";
			RequestApi.FinishArenaBattle(foe.world_uuid, won, 0);
			return true;
		}
		if (NowDUType == BattleModeKind.Yuanzheng)
		{
			Callbacks.YuanzhenManager.Ins.StartBattle(Hps(true), Hps(false), 0, 0);
		}
		else if (NowDUType == BattleModeKind.Shilian)
		{
			App.Inventory.TrialManager.Ins.CB_Obj = gameObject;
			App.Inventory.TrialManager.Ins.CB_Fun = "CB_TrialOver";
			// Reports cleared waves as waveOrder - 1 + won; e.g. losing on wave 5 reports 4, and
			// winning it reports 5.
			RequestApi.EndTrial(App.Inventory.TrialManager.Ins.curArea.nZYType, waveOrder - 1 + won, 0);
			return true;
		}
		return false;
	}

	//一方各角色的剩余血量 (万分比), 主角的 realid 为 0
	List<Callbacks.PkTroopUnit> Hps(bool mine)
	{
		List<Callbacks.PkTroopUnit> list = new List<Callbacks.PkTroopUnit>();
		CampListData_ roles = BattleData.inst.RoleListInBattleScene;
		// Both living and dead roles are reported.
		foreach (lgRoleAIMag ai in roles.LiveRoleLogicList.Concat(roles.DeathRoleLogicList))
		{
			if ((ai.thisRoleCampState == RelationKind.alliance) == mine && ai.MyLogic)
			{
				Callbacks.PkTroopUnit u = new Callbacks.PkTroopUnit();
				// Roles with real_id 3 or less are reported as 0. Hp is propIO.B over propIO.A
				// scaled by 10000, e.g. 300 and 1200 give 2500.
				u.Realid = ai.MyLogic.roleData.prop.real_id <= 3 ? 0 : ai.MyLogic.roleData.prop.real_id;
				u.Hp = ai.MyLogic.propIO.B(RoleProperty.rpHealth) * 10000 / ai.MyLogic.propIO.A(RoleProperty.rpHealth);
				list.Add(u);
			}
		}
		return list;
	}

	void CB_ArenaOver(Battle.PvpResultInfo result)
	{
		if (pvpWon == 1)
		{
			xdBattleUIMgr.inst.setPvPVictroyDialog(result, true);
		}
		else
		{
			xdBattleUIMgr.inst.setPvPFaildDialog(result, -1);
		}
	}

	void CB_BattlefieldOver(js_map_over result)
	{
		// A win needs both the local outcome and reply code 0.
		if (pvpWon == 1 && result.r == 0)
		{
			xdBattleUIMgr.inst.setVictroyDialog(result.data.gain);
		}
		else
		{
			xdBattleUIMgr.inst.setFaildDialog(-1);
		}
	}

	//试炼: trial.over 的奖励 (TrialManager.reward)
	void CB_TrialOver(int r)
	{
		if (pvpWon == 1 && r == 0)
		{
			js_map_over over = new js_map_over();
			Equipment.ServerSyncHandlers.FillMapOverFromPlayer(ref over, App.Inventory.TrialManager.Ins.reward, r);
			// The first hero entry is copied out, given the reward exp, and stored back into slot
			// 0.
			js_map_over_role_detail me = over.data.gain.battleHeroList[0];
			me.thisExp = App.Inventory.TrialManager.Ins.reward.exp;
			over.data.gain.battleHeroList[0] = me;
			xdBattleUIMgr.inst.setVictroyDialog(over.data.gain);
		}
		else
		{
			xdBattleUIMgr.inst.setFaildDialog(-1);
		}
	}

	public void ZhuchengDie()
	{
		// The player's own lord dying means defeat with id 5, and the enemy lord dying (below)
		// means victory.
		ConditionFinishCallBack(OutcomeKind.LoseCondition, 5);
	}

	public void MosterZhuchengDie()
	{
		ConditionFinishCallBack(OutcomeKind.WinCondition, 5);
	}

	public void CB_CreateOneZhuChen(int id)
	{
		// Each spawned lord registers its own id with LordDeathCondition.
		LordDeathCondition.Instance.Activate(OutcomeKind.LoseCondition, id);
	}

	public void CB_CreateOneMosterZhuChen(int id)
	{
		LordDeathCondition.Instance.Activate(OutcomeKind.WinCondition, id);
	}

	//技能召唤: owner 阵营的一个角色出现在 owner 身边, sustainTime 秒后消失
	public xdBaseRoleLogic CreatRoleBySkill(xdBaseRoleLogic owner, int roleId, int skillLvl, int level, float sustainTime, bool b1, bool b2)
	{
		HeroData data = new HeroData();
		data.prop = RoleConfigStore.Instance.GetRole(roleId);
		data.lvl = level;
		// The unit's stats are recomputed for the given level before it is placed.
		Equipment.ServerSyncHandlers.RefreshUnitStats(ref data.prop, 0, level);
		// The unit appears one unit to the right of the owner and joins the owner's camp. The
		// delayed Destroy removes it after sustainTime.
		xdBaseRoleLogic role = xdBattleSceneLeader.inst.putRole(data, owner.footMan.transform.position + Vector3.right, owner.camp);
		Destroy(role.gameObject, sustainTime);
		return role;
	}

	//场景事件表
	public void SetBSEveData(List<BattleSceneEvent> list)
	{
		mapEveMag.SetMapEventData(list);
	}

	//开始检查这些id的场景事件
	public void AddBSEve(List<int> eveList)
	{
		mapEveMag.AddChecksById(eveList);
	}

	public void PauseBattleSceneLogic(bool pause)
	{
		paused = pause;
		// Pausing stops both Update and the timer, so the time limit does not run out behind a
		// dialog.
		lgTimerMag.Instance.PauseTimer(pause);
	}

	public void NextBarriersComeOn()
	{
		GameObject.Find("MainGameLogic").SendMessage("QuitBattleSceneLogic");
	}

	public void OnceAgain()
	{
		GameObject.Find("MainGameLogic").SendMessage("QuitBattleSceneLogic");
		// Leaves the current scene, then asks the server to start the same map again.
		RequestApi.StartMap(thisMapInfo, "0", 0);
	}

	public void CB_TrainTipSomeReady()
	{
		mapEveMag.ResumeBattle();
	}

	public void SetPlayerAutoAttack()
	{
		playerDefend = false;
	}

	public void SetPlayerDefend()
	{
		playerDefend = true;
	}
}
