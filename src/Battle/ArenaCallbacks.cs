/*
 * Singleton holding the arena state: ranks, win streak, attempt counts, refresh price, next open
 * time, the rank and opponent lists, the battle log, and map ids for arena, friend and expedition
 * fights. Request methods only send through RequestApi, some showing a loading indicator first;
 * the static handlers take the reply code and data, update the state and announce changes through
 * GameEvents. ReadArena is the shared parser for the init and battle-over replies, and the
 * battle-over handler also builds a result that is forwarded to QS_PK_OBJ when set. Start and
 * revenge replies share AllowFight, which hands the code to the waiting choose panel once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BattleModel;
using Callbacks;
using App.GameFlags;
using Equipment;

namespace Battle
{
	// 竞技场(JJC)数据与请求回调; 远征挑战也经由这里
	public class ArenaCallbacks
	{
		static ArenaCallbacks ins;
		public static ArenaCallbacks Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new ArenaCallbacks();
				}
				return ins;
			}
		}
		public static ArenaCallbacks Instance
		{
			get { return Ins; }
		}

		/// <summary>
		/// Set only after a successful ReadArena, and cleared by A on re-login.
		/// </summary>
		public bool is_init_net;
		public int curRank;
		public int topRank;
		public int continueWinTimes;
		public int curFightTimes;
		public int fightTimesMax;
		public int curReflashTimes;
		public int reflashNeedDiamand;
		public int NextOpenTime;
		// 竞技场 / 切磋 / 远征 的战斗地图 (map 表)
		public int mapID = 10001;
		public int FightFriendmapID = 10003;
		public int YzmapID = 10005;
		public List<PvpRankEntry> list_playerRank = new List<PvpRankEntry>();
		public List<WorldPlayer> list_pkPlayer = new List<WorldPlayer>();
		public List<FightRecord> list_log = new List<FightRecord>();
		public PvpResultInfo lastResult;
		public GameObject QS_PK_OBJ;
		public string QS_Fun = string.Empty;

		// 重新登录
		public void A()
		{
			// The rank and opponent lists are cleared, while ranks, counts and the log keep their
			// values until the next ReadArena.
			is_init_net = false;
			list_playerRank.Clear();
			list_pkPlayer.Clear();
			QS_PK_OBJ = null;
			QS_Fun = string.Empty;
		}

		// arena.init
		public void D()
		{
			RequestApi.InitArena();
		}

		// arena.getOpponents
		public void d()
		{
			RequestApi.RequestArenaOpponents();
		}

		// 购买挑战次数 arena.resetBattleCount
		public void E()
		{
			Loading.Ins.StartLoading();
			RequestApi.ResetArenaBattleCount();
		}

		// 清除冷却 arena.resetCD
		public void e()
		{
			Loading.Ins.StartLoading();
			RequestApi.ResetArenaCooldown();
		}

		// 冷却结束且次数用完: 重新取竞技场数据
		public void c()
		{
			RequestApi.InitArena();
		}

		// 推送 myArenaRank: 被别人打败后的名次
		public void ApplyMyArenaRank(object data)
		{
			IDictionary d = data as IDictionary;
			curRank = System.Convert.ToInt32(d["rank"]);
			topRank = System.Convert.ToInt32(d["topRank"]);
		}

		// 远征: 挑战某进度的对手
		public void ChallengeYuanzhen(int progress, int worldUuid)
		{
			RequestApi.StartExpedition(worldUuid, 0);
		}

		// 远征战斗结束: 上报双方剩余血量, 对手全灭为胜
		public void SendBattleHps(int progress, List<PkTroopUnit> myHps, List<PkTroopUnit> pkHps, int powerOne, int powerTwo)
		{
			// The win flag is 1 only when no opponent unit has HP left: opponent HPs 0 and 0 give
			// 1, 0 and 12 give 0, and an empty list also gives 1.
			int rate = pkHps.Exists(u => u.Hp > 0) ? 0 : 1;
			// The opponent's world uuid comes from YuanzhenManager by progress, so that progress
			// must have an opponent.
			RequestApi.FinishExpedition(YuanzhenManager.Ins.GetPkOpponent(progress).thispkPlayer.world_uuid, myHps, pkHps, rate, progress);
		}

		// arena.init / arena.over 的竞技场数据
		static void ReadArena(IDictionary data)
		{
			Ins.curRank = System.Convert.ToInt32(data["rank"]);
			Ins.topRank = System.Convert.ToInt32(data["topRank"]);
			Ins.continueWinTimes = System.Convert.ToInt32(data["win"]);
			Ins.curFightTimes = System.Convert.ToInt32(data["times"]);
			Ins.fightTimesMax = System.Convert.ToInt32(data["maxTimes"]);
			Ins.reflashNeedDiamand = System.Convert.ToInt32(data["price"]);
			Ins.NextOpenTime = System.Convert.ToInt32(data["nextOpen"]);
			// The cooldown is stored on PlayerManager, not on this object.
			PlayerManager.Ins.nColdTime = System.Convert.ToInt32(data["cd"]);
			// Both the rank list and the log are cleared and rebuilt, so an empty list in the
			// reply empties them.
			Ins.list_playerRank.Clear();
			foreach (IDictionary row in (List<object>)data["list"])
			{
				PvpRankEntry e = new PvpRankEntry();
				e.rank = System.Convert.ToInt32(row["rank"]);
				e.playerName = System.Convert.ToString(row["name"]);
				e.quality = System.Convert.ToInt32(row["quality"]);
				e.lvl = System.Convert.ToInt32(row["level"]);
				e.world_id = System.Convert.ToInt32(row["world_id"]);
				Ins.list_playerRank.Add(e);
			}
			Ins.list_log.Clear();
			foreach (IDictionary row in (List<object>)data["log"])
			{
				FightRecord f = new FightRecord();
				f.Name = System.Convert.ToString(row["name"]);
				f.fighttarget = System.Convert.ToInt32(row["world_id"]);
				f.fightResult = System.Convert.ToInt32(row["result"]);
				Ins.list_log.Add(f);
			}
			// The flag and ARENA_INIT come only after every field has been read, so listeners see
			// the full state.
			Ins.is_init_net = true;
			PlayerManager.Ins.setJJCReflashTime();
			GameEvents.Dispatch(GameEvents.ARENA_INIT);
		}

		// arena.start / revenge 的回复: 可以开打就进入战斗 (lgPKChooseMag.CB_PKAllow)
		static void AllowFight(int code)
		{
			Loading.Ins.StopLoading();
			// Codes 2 and 3 each show a notice, but the code is still passed to the panel in every
			// case.
			if (code == 2)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("MS4", 0);
			}
			else if (code == 3)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("JJC1", 0);
			}
			if (CampGrid.Ins.PKChooseMagObj != null)
			{
				CampGrid.Ins.PKChooseMagObj.CB_PKAllow(code);
				// Clearing the reference means each choose panel receives one reply only.
				CampGrid.Ins.PKChooseMagObj = null;
			}
		}

		// 远征: 领取进度奖励, 回复交给 YuanzhenManager.NotifyCallback
		public void RefreshYuanzhenProgress(int progress)
		{
			RequestApi.ClaimExpeditionReward(progress);
		}

		// arena.init
		public static void a(int code, IDictionary data, ServerRequest req)
		{
			// Loading stops even on failure, and state is left as it was.
			Loading.Ins.StopLoading();
			if (code == 0)
			{
				ReadArena(data);
			}
		}

		// arena.getOpponents
		public static void B(int code, IDictionary data, ServerRequest req)
		{
			if (code != 0)
			{
				return;
			}
			Ins.list_pkPlayer.Clear();
			foreach (IDictionary row in (List<object>)data["list"])
			{
				WorldPlayer w = ServerSyncHandlers.ParseWorldPlayer(row);
				// Each opponent also takes its hero list and arena rank from the same row.
				w.A((List<object>)row["hero"]);
				w.fightRank = System.Convert.ToInt32(row["rank"]);
				Ins.list_pkPlayer.Add(w);
			}
			// PK_LIST_UPDATE fires only on success, after the list is rebuilt.
			GameEvents.Dispatch(GameEvents.PK_LIST_UPDATE);
		}

		// arena.start
		public static void b(int code, IDictionary data, ServerRequest req)
		{
			AllowFight(code);
		}

		// arena.revenge
		public static void C(int code, IDictionary data, ServerRequest req)
		{
			AllowFight(code);
		}

		// arena.resetBattleCount: 次数补满 (已买次数随 info 同步)
		public static void c(int code, IDictionary data, ServerRequest req)
		{
			Loading.Ins.StopLoading();
			if (code != 0)
			{
				return;
			}
			// The local count is set to the maximum right away, without waiting for another init.
			Ins.curFightTimes = Ins.fightTimesMax;
			GameEvents.Dispatch(GameEvents.ARENA_INIT);
		}

		// arena.resetCD
		public static void D(int code, IDictionary data, ServerRequest req)
		{
			Loading.Ins.StopLoading();
			if (code == 0)
			{
				// A successful reset zeroes the cooldown locally.
				PlayerManager.Ins.nColdTime = 0;
			}
		}

		// arena.over
		public static void d(int code, IDictionary data, ServerRequest req)
		{
			if (code != 0)
			{
				return;
			}
			Ins.lastResult = new PvpResultInfo();
			Ins.lastResult.reward = ServerSyncHandlers.ParseBattleResult(data["reward"]);
			ReadArena(data);
			// Read after ReadArena, so thisRank is the rank from this reply.
			Ins.lastResult.thisRank = Ins.curRank;
			// Forwarded only when a receiver exists and a method name is set; QS_Fun starts empty
			// and A empties it again.
			if (Ins.QS_PK_OBJ != null && Ins.QS_Fun != string.Empty)
			{
				Ins.QS_PK_OBJ.SendMessage(Ins.QS_Fun, Ins.lastResult, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
