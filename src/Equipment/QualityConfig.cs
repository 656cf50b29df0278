/*
 * Static name tables for quality frames, currency icons, hero portraits, career icons and property
 * descriptions, each indexed directly by the game value. Frames puts the atlas name at index 0 and
 * then one sprite per colour, so a QualityLevel value is the list index. For example, eqt_blue (3)
 * with prefix "UI_Icon_ItemsFrame_" gives "UI_Icon_ItemsFrame_Blue". Each frame list has seven
 * entries, and index 6 is "Gold".
 */
using System.Collections.Generic;

namespace Equipment
{
	// 品质框/货币图标的图集与精灵名 ([0] 图集, [品质] 精灵), 装备位置与品质
	public class QualityConfig
	{
		public enum EquipPos
		{
			ep_none = 0,
			ep_weapons = 1,
			ep_helmet = 2,
			ep_clothes = 3,
			ep_necklace = 4,
			ep_ring = 5,
			ep_footwear = 6,
		}

		public enum QualityLevel
		{
			eqt_none = 0,
			eqt_white = 1,
			eqt_green = 2,
			eqt_blue = 3,
			eqt_purple = 4,
			eqt_orange = 5,
		}

		/// <summary>
		/// The order must follow QualityLevel from white (1), since Frames stores colors[i] at
		/// index i + 1. It must stay declared above the lists that call Frames, because static
		/// initializers run in text order and would otherwise see null.
		/// </summary>
		static readonly string[] colors = { "White", "Green", "Blue", "Purple", "Orange", "Gold" };

		static List<string> Frames(string atlas, string prefix)
		{
			List<string> list = new List<string>();
			list.Add(atlas);
			for (int i = 0; i < colors.Length; i++)
			{
				list.Add(prefix + colors[i]);
			}
			return list;
		}

		public static List<string> InventoryQuality_Head_Edge = Frames("UI_Icon_Frame", "UI_Icon_ItemsFrame_");
		public static List<string> InventoryQuality_Head_Bottom = Frames("UI_Icon_Frame_BG", "UI_Icon_ItemsFrame_BG_");
		public static List<string> SoulQuality_Head_Edge = Frames("UI_Icon_Frame", "UI_Icon_ItemsFrame_");
		public static List<string> SoulQuality_Head_Bottom = Frames("UI_Icon_Frame_BG", "UI_Icon_ItemsFrame_BG_");
		public static List<string> HeroQuality_Head_Edge = Frames("UI_Icon_Frame", "UI_Icon_ItemsFrame_");
		public static List<string> HeroQuality_Head_Bottom = Frames("UI_Icon_Frame_BG", "UI_Icon_HeropicFrame_BG_");
		public static List<string> HeroQuality_Head_BG_Edge = Frames("UI_Icon_Frame_BG", "UI_Icon_HeropicFrame_BG_");

		// [0] 图集, 1 金币, 2 钻石, 3 声望, 4 功勋, 5 战魂, 6 复活道具
		public static List<string> CurrencyItem_Icon = new List<string>
		{
			"UI_Icon_Currency", "UI_Icon_Currency_Coin", "UI_Icon_Currency_Gem", "UI_Icon_Currency_Repute",
			"UI_Icon_Currency_Merit", "UI_Icon_Currency_Soul", "UI_Icon_Currency_Reborn",
		};

		// [0] 图集, 按职业: 1 战士, 3 射手, 6 法师
		public static List<string> Hero_Big_Head = new List<string>
		{
			"UI_Icon_BigHeadpic", "UI_Icon_BigHeadpic_Fighter", "", "UI_Icon_BigHeadpic_Shooter", "", "", "UI_Icon_BigHeadpic_Wizard",
		};

		// 按 hero_career
		public static List<string> hero_type_spirite = new List<string>
		{
			"", "UI_Icon_Career_1", "UI_Icon_Career_2", "UI_Icon_Career_3", "UI_Icon_Career_4",
		};

		// 按 RoleProperty, 由 LocalizedStrings 换成当前语言
		public static string[] prop_descrip_cn = (string[])DescriptionTables.des_effect_impact_type_cn.Clone();
	}
}
