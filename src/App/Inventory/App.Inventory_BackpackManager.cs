/*
 * Keeps the client's copy of the player's backpack in a singleton that is created on first access.
 * It holds one mixed slot list for items, equipment and rune resources, separate lists for skills
 * and runes, and the unlocked cell count. Contents arrive from server init messages and the rune
 * sync, and change through the add, set, consume and remove methods. The consume, restore, remove
 * and rune-sync methods dispatch PACK_UPDATE, but the add, set and replace methods do not. Server
 * requests go through RequestApi, often after the loading indicator starts, and the static and
 * instance result handlers stop it, apply the reply and show notices chosen by error code.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;
using Equipment;
using App.Babies;
using Attributes;
using App.GameFlags;
using BattleModel;
using App.ServerConfig;
using AiOrders;

// 道具相关
namespace App.Inventory 
{
	public class BackpackManager
	{
		private static BackpackManager instance;

		/// <summary>
		/// Mixed list: plain items (it_item), EquipData equipment (it_equip) and RuneItem resources
		/// (it_resource) share it, so each scan checks item_data.pack_type before casting.
		/// </summary>
		public List<ItemSlot<ItemEntry>> list_items = new List<ItemSlot<ItemEntry>>();
		public List<ItemSlot<Attributes.SkillData>> list_skills = new List<ItemSlot<Attributes.SkillData>>();
		public List<ItemSlot<RuneItem>> list_rune = new List<ItemSlot<RuneItem>>();

		public int maxPageCount = 5; 		// 最大页数
		public int curPageCount;			// 当前页数
		public int onePageCellCount = 20;	// 每页格子数
		/// <summary>
		/// Unlocked cell total. SetCellCount and UpdateCellCount replace it from server replies,
		/// and GetExpandCost and ExpandPackCells start from it.
		/// </summary>
		public int curCellCount = 31;		// 当前格子数

		public int qkl_id = 1081; // Q卡类物品
		public int com_soul_id = 6000; // 战魂ID
		public int item_fight_cor = 1091; // 征战徽章
		public int xlb_item_id = 1092; // 修炼币
		public int zhd_item_id = 1101; // 战魂道具
		

		/// <summary>
		/// Target object and method name for the SendMessage call made after a successful use in
		/// OnUseItemResult; both must be set for that call to happen.
		/// </summary>
		public GameObject UseCard_Obj;
		public string UseCard_Str = string.Empty;

		/// <summary>
		/// Set only by SetCellCount after the init reply and cleared by Reset.
		/// </summary>
		public bool is_init;

		public static BackpackManager Instance
		{
			get
			{
				// Every static result handler below reaches this same lazily created instance.
				if (instance == null)
					instance = new BackpackManager();
				return instance;
			}
		}

		public void RegisterPlaceholder()
		{

		}

		public int GetMinimumCount ()
		{
			return 1;
		}

		public void Reset()
		{
			// Clears only the init flag and the item list; skills, runes and the cell count keep
			// their values.
			is_init = false;
			list_items.Clear ();
		}

		public int GetMaxCapacity ()
		{
			return 100;
		}

		public List<ItemSlot<ItemEntry>> GetSpecialItems()
		{
			List<ItemSlot<ItemEntry>> list = new List<ItemSlot<ItemEntry>> ();

			// Collects it_item slots whose template Id is 12 in backpack order; CountSpecialItems
			// sums their counts.
			for (int i = 0, max = list_items.Count; i < max; ++i)
			{
				ItemSlot<ItemEntry> item_data = list_items[i];
				if (item_data.item_data.pack_type == ItemKind.it_item && item_data.item_data.itemRef.Id == 12)
				{
					list.Add(item_data);
				}
			}

			return list;
		}

		public int CountFightCoreItems ()
		{
			int max = list_items.Count;
			int result = 0;

			// Sums over every it_item slot with the item_fight_cor template, so several stacks add
			// up.
			for (int i = 0; i < max; ++i)
			{
				ItemSlot<ItemEntry> item_data = list_items[i];
				if (item_data.item_data.pack_type == ItemKind.it_item && item_data.item_data.itemRef.Id == item_fight_cor)
				{
					result += item_data.count;
				}
			}

			return result;
		}

		public int CountSpecialItems()
		{
			int total = 0;
			List<ItemSlot<ItemEntry>> list = GetSpecialItems ();
			for (int i = 0, imax = list.Count; i<imax; ++i)
			{
				ItemSlot<ItemEntry> item_data = list[i];
				total += item_data.count;
			}

			return total;
		}


		public int CountXlbItem () 
		{
			int count = 0;
			// Unlike CountFightCoreItems, this ignores pack_type and returns the count of the
			// first slot whose template matches xlb_item_id rather than a sum; it returns 0 when
			// there is none.
			for (int i = 0, max = list_items.Count; i < max; ++i)
			{
				ItemSlot<ItemEntry> item_data = list_items[i];
				if (item_data.item_data.itemRef.Id == xlb_item_id)
				{
					return item_data.count;
				}
			}

			return count;
		}


		public int GetPlayerStat(int id)
		{
			// Both lookups read the player's resource store, not the backpack list.
			return PlayerManager.Ins.theMe.GetResource (id);
		}

		public int GetPlayerValue(int id)
		{
			return PlayerManager.Ins.theMe.GetResourceValue (id);
		}

		public int GetDefaultPageNumber()
		{
			return 1;
		}

		public void ConsumeQkl(int count)
		{
			// Goes through ConsumeItem, so qkl_id is matched against slot uuIDs, which
			// AddStackById sets to the template id.
			this.ConsumeItem (qkl_id, count);
		}

		public int GetExpandCost (int count)
		{
			// A zero or negative count logs an error and returns the sentinel 99999999 instead of
			// a total.
			if (count <= 0)
			{
				Debug.LogError ("开背包格子数量错误：　" + count);
				return 99999999;
			}
			ShopConfig xx = ConfigHub.Ins.a (7) as ShopConfig; //包
			int total_cost = 0;

			// Each new cell is priced by the page it falls on: page = index / page_have + 1. With
			// curCellCount 39, count 2 and page_have 20, cell 39 costs page 2's price and cell 40
			// costs page 3's price.
			for (int i = curCellCount; i < curCellCount + count; i++)
			{
				int page = ( i / xx.itemPackCfg.page_have ) + 1;
				ItemPackPage item2 = xx.itemPackCfg.A(page);
				// A page missing from the shop config aborts the whole sum with the sentinel, even
				// if earlier cells were already priced.
				if (item2 == null)
				{
					
					Debug.LogError ("背包页数错误：　" + page);
					return 99999999;
				}
				
				int cost = item2.price;
				total_cost += cost;
			}
			 
			return total_cost;
		}

		public bool HasEquipment ()
		{
			for (int i = 0, imax = list_items.Count; i < imax; ++i)
			{
				ItemSlot<ItemEntry> item_data = list_items[i];
				if (item_data.item_data.pack_type == ItemKind.it_equip)
				{
					return true;
				}
			}
			
			return false;
		}

		public void InitItemFromNet(item_net_init_msg iim)
		{
			// 创建对象
			ItemEntry item = new ItemEntry ();

			// An unknown template is logged and skipped, and a count of 0 or less is dropped
			// silently. Nothing is merged with an existing uuid, so a repeated message adds a
			// second slot.
			ItemTemplate itemRef = ItemCatalog.Instance.GetItem (iim.itemID);
			if (itemRef == null)
			{
				Debug.LogError ("初始化道具背包错误，道具ID： " + iim.itemID);
				return;
			}

			item.SetItemRef (itemRef);

			ItemSlot<ItemEntry> item_data = new ItemSlot<ItemEntry> ();
			item_data.count = iim.count;
			if (item_data.count <= 0)
				return;
			item_data.uuID = iim.uuid;
			item_data.item_data = item;

			list_items.Add (item_data);
		}

		public void SyncRuneResources()
		{
			Dictionary<int, int> dic = PlayerManager.Ins.theMe._Resource.dic_rune;
			// Mirrors dic_rune into list_items. A value of 0 or less removes the resource slot. A
			// positive value overwrites that slot's count or appends a new RuneItem slot whose
			// uuID stays 0.
			foreach (KeyValuePair<int,int> itemSplited in dic)
			{
				if (itemSplited.Value <= 0)
				{
					ItemSlot<ItemEntry> item = this.FindResourceSlot(itemSplited.Key);
					if (item != null)
					{
						this.list_items.Remove (item);
					}
				}
				else
				{
					int id = itemSplited.Key;
					ItemSlot<ItemEntry> item = this.FindResourceSlot(id);
					if (item != null)
					{
						item.count = itemSplited.Value;
					}
					else
					{
						ItemSlot<ItemEntry> item_data = new ItemSlot<ItemEntry>();
						item_data.count = itemSplited.Value;
						RuneItem item_rune = new RuneItem();
						item_rune.itemRef = ItemCatalog.Instance.GetResource(id);
						item_data.item_data = item_rune;

						this.list_items.Add(item_data);
					}
				}
			}

			// One PACK_UPDATE after the whole sync, not one per entry.
			GameEvents.Dispatch (GameEvents.PACK_UPDATE);
		}

		public ItemSlot<ItemEntry> FindResourceSlot(int id)
		{
			for (int i = 0, imax = this.list_items.Count; i < imax; ++i)
			{
				ItemSlot<ItemEntry> item = this.list_items[i];
				// Only resource slots are cast to RuneItem, so a plain item with the same template
				// id is never returned.
				if (item.item_data.pack_type == ItemKind.it_resource)
				{
					RuneItem item_rune = item.item_data as RuneItem;
					if (item_rune.itemRef.Id == id)
					{
						return item;
					}
				}
			}
			
			return null;
		}


		public ItemSlot<Equipment.EquipUpgradeInfo> FindCardSlot(int id)
		{
			return null;
		}

		public ItemSlot<ItemEntry> FindItemByUuid(int uuid)
		{
			ItemSlot<ItemEntry> result = null;
			// Null slots and everything except it_item are skipped, so equipment and resources
			// can't be found by uuid; the first match wins.
			foreach (ItemSlot<ItemEntry> item_data in list_items)
			{
				if (item_data == null)
					continue;

				if (item_data.item_data.pack_type != ItemKind.it_item)
					continue;

				if (item_data.uuID == uuid)
				{
					result = item_data;
					break;
				}
			}

			return result;
		}
		
		public int GetCountByUuid (int uuid)
		{
			ItemSlot<ItemEntry> item_data = FindItemByUuid(uuid);
			if (item_data != null)
				return item_data.count;

			return 0;
		}

		public int GetSoulValue (int soul_id)
		{
			// Every id below 10 collapses to 0 before the summon config lookup.
			if (soul_id < 10) // 非不同物品的战魂
			{
				soul_id = 0;
			}

			Battle.BabyData bb = BabySummonConfig.Ins.b (soul_id);
			
			if (bb != null)
			{
				int baby_id = bb.id;
				
				// The value comes from the baby found by the config entry's id; a missing config
				// entry logs an error and returns 0.
				HeroData baby = BabyPackManager.Ins.FindBabyByRealId (baby_id);
				return baby.soul;
			}

			Debug.LogError ("战魂ID 配置错误：　" + soul_id);
			return 0;
		}

		public void ConsumeItem (int id, int count)
		{
			// The id is matched against slot uuIDs. A stack at 0 or below is removed, and
			// PACK_UPDATE fires even when no slot matched.
			ItemSlot<ItemEntry> item_data = FindItemByUuid (id);
			if (item_data != null)
			{
				item_data.count -= count;

				if (item_data.count <= 0)
					list_items.Remove (item_data);
			}

			GameEvents.Dispatch (GameEvents.PACK_UPDATE);
		}

		public void ConsumeFoods (List<FoodStack> useCardList)
		{
			for (int i = 0, imax = useCardList.Count; i < imax; ++i)
			{
				FoodStack fo = useCardList[i];

				// The food's template Id serves as the uuid key, matching how AddStackById stores
				// slots. Each entry is applied in turn and the event fires once at the end.
				ItemSlot<ItemEntry> item_data = FindItemByUuid (fo.food.itemRef.Id);
				int count = fo.count;

				if (item_data != null)
				{
					item_data.count -= count;

					if (item_data.count <= 0)
						list_items.Remove (item_data);
				}
				else
				{
					Debug.LogError ("使用道具错误： " + useCardList);
				}
			}

			GameEvents.Dispatch (GameEvents.PACK_UPDATE);
		}

		// 恢复
		public void RestoreFoods(List<FoodStack> useCardList)
		{
			for (int i = 0, imax = useCardList.Count; i < imax; ++i)
			{
				FoodStack fo = useCardList[i];
				
				// Mirror of ConsumeFoods. A stack that was fully consumed and removed is rebuilt
				// from the stored food entry, with uuID left at its default of 0.
				ItemSlot<ItemEntry> item_data = FindItemByUuid (fo.food.itemRef.Id);
				int count = fo.count;
				
				if (item_data != null)
				{
					item_data.count += count;
				}
				else
				{
					Debug.LogError ("恢复使用道具错误： " + fo.food.itemRef.Id);
					ItemSlot<ItemEntry> item_data2 = new ItemSlot<ItemEntry>();
					item_data2.count = fo.count;
					item_data2.item_data = fo.food;
					
					list_items.Add(item_data2);
				}
			}
			
			GameEvents.Dispatch (GameEvents.PACK_UPDATE);
		}


		// item_data为副本
		public void AddItemSlot (ItemSlot<ItemEntry> item_data)
		{
			// Adds to an existing it_item stack with the same uuID. Otherwise the passed object
			// itself goes into the list, so later changes to it show in the backpack.
			ItemSlot<ItemEntry> i = FindItemByUuid (item_data.uuID);
			if (i != null)
			{
				i.count += item_data.count;
			}
			else
			{
				list_items.Add (item_data);
			}
        }

		// item_data为副本
		public void SetItemSlot (ItemSlot<ItemEntry> item_data)
		{
			// A count of 0 means delete. Any other value, including a negative one, overwrites the
			// stored count or inserts the passed object. Example: a stored stack of 5 and an
			// incoming count of 2 leaves 2, not 7.
			if (item_data.count == 0)
			{
				ItemSlot<ItemEntry> i = FindItemByUuid (item_data.uuID);
				if (i != null)
				{
					list_items.Remove (i);
				}
			} 
			else
			{
				ItemSlot<ItemEntry> i = FindItemByUuid (item_data.uuID);
				if (i != null)
				{
					i.count = item_data.count;
				}
				else
				{
					list_items.Add (item_data);
				}
			}
		}

		public void AddStackById(int id, int count)
		{
			ItemTemplate itemRef = ItemCatalog.Instance.GetItem (id);
			ItemEntry item = new ItemEntry ();
			item.itemRef = itemRef;

			ItemSlot<ItemEntry> item_data = new ItemSlot<ItemEntry> ();
			item_data.count = count;
			// The template id doubles as the uuID, so FindItemByUuid called with the template id
			// finds this stack.
			item_data.uuID = id;
			item_data.item_data = item;

			// Absolute update through SetItemSlot; AddStackByIdInternal differs only in adding to
			// the existing count through AddItemSlot.
			this.SetItemSlot (item_data);
		}

		public void AddStackByIdInternal(int id, int count)
		{
			ItemTemplate itemRef = ItemCatalog.Instance.GetItem (id);
			ItemEntry item = new ItemEntry ();
			item.itemRef = itemRef;

			ItemSlot<ItemEntry> item_data = new ItemSlot<ItemEntry> ();
			item_data.count = count;
			item_data.uuID = id;
			item_data.item_data = item;
			
			this.AddItemSlot (item_data);
		}

		public void ReplaceEquip(EquipData item) // 添加装备到背包
		{
			// An older object for the same uuid is removed by reference before the new one is
			// appended. The new slot keeps its default count and uuID.
			EquipData t = FindEquipByUuid (item.uuid);
			
			if (t != null)
			{
				for (int i=0, max = list_items.Count; i < max; ++i)
				{
					ItemSlot<ItemEntry> item_data = list_items[i];
					if (item_data.item_data == t)// 引用
					{
						list_items.Remove(item_data);
						break;
					}
				}
			}
	
			ItemSlot<ItemEntry> item_data2 = new ItemSlot<ItemEntry> ();
			item_data2.item_data = item;
			list_items.Add (item_data2);
        }

		public void RemoveAllEquips()
		{
			// Collects first and removes in a second pass, so the list isn't changed while it is
			// being indexed.
			List<ItemSlot<ItemEntry>> has = new List<ItemSlot<ItemEntry>> ();
			for (int i = 0, imax = list_items.Count; i < imax; ++i)
			{
				ItemSlot<ItemEntry> item_data = list_items[i];

				if (item_data.item_data.pack_type != ItemKind.it_equip)
					continue;

				has.Add (item_data);
			}

			for (int i = 0, imax = has.Count; i < imax; ++i)
			{
				ItemSlot<ItemEntry> item_data = has[i];
				list_items.Remove (item_data);
			}
		}

		// 从背包中删除装备
		public void RemoveEquip(EquipData item)
		{
			for (int i=0, max = list_items.Count; i < max; ++i)
			{
				ItemSlot<ItemEntry> item_data = list_items[i];
				
				// Matches by reference. The break right after Remove stops the loop before it can
				// index past the shortened list, since max was read before the removal.
				if (item_data.item_data == item)// 引用
				{
					list_items.Remove(item_data);
					break;
				}
			}

			GameEvents.Dispatch (GameEvents.PACK_UPDATE);
		}

		// 从背包中删除装备s
		public void RemoveEquips(List<EquipData> itemLst)
		{
			for (int i = 0, imax = itemLst.Count; i < imax; ++i)
			{
				EquipData item = itemLst[i];

				// max is re-read on each outer pass so earlier removals are accounted for, and the
				// break removes each piece at most once.
				for (int j=0, max = list_items.Count; j < max; ++j)
				{
					ItemSlot<ItemEntry> item_data = list_items[j];

					if (item_data.item_data.pack_type != ItemKind.it_equip)
						continue;
					
					EquipData target = item_data.item_data as EquipData;

					if (target == item)// 引用
					{
						list_items.Remove(item_data);
						break;
					}
				}
			}

			GameEvents.Dispatch (GameEvents.PACK_UPDATE);
		}

		public EquipData FindEquipByUuid(string name) // 获取背包中的一件指定装备
		{
			// Linear scan over equipment slots by string uuid; returns null when nothing matches.
			for (int i = 0, max = list_items.Count; i < max; ++i)
			{
				ItemSlot<ItemEntry> item_data = list_items[i];

				if (item_data.item_data.pack_type != ItemKind.it_equip)
					continue;
				
				EquipData cx = item_data.item_data as EquipData;
				if (cx.uuid == name)
				{
					return cx;
				}
			}
			return null;
		}

		public List<EquipData> GetAllEquips() // 获取所有装备
		{
			List<EquipData> itemLst = new List<EquipData> ();

			for (int i = 0, max = list_items.Count; i < max; ++i)
			{
				ItemSlot<ItemEntry> item_data = list_items[i];
				if (item_data.item_data.pack_type != ItemKind.it_equip)
				{
					continue;
				}
				
				EquipData cx = item_data.item_data as EquipData;
				itemLst.Add(cx);
			}

			return itemLst;
		}

        public List<EquipData> GetUnequippedEquips() // 获取未装备的所有装备
        {
            List<EquipData> itemLst = new List<EquipData>();

            for (int i = 0, max = list_items.Count; i < max; ++i)
            {
                ItemSlot<ItemEntry> item_data = list_items[i];
                if (item_data.item_data.pack_type != ItemKind.it_equip)
                {
                    continue;
                }

                EquipData cx = item_data.item_data as EquipData;
                // Pieces with is_on set are left out.
                if (!cx.is_on)
                {
                    itemLst.Add(cx);
                }
            }

            return itemLst;
        }

        public List<EquipData> GetMatchingEquips(List<MaterialCost> needCai) // 通过材料获取装备
        {
            List<EquipData> outLst = new List<EquipData>();

            List<EquipData> lst = GetUnequippedEquips();

            int lstMax = lst.Count;

            int needCount = needCai.Count;
            // For each unequipped piece, any material whose cailiao id equals the piece's
            // dataRef.id selects it. ContainsEquip stops a second material with the same id from
            // adding the piece twice. Output follows backpack order.
            for (int j = 0; j < lstMax; j++)
            {
                EquipData cx = lst[j];

                for (int i = 0; i < needCount; i++)
                {
                    MaterialCost cai = needCai[i];
                    int caiType = cai.cailiao.id;
                    if (caiType == cx.dataRef.id && !ContainsEquip(outLst, cx))
                    {
                        outLst.Add(cx);
                    }
                }
            }


            return outLst;
        }

        public List<EquipData> GetMatchingEquips(MaterialCost needCai) // 通过材料获取装备
        {
            List<EquipData> outLst = new List<EquipData>();

            List<EquipData> lst = GetUnequippedEquips();

            for (int i = 0, max = lst.Count; i < max; ++i)
            {
                EquipData cx = lst[i];

                // Single-material form; each piece is visited once, so no duplicate check is
                // needed.
                if (cx.dataRef.id == needCai.cailiao.id)
                {
                    outLst.Add(cx);
                }
            }
            return outLst;
        }

        // 用另一个对象替换背包里的一个对象
        public void ReplaceEquipReference(EquipData oldItem, EquipData newItem)
        {
			for (int i = 0, imax = list_items.Count; i < imax; ++i)
			{
				ItemSlot<ItemEntry> item_data = list_items[i];

				if (item_data.item_data.pack_type != ItemKind.it_equip)
					continue;

				EquipData cx = item_data.item_data as EquipData;

				// Swaps the payload in place, so the slot keeps its position, uuID and count. Only
				// the first slot holding oldItem changes, and no event fires.
				if (cx == oldItem)
				{
					item_data.item_data = newItem;
					break;
				}
			}
        }


        /// <summary>
        /// Compares references, not uuids or data.
        /// </summary>
        private bool ContainsEquip(List<EquipData> needCai, EquipData item)
        {
            for (int i = 0, max = needCai.Count; i < max; ++i)
            {
                EquipData cx = needCai[i];
                if (cx == item)
                {
                    return true;
                }
            }

            return false;
        }



		// 通过建筑找到需要的材料
		public List<EquipData> GetEquipsByParts(AiOrders.Heraldry building)
		{
			List<EquipData> rwdList = new List<EquipData>();
			Equipment.HeraldrySet res = building.refData;
			List<int> cailiaoList = res.list_parts;

			// Matches dataRef.real_id rather than dataRef.id and doesn't skip pieces with is_on
			// set. The inner break adds each piece once even if it matches several parts.
			for (int i = 0, imax = list_items.Count; i < imax; ++i)
			{
				ItemSlot<ItemEntry> item_data = list_items[i];
				
				if (item_data.item_data.pack_type != ItemKind.it_equip)
					continue;
				
				EquipData cx = item_data.item_data as EquipData;

				for (int k = 0, kmax = cailiaoList.Count; k < kmax; ++k)
				{
					int needCailiao = cailiaoList[k];
					if (needCailiao == cx.dataRef.real_id)
					{
						rwdList.Add(cx);
						break;
					}
				}
            }

			return rwdList;
		}

        public void InitSkillFromNet(item_skill_net_init_msg iis)
        {
            Attributes.SkillData skill_data = ConfigManager.Ins.A(iis.skillID);
            skill_data = Equipment.ServerSyncHandlers.CloneSkill(skill_data, 1, 1);
            // The server uuid is written onto the object returned by CloneSkill, and the same uuid
            // keys the slot for FindSkillSlot.
            skill_data.uuid = iis.uuid;
            ItemSlot<Attributes.SkillData> data_item = new ItemSlot<Attributes.SkillData>();
            data_item.count = iis.count;
            data_item.uuID = iis.uuid;
            data_item.item_data = skill_data;

            list_skills.Add(data_item);
        }

        public ItemSlot<Attributes.SkillData> FindSkillSlot(int uuid)
        {
            ItemSlot<Attributes.SkillData> data_item = null;

            foreach (ItemSlot<Attributes.SkillData> item_data in list_skills)
            {
                if (item_data.uuID == uuid)
                {
                    data_item = item_data;
                    break;
                }
            }

            return data_item;
        }


        public void RemoveSkill(int uuid)
        {
            // With no match, null is passed to Remove, which removes nothing unless the list holds
            // a null entry.
            ItemSlot<Attributes.SkillData> skill_data_item = this.FindSkillSlot(uuid);
            this.list_skills.Remove(skill_data_item);
        }

		public void Refresh()
		{
		}

        public ItemSlot<RuneItem> FindRuneSlot(int id) 
        {
			// Searches list_rune by template id; this list is separate from the resource slots
			// kept in list_items.
			for (int i = 0; i < list_rune.Count; ++i)
			{
				ItemSlot<RuneItem> item = list_rune[i];
				if (item.item_data.itemRef.Id == id)
				{
					return item;
				}
			}

			return null;
		}

        // NEW API

        // 请求背包初始化
        public void OpenPack()
        {
			RequestApi.InitPackage ();
        }

		// 请求增加背包格子
		public void ExpandPackCells(int count)
		{
			Loading.Ins.StartLoading ();
			// Sends the desired total, not the increment: with 31 cells and count 5 the request
			// carries 36. OnExpandResult parses command.P as the new total and stops the loading
			// started here.
			RequestApi.ExtendPackage (curCellCount + count);
		}

		// 请求开启背包格子
		public void RequestUse (int id, int count)
		{
			// Forwards straight to the sell request without starting the loading indicator.
			RequestApi.SellPackageItem (id, count);
		}

		// 请求使用道具
		public void RequestEquip (string uuid)
		{
			RequestApi.SellHallow (uuid);
		}

		// 请求出售道具、装备
		public void RequestUnequip(int id, int count)
		{
			RequestApi.SellResource (id, count);
		}

        // 请求背包初始化回应
        public void SetCellCount(int count)
        {
            // Init reply: takes the server's count as it is and marks the backpack initialised; no
            // event is dispatched.
            curCellCount = count;
            is_init = true;
        }

        // 请求打开背包回应
        public void UpdateCellCount(int count)
        {
            int addCount = count - curCellCount;
            // Overwrites the total, then notifies both pack and account listeners.
            curCellCount = count;
            GameEvents.Dispatch (GameEvents.PACK_UPDATE);
            GameEvents.Dispatch (GameEvents.ME_ACC_UPDATE);
        }

        // 请求出售回应
        public void ShowBuyPrice(int id, int count)
        {
			ItemTemplate item2 = ItemCatalog.Instance.GetItem(id);

			// Total is the template price times count. Example: price 50 and count 3 give 150 as
			// the DT62 parameter.
			int kblp = item2.price;
			kblp *= count;

			GameEvents.Dispatch (GameEvents.ME_ACC_UPDATE);
			
			{
				string[] paramList = new string[] { string.Empty };
				paramList [0] = kblp.ToString();
				NoticeMsg.Ins.CallNoticeMsg2Prefab("DT62", paramList);
			}

            Loading.Ins.StopLoading();
        }
        
        // 请求使用道具回应
        public void OnUseItemResult(int err, IDictionary msgDataDic, ServerRequest command)
        {
            Loading.Ins.StopLoading();

            if (err == 0)
            {
                // command.P is parsed as id,count, which drives ShowGainNotice before the UseCard
                // callback runs. This SendMessage uses the default options, so Unity logs an error
                // if no component receives it.
                string useStr = command.P;

                string[] useList = useStr.Split(',');
                int id = Convert.ToInt32(useList[0]);
                int count = Convert.ToInt32(useList[1]);

                ItemUseDispatcher.Instance.ShowGainNotice(id, count);

                if (UseCard_Obj != null && UseCard_Str != string.Empty)
                    UseCard_Obj.SendMessage(UseCard_Str);
            }
            else
            {
				Debug.LogError ("道具使用错误");
                // Codes 1 to 4 each show their own notice; any other code is only logged.
                switch (err)
                {
                    case 1:
					{
						NoticeMsg.Ins.CallNoticeMsg1Prefab("EF6");
					}
                        break;

                    case 2:
					 {
						NoticeMsg.Ins.CallNoticeMsg1Prefab("EF7");
                    }
                    break;

                    case 3:
					{
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("EF8");
                    }
                        break;

                    case 4:
					{
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("EF9");
                    }
                        break;
                }
            }
        }

        // 请求打开道具恢复回应
        public void OnRewardResult(int err, IDictionary msgDataDic, ServerRequest command)
        {
            if (err == 0)
            {
                // 获取到恢复的道具
                object rwd = msgDataDic ["rwd"];
                // The rwd entry is parsed into a RewardBundle and shown as one combined notice.
                // This method doesn't stop loading; HandleRewardResponse does.
                RewardBundle rewardItem = ServerSyncHandlers.ParseBattleResult (rwd);
                
                ItemUseDispatcher.Instance.ShowRewardNotice(rewardItem);
            }
			else
			{
				switch (err)
				{
				case 1:
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab("EF6");
				}
					break;
				}
			}
        }

        // 请求出售装备回应
        public void OnSellResult(int err, IDictionary msgDataDic, ServerRequest command)
        {
            Loading.Ins.StopLoading();

            if (err == 0)
            {
                // command.P holds the equipment uuid. The piece is looked up and its A() value
                // read before RemoveEquip takes it out, because the lookup finds nothing after
                // removal.
                string uid = command.P;
                EquipData itemBody = FindEquipByUuid (uid);
                int kbLp = itemBody.A ();
                RemoveEquip (itemBody);
                if (HeraldryEquipManager.Instance.CB_Obj != null && HeraldryEquipManager.Instance.CallbackFunction != string.Empty)
                {
                    // DontRequireReceiver means a target without that method is silently ignored.
                    HeraldryEquipManager.Instance.CB_Obj.SendMessage(HeraldryEquipManager.Instance.CallbackFunction, SendMessageOptions.DontRequireReceiver);
                }
				
				{
					string[] paramList = new string[] { string.Empty };
					paramList [0] = kbLp.ToString();
					NoticeMsg.Ins.CallNoticeMsg2Prefab("DT62", paramList);
				}

				Loading.Ins.StopLoading();
            }
            else
            {
                switch (err)
                {
                    case 1:
					{
						NoticeMsg.Ins.CallNoticeMsg1Prefab("HC8");
					}
                        break;

                    case 2:
					{
						NoticeMsg.Ins.CallNoticeMsg1Prefab("HC9");
					}
                        break;
                }
            }
        }

        // 请求出售回应
        public void OnPriceResult(int err, IDictionary msgDataDic, ServerRequest command)
        {
            Loading.Ins.StopLoading();

            if (err == 0)
            {
                // command.P is sid,count, and the price comes from the resource config rather than
                // the item template. Example: price 10 and count 4 show " x40".
                string[] itemStr = command.P.Split (',');
				int sid = int.Parse (itemStr [0]);
				int count = int.Parse (itemStr [1]);

				RuneConfig item2 = ItemCatalog.Instance.GetResource (sid);
				
				int kbLp = item2.price * count;

				string[] paramList = new string[] { string.Empty };
				paramList [0] = " x" + kbLp.ToString();
				NoticeMsg.Ins.CallNoticeMsg2Prefab ("DT62", paramList);
            }
            else
            {
                switch (err)
                {
                    case 1:
					{
						NoticeMsg.Ins.CallNoticeMsg1Prefab("PC5");
					}
                        break;
                }
            }
        }

        // 请求初始化背包信息回应
        public static void OnInitResult(int err, IDictionary msgDataDic, ServerRequest command)
        {
            Loading.Ins.StopLoading();

            if (err == 0)
            {
                Debug.Log("背包初始化成功");
				// packageCount becomes the cell total through the shared instance.
				int count = Convert.ToInt32(msgDataDic["packageCount"]);
				Instance.SetCellCount(count);
            }
            else
            {
                switch (err)
                {
                    case 1:
					{
						NoticeMsg.Ins.CallNoticeMsg1Prefab("PC1");
					}
                        break;
                }
            }
        }

        // 请求背包开启回应
        public static void OnExpandResult(int err, IDictionary msgDataDic,  ServerRequest command)
        {
            Loading.Ins.StopLoading();

            if (err == 0)
            {
                string count = command.P;
                // command.P is taken as the new cell total; int.Parse throws on a non-numeric
                // value.
                int cc = int.Parse(count);

                Instance.UpdateCellCount(cc);
                Debug.Log("背包格子增加成功");
            }
            else
            {
                switch (err)
                {
                    case 1:
					{
						NoticeMsg.Ins.CallNoticeMsg1Prefab("PC2");
					}
                        break;

                    case 2:
					{
						NoticeMsg.Ins.CallNoticeMsg1Prefab("PC3");
					}
                        break;

                    case 3:
					{
						NoticeMsg.Ins.CallNoticeMsg1Prefab("PC4");
					}
                        break;
                }
            }
        }

        // 请求出售回应
        public static void OnSellItemResult(int err, IDictionary msgDataDic,  ServerRequest command)
        {
            Loading.Ins.StopLoading();

            if (err == 0)
            {
                string[] cn = command.P.Split(',');
				// The price notice appears only when P splits into exactly two parts; success is
				// logged either way.
				if (cn.Length == 2)
				{
                	int id = int.Parse(cn[0]);
                	int count = int.Parse(cn[1]);
                	Instance.ShowBuyPrice(id, count);
				}
                Debug.Log("出售成功");
            }
            else
            {
                switch (err)
                {
                    case 1:
					{
						NoticeMsg.Ins.CallNoticeMsg1Prefab("PC5");
					}
                        break;

                    case 2:
					{
						NoticeMsg.Ins.CallNoticeMsg1Prefab("PC6");
					}
                        break;
                }
            }
        }

        // 请求出售装备回应
        public static void HandleSellResponse(int err, IDictionary msgDataDic,  ServerRequest command)
        {
            // Each static Handle wrapper stops loading and then forwards to the instance handler,
            // several of which stop it again.
            Loading.Ins.StopLoading();

            Instance.OnSellResult(err, msgDataDic, command);
        }

        // 请求出售装备回应
        public static void HandlePriceResponse(int err, IDictionary msgDataDic,  ServerRequest command)
        {
            Loading.Ins.StopLoading();
            
            Instance.OnPriceResult(err, msgDataDic, command);
        }

        public static void HandleUseResponse(int err, IDictionary msgDataDic,  ServerRequest command)
        {
            Loading.Ins.StopLoading();
            
            Instance.OnUseItemResult(err, msgDataDic, command);
        }

        public static void HandleRewardResponse(int err, IDictionary msgDataDic,  ServerRequest command)
        {
            Loading.Ins.StopLoading();
            
            Instance.OnRewardResult(err, msgDataDic, command);
        }
	}
}
