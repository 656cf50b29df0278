using UnityEngine;
//贵族购买数据（就是 多少钱可以购买多少有关的数值
namespace Game.Core
{
	/// <summary>
	/// Price row. VipService indexes Vip_Prices directly with the caller's level argument.
	/// </summary>
	public class VipPriceInfo
	{
		public int NowTime;
		//可购买 点
		public int sta_price;
		//可购买 金币
		public int coin_price;
		//购买金币数量
		public int coin_amount;
		//可购买 技能
		public int skill_price;
		//可购买 EPIX
		public int epic_price;
		//可购买 复活
		public int revice_price;
		//可购买 刷卡
		public int jjcRefresh_price;
		//可购买 商店刷新
		public int shop_price;
	}
}
