using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using App.ServerConfig;
using BattleModel;

namespace App.Inventory
{
	// 试炼 (trial): 区域配置 (TrialConfig) 与 trial/* 请求的回调
	public class TrialManager
	{
		static TrialManager ins;
		public static TrialManager Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new TrialManager();
				}
				return ins;
			}
		}
		public static TrialManager Instance
		{
			get { return Ins; }
		}

		public List<TrialArea> list_ZY = new List<TrialArea>();
		public List<int> list_batch_award = new List<int>();
		public GameObject CB_Obj;
		public string CB_Fun = string.Empty;
		public int worldTime;

		public void A(TrialArea area)
		{
			list_ZY.Add(area);
		}

		public void SetWorldTime(int time)
		{
			worldTime = time;
		}

		// 打开试炼: trial/init, 回复后通知 CB_Obj.CB_Fun
		public void b()
		{
			Loading.Ins.StartLoading();
			RequestApi.InitTrial();
		}

		public static void D(int r, IDictionary data, ServerRequest req)
		{
			Loading.Ins.StopLoading();
			if (r != 0)
			{
				Debug.LogError("trial/init r: " + r);
				return;
			}
			if (Ins.CB_Obj != null && !string.IsNullOrEmpty(Ins.CB_Fun))
			{
				Ins.CB_Obj.SendMessage(Ins.CB_Fun, SendMessageOptions.DontRequireReceiver);
			}
		}

		public void ApplyTrial(object data)
		{
			throw new System.NotImplementedException();
		}

		public static void d(int r, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		public static void E(int r, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		public static void e(int r, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		public static void F(int r, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		public static void f(int r, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}
	}
}
