/*
 * Singleton that answers VIP questions by indexing VipTable. Per-level limits come from the
 * Vip_Messages entry at VipLevel, and prices come from the Vip_Prices entry at an index the caller
 * gives. Both lists are indexed directly, so the table must already hold an entry at every index
 * asked for.
 */
using UnityEngine;

namespace Game.Core
{
	public class VipService
	{
		static VipService _ins;
		public static VipService Instance{
			get{
				if(_ins==null){
					_ins=new VipService();
				}
				return _ins;
			}
		}
		/// <summary>
		/// 下一级所需花费
		/// </summary>
		public int GetNextLevelDiamond(){
			// The next level is capped at 15, so at VipLevel 15 the lookup stays at index 15 and
			// the top level reports its own cost.
			int _VipLevel=this.VipLevel+1;
			if(_VipLevel==16){
				_VipLevel=15;}
			return VipTable.Instance.Vip_Messages[_VipLevel].NeedDiamond;
		}
		public int GetCurrentLevelDiamond(){
			return VipTable.Instance.Vip_Messages[this.VipLevel].NeedDiamond;
		}
		/// <summary>
		/// 精力购买次数
		/// </summary>
		public int GetStaTimes(){
			return VipTable.Instance.Vip_Messages[this.VipLevel].sta_times;
		}
		/// <summary>
		/// 金币购买次数
		/// </summary>
		public int GetCoinTimes(){
			return VipTable.Instance.Vip_Messages[this.VipLevel].coin_times;
		}
		
		/// <summary>
		/// 好友上限数量
		/// </summary>
		public int GetFriendAmount (){
			return VipTable.Instance.Vip_Messages[this.VipLevel].friend_amount;
		}
		public int GetRefreshJjc(){
			return VipTable.Instance.Vip_Messages[this.VipLevel].refresh_JJC;
		}
		public int GetRefreshEpic(){
			return VipTable.Instance.Vip_Messages[this.VipLevel].refresh_epic;
		}
		public int GetSweepTimes(){
			return VipTable.Instance.Vip_Messages[this.VipLevel].saodangcishu;
		}

		public int GetStaPrice(int _Level){
			// Price getters take the index as an argument instead of using VipLevel.
			return VipTable.Instance.Vip_Prices[_Level].sta_price;
		}
		public int GetCoinAmount(int _Level){
			return VipTable.Instance.Vip_Prices[_Level].coin_amount;
		}
		/// <summary>
		/// 购买金币价格
		/// </summary>
		public int GetCoinPrice(int _Level){
			return VipTable.Instance.Vip_Prices[_Level].coin_price;
		}
		public int GetRevivePrice(int _Level){
			return VipTable.Instance.Vip_Prices[_Level].revice_price;
		}
		public int GetEpicPrice(int _Level){
			return VipTable.Instance.Vip_Prices[_Level].epic_price;
		}
		public int GetSkillPrice(int _Level){
			return VipTable.Instance.Vip_Prices[_Level].skill_price;
		}
		public int GetJjcRefreshPrice(int _Level){
			return VipTable.Instance.Vip_Prices[_Level].jjcRefresh_price;
		}
		//商店刷新
		public int GetShopPrice(int _Level){
			return VipTable.Instance.Vip_Prices[_Level].shop_price;
		}
		/// <summary>
		/// Starts at 2 and is used directly as the Vip_Messages index.
		/// </summary>
		public int VipLevel=2;

		public int HaveSaodang;

	}
}
