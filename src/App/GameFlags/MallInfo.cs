/*
 * Data row for a shop item; plain fields filled from config, with no logic here.
 */
using App.ServerConfig;

namespace App.GameFlags
{
	// shop (商城)
	public class MallInfo : CategoryEntry
	{
		public int need_id;
		public int neet_qtt;
		public int lvl_limit;
		public int type;
		public int content_id;
		public int goods_count;
		public string bornTime;
		public string useTime;
	}
}
