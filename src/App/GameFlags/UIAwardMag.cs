/*
 * Lists mainline tasks through UITaskMag's shared row builder and sends a claim when a claimable
 * row is clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using App.Babies;
using App.Inventory;
using BattleModel;

namespace App.GameFlags
{
	// 主线奖励面板: 主线任务一行一个 (名字, 进度, 状态), 点击可领取的领奖
	public class UIAwardMag : MonoBehaviour
	{
		public static UIAwardMag Ins;
		List<GameObject> list_item = new List<GameObject>();

		void Awake()
		{
			Ins = this;
		}

		void OnDestroy()
		{
			if (Ins == this)
			{
				Ins = null;
			}
		}

		// 面板是否打开
		public bool GetPanelState()
		{
			return gameObject.activeInHierarchy;
		}

		public void ClearItem()
		{
			UITaskMag.ClearItem(list_item);
		}

		public void UpdateItems()
		{
			UITaskMag.UpdateItems(this, "Award", MainlineCallbacks.Ins.list_mainline, id => RewardDatabase.Ins.dic_mainline[id], list_item, "OnAward");
		}

		void OnAward(int[] info)
		{
			// Only status 1 sends a claim; other rows do nothing here, unlike daily tasks, which
			// can also be finished early for diamonds.
			if (info[1] == 1)
			{
				RequestApi.ReceiveMainlineReward(info[0], RewardDatabase.Ins.dic_mainline[info[0]].type, MainlineCallbacks.d);
			}
		}
	}
}
