/*
 * Diamond purchases and shop replies. Per-day counters feed VipService price and amount lookups.
 * Request methods hand off to RequestApi or send a trumpet message, and the static callbacks stop
 * the loading indicator and turn nonzero codes into notices. The Apply methods store pushed month
 * card, store and recharge data, and refresh the shop only while it is open.
 */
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
		/// <summary>
		/// Gate for the reply callback: A(r, d, l) calls myJYMap_BuyTimes_UICB only when this flag
		/// is set, the callback exists and r is 0.
		/// </summary>
		public bool b_CB_JYMap_BuyTimes;
		public System.Action<int> myJYMap_BuyTimes_UICB;

		// 每次购买得到的体力
		public int b()
		{
			// If the object obtained for 7 is not a ShopConfig, the as cast gives null and reading
			// diatoSta throws.
			return (ConfigHub.Ins.a(7) as ShopConfig).diatoSta.amount;
		}

		// 本次购买体力的价格
		public int C()
		{
			// The price is looked up by how many times stamina was already bought today.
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
			// Uses the day's revive count from FeatureFlags, which dailyLog keeps current.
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

		// 小喇叭: 1 用道具, 2 用钻石; 服务器把消息作为 br 广播给所有玩家
		public int A(int type, string msg)
		{
			ServerRequest req = new ServerRequest();
			req.id = NetworkManager.Ins.a();
			req.M = "chat";
			req.aji = "trumpet";
			req.P = type.ToString() + "," + msg;
			// The reply handler only reports failure, showing DT172 for type 1 and DT21 otherwise.
			req.A((r, d, l) => { if (r != 0) NoticeMsg.Ins.CallNoticeMsg1Prefab(type == 1 ? "DT172" : "DT21", 0); });
			NetworkManager.Ins.A(req);
			// Always returns 0; the outcome reaches the player only through the reply handler.
			return 0;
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
			ShopAnswer(r);
			// Unlike stamina and coin, whose counts arrive with info, this counter is raised
			// locally, and only on success.
			if (r == 0)
				Ins.buyJndTimes++;
		}

		// 商店应答: 失败时提示 SC<code> (1 没有该商品, 2 等级不足, 3 货币不足, 4 超出次数, 5 激活码无效, 6 激活码已使用);
		// 结果随推送 (info, store, item, resource) 到达
		static void ShopAnswer(int r)
		{
			Loading.Ins.StopLoading();
			// The code is appended to SC; for example, r 3 shows "SC3".
			if (r != 0)
				NoticeMsg.Ins.CallNoticeMsg1Prefab("SC" + r);
		}

		// shop.changeName: 错误码同创建角色 (EF1 失败, EF3 名字已被使用, EF4 非法字符, EF5 超过6个字); 新名字随 info 推送
		public static void i(int r, IDictionary d, ServerRequest l)
		{
			Loading.Ins.StopLoading();
			if (r != 0)
				NoticeMsg.Ins.CallNoticeMsg1Prefab("EF" + r);
		}

		public static void H(int r, IDictionary d, ServerRequest l) { ShopAnswer(r); }		// shop.buyGoods
		public static void I(int r, IDictionary d, ServerRequest l) { ShopAnswer(r); }		// shop.coupon
		public static void K(int r, IDictionary d, ServerRequest l) { ShopAnswer(r); }		// shop.refreshStore
		public static void L(int r, IDictionary d, ServerRequest l) { ShopAnswer(r); }		// shop.init
		public static void M(int r, IDictionary d, ServerRequest l) { ShopAnswer(r); }		// shop.buyStoreGoods

		// shop.revive: 今日复活次数随 info 同步加一 (复活价格随次数上涨)
		public static void G(int r, IDictionary d, ServerRequest l)
		{
			ShopAnswer(r);
			// Revive is called with r whether or not it is 0, after any notice has been shown.
			lgByUseBattleScene.inst.Revive(r);
		}

		public IDictionary store;			// 商店: {"类型":{"times":今日刷新次数,"goods":[{"id":商品,"left":可买次数}]}}
		public int yk_days;					// 月卡剩余天数
		public IList list_rechargeItem;

		// yk 推送: {"id":月卡充值项,"days":剩余天数}
		public void ApplyMonthCard(object data)
		{
			// A payload that is not a dictionary throws on this cast.
			IDictionary dict = (IDictionary)data;
			yk_id = System.Convert.ToInt32(dict["id"]);
			yk_days = System.Convert.ToInt32(dict["days"]);
			// Labels are refreshed only while the shop is open; otherwise the new values just wait
			// in the fields.
			if (xdShopMgr.Inst != null && xdShopMgr.inst.NowOpen)
				xdShopMgr.inst.UpdataziyuanLb();
		}

		public void ApplyStore(object data)
		{
			// Replaces the whole store table rather than merging into it.
			store = (IDictionary)data;
			if (xdShopMgr.Inst != null && xdShopMgr.inst.NowOpen)
				xdShopMgr.inst.ShowGoods();
		}

		public void ApplyRechargeItem(object data)
		{
			// Anything that is not a list leaves list_rechargeItem null.
			list_rechargeItem = data as IList;
		}
	}
}
