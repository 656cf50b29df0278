/*
 * Lazily created singleton that sorts shop entries by runtime type. A puts ShopItems in a
 * dictionary by id, MallInfo rows in list_mall and everything else in list_category. GetShopItem
 * reads the dictionary.
 */
using System.Collections.Generic;
using App.ServerConfig;

namespace App.GameFlags
{
	// 商城分类 (CategoryConfig)、充值项 (recharge) 和商品 (shop)
	public class CategoryManager
	{
		static CategoryManager ins;
		public static CategoryManager Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new CategoryManager();
				}
				return ins;
			}
		}
		public static CategoryManager Instance
		{
			get { return Ins; }
		}

		public List<CategoryEntry> list_category = new List<CategoryEntry>();
		public Dictionary<int, ShopItem> dic_shop_item = new Dictionary<int, ShopItem>();
		public List<MallInfo> list_mall = new List<MallInfo>();

		public void A(CategoryEntry entry)
		{
			// The ShopItem test runs first, so an entry that is both types is stored only by id,
			// replacing any item with that id.
			if (entry is ShopItem)
			{
				dic_shop_item[entry.id] = (ShopItem)entry;
			}
			else if (entry is MallInfo)
			{
				list_mall.Add((MallInfo)entry);
			}
			else
			{
				list_category.Add(entry);
			}
		}

		public ShopItem GetShopItem(int id)
		{
			ShopItem item;
			// Unknown ids yield the default value instead of throwing.
			dic_shop_item.TryGetValue(id, out item);
			return item;
		}

		// 每帧调用 (PlayerManager.mainFrameUpdate)
		public void A()
		{
		}
	}
}
