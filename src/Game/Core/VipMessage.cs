using UnityEngine;
//各级贵族的信息数据
namespace Game.Core
{
	/// <summary>
	/// One row per VIP level. VipService reads Vip_Messages[level], so row order must match level.
	/// </summary>
	public class VipMessage
	{
		// 贵族等级
		public int Vip_Level;
		// 名称
		public string Title;
		//下一贵族所需
		public int NeedDiamond;
		public int sta_times;
		//金币购买次数
		public int coin_times;
		//好友数量
		public int friend_amount;
		//刷新所有购买次数
		public int refresh_epic;
		//竞技场刷新次数
		public int refresh_JJC;
		//描述
		public string description;
		public int saodangcishu;
	}
}
