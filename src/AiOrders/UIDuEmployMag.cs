/*
 * Lists the mercenaries from MercenaryCallbacks as clickable rows under Grid and hands the chosen
 * one to the dungeon screen. OpenUI rebuilds every row from scratch and gives each row its list
 * index. ChooseEmploy uses that index to fetch the entry and pass it to UIDungeonMagCS.
 */
using System.Collections.Generic;
using UnityEngine;
using App.GameFlags;
using App.Inventory;
using BattleModel;

namespace AiOrders
{
    // 副本界面: 选择雇佣兵 (MercenaryCallbacks 取回的玩家, 每人一行: 名字, 等级)
    public class UIDuEmployMag : MonoBehaviour
    {
        public UIDungeonMag UIDungeonMagCS;
        public GameObject ItemPrefab;
        public UIGrid Grid;
        List<GameObject> list_item = new List<GameObject>();

        public void OpenUI()
        {
            gameObject.SetActive(true);
            // The prefab stays hidden as a template; only its clones are shown.
            ItemPrefab.SetActive(false);
            // Rows from the last opening are destroyed so that repeated openings do not stack
            // rows.
            foreach (GameObject g in list_item)
            {
                Destroy(g);
            }
            list_item.Clear();
            List<EmployData> list = MercenaryCallbacks.Ins.list_mercenary;
            for (int i = 0; i < list.Count; i++)
            {
                GameObject g = (GameObject)Instantiate(ItemPrefab);
                g.name = "Employ" + i;
                g.transform.parent = Grid.transform;
                g.SetActive(true);
                lgInfoItem item = g.GetComponent<lgInfoItem>();
                item.SetShow(list[i].player.NickName, LocalizedStrings.Instance.UI_DU_NeedLv + list[i].player.lvl);
                item.SetItemId(i);
                // Clicks are sent by name to ChooseEmploy on this object.
                item.SetChooseItemButtonCallBack(gameObject, "ChooseEmploy");
                list_item.Add(g);
            }
            Grid.repositionNow = true;
        }

        void ChooseEmploy(int[] id)
        {
            // id[0] is read as the row index given to SetItemId, and the list is read again at
            // click time.
            UIDungeonMagCS.CB_BT_ChooseEmploy(MercenaryCallbacks.Ins.list_mercenary[id[0]]);
        }

        public void CloseUI()
        {
            gameObject.SetActive(false);
        }
    }
}
