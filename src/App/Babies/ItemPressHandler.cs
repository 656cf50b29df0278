/*
 * Keeps at most one press popup alive. A(father, item, show) always destroys the current panel
 * first. If show is true, it then creates a GameObject with a UILabel under father. Heroes show
 * their prop Name; item entries are unwrapped to their template, which shows its name and
 * description.
 */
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
            // Clearing first means a release (show false) only hides the popup.
            A();
            if (!show)
            {
                return;
            }
            HeroData hero = item as HeroData;
            // An ItemEntry is unwrapped through itemRef; any other value is tried as an
            // ItemTemplate.
            App.Inventory.ItemTemplate data = item is App.Inventory.ItemEntry ? ((App.Inventory.ItemEntry)item).itemRef : item as App.Inventory.ItemTemplate;
            curPanel = new GameObject("ItemPressInfo");
            curPanel.transform.parent = father.transform;
            curPanel.AddComponent<UILabel>().text = hero != null ? hero.prop.Name : data.name + "\n" + data.describe;
        }

        public void A()
        {
            if (curPanel != null)
            {
                // Object here is UnityEngine.Object, because of the using directive.
                Object.Destroy(curPanel);
                curPanel = null;
            }
        }
    }
}
