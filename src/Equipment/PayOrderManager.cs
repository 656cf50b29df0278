using System.Collections.Generic;

namespace Equipment
{
	// 充值订单: 已向平台下单、尚未到账的订单号; 到账只由服务器 rc 推送确认
	public class PayOrderManager
	{
		static PayOrderManager instance;
		public static PayOrderManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PayOrderManager();
				}
				return instance;
			}
		}
		public static PayOrderManager Ins
		{
			get { return Instance; }
		}

		List<string> list_order = new List<string>();

		public void CompleteOrder(string order_num)
		{
			list_order.Remove(order_num);
		}

		// 每帧: 查询平台的支付结果 (平台 SDK 缺失, 没有订单会进入这里)
		public void B()
		{
			if (list_order.Count == 0)
			{
				return;
			}
			throw new System.NotImplementedException();
		}
	}
}
