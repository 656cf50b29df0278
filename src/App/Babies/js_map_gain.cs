/*
 * Rewards from settling a level: currency counts plus lists of heroes, items, resources, souls,
 * artifacts and gained heroes. Because this is a struct, its lists are null until Init creates
 * them, and a copied value still shares the same list objects.
 */
using System.Collections.Generic;
using App.Inventory;
using Equipment;

namespace App.Babies
{
    // 关卡结算的收益
    public struct js_map_gain
    {
        public int fightLocalSort;
        public int coin;
        public int merit;
        public int repute;
        public int soul;
        public int unionCoin;
        public int yzCoin;
        public List<js_map_over_role_detail> battleHeroList;
        public List<ItemSlot<ItemEntry>> itemList;
        public List<ItemSlot<RuneConfig>> itemResourceList;
        public List<ItemSlot<RuneConfig>> list_soul;
        public List<Artifact> list_GodEquip;
        public List<HeroData> list_baby_get;

        /// <summary>
        /// Call this before adding anything. It replaces all six lists with new empty ones, so
        /// calling it again discards what they held.
        /// </summary>
        public void Init()
        {
            battleHeroList = new List<js_map_over_role_detail>();
            itemList = new List<ItemSlot<ItemEntry>>();
            itemResourceList = new List<ItemSlot<RuneConfig>>();
            list_soul = new List<ItemSlot<RuneConfig>>();
            list_GodEquip = new List<Artifact>();
            list_baby_get = new List<HeroData>();
        }
    }
}
