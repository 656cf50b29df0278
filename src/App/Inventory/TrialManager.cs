/*
 * Holds the trial-area configuration and drives the trial flow through server requests and their
 * static reply handlers. b and Start send requests; D, d, E and e handle replies and write shared
 * state on the singleton: per-area used counts from ApplyTrial, the area chosen by Start, the
 * award wave list and the running reward total. Start must run before its reply reaches d, since d
 * reads curArea to pick the battle map. E adds each wave's reward to the running total, which d
 * resets at the start of each run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using App.ServerConfig;
using BattleModel;
using App.GameFlags;
using Equipment;

namespace App.Inventory
{
	// 试炼 (trial): 区域配置 (TrialConfig) 与 trial/* 请求的回调
	public class TrialManager
	{
		static TrialManager ins;
		public static TrialManager Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new TrialManager();
				}
				return ins;
			}
		}
		public static TrialManager Instance
		{
			get { return Ins; }
		}

		public List<TrialArea> list_ZY = new List<TrialArea>();
		public List<int> list_batch_award = new List<int>();
		public GameObject CB_Obj;
		/// <summary>
		/// Callback target and method name; replies are forwarded only when the target exists and
		/// the name is non-empty.
		/// </summary>
		public string CB_Fun = string.Empty;
		public int worldTime;
		/// <summary>
		/// Area type id to times used today, rebuilt from scratch on each ApplyTrial.
		/// </summary>
		public Dictionary<int, int> dic_times = new Dictionary<int, int>();
		public TrialArea curArea;
		public App.Babies.RewardBundle reward;

		public void A(TrialArea area)
		{
			list_ZY.Add(area);
		}

		public void SetWorldTime(int time)
		{
			worldTime = time;
		}

		// 打开试炼: trial/init, 回复后通知 CB_Obj.CB_Fun
		public void b()
		{
			Loading.Ins.StartLoading();
			RequestApi.InitTrial();
		}

		public static void D(int r, IDictionary data, ServerRequest req)
		{
			Loading.Ins.StopLoading();
			if (r != 0)
			{
				Debug.LogError("trial/init r: " + r);
				return;
			}
			if (Ins.CB_Obj != null && !string.IsNullOrEmpty(Ins.CB_Fun))
			{
				Ins.CB_Obj.SendMessage(Ins.CB_Fun, SendMessageOptions.DontRequireReceiver);
			}
		}

		// 推送 trial: 各区域今日已用次数
		public void ApplyTrial(object data)
		{
			dic_times.Clear();
			foreach (IDictionary row in (List<object>)((IDictionary)data)["list"])
			{
				dic_times[System.Convert.ToInt32(row["areaId"])] = System.Convert.ToInt32(row["times"]);
			}
		}

		// 今日剩余次数
		public int LeftTimes(TrialArea area)
		{
			int used;
			dic_times.TryGetValue(area.nZYType, out used);
			// An area missing from dic_times counts as unused: with allTimes 5 and 2 used the
			// result is 3, and with no entry it is 5.
			return area.allTimes - used;
		}

		// 开始试炼: 回复后按区域的第一个关卡进入战斗
		public void Start(TrialArea area)
		{
			curArea = area;
			RequestApi.StartTrial(area.nZYType);
		}

		// trial.start / startSB: 结算奖励的波次, 进入战斗
		public static void d(int r, IDictionary data, ServerRequest req)
		{
			if (r != 0)
			{
				// Code 2 shows one notice key and every other failure another; no state changes on
				// failure.
				NoticeMsg.Ins.CallNoticeMsg1Prefab(r == 2 ? "AC1" : "MS4", 0);
				return;
			}
			// The award wave list is rebuilt from the reply's batch entries, and the running
			// reward is cleared for the new run.
			Ins.list_batch_award.Clear();
			foreach (object wave in (List<object>)data["batch"])
			{
				Ins.list_batch_award.Add(System.Convert.ToInt32(wave));
			}
			Ins.reward = null;
			PlayerManager.Ins.ComeFrom = 2;
			PlayerManager.Ins.From2Menu = (int)DungeonCategory.Exam;
			// The state switches before MainGameLogic loads the scene; the map is the first map of
			// curArea, so curArea must be set and hold at least one map.
			PlayerManager.Ins.mainState.TryChangeState("fightState");
			GameObject logic = GameObject.Find("MainGameLogic");
			if (logic)
			{
				logic.SendMessage("SetDuType", (int)Battle2.BattleModeKind.Shilian, SendMessageOptions.DontRequireReceiver);
				logic.SendMessage("loadBattleScene", BattleMapDb.Ins.A(Ins.curArea.list_map[0].mapID), SendMessageOptions.DontRequireReceiver);
			}
		}

		// trial.waveOver: 一批波次的奖励
		public static void E(int r, IDictionary data, ServerRequest req)
		{
			if (r == 0)
			{
				App.Babies.RewardBundle got = ServerSyncHandlers.ParseBattleResult(data["reward"]);
				// E.g. 100 coin stored and 40 in this wave gives 140; fields other than coin and
				// exp come only from the latest wave.
				if (Ins.reward != null) { got.coin += Ins.reward.coin; got.exp += Ins.reward.exp; }	//这一次试炼至今所得
				Ins.reward = got;
			}
		}

		// trial.over: 结束时的奖励, 通知战斗场景出结果框 (CB_Obj.CB_Fun)
		public static void e(int r, IDictionary data, ServerRequest req)
		{
			// The final reward is merged like a wave's, and the callback gets the result code even
			// when the request failed.
			E(r, data, req);
			if (Ins.CB_Obj != null && !string.IsNullOrEmpty(Ins.CB_Fun))
			{
				Ins.CB_Obj.SendMessage(Ins.CB_Fun, r, SendMessageOptions.DontRequireReceiver);
			}
		}

		public static void F(int r, IDictionary data, ServerRequest req)
		{
			// F and f reuse the start and wave handlers unchanged.
			d(r, data, req);
		}

		public static void f(int r, IDictionary data, ServerRequest req)
		{
			E(r, data, req);
		}
	}
}
