/*
 * Plain data holders with no behaviour: a role property change with added and current values, an
 * empty slot type, the sprites and labels of one equipment slot view, and an item-with-count
 * material cost.
 */
using UnityEngine;
namespace Equipment
{
    public class PropertyChange
    {
        public Game.Core.RoleProperty prop_type;     // 属性类型 
        public float add_value;  // 加成值
        public float cur_value;  // 当前属性值     
    }
    public class ReservedSlot
    {
    }

    
    public class EquipSlotView
    {
        public UISprite equip_icon;
        public UISprite equip_bk;
        public UILabel first_prop;
        public UILabel sec_prop;
        public UILabel next_first_prop;
        public UILabel next_sec_prop;
        public UILabel first_prop_name;
        public UILabel sec_prop_name;
        public UILabel next_first_prop_name;
        public UILabel next_sec_prop_name;
    }

    public class MaterialCost
	{
		public MaterialItem  cailiao;
		public int count;
	}
}
