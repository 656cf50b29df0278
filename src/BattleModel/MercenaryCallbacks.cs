/*
 * Loads the players who can be hired for a dungeon. A(object) shows the loading indicator and
 * sends the request. The static callback hides the indicator and, on r == 0, rebuilds
 * list_mercenary. Whether the request succeeded or failed, it then sends 1 or 0 to CB_obj's CB_Fun
 * if both are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AiOrders;
using Equipment;

namespace BattleModel
{
	// 副本雇佣兵: 请求 friend.mercenaryInfo {"mercenary":[WorldPlayer]}, 结果 (1 成功 / 0 失败) 发给 CB_obj.CB_Fun
	public class MercenaryCallbacks
	{
		static MercenaryCallbacks ins;
		public static MercenaryCallbacks Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new MercenaryCallbacks();
				}
				return ins;
			}
		}

		public GameObject CB_obj;
		public string CB_Fun = string.Empty;
		public List<EmployData> list_mercenary = new List<EmployData>();	// 可雇佣的玩家

		public void A(object unused)
		{
			Loading.Ins.StartLoading();
			RequestApi.RequestMercenaryInfo();
		}

		public static void A(int r, IDictionary data, ServerRequest req)
		{
			Loading.Ins.StopLoading();
			if (r != 0)
			{
				Debug.LogError("friend.mercenaryInfo r: " + r);
			}
			else
			{
				// The list is cleared only on success, so a failed request keeps the previous
				// entries.
				Ins.list_mercenary.Clear();
				foreach (object m in (IList)data["mercenary"])
				{
					Ins.list_mercenary.Add(ServerSyncHandlers.ParseWorldPlayer(m));
				}
			}
			if (Ins.CB_obj != null && !string.IsNullOrEmpty(Ins.CB_Fun))
			{
				Ins.CB_obj.SendMessage(Ins.CB_Fun, r == 0 ? 1 : 0);
			}
		}
	}
}
