/*
 * Lazily created singleton of server-sent switches, timers and daily counters. LoadConfig reads
 * the login config and passes the same dictionary to ApplyDailyLog, which dailyLog pushes also
 * call. addTabern rebuilds the tavern soul list. A missing key leaves the field's previous value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace App.GameFlags
{
	// 服务器下发的开关、计时与每日计数 (登录 config、dailyLog、configs 同步)
	public class FeatureFlags
	{
		static FeatureFlags ins;
		public static FeatureFlags Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new FeatureFlags();
				}
				return ins;
			}
		}
		public static FeatureFlags Instance
		{
			get { return Ins; }
		}

		public int WorldTime;
		public float ChatTime;
		public float XiaolabaTime;
		public bool is_open_coupon;
		public bool is_open_link;
		public int elic_Reflsh_time;
		public int is_join_union;
		public int revive;
		public int today_speak_times;
		public int SuperCallNum;
		public int battlefieldSuperAtk;
		public List<int> list_tavern = new List<int>();

		// 登录回复的 config: 键名与字段同名
		public void LoadConfig(IDictionary config)
		{
			if (config == null)
			{
				return;
			}
			if (config.Contains("world_time")) WorldTime = Convert.ToInt32(config["world_time"]);
			// Both spellings are read; if both are present, WorldTime wins because it is read
			// second.
			Read(config, "WorldTime", ref WorldTime);
			Read(config, "elic_Reflsh_time", ref elic_Reflsh_time);
			if (config.Contains("ChatTime")) ChatTime = Convert.ToSingle(config["ChatTime"]);
			if (config.Contains("XiaolabaTime")) XiaolabaTime = Convert.ToSingle(config["XiaolabaTime"]);
			// Numeric switches: any nonzero value means on.
			if (config.Contains("is_open_coupon")) is_open_coupon = Convert.ToInt32(config["is_open_coupon"]) != 0;
			if (config.Contains("is_open_link")) is_open_link = Convert.ToInt32(config["is_open_link"]) != 0;
			ApplyDailyLog(config);
		}

		// dailyLog 同步: 当日计数
		public void ApplyDailyLog(object data)
		{
			IDictionary d = data as IDictionary;
			if (d == null)
			{
				return;
			}
			Read(d, "SuperCallNum", ref SuperCallNum);
			Read(d, "battlefieldSuperAtk", ref battlefieldSuperAtk);
			Read(d, "revive", ref revive);
			Read(d, "today_speak_times", ref today_speak_times);
			Read(d, "is_join_union", ref is_join_union);
		}

		// 酒馆: config.tavern = [{"soul_id"}]
		public void addTabern(object data)
		{
			IDictionary d = data as IDictionary;
			List<object> tavern = d == null ? null : d["tavern"] as List<object>;
			// The list is cleared before the data is checked, so a payload without tavern leaves
			// it empty. tavern must be a List<object>, as ConfigReader builds, and entries that
			// are not dictionaries are skipped.
			list_tavern.Clear();
			if (tavern == null)
			{
				return;
			}
			for (int i = 0; i < tavern.Count; i++)
			{
				IDictionary t = tavern[i] as IDictionary;
				if (t != null)
				{
					list_tavern.Add(Convert.ToInt32(t["soul_id"]));
				}
			}
		}

		static void Read(IDictionary d, string key, ref int value)
		{
			if (d.Contains(key))
			{
				// Convert.ToInt32 rounds doubles to the nearest even integer, so 2.5 becomes 2,
				// and it throws on a long beyond int range.
				value = Convert.ToInt32(d[key]);
			}
		}
	}
}
