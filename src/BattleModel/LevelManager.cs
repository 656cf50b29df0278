/*
 * Holds the player's dungeon progress: the current normal and elite area and level, star counts
 * per map, and today's elite challenge and reset counts. Login data arrives through the two
 * register overloads. Server pushes arrive through ApplyRefreshEpic and ApplyMapLastPos, and A()
 * wipes everything for a re-login. B and A(mapId) read the tables, and A(area, type) turns an
 * area's mission stars into a chapter state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using App.GameFlags;

namespace BattleModel
{
	// 副本进度: 登录 map 块 {"last":{...},"star":[{"id","star"}],"epic":[{"id","times","refresh"}]}
	// 推送 refreshEpic = epic 列表, mapLastPos = last 块
	public class LevelManager
	{
		static LevelManager ins;
		public static LevelManager Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new LevelManager();
				}
				return ins;
			}
		}
		public static LevelManager Instance
		{
			get { return Ins; }
		}

		public int curAreaID;
		public int curNormalLevelID;
		public int curepicAreaID;
		public int curepicLevelID;

		public Dictionary<int, int> dic_star = new Dictionary<int, int>();		// 地图 id → 星数
		public Dictionary<int, int> dic_epic = new Dictionary<int, int>();		// 精英地图 id → 今日已挑战次数
		public Dictionary<int, int> dic_refresh = new Dictionary<int, int>();	// 精英地图 id → 今日已重置次数

		public GameObject Obj_DungeonMag;		// Map.start 结果的接收者
		public string MapStartCallFun = string.Empty;

		public BattleInfo map_start;
		public BattleInfo fight_map;
		public int last_ask_map_pos;
		public int last_start_map_id;

		// 重新登录
		public void A()
		{
			curAreaID = curNormalLevelID = curepicAreaID = curepicLevelID = 0;
			dic_star.Clear();
			dic_epic.Clear();
			dic_refresh.Clear();
			Obj_DungeonMag = null;
			MapStartCallFun = string.Empty;
			map_start = fight_map = null;
		}

		/// <summary>
		/// Replaces the star table wholesale, and a null stars list leaves it empty. Each entry
		/// must be an IDictionary with "id" and "star"; a repeated id keeps the last value.
		/// </summary>
		public void register(js_game_level_progress normal, js_game_level_progress hard, List<object> stars)
		{
			curAreaID = normal.area_id;
			curNormalLevelID = normal.map_pos;
			curepicAreaID = hard.area_id;
			curepicLevelID = hard.map_pos;
			dic_star.Clear();
			for (int i = 0; stars != null && i < stars.Count; i++)
			{
				IDictionary s = (IDictionary)stars[i];
				dic_star[Convert.ToInt32(s["id"])] = Convert.ToInt32(s["star"]);
			}
		}

		public void register(List<object> epic)
		{
			// Both tables are cleared and refilled from the same entries, and a null list empties
			// both.
			dic_epic.Clear();
			dic_refresh.Clear();
			for (int i = 0; epic != null && i < epic.Count; i++)
			{
				IDictionary e = (IDictionary)epic[i];
				int id = Convert.ToInt32(e["id"]);
				dic_epic[id] = Convert.ToInt32(e["times"]);
				dic_refresh[id] = Convert.ToInt32(e["refresh"]);
			}
		}

		// 星数
		public int B(int mapId)
		{
			int n;
			// TryGetValue leaves n at 0 for a missing id, so a map with no entry reads as 0 stars.
			dic_star.TryGetValue(mapId, out n);
			return n;
		}

		// 今日已重置次数
		public int A(int mapId)
		{
			int n;
			dic_refresh.TryGetValue(mapId, out n);
			return n;
		}

		// 章节通关状态
		public MapDefs.TollgateState A(int area, MapDefs.MapVariant type)
		{
			MapArea ma = BattleMapDb.Ins.A(area, MapDefs.MapLayer.at_main);
			if (ma == null)
			{
				return MapDefs.TollgateState.sa_none;
			}
			List<BattleInfo> maps = (type == MapDefs.MapVariant.map_elite) ? ma.list_elite_mission : ma.list_normal_mission;
			if (maps.Count == 0)
			{
				return MapDefs.TollgateState.sa_none;
			}
			// A map counts as passed with 1 star or more and as perfect with 3 or more. With three
			// missions, stars 3, 3, 1 give perfect 2 and passed 3, so sa_pass. Stars 0, 2, 0 give
			// passed 1, so sa_open. All zero gives sa_open only when area is the player's current
			// area of that kind; otherwise it gives sa_none.
			int passed = 0, perfect = 0;
			for (int i = 0; i < maps.Count; i++)
			{
				int star = B(maps[i].ID);
				if (star > 0) passed++;
				if (star >= 3) perfect++;
			}
			// Perfect is tested before pass because an all-perfect chapter is also all-passed.
			if (perfect == maps.Count) return MapDefs.TollgateState.sa_perfect;
			if (passed == maps.Count) return MapDefs.TollgateState.sa_pass;
			int cur = (type == MapDefs.MapVariant.map_elite) ? curepicAreaID : curAreaID;
			if (passed > 0 || area == cur) return MapDefs.TollgateState.sa_open;
			return MapDefs.TollgateState.sa_none;
		}

		// 购买精英副本次数重置
		public void a(BattleInfo map)
		{
			RequestApi.RefreshEpicMap(map);
		}

		// map.refreshEpic 应答 (次数由 refreshEpic 推送更新)
		public static void a(int r, IDictionary data, ServerRequest req)
		{
			// Success only raises the event; the new counts arrive separately in the refreshEpic
			// push.
			if (r == 0)
			{
				GameEvents.Dispatch(GameEvents.EPIC_REFLASH_SUCC);
			}
			else
			{
				Loading.Ins.StopLoading();
				Debug.LogError("map.refreshEpic r: " + r);
			}
		}

		public void ApplyRefreshEpic(object data)
		{
			// Data that is not a List<object> becomes null here, which clears both epic tables.
			register(data as List<object>);
		}

		public void ApplyMapLastPos(object data)
		{
			IDictionary last = (IDictionary)data;
			curAreaID = Convert.ToInt32(last["area_id"]);
			curNormalLevelID = Convert.ToInt32(last["map_pos"]);
			curepicAreaID = Convert.ToInt32(last["area_id2"]);
			curepicLevelID = Convert.ToInt32(last["map_pos2"]);
		}
	}
}
