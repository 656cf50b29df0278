/*
 * Singleton table from point id to a Vector4 parsed from "x,y,z,w" text; A(id, po) stores a point
 * and A(id) looks one up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleModel
{
	// 世界地图刷怪点 (PointConfig: {"points":[{id, po:"x,y,z,w"}]}); w = 朝向图
	public class MapPointManager
	{
		static MapPointManager ins;
		public static MapPointManager Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new MapPointManager();
				}
				return ins;
			}
		}

		public Dictionary<int, Vector4> dic_pos = new Dictionary<int, Vector4>();

		/// <summary>
		/// Reads at most four invariant-culture floats. Missing ones stay 0, so "1,2,3" gives
		/// (1,2,3,0), and a repeated id overwrites the earlier point.
		/// </summary>
		public void A(int id, string po)
		{
			string[] s = po.Split(',');
			float[] f = new float[4];
			for (int i = 0; i < s.Length && i < 4; i++)
			{
				f[i] = float.Parse(s[i], System.Globalization.CultureInfo.InvariantCulture);
			}
			dic_pos[id] = new Vector4(f[0], f[1], f[2], f[3]);
		}

		public Vector4 A(int id)
		{
			Vector4 v;
			if (!dic_pos.TryGetValue(id, out v))
			{
				// An unknown id is logged and the zero vector is returned.
				Debug.LogError("找不到地图点: " + id);
			}
			return v;
		}
	}
}
