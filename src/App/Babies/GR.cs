/*
 * Provides a shared lookup for star upgrade materials and star levels. On creation the instance
 * fills a fixed 3 by 5 table of comma-separated item ids. GetUpgradeItems picks a cell by stat
 * kind and quality and returns each id in it with the same required count. FindStarLevel searches
 * list_star, which callers fill.
 */
using Equipment;
using Attributes;
using System.Collections.Generic;
using UnityEngine;

namespace App.Babies
{
	/// <summary>
	/// 境界
	/// </summary>
	public class StarUpgradeTable
	{
		private static StarUpgradeTable _ins = null;
		/// <summary>
		/// Every item that GetUpgradeItems returns requires this count.
		/// </summary>
		private int needitemCount = 5;//强化等级道具需求
		private string[,] itemsid = new string[3, 5];//强化道具
		public List<StarLevel> list_star = new List<StarLevel>();


		public static StarUpgradeTable Instance
		{
			get
			{
				if( _ins == null )
				{
					_ins = new StarUpgradeTable();
					// The table is filled here, so any access through Instance sees it populated.
					_ins.InitStarItems();
				}
				
				return _ins;
			}
		}
		/// <summary>
		/// 强化道具
		/// </summary>
		public void InitStarItems()
		{
			itemsid[0 , 0] = "5010,5015,5020,5025,5030";
			itemsid[0 , 1] = "5011,5016,5021,5026,5031";
			itemsid[0 , 2] = "5012,5017,5022,5027,5032";
			itemsid[0 , 3] = "5013,5018,5023,5028,5033";
			itemsid[0 , 4] = "5014,5019,5024,5029,5034";
			
			itemsid[1 , 0] = "5035,5040,5045,5050,5055";
			itemsid[1 , 1] = "5036,5041,5046,5051,5056";
			itemsid[1 , 2] = "5037,5042,5047,5052,5057";
			itemsid[1 , 3] = "5038,5043,5048,5053,5058";
			itemsid[1 , 4] = "5039,5044,5049,5054,5059";
			
			itemsid[2 , 0] = "5060,5065,5070,5075,5080";
			itemsid[2 , 1] = "5061,5066,5071,5076,5081";
			itemsid[2 , 2] = "5062,5067,5072,5077,5082";
			itemsid[2 , 3] = "5063,5068,5073,5078,5083";
			itemsid[2 , 4] = "5064,5069,5074,5079,5084";
		}
		/// <summary>
		/// 强化道具
		/// </summary>
		/// <param name="type">Identifier.</param>
		public List<item_up_need> GetUpgradeItems( HeroStatKind type, QualityConfig.QualityLevel pinzhi)
		{
			int type_id =(int)type;
			int pinzhi_id =(int)pinzhi;
			
			// Both enum values are 1-based: type must be 1 to 3 and quality 1 to 5, or the array
			// index throws. For example, type 2 with quality 1 selects cell [1,0] and returns five
			// items, each with count 5.
			type_id--;
			pinzhi_id--;
			
			List<item_up_need> item_up_need_list = new List<item_up_need>();
			
			string itemid = itemsid[ type_id, pinzhi_id];
			string[] cur_itemid = itemid.Split(',');
			
			for (int i = 0; i < cur_itemid.Length; i++)
			{
				item_up_need cur_item = new item_up_need();
				
				string cur_id = cur_itemid[i];
				
				cur_item.itemID = int.Parse( cur_id );
				cur_item.itemCount = needitemCount;
				
				item_up_need_list.Add( cur_item);
			}
			
			return item_up_need_list;
		}

		/// <summary>
		/// 通过星级查找境界
		/// </summary>
		/// <param name="star">Star.</param>
		public StarLevel FindStarLevel( int star)
		{
			// Returns the first entry whose star matches, or null; nothing in this class adds to
			// list_star.
			for( int i = 0, max = list_star.Count; i < max ; i++)
			{
				StarLevel cur =list_star[i];

				if( cur.star == star )
				{
					return cur;
				}
			}
			
			return null;
		}
	}
	
	#region 星位
	/// <summary>
	/// 星位
	/// </summary>
	public class StarLevel
	{
		public int star;
		public float modfiy;

		public StarLevel()
		{}
	}
	#endregion
}
