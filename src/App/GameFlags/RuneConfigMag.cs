/*
 * Lazily created singleton holding rune rows. A appends without checking for repeats, so a reload
 * must call a() first to clear.
 */
using System.Collections.Generic;

namespace App.GameFlags
{
	// rune 表
	public class RuneConfigMag
	{
		static RuneConfigMag ins;
		public static RuneConfigMag Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new RuneConfigMag();
				}
				return ins;
			}
		}

		public List<RuneInfo_> list_rune = new List<RuneInfo_>();

		public void a()
		{
			list_rune.Clear();
		}

		public void A(RuneInfo_ info)
		{
			list_rune.Add(info);
		}
	}
}
