/*
 * Data row for a recharge entry; plain fields filled from config, with no logic here.
 */
using App.ServerConfig;
using Battle;

namespace App.GameFlags
{
	// recharge (充值项)
	public class ShopItem : CategoryEntry
	{
		public bool closeItem;
		public CurrencyKind type;
		public int ziyuanshu;
		public int renmingbi;
		public float dazhebaifenbi;
		public string bgName;
		public string backUp;
		public string name;
		public string goods_no;
		public int index_in_app;
	}
}
