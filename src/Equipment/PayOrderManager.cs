/*
 * Tracks payment orders that were placed but not yet credited. A sends pay.order through
 * NetworkManager, and a successful reply adds the order number to list_order. B runs each frame
 * and sends pay.query for list_order[0] at most once every 5 seconds, ignoring the reply.
 * CompleteOrder removes an order, so later orders are queried only after the first is gone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using App.GameFlags;
using BattleModel;
using Events;
using UnityEngine;

namespace Equipment
{
	// 充值订单: 已向平台下单、尚未到账的订单号; 到账只由服务器 rc 推送确认
	// (平台支付服务的替身是服务器替身的 pay.order / pay.query: 订单一直未支付, 只有测试自己能标为已支付)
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

		public List<string> list_order = new List<string>();
		float next_query;

		// 向平台下单, 订单号记入待到账列表
		public void A(ShopItem item)
		{
			Send("order", item.id.ToString(), OnOrder);
		}

		static void OnOrder(int r, IDictionary d, ServerRequest req)
		{
			if (r == 0)
			{
				Ins.list_order.Add(Convert.ToString(d["order_num"]));
			}
		}

		static void Send(string action, string param, DataCallback cb)
		{
			ServerRequest req = new ServerRequest();
			req.id = NetworkManager.Ins.a();
			req.M = "pay";
			req.aji = action;
			req.P = param;
			req.A(cb);
			NetworkManager.Ins.A(req);
		}

		public void CompleteOrder(string order_num)
		{
			list_order.Remove(order_num);
		}

		// 每帧: 有待到账订单时每 5 秒向平台查询支付结果; 已支付的订单随应答推送 rc 到账
		public void B()
		{
			if (list_order.Count == 0 || Time.realtimeSinceStartup < next_query)
			{
				return;
			}
			// realtimeSinceStartup is used so the 5-second interval ignores Time.timeScale.
			next_query = Time.realtimeSinceStartup + 5;
			Send("query", list_order[0], delegate { });
		}
	}
}
