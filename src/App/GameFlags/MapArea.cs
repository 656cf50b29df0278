/*
 * Chapter data: display text, layer type, number, required level, and normal and elite mission
 * lists that start empty rather than null.
 */
using System.Collections.Generic;
using BattleModel;

namespace App.GameFlags
{
	// area: 章节, 关卡由 BattleMapDb 按 areaID 挂入
	public class MapArea
	{
		public int id;
		public string name;
		public string describe;
		public MapDefs.MapLayer type;
		public int areaNo;
		public int need_lvl;
		public List<BattleInfo> list_normal_mission = new List<BattleInfo>();
		public List<BattleInfo> list_elite_mission = new List<BattleInfo>();
	}
}
