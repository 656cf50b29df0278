using System.Collections;
using App.Babies;
using App.ServerConfig;
using BattleModel;
using Game.Core;

namespace App.GameFlags
{
	// 商店服务: 钻石购买体力/金币/精力、精英副本重置、复活、小喇叭 (聊天见 Game.Core.ChatService)
	public class ChatService
	{
		static ChatService ins;
		public static ChatService Ins
		{
			get
			{
				if (ins == null)
					ins = new ChatService();
				return ins;
			}
		}
		public static ChatService Instance { get { return Ins; } }

		public int buyStaTimes;			// 今日钻石买体力次数
		public int butCoinTImes;		// 今日钻石买金币次数
		public int buyJndTimes;			// 今日买精力次数
		public int onceBuyJndCount;		// 每次购买恢复精力数
		public int GoidCount;			// 本次购买得到的金币
		public int yk_id;				// 月卡充值项id
		public bool b_CB_JYMap_BuyTimes;
		public System.Action<int> myJYMap_BuyTimes_UICB;

		// 每次购买得到的体力
		public int b()
		{
			return (ConfigHub.Ins.a(7) as ShopConfig).diatoSta.amount;
		}

		// 本次购买体力的价格
		public int C()
		{
			return VipService.Instance.GetStaPrice(buyStaTimes);
		}

		public void E()
		{
			RequestApi.RecoverStaminaWithDiamond();
		}

		public int BuyCoinCount()
		{
			return VipService.Instance.GetCoinAmount(butCoinTImes);
		}

		public int BuyCoinNeedTourMarks()
		{
			return VipService.Instance.GetCoinPrice(butCoinTImes);
		}

		public void BuyCoin()
		{
			RequestApi.AddCoinWithDiamond();
		}

		public int GetRebornCost()
		{
			return VipService.Instance.GetRevivePrice(FeatureFlags.Ins.revive);
		}

		// 精英副本第 times 次重置的价格
		public int A(int times)
		{
			return VipService.Instance.GetEpicPrice(times);
		}

		public void A(BattleInfo du)
		{
			RequestApi.RefreshEpicMapState(du);
		}

		public void A(int r, IDictionary d, ServerRequest l)
		{
			if (r == 0 && b_CB_JYMap_BuyTimes && myJYMap_BuyTimes_UICB != null)
				myJYMap_BuyTimes_UICB(r);
		}

		// 小喇叭: 1 用道具, 2 用钻石
		public int A(int type, string msg)
		{
			throw new System.NotImplementedException();
		}

		// player.recoverStaWithDiamond / addCoinWithDiamond: 体力、金币、钻石和今日购买次数 (vip_buy_sta / vip_buy_coin) 随 info 同步
		public static void F(int r, IDictionary d, ServerRequest l)
		{
			Loading.Ins.StopLoading();
			if (r != 0)
				UnityEngine.Debug.LogError(l.M + "." + l.aji + " r: " + r);
		}

		public static void f(int r, IDictionary d, ServerRequest l)
		{
			F(r, d, l);
		}

		public static void h(int r, IDictionary d, ServerRequest l)
		{
			if (r == 0)
				Ins.buyJndTimes++;
		}

		public static void i(int r, IDictionary d, ServerRequest l) { throw new System.NotImplementedException(); }
		public static void H(int r, IDictionary d, ServerRequest l) { throw new System.NotImplementedException(); }
		public static void I(int r, IDictionary d, ServerRequest l) { throw new System.NotImplementedException(); }
		public static void K(int r, IDictionary d, ServerRequest l) { throw new System.NotImplementedException(); }
		public static void L(int r, IDictionary d, ServerRequest l) { throw new System.NotImplementedException(); }
		public static void M(int r, IDictionary d, ServerRequest l) { throw new System.NotImplementedException(); }
		public static void G(int r, IDictionary d, ServerRequest l) { throw new System.NotImplementedException(); }

		public void ApplyMonthCard(object data) { throw new System.NotImplementedException(); }
		public void ApplyStore(object data) { throw new System.NotImplementedException(); }
		public void ApplyRechargeItem(object data) { throw new System.NotImplementedException(); }
	}
}
