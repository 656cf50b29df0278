/*
 * A lazily created table of buff templates keyed by id. GetBuff returns null for an id missing
 * from dic_buff instead of throwing.
 */
using System.Collections.Generic;

namespace Equipment
{
	// buff 模板表
	public class BuffManager
	{
		static BuffManager instance;
		public static BuffManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new BuffManager();
				}
				return instance;
			}
		}

		public Dictionary<int, BuffData> dic_buff = new Dictionary<int, BuffData>();

		public BuffData GetBuff(int id)
		{
			BuffData buff;
			dic_buff.TryGetValue(id, out buff);
			return buff;
		}
	}
}
