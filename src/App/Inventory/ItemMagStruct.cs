/*
 * Holds the item definitions and the tables used to look them up. ItemTemplate carries one
 * configured item. ParseFields turns its combined icon string and its comma-separated id list into
 * usable fields, and RewardContent builds its reward bundle from RewardDatabase on first read.
 * ItemEntry is a bag-side wrapper that points at a shared ItemTemplate through SetItemRef.
 * ItemCatalog is a lazily created singleton with two id-keyed tables, one of ItemTemplate and one
 * of RuneConfig; it refuses duplicate ids on insert and logs failed lookups. ItemTypes groups the
 * enums for resource ids, use conditions, categories, use effects and targets.
 */
using System;
using System.Collections.Generic;
using App.Babies;
using Battle;
using Equipment;
using UnityEngine;
using App.ServerConfig;


namespace App.Inventory
{
    /// <summary>
    /// Bag-side entry for one item. pack_type starts as it_item, and itemRef stays null until
    /// SetItemRef is called, so code that reads itemRef depends on that call having happened.
    /// </summary>
    public class ItemEntry
    {
        //数据
        public ItemKind pack_type;    //道具类型包裹
        public ItemTemplate itemRef;              //道具

        public ItemEntry()
        {
            pack_type = ItemKind.it_item;         
        }

        public void SetItemRef(ItemTemplate i)
        {
            itemRef = i;
        }

        /// <summary>
        /// Virtual key that returns the fixed value 10 here; a subclass can override it to give its
        /// kind a different value.
        /// </summary>
        public virtual int GetSortOrder()              //得到道具类型
        {
            return 10;
        }
    }

    /// <summary>
    /// One configured item. The fields above icon_atlas are filled from configuration; icon_atlas,
    /// icon_spriteName and list_productin are derived by ParseFields from icon and str_map.
    /// </summary>
    public class ItemTemplate
    {
        //服务器数据
        public int Id;                          //3 ID
        public String icon;                     //5 图标
        public String name;                     //6 名称
        public int quality;                     //7 物品品质
        public ItemTypes.UseType using_type;                //14 使用效果类型
        public float using_param;               //15 使用效果
        public ItemTypes.UseConditionType condition_type;            //16 使用条件类型
        public float limit_param;               //17 使用限制条件效果
        public String describe;                 //18 物品描述
        public bool is_visible;                 //19 可视                
        public int price;                       //26 价格
        public int reward_id;                   //27 道具奖励

        public String icon_atlas;               //解析后的atlas资源
        public String icon_spriteName;          //解析后资源

        public int is_can_use;                  //可以使用
        public int can_sale;                    //可以出售
        /// <summary>
        /// Defaults to 20 when nothing else is assigned.
        /// </summary>
        public int layer_count = 20;            //堆叠个数        

        /// <summary>
        /// Comma-separated integer list read by ParseFields. The default "0" yields an empty
        /// list_productin because zero entries are dropped.
        /// </summary>
        public String str_map = "0";

        public List<int> list_productin = new List<int>();

        /// <summary>
        /// Cache behind RewardContent. It stays null until the first read and is set back to null
        /// when the reward config is missing.
        /// </summary>
        private RewardBundle reward_Ref;

        public ItemTemplate()
        {    
        }

        /// <summary>
        /// On first read, builds the bundle from the RewardConfig found under reward_id, then
        /// returns the cached bundle. If no config exists it logs the item Id and returns null;
        /// because the cache is left null, the lookup repeats on every later read.
        /// </summary>
        public RewardBundle RewardContent
        {
            get
            {
                if (reward_Ref == null)
                {
                    reward_Ref = new RewardBundle();
                    RewardConfig temp = RewardDatabase.Ins.B(reward_id);
                    if (temp == null)
                    {
                        Debug.LogError("道具具体内容未配置 道具ID： " + Id);
                        reward_Ref = null;                        
                    }
                    else
                    {
                        reward_Ref.init(temp.reward);
                    }
                }
                
                return reward_Ref;
            }
        }

        /// <summary>
        /// Call after icon and str_map are set. icon is read as "atlas,sprite": exactly two comma
        /// parts fill icon_atlas and icon_spriteName. Any other count, such as no comma or three
        /// parts, sets both to empty and logs the item name.
        /// </summary>
        public void ParseFields()
        {
            string[] tempTupian = icon.Split(','); 
            if (tempTupian.Length == 2)
            {
                icon_atlas = tempTupian[0];
                icon_spriteName = tempTupian[1];
            }
            else
            {
                icon_atlas = String.Empty;
                icon_spriteName = String.Empty;
                Debug.Log("道具图标不对....."+name);
            }

            // Each token is converted to int and the nonzero ones are appended to whatever
            // list_productin already holds; for example, "3,0,7" adds 3 and 7. A token that is not
            // an integer, including the empty token in "3,,7", makes Convert.ToInt32 throw.
            foreach (var t in str_map.Split(','))
            {
                var typeTemp = Convert.ToInt32(t);
                if (typeTemp != 0) list_productin.Add(typeTemp);
            }
        }

        /// <summary>
        /// Lower-case alias that reads and writes the same Id field.
        /// </summary>
        public int id { get { return Id; } set { Id = value; } }
    }

    public class ItemPlaceholder
    {
        
        public ItemPlaceholder()
        {            
        }
    }

    /// <summary>
    /// Global registry of item templates and rune resources, each keyed by its own id. Entries are
    /// only added here, never replaced or removed.
    /// </summary>
    public class ItemCatalog
    {
        //全局        
        private Dictionary<int, ItemTemplate> dic_items;   //道具数据管理

