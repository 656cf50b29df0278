/*
 * Plain data holder for one level span, bounded by startLv and endLv.
 */
using UnityEngine;

namespace App.Inventory
{
	public class LevelRange
	{
		public int id;
		public int startLv;
		public int endLv;
		public int pk_scene_id;
		public int super_atk_price;

		public LevelRange ()
		{

		}
	}
}
