/*
 * Static UI strings looked up by index; index 0 holds the price label.
 */
using System.Collections.Generic;

namespace App.GameFlags
{
	public class UiText
	{
		// 0: 价格
		public static List<string> UseString = new List<string> { "价格" };
	}
}