        private Dictionary<int, RuneConfig> dic_atlas;   //道具资源字典表

        private static ItemCatalog m_instance;

        public ItemCatalog()
        {
            dic_items = new Dictionary<int, ItemTemplate>();
            dic_atlas = new Dictionary<int, RuneConfig>();
        }

        /// <summary>
        /// Created on first access and reused after that. The public constructor still allows
        /// separate instances that do not share these tables.
        /// </summary>
        public static ItemCatalog Instance
        {
            get {
                if (m_instance == null)
                {
                    m_instance = new ItemCatalog();
                }
                return m_instance;
            }
        }           

        /// <summary>
        /// Returns 0 on insert. A duplicate Id is logged and returns -1, and the earlier template
        /// stays in place.
        /// </summary>
        public int AddItem(ItemTemplate tempItem)
        {
            if (dic_items.ContainsKey(tempItem.Id))
            {
                Debug.LogError("error..... dic_items id is: " + tempItem.Id);
                return -1;
            }
            dic_items.Add(tempItem.Id,tempItem);
            return 0;
        }

        /// <summary>
        /// Returns null for an unknown id after logging it, so callers have to handle null.
        /// </summary>
        public ItemTemplate GetItem(int id)
        {
            ItemTemplate tempItem = null;
            dic_items.TryGetValue(id, out tempItem);
            if (tempItem == null)
            {
                Debug.LogError("查询道具出现错误..." + id);
            }
            return tempItem;
        }

        /// <summary>
        /// Works like AddItem but for RuneConfig keyed by its id field: it returns 0 on insert and
        /// -1 on a duplicate.
        /// </summary>
        public int AddResource(RuneConfig tempItem)
        {
            if (dic_atlas.ContainsKey(tempItem.id))
            {
                Debug.LogError("error..... dic_items");
                return -1;
            }
            dic_atlas.Add(tempItem.id, tempItem);
            return 0;
        }

        /// <summary>
        /// Returns the RuneConfig for id, or logs an error and returns null when it is absent.
        /// </summary>
        public RuneConfig GetResource(int id)
        {
            RuneConfig tempItem = null;
            dic_atlas.TryGetValue(id, out tempItem);
            if (tempItem == null)
            {
                Debug.LogError("查询道具资源出现错误...ID:  " + id);
            }
            return tempItem;
        }

    }

    public class ItemTypes
    {
        /// <summary>
        /// Values are explicit and fall into separate numeric blocks: 1 to 9, then 5000 to 5009,
        /// then the begin/end pairs 5010–5100 and 6000–6100.
        /// </summary>
        public enum ResourceItemId
        {
            //ginfo                       
            ii_none = 0,
            ii_coin        =   1,       //铜币
            ii_repute      =   2,       //威望
            ii_merit       =   3,       //功勋
            ii_diamond     =   4,       //钻石
            Sta            =   5,       //体制力
            ii_soul        =   6,       //元灵数
            Jnd            =   7,       //剑能点    
            ii_union_coin  =   8,       //帮贡贡献值
            ii_yz_coin     =   9,       //英鐽
            //resource_begin
            item_resource_begin_id  =   5000,    //item id的资源开始
            Ore2           =   5001,       //ore品质,柠檬色原石
            Ore3           =   5002,       //艾绿色原石
            Ore4           =   5003,       //青蓝色原石
            Ore5           =   5004,       //天蓝色原石
            ii_scroll_1    =   5005,       //淡黄
            ii_scroll_2    =   5006,       //白绿
            ii_scroll_3    =   5007,       //橙色
            ii_scroll_4    =   5008,       //火山色
            ii_scroll_5    =   5009,       //品红
            ii_resource_rune_begin = 5010,          
            ii_resource_rune_end = 5100,
            ii_resource_soul_id_begin = 6000,
            ii_resource_soul_id_end = 6100,
        }    
        
        public enum UseConditionType
        {
            //info
            iuc_none                = 0,
            MeLevel                 = 1,
            iuc_me_baby_lvl         = 2,
            iuc_skill_lvl           = 3,
            iuc_power               = 4,
            iuc_renown              = 5,
            iuc_exploit             = 6,
            iuc_diamond             = 7,
            iuc_job_ID              = 8,
            iuc_user_type           = 9,
            icu_baby_type           = 10,
        }

        /// <summary>
        /// Numbering skips 4, so a value of 4 matches no named member.
        /// </summary>
        public enum ItemCategory
        {
            //info
            Ore                     = 1,
            ic_rune                 = 2,
            ic_scroll               = 3,
            ic_spirit               = 5,
            ic_essence              = 6,
            ic_fushi                = 7,
            ic_huizhang             = 8,
        }

        /// <summary>
        /// Values are explicit, so listing Zawu (14) after Jnd (15) does not change either number;
        /// every value from 11 to 17 is used.
        /// </summary>
        public enum UseType
        {
            //info
            iut_none                = 0,
            iut_bigGift             = 1,
            iut_diamand             = 2,
            iut_coin                = 3,
            iut_power               = 4,
            iut_exp_card            = 5,
            iut_exp_ball            = 6,
            iut_hero_token          = 7,
            iut_merit               = 8,
            iut_skill_book          = 9,
            iut_scroll              = 10,
            Ore                     = 11,
            Qkl                     = 12,
            Zdhj                    = 13,
            Jnd                     = 15,
            Zawu                    = 14,
            Zhd                     = 16,
            Xlb                     = 17,
        }

        public enum TargetType
        {
            //info
            itt_none                = 0,
            TheMe                   = 1,
            itt_baby                = 2,
        }
    }
}
