/*
 * Builds a reward description from JSON text or a parsed dictionary. A missing numeric key gives
 * 0, and a missing or non-list array adds nothing. Items wrap their catalog template in an
 * ItemEntry. Resources and special souls become RuneConfig slots, hallow ids resolve to artifacts,
 * and hero entries create units. thisGodEquip and thisBaby point at the first artifact and the
 * first hero, or are null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using App.GameFlags;
using App.Inventory;
using Equipment;

namespace App.Babies
{
    /// 一份奖励. init 接受 JSON 文本或已解析的字典, 键都可省略:
    /// coin, diamond, exp, merit, repute, soul, unionCoin, yzCoin (数值);
    /// item / resource / specialSoul: [{"id","qtt"}] (道具 / 资源 / 英雄魂); hallow: [神器id]; hero: [{"id":roleId,"soul","star"}]
    public class RewardBundle
    {
        public int coin;
        public int diamand;
        public int exp;
        public int merit;
        public int repute;
        public int soul;
        public int unionCoin;
        public int yzCoin;
        public List<ItemSlot<ItemEntry>> itemList = new List<ItemSlot<ItemEntry>>();
        public List<ItemSlot<RuneConfig>> itemResourceList = new List<ItemSlot<RuneConfig>>();
        public List<ItemSlot<RuneConfig>> list_soul = new List<ItemSlot<RuneConfig>>();
        public List<Artifact> list_thisGodEquip = new List<Artifact>();
        public List<HeroData> list_thisBaby = new List<HeroData>();
        public Artifact thisGodEquip;
        public HeroData thisBaby;

        public void init(object data)
        {
            IDictionary dict = data as IDictionary;
            // Empty text, unparsable text, or data that is neither a string nor a dictionary
            // leaves every field unchanged.
            if (data is string)
            {
                string text = (string)data;
                dict = text == string.Empty ? null : ConfigReader.A(text) as IDictionary;
            }
            if (dict == null)
            {
                return;
            }
            coin = Num(dict, "coin");
            // The JSON key "diamond" is stored in the diamand field.
            diamand = Num(dict, "diamond");
            exp = Num(dict, "exp");
            merit = Num(dict, "merit");
            repute = Num(dict, "repute");
            soul = Num(dict, "soul");
            unionCoin = Num(dict, "unionCoin");
            yzCoin = Num(dict, "yzCoin");
            foreach (IDictionary e in List(dict, "item"))
            {
                ItemSlot<ItemEntry> slot = new ItemSlot<ItemEntry>();
                slot.uuID = Convert.ToInt32(e["id"]);
                slot.count = Convert.ToInt32(e["qtt"]);
                slot.item_data = new ItemEntry();
                // uuID doubles as the catalog item id used for the lookup.
                slot.item_data.SetItemRef(ItemCatalog.Instance.GetItem(slot.uuID));
                itemList.Add(slot);
            }
            foreach (IDictionary e in List(dict, "resource"))
            {
                itemResourceList.Add(Resource(Convert.ToInt32(e["id"]), Convert.ToInt32(e["qtt"])));
            }
            foreach (IDictionary e in List(dict, "specialSoul"))
            {
                list_soul.Add(Resource(Convert.ToInt32(e["id"]), Convert.ToInt32(e["qtt"])));
            }
            foreach (object id in List(dict, "hallow"))
            {
                list_thisGodEquip.Add(EquipRepository.Ins.GetArtifact(Convert.ToInt32(id)));
            }
            foreach (IDictionary e in List(dict, "hero"))
            {
                int star = Convert.ToInt32(e["star"]);
                HeroData hero = ServerSyncHandlers.CreateUnit(Convert.ToInt32(e["id"]), 0, 1, star);
                // extra records the soul count and star joined by "_"; for example, soul 30 and
                // star 2 give "30_2".
                hero.extra = Convert.ToInt32(e["soul"]).ToString() + "_" + star.ToString();
                list_thisBaby.Add(hero);
            }
            // Only the first artifact and the first hero are exposed singly; the full lists keep
            // the rest.
            thisGodEquip = list_thisGodEquip.Count > 0 ? list_thisGodEquip[0] : null;
            thisBaby = list_thisBaby.Count > 0 ? list_thisBaby[0] : null;
        }

        static ItemSlot<RuneConfig> Resource(int id, int count)
        {
            ItemSlot<RuneConfig> slot = new ItemSlot<RuneConfig>();
            slot.uuID = id;
            slot.count = count;
            slot.item_data = ItemCatalog.Instance.GetResource(id);
            return slot;
        }

        static int Num(IDictionary d, string key)
        {
            // A key that is present with a null value also gives 0, because Convert.ToInt32(null)
            // returns 0.
            return d.Contains(key) ? Convert.ToInt32(d[key]) : 0;
        }

        static IList List(IDictionary d, string key)
        {
            IList l = d.Contains(key) ? d[key] as IList : null;
            // Falls back to an empty list so the loops in init need no null checks.
            return l ?? new List<object>();
        }
    }
}
