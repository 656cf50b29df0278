/*
 * Lazily created singleton holding two AI lookup tables, one keyed by id and one by level, filled
 * through the two A overloads.
 */
using System.Collections.Generic;

namespace App.GameFlags
{
	// AI 配置: ai_prop (按 id) 和 ai_lvl_config (按 AI 等级)
	public class aiLibMag
	{
		static aiLibMag ins;
		public static aiLibMag Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new aiLibMag();
				}
				return ins;
			}
		}

		public Dictionary<int, AiProItem> dic_ai_pro = new Dictionary<int, AiProItem>();
		public Dictionary<int, AiLvlItem> dic_ai_lvl = new Dictionary<int, AiLvlItem>();

		/// <summary>
		/// A row whose key already exists replaces the earlier row instead of throwing.
		/// </summary>
		public void A(AiProItem item)
		{
			dic_ai_pro[item.id] = item;
		}

		public void A(AiLvlItem item)
		{
			dic_ai_lvl[item.lvl] = item;
		}
	}
}
