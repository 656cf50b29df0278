namespace BattleModel
{
	public class MapDefs
	{
		// map.mapType: 1 普通, 2 精英
		public enum MapVariant
		{
			map_none = 0,
			map_normal = 1,
			map_elite = 2,
		}

		// map.levelType
		public enum LevelType
		{
			lt_none = 0,
		}

		// area.type
		public enum MapLayer
		{
			at_none = 0,
			at_main = 1,
		}

		// 章节通关状态 (UIDuButton.SetTonguan: 2 已通关, 3 完美通关)
		public enum TollgateState
		{
			sa_none = 0,
			sa_open = 1,
			sa_pass = 2,
			sa_perfect = 3,
		}
	}
}
