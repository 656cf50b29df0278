/*
 * Singleton that tracks the summon shop: the shop.init reply marks it ready, a per-frame check
 * asks for init again once is_init drops, and summon replies store the reward and raise success or
 * failure events.
 */
using System.Collections;
using UnityEngine;
using App.Babies;
using App.GameFlags;
using Events;

namespace BattleModel
{
	// 召唤 (酒馆) 与每日免费次数; shop.init 在主界面首次进入和每天零点后请求
	public class FreeTicketManager
	{
		static FreeTicketManager ins;
		public static FreeTicketManager Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new FreeTicketManager();
				}
				return ins;
			}
		}
		public static FreeTicketManager Instance
		{
			get { return Ins; }
		}

		public bool is_init = false;
		bool was_init = false;
		public object freeTicket;			// freeTicket 推送 (召唤界面读取)
		public RewardBundle CallResult;
		public RewardBundle SpecialCallResult;
		public DataCallback A;				// shop.summon 应答

		public FreeTicketManager()
		{
			// A points to this instance's summon handler, which forwards to D.
			A = OnSummonResult;
		}

		// 每帧: 零点 (ApplyWorldTime 清 is_init) 后重新初始化商店
		public void a()
		{
			// Fires only on the frame when is_init changes from true to false while logged in;
			// was_init then holds false, so the request is not repeated the next frame.
			if (was_init && !is_init && PlayerManager.Ins.is_login)
			{
				RequestApi.InitTroopShop();
			}
			was_init = is_init;
		}

		public void ApplyFreeTicket(object data)
		{
			freeTicket = data;
		}

		// 按召唤类型再召唤一次
		public void B(int calltype)
		{
			Loading.Ins.StartLoading();
			// The ten-times type requests 10 summons; every other type requests 1.
			RequestApi.SummonTroops(calltype, calltype == (int)Interface.SummonCallKind.call10Times ? 10 : 1);
		}

		// shop.init
		public static void c(int r, IDictionary data, ServerRequest req)
		{
			Loading.Ins.StopLoading();
			if (r != 0)
			{
				Debug.LogError("shop.init r: " + r);
				return;
			}
			Ins.is_init = true;
		}

		// shop.summonTroops
		public static void D(int r, IDictionary data, ServerRequest req)
		{
			Loading.Ins.StopLoading();
			if (r != 0)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT19", 0);
				GameEvents.Dispatch(GameEvents.CALL_FAIL_EVENT);
				return;
			}
			// Each success replaces the previous result with a new bundle, and SpecialCallResult
			// is reset to an empty one.
			Ins.CallResult = new RewardBundle();
			Ins.CallResult.init(data["reward"]);
			Ins.SpecialCallResult = new RewardBundle();
			GameEvents.Dispatch(GameEvents.CALL_SUCC_EVENT);
		}

		// shop.summonTroops (默认)
		public static void E(int r, IDictionary data, ServerRequest req)
		{
			D(r, data, req);
		}

		// shop.buyTroop / buyTroops
		public static void d(int r, IDictionary data, ServerRequest req)
		{
			D(r, data, req);
		}

		void OnSummonResult(int r, IDictionary data, ServerRequest req)
		{
			D(r, data, req);
		}
	}
}
