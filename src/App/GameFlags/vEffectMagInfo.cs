/*
 * Lazily created singleton holding one table of visual effect rows keyed by ID; adding a row with
 * an existing ID replaces it.
 */
using System.Collections.Generic;

namespace App.GameFlags
{
	// 表现特效配置 visualEffect (按 ID)
	public class vEffectMagInfo
	{
		static vEffectMagInfo ins;
		public static vEffectMagInfo Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new vEffectMagInfo();
				}
				return ins;
			}
		}

		public Dictionary<int, VEffectInfo> dic_effect = new Dictionary<int, VEffectInfo>();

		public void A(VEffectInfo info)
		{
			dic_effect[info.ID] = info;
		}
	}
}
