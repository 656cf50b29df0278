/*
 * One map config row; after loading, A splits each combined icon string into separate atlas and
 * sprite fields.
 */
using App.Inventory;

namespace BattleModel
{
	// map 表的一行: 副本/挑战地图
	public class BattleInfo
	{
		public int ID;
		public string Name;
		public string describe;
		public int stamina;
		public int areaID;
		public MapDefs.LevelType levelType;
		public MapDefs.MapVariant mapType;
		public int exp;
		public int lvl_need;
		public int dayTimes;
		public string sceneName;
		public AiActionKindAlt meAction;
		public AiActionKindAlt friendAction;
		public int areaPos;
		public int KillThisId;
		public int KillThisNum;
		public string monsterInfo;
		public int time;
		public int star_time;
		public string reward;
		public string small_pic;
		public string icon;
		public string str_music;
		public string str_sub_id;
		public string icon_before;
		public string icon_bg;
		public string diaoluoshuoming;
		public float MapIntensity;
		public int shengchengshengfu;

		/// <summary>
		/// The split fields start empty and stay empty until A runs.
		/// </summary>
		public string icon_atlas = string.Empty;
		public string icon_spriteName = string.Empty;
		public string icon_atlas_before = string.Empty;
		public string icon_spriteName_before = string.Empty;
		public string icon_atlas_bg = string.Empty;
		public string icon_spriteName_bg = string.Empty;
		public string small_map_icon_atlse = string.Empty;
		public string small_map_icom_spirite = string.Empty;

		// 图标字段为 "atlas,sprite"
		public void A()
		{
			SplitIcon(icon, out icon_atlas, out icon_spriteName);
			SplitIcon(icon_before, out icon_atlas_before, out icon_spriteName_before);
			SplitIcon(icon_bg, out icon_atlas_bg, out icon_spriteName_bg);
			SplitIcon(small_pic, out small_map_icon_atlse, out small_map_icom_spirite);
		}

		private static void SplitIcon(string str, out string atlas, out string sprite)
		{
			// Out parameters must be assigned on every path, so both start empty.
			atlas = string.Empty;
			sprite = string.Empty;
			// Null or empty input leaves both outputs empty instead of throwing.
			if (string.IsNullOrEmpty(str))
			{
				return;
			}
			// Only the first two comma parts are used: "x,y" gives atlas x and sprite y, a value
			// with no comma sets only the atlas, and any extra parts are ignored.
			string[] parts = str.Split(',');
			atlas = parts[0];
			if (parts.Length > 1)
			{
				sprite = parts[1];
			}
		}
	}
}
