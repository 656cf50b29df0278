/*
 * Singleton created on first access that keeps area buffs by id; A replaces any earlier row with
 * the same id.
 */
using System.Collections.Generic;

namespace App.GameFlags
{
	public class AreaBuffMag
	{
		static AreaBuffMag ins;
		public static AreaBuffMag Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new AreaBuffMag();
				}
				return ins;
			}
		}

		public Dictionary<int, AreaBuffInfo> dic_area_buff = new Dictionary<int, AreaBuffInfo>();

		public void A(AreaBuffInfo info)
		{
			dic_area_buff[info.id] = info;
		}
	}
}
