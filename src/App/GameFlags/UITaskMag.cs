/*
 * Builds the daily task list and sends claim, finish-early and refresh requests, whose replies go
 * to MainlineCallbacks. The static ClearItem and UpdateItems also serve UIAwardMag: UpdateItems
 * destroys the old rows, clones the hidden ItemPrefab child once per task into the Grid child,
 * labels each row by its status, and wires row clicks to the method of the owning panel named by
 * fun.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using App.Babies;
using App.Inventory;
using BattleModel;

namespace App.GameFlags
{
	// 任务面板: 每日任务一行一个 (名字, 进度, 状态); 点击可领取的领奖, 未完成的用钻石立即完成; 刷新按钮重置今日任务
	public class UITaskMag : MonoBehaviour
	{
		public static UITaskMag Ins;
		public GameObject ItemPrefab;
		public UIGrid Grid;
		public GameObject RefreshBt;
		List<GameObject> list_item = new List<GameObject>();

		void Awake()
		{
			Ins = this;
			// A click on the refresh button calls OnRefresh on this object by name.
			UIButtonMessage bt = RefreshBt.AddComponent<UIButtonMessage>();
			bt.target = gameObject;
			bt.functionName = "OnRefresh";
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
			ClearItem(list_item);
		}

		public void UpdateItems()
		{
			UpdateItems(this, "Task", MainlineCallbacks.Ins.list_daily, id => RewardDatabase.Ins.dic_daily[id], list_item, "OnTask");
		}

		public static void ClearItem(List<GameObject> items)
		{
			foreach (GameObject g in items)
			{
				Destroy(g);
			}
			items.Clear();
		}

		// 任务推送 [{"id","progress","status"}] 一行一个, 点击回调 fun({id, status})
		public static void UpdateItems(MonoBehaviour mag, string name, IList list, Func<int, dayReward> cfg, List<GameObject> items, string fun)
		{
			ClearItem(items);
			GameObject prefab = mag.transform.Find("ItemPrefab").gameObject;
			// The template stays hidden, so only its clones show in the grid.
			prefab.SetActive(false);
			// A null list just leaves the panel empty after clearing.
			foreach (IDictionary task in list ?? new ArrayList())
			{
				dayReward r = cfg(Convert.ToInt32(task["id"]));
				int status = Convert.ToInt32(task["status"]);
				GameObject g = (GameObject)Instantiate(prefab);
				// Rows are named by prefix plus config id, for example "Task12".
				g.name = name + r.id;
				g.transform.parent = mag.transform.Find("Grid");
				g.transform.localScale = Vector3.one;
				g.SetActive(true);
				items.Add(g);
				lgInfoItem item = g.GetComponent<lgInfoItem>();
				// Progress shows as "3/5"; status 2 gives the claimed label, 1 the claim label,
				// and an unfinished task shows the finish-now label with its cost only when
				// finish_need is above 0, otherwise nothing.
				item.SetShow(r.title, task["progress"] + "/" + r.required, status == 2 ? "已领取" : status == 1 ? "领取" : r.finish_need > 0 ? "立即完成" + r.finish_need : string.Empty);
				item.SetItemId(r.id);
				item.SetItemPosId(status);
				item.SetChooseItemButtonCallBack(mag.gameObject, fun);
			}
			// Asks the grid to lay the new rows out again.
			mag.transform.Find("Grid").GetComponent<UIGrid>().repositionNow = true;
		}

		void OnTask(int[] info)
		{
			dayReward r = RewardDatabase.Ins.dic_daily[info[0]];
			// Status 1 claims, status 0 with a positive finish_need finishes early, and anything
			// else is ignored.
			if (info[1] == 1)
			{
				RequestApi.ReceiveDailyReward(r.id, r.type, MainlineCallbacks.d);
			}
			else if (info[1] == 0 && r.finish_need > 0)
			{
				RequestApi.FinishRewardImmediately(r.id, r.type, MainlineCallbacks.E);
			}
		}

		void OnRefresh(GameObject bt)
		{
			RequestApi.RefreshDailyReward(MainlineCallbacks.e);
		}
	}
}
