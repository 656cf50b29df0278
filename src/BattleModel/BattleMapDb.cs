/*
 * Singleton index of area and map configs by id. Areas must be added before their maps, because
 * adding a map files it into its area's normal or elite list only if that area is already present.
 */
using System.Collections.Generic;
using App.GameFlags;

namespace BattleModel
{
	// 区域(area)与地图(map)配置, 地图按 areaID 挂到区域的普通/精英列表
	public class BattleMapDb
	{
		static BattleMapDb ins;
		public static BattleMapDb Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new BattleMapDb();
				}
				return ins;
			}
		}

		public Dictionary<int, MapArea> dic_area = new Dictionary<int, MapArea>();
		public Dictionary<int, BattleInfo> dic_map = new Dictionary<int, BattleInfo>();

		public void A(MapArea area)
		{
			// Assigning through the indexer replaces any area that has the same id.
			dic_area[area.id] = area;
		}

		public void A(BattleInfo map)
		{
			dic_map[map.ID] = map;
			MapArea area = a(map.areaID);
			if (area == null)
			{
				return;
			}
			// Elite maps go to the elite list; every other map type goes to the normal list.
			List<BattleInfo> list = map.mapType == MapDefs.MapVariant.map_elite ? area.list_elite_mission : area.list_normal_mission;
			list.Add(map);
			// Sorting after each add keeps the list ordered by areaPos; for example, positions
			// added as 3, 1, 2 read as 1, 2, 3. Adding the same map id twice replaces it in
			// dic_map but puts it in the list a second time.
			list.Sort((x, y) => x.areaPos - y.areaPos);
		}

		public BattleInfo A(int mapId)
		{
			BattleInfo map;
			dic_map.TryGetValue(mapId, out map);
			return map;
		}

		public BattleInfo GetBattleInfo(int mapId)
		{
			return A(mapId);
		}

		// 按章节序号和层找区域
		public MapArea A(int areaNo, MapDefs.MapLayer layer)
		{
			// Linear scan that returns the first match, so dictionary order decides which area is
			// returned when two share a number and layer.
			foreach (MapArea area in dic_area.Values)
			{
				if (area.areaNo == areaNo && area.type == layer)
				{
					return area;
				}
			}
			return null;
		}

		public MapArea a(int areaId)
		{
			MapArea area;
			dic_area.TryGetValue(areaId, out area);
			return area;
		}

		public bool B(int areaId)
		{
			return dic_area.ContainsKey(areaId);
		}
	}
}
