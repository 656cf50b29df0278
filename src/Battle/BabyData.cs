/*
 * Shop row for a hero bought with souls; init looks soul_id up in ItemCatalog and stores the
 * result in refSoulData, so call it after the fields are set.
 */
using App.Inventory;

namespace Battle
{
	// TavernShop 表的一行: 用魂兑换的英雄
	public class BabyData
	{
		public int shopId;
		public int id;
		public int soul;
		public int soul_id;
		public int can_use_comSoul;
		public RuneConfig refSoulData;

		public void init()
		{
			refSoulData = ItemCatalog.Instance.GetResource(soul_id);
		}
	}
}
