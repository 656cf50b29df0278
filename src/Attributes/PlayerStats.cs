using System.Collections;
using BattleModel;

namespace Attributes
{
	// 技能点(sp)恢复参数
	public class PlayerStats
	{
		static PlayerStats ins;
		public static PlayerStats Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new PlayerStats();
				}
				return ins;
			}
		}

		public int ap_max;
		public int sp_reflash_time;
		public int sp_update_time;

		// troop.skillUp (主角)
		public static void B(int code, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		// troop.skillUp (兵团)
		public static void b(int code, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}
	}
}
