using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BattleModel;
using Callbacks;
using App.GameFlags;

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

		public bool is_init_net;
		public int curRank;
		public int topRank;
		public int continueWinTimes;
		public int curFightTimes;
		public int fightTimesMax;
		public int curReflashTimes;
		public int reflashNeedDiamand;
		public int NextOpenTime;
		public int mapID;
		public int FightFriendmapID;
		public int YzmapID;
		public List<PvpRankEntry> list_playerRank = new List<PvpRankEntry>();
		public List<WorldPlayer> list_pkPlayer = new List<WorldPlayer>();
		public GameObject QS_PK_OBJ;
		public string QS_Fun = string.Empty;

		// 重新登录
		public void A()
		{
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

		public void c()
		{
			throw new System.NotImplementedException();
		}

		public void ApplyMyArenaRank(object data)
		{
			throw new System.NotImplementedException();
		}

		// 远征: 挑战某进度的对手
		public void ChallengeYuanzhen(int progress, int worldUuid)
		{
			throw new System.NotImplementedException();
		}

		public void SendBattleHps(int progress, List<PkTroopUnit> myHps, List<PkTroopUnit> pkHps, int powerOne, int powerTwo)
		{
			throw new System.NotImplementedException();
		}

		// 远征: 领取进度奖励, 回复交给 YuanzhenManager.NotifyCallback
		public void RefreshYuanzhenProgress(int progress)
		{
			RequestApi.ClaimExpeditionReward(progress);
		}

		// arena.init
		public static void a(int code, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		// arena.getOpponents
		public static void B(int code, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		// arena.start
		public static void b(int code, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		// arena.revenge
		public static void C(int code, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		// arena.resetBattleCount: 次数补满
		public static void c(int code, IDictionary data, ServerRequest req)
		{
			Loading.Ins.StopLoading();
			if (code != 0)
			{
				return;
			}
			Ins.curFightTimes = Ins.fightTimesMax;
			Ins.curReflashTimes++;
			GameEvents.Dispatch(GameEvents.ARENA_INIT);
		}

		// arena.resetCD
		public static void D(int code, IDictionary data, ServerRequest req)
		{
			Loading.Ins.StopLoading();
			if (code == 0)
			{
				PlayerManager.Ins.nColdTime = 0;
			}
		}

		// arena.over
		public static void d(int code, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}
	}
}
