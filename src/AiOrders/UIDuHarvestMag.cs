/*
 * Runs one sweep of a cleared stage and shows its reward. OpenUI wires the close button, clears
 * earlier reward rows, shows loading and sends the sweep request. The reply arrives in
 * CB_HarvestResult, which either closes the window or adds one reward row with title, experience,
 * gold and item icons. Closing through the button or through a refusal tells the dungeon screen,
 * while the parameterless CloseUI does not.
 */
using UnityEngine;
using App.Inventory;
using BattleModel;

namespace AiOrders
{
    // 副本界面: 扫荡三星关卡, 一次扫荡的奖励是一条 UIHavestItem
    public class UIDuHarvestMag : MonoBehaviour
    {
        public UIDungeonMag UIDungeonMagCS;
        public GameObject HavestItem;       // 奖励条
        public GameObject HavestGrid;       // 奖励条的父节点
        public GameObject RwardPrefab;      // 奖励道具图标
        public GameObject Btn_Close;
        /// <summary>
        /// Kept from OpenUI so the result row can show the stage name.
        /// </summary>
        BattleInfo mapInfo;

        // 打开即扫荡一次
        public void OpenUI(BattleInfo info)
        {
            mapInfo = info;
            UIButtonMessage close = Btn_Close.GetComponent<UIButtonMessage>();
            close.target = gameObject;
            close.functionName = "OnClickClose";
            // Clears rows from earlier sweeps before the new result is added.
            foreach (Transform t in HavestGrid.transform)
            {
                Destroy(t.gameObject);
            }
            FlowState.Ins.A();
            Loading.Ins.StartLoading();
            RequestApi.HangMapOver(info);
        }

        // 扫荡结果 (FlowState.d); 被拒则关闭 (3 体力不足)
        public void CB_HarvestResult(js_map_over over)
        {
            // Any nonzero code closes the window and notifies the dungeon screen; only code 3
            // shows a notice first.
            if (over.r != 0)
            {
                if (over.r == 3)
                {
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("MS2");
                }
                CloseUI(true);
                return;
            }
            GameObject obj = (GameObject)Instantiate(HavestItem);
            obj.transform.parent = HavestGrid.transform;
            UIHavestItem item = obj.GetComponent<UIHavestItem>();
            item.SetTitle(mapInfo.Name);
            // Experience comes from the first hero in the gain list only.
            item.SetExp(over.data.gain.battleHeroList[0].thisExp);
            item.SetGold(over.data.gain.coin);
            // Adds one icon per item resource, with its atlas and sprite taken from the item data.
            foreach (ItemSlot<RuneConfig> res in over.data.gain.itemResourceList)
            {
                GameObject icon = (GameObject)Instantiate(RwardPrefab);
                icon.GetComponent<UISprite>().atlas = lgAtlasMag.inst.GetThisAtlas(res.item_data.icon_atlas);
                icon.GetComponent<UISprite>().spriteName = res.item_data.icon_spriteName;
                item.SetInventoryItem(icon);
            }
            item.SetAnimationBegin();
        }

        void OnClickClose()
        {
            CloseUI(true);
        }

        public void CloseUI()
        {
            CloseUI(false);
        }

        // notify: 通知副本界面领取界面已关
        public void CloseUI(bool notify)
        {
            gameObject.SetActive(false);
            if (notify && UIDungeonMagCS != null)
            {
                UIDungeonMagCS.CB_HarvestReturn();
            }
        }
    }
}
