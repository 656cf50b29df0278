/*
 * Shows the combat team as rows, marks the current captain, and sets the clicked hero as captain.
 * ChooseCaption registers this object and CB_SetCaption as TeamManager's callback before calling
 * SetCaptainAndSend. CB_SetCaption then clears that callback, hides the window and tells the
 * dungeon screen it closed.
 */
using System.Collections.Generic;
using UnityEngine;
using App.Babies;
using App.GameFlags;
using App.Inventory;
using Attributes;

namespace AiOrders
{
    // 副本界面: 设置队长 (出战队伍每人一行: 名字, 等级; 选中的设为队长并发给服务器)
    public class lgSetCaptionUiMag : MonoBehaviour
    {
        public UIDungeonMag thisMag;
        public GameObject ItemPrefab;
        public UIGrid Grid;
        List<GameObject> list_item = new List<GameObject>();
        List<HeroData> list_role = new List<HeroData>();

        public void OpenUI()
        {
            gameObject.SetActive(true);
            ItemPrefab.SetActive(false);
            foreach (GameObject g in list_item)
            {
                Destroy(g);
            }
            list_item.Clear();
            // Empty team slots are dropped so that row index i and list_role index match, which
            // ChooseCaption relies on.
            list_role = lgHeroDefine.Instance.GetHeroCombatList().FindAll(r => r != null);
            for (int i = 0; i < list_role.Count; i++)
            {
                GameObject g = (GameObject)Instantiate(ItemPrefab);
                g.name = "Caption" + i;
                g.transform.parent = Grid.transform;
                g.SetActive(true);
                lgInfoItem item = g.GetComponent<lgInfoItem>();
                item.SetShow(list_role[i].NickName, LocalizedStrings.Instance.UI_DU_NeedLv + list_role[i].lvl);
                item.SetItemChoose(list_role[i].isCaptain);
                item.SetItemId(i);
                item.SetChooseItemButtonCallBack(gameObject, "ChooseCaption");
                list_item.Add(g);
            }
            Grid.repositionNow = true;
        }

        void ChooseCaption(int[] id)
        {
            // Set before the send so the callback is already in place when SetCaptainAndSend runs.
            TeamManager.Instance.CB_obj = gameObject;
            TeamManager.Instance.CB_fun = "CB_SetCaption";
            TeamManager.Instance.SetCaptainAndSend(list_role[id[0]]);
        }

        void CB_SetCaption(int code)
        {
            // Cleared so that TeamManager's callback no longer points at this window once it has
            // its result.
            TeamManager.Instance.CB_obj = null;
            TeamManager.Instance.CB_fun = string.Empty;
            gameObject.SetActive(false);
            thisMag.CB_CloseCaptionUI();
        }
    }
}
