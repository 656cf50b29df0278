/*
 * Singleton holding two lists filled from server configuration. AddMessage and AddPrice append in
 * call order, and VipService reads the lists by index, so the add order decides which level each
 * entry serves.
 */
using UnityEngine;
//贵族
namespace Game.Core
{
	public class VipTable
	{
		public void AddMessage(VipMessage vip)
		{
			Vip_Messages.Add (vip);
		}
		public void AddPrice(VipPriceInfo price)
		{
			Vip_Prices.Add (price);
		}
		
		static VipTable _ins;
		public static VipTable Instance
		{
			get 
			{
				if( _ins == null )
				{
					_ins =  new VipTable();
				}
				return _ins;
			}
		}
		
		//服务器配置的对应数据类型（不确定数量）
		public System.Collections.Generic.List<VipMessage> Vip_Messages = new System.Collections.Generic.List<VipMessage>();
		//服务器配置的购买Vip所需要的钱
		public System.Collections.Generic.List<VipPriceInfo> Vip_Prices = new System.Collections.Generic.List<VipPriceInfo>();
	}
}
