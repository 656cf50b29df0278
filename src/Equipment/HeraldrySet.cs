/*
 * One heraldry set row; init must run after pos1 to pos4 are filled, since it rebuilds list_parts
 * from them.
 */
using System.Collections.Generic;

namespace Equipment
{
	// heraldry 表一行 (纹章套装): pos1..4 为需要的神器 real_id
	public class HeraldrySet
	{
		public int id;
		public string name = string.Empty;
		public string icon = string.Empty;
		public int pos1;
		public int pos2;
		public int pos3;
		public int pos4;
		public int skill_id;
		public string describe = string.Empty;
		public string texiao = string.Empty;
		public string txxiao_limian = string.Empty;
		public int lvl_need;
		public List<int> list_parts = new List<int>();

		public void init()
		{
			list_parts.Clear();
			// Zero positions are skipped, so pos 11, 0, 13, 14 give list_parts 11, 13, 14. A list
			// index then stops matching the pos number after a gap.
			int[] parts = new int[] { pos1, pos2, pos3, pos4 };
			for (int i = 0; i < parts.Length; i++)
			{
				if (parts[i] != 0)
				{
					list_parts.Add(parts[i]);
				}
			}
		}
	}
}
