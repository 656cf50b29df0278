using UnityEngine;

namespace App.Babies
{
    // 按住物品/英雄/神器图标时弹出说明, 松开时关闭
    public class ItemPressHandler
    {
        static ItemPressHandler ins;
        public static ItemPressHandler Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new ItemPressHandler();
                }
                return ins;
            }
        }

        public GameObject curPanel;

        // item: RuneConfig / ItemTemplate / HeroData / EquipData
        public void A(GameObject father, object item, bool show)
        {
            throw new System.NotImplementedException();
        }

        public void A()
        {
            if (curPanel != null)
            {
                Object.Destroy(curPanel);
                curPanel = null;
            }
        }
    }
}
