/*
 * Table of heroes exchanged for souls. Rows are appended by A(BabyData), and A() then indexes them
 * by soul_id. The lookups a, b and getSoulData all read that index, so rows added after the last
 * A() are not found. The class also prices a summon from the weekly summon config.
 */
using System.Collections.Generic;
using App.ServerConfig;
using Battle;

namespace App.GameFlags
{
	// TavernShop: 用魂兑换的英雄, 按 soul_id 查
	public class BabySummonConfig
	{
		static BabySummonConfig ins;
		public static BabySummonConfig Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new BabySummonConfig();
				}
				return ins;
			}
		}
		public static BabySummonConfig Instance
		{
			get { return Ins; }
		}

		public int babySuperCallBaseNum;
		public int babySuperCallDelta;
		public List<BabyData> list_baby = new List<BabyData>();
		public Dictionary<int, BabyData> dic_goddess = new Dictionary<int, BabyData>();

		public void A(BabyData info)
		{
			list_baby.Add(info);
		}

		// 配置读完后建立索引
		public void A()
		{
			// Rebuilds the index from scratch; when two rows share a soul_id, the later row wins.
			dic_goddess.Clear();
			for (int i = 0; i < list_baby.Count; i++)
			{
				dic_goddess[list_baby[i].soul_id] = list_baby[i];
			}
		}

		// 召唤一次的花费: 每周召唤 (mixed_config 14) 的钻石价, 十连为十倍
		public ConfigItemBase A(int calltype)
		{
			SuperItemConfig weekly = (App.Babies.ConfigHub.Ins.a(14) as WeeklySummonConfig).GetSuperItemConfig();
			ConfigItemBase cfg = new ConfigItemBase();
			cfg.calltype = calltype;
			cfg.needtype = weekly.needtype;
			// A ten-call costs ten times the base; for example, BaseNum 200 gives 2000. Any other
			// calltype costs BaseNum.
			cfg.needcount = weekly.BaseNum * (calltype == (int)Interface.SummonCallKind.call10Times ? 10 : 1);
			return cfg;
		}

		public BabyData a(int soul_id)
		{
			return getSoulData(soul_id);
		}

		public BabyData b(int soul_id)
		{
			return getSoulData(soul_id);
		}

		public BabyData getSoulData(int soul_id)
		{
			BabyData data;
			// Unknown ids give the default value instead of throwing.
			dic_goddess.TryGetValue(soul_id, out data);
			return data;
		}
	}
}
