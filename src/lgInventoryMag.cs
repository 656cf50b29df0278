/*
 * Drives the bag screen. It turns the player's backpack list into a grid of tiles, tracks the
 * selected tile, fills a detail panel for that item, and sends use and sell requests one unit at a
 * time. OpenUI rebuilds through IniIvtListPlan, which splits each stack into tiles of at most
 * LimitStackCount, keyed by position in Dic_AllIvtItemInfo. Tiles call back by message to
 * ChooseThisItemCallBack and UseThisItemCallBack, and the sell button calls SellThisItemCallBack.
 * After each request, OperatingItem updates tiles and selection locally instead of rebuilding, and
 * ShowThisIvtInfo redraws the detail lines kept in tempInfoList.
 */
using System;
using System.Collections.Generic;
using App.GameFlags;
using App.Inventory;
using Battle;
using Equipment;
using UnityEngine;
using Random = System.Random;

public class lgInventoryMag : MonoBehaviour
{
    public UIButtonTween InventoryLeft;
    public UIButtonTween InventoryRight;
    public UIButtonMessage SellIvt;

    public GameObject UiIvtListItem_prab;
    public GameObject obj_IvtListRoot;
    public UIGrid IvtList_rootUIGrid;
    /// <summary>
    /// Reference taken from BackpackManager on each rebuild; ShowThisIvtInfo and OperatingItem
    /// search it by template id.
    /// </summary>
    private List<ItemSlot<ItemEntry>> list_item;
    /// <summary>
    /// Maps tile key to tile object. A rebuild assigns keys 0, 1, 2 and so on, and OperatingItem
    /// can leave gaps by removing tiles, so lookups go by key rather than by position.
    /// </summary>
    private Dictionary<int, GameObject> Dic_AllIvtItemInfo = new Dictionary<int, GameObject>();

    public UISprite Ivt_Icon;
    public UISprite Ivt_Quality;
    public UILabel Ivt_Name;

    public GameObject Ivt_info_prab;
    public GameObject Ivt_Info_root;
    public UIGrid Ivt_Info_uigrid;

    /// <summary>
    /// -1 means nothing is selected; ShowThisIvtInfo treats any id of 0 or less as a request to
    /// clear the panel.
    /// </summary>
    public int NowChooseIvtId = -1;
    public int NowChooseIvtPosId = -1;
    /// <summary>
    /// Maximum number of characters per description line in the detail panel.
    /// </summary>
    public int LimitNumOnce = 12;
    /// <summary>
    /// Largest count a single tile shows; larger stacks are spread over several tiles.
    /// </summary>
    private int LimitStackCount = 99;
    /// <summary>
    /// Detail-panel line objects created by ShowThisIvtInfo and destroyed on the next redraw or
    /// clear.
    /// </summary>
    private List<GameObject> tempInfoList = new List<GameObject>();

    private void Start()
    {
        // Routes the sell button's click by message to SellThisItemCallBack on this object.
        if (SellIvt)
        {
            SellIvt.target = gameObject;
            SellIvt.functionName = "SellThisItemCallBack";
            SellIvt.trigger = UIButtonMessage.Trigger.OnClick;
        }
        if (Ivt_Name)
        {
            Ivt_Name.text = string.Empty;
        }
    }

    private void Update()
    {
    }

    public void OpenUI()
    {
        // Rebuilds the tiles and the selection before the slide-in tweens start.
        UpdataUIOnce();
        if (InventoryLeft)
        {
            InventoryLeft.Play(true);
        }
        if (InventoryRight)
        {
            InventoryRight.Play(true);
        }
    }

    private void UpdataUIOnce()
    {
        //获取数据        
        IniIvtListPlan();

        // After a rebuild the keys run from 0 to Count-1, so a remembered position out of that
        // range falls back to the first tile. With no tiles the position is still reset to 0, but
        // nothing is selected or shown.
        if (NowChooseIvtPosId < 0 || NowChooseIvtPosId >= Dic_AllIvtItemInfo.Count)
        {
            NowChooseIvtPosId = 0;
        }

        if (Dic_AllIvtItemInfo.Count > 0)
        {
            var iui = Dic_AllIvtItemInfo[NowChooseIvtPosId].GetComponent<lgInfoItem>();
            iui.SetItemChoose(true);
            // The tile's ItemId array holds the template id in element 0, the same layout that
            // OperatingItem reads.
            NowChooseIvtId = iui.ItemId[0];

            ShowThisIvtInfo(NowChooseIvtId);
        }
    }

    public void ReturnOnClick(GameObject parent)
    {
        if (InventoryLeft)
        {
            InventoryLeft.Play(false);
        }
        if (InventoryRight)
        {
            InventoryRight.Play(false);
        }
        // Plays both sides out, then asks parent by Unity message to run UIReturnBack; QuitUI does
        // the same without the message.
        parent.SendMessage("UIReturnBack");
    }

    public void QuitUI()
    {
        if (InventoryLeft)
        {
            InventoryLeft.Play(false);
        }
        if (InventoryRight)
        {
            InventoryRight.Play(false);
        }
    }

    private void IniIvtListPlan()
    {
        GetPlayerIvtList();

        //清理
        foreach (var item in Dic_AllIvtItemInfo)
        {
            // Old tiles are hidden at once and destroyed at the end of the frame; the dictionary
            // is then emptied so keys restart at 0.
            item.Value.SetActive(false);
            Destroy(item.Value, 0f);
        }
        Dic_AllIvtItemInfo.Clear();

        //构建
        if (UiIvtListItem_prab && obj_IvtListRoot && IvtList_rootUIGrid && list_item != null)
        {
            for (int i = 0; i < list_item.Count; i++)
            {
                var item_detail = list_item[i];
                // Entries for which CheckUseCondition with argument "0" returns nonzero get no
                // tile.
                if (ItemUseDispatcher.Instance.CheckUseCondition(item_detail.item_data, "0") != 0)
                {
                    continue;
                }
                
                //限制单桩个数
                int count = item_detail.count;
                // Splits the stack into tiles of at most LimitStackCount. For example, 250 with
                // the limit 99 gives tiles of 99, 99 and 52; a count of 0 or less gives none.
                while(count>0)
                {
                    int count_use = 0;
                    if (count > LimitStackCount)
                    {
                        count_use = LimitStackCount;
                    }
                    else
                    {
                        count_use = count;
                    }
                    count -= count_use;                    

                    //实例化
                    var tempIia =
                    Instantiate(UiIvtListItem_prab) as GameObject;
                    //实例资源操作
                    tempIia.transform.parent = obj_IvtListRoot.transform;
                    tempIia.transform.localPosition = Vector3.zero;
                    tempIia.transform.localScale = Vector3.one;

                    var tempItemInfo = tempIia.GetComponent<lgInfoItem>();
                    if (tempItemInfo)
                    {
                        string icon = item_detail.item_data.itemRef.icon_atlas;
                        string icon2 = item_detail.item_data.itemRef.icon_spriteName;

                        //道具参数                    
                        int itemId = item_detail.item_data.itemRef.Id;
                        int itemQuality = item_detail.item_data.itemRef.quality;
                        // A quality of 0 or less is treated as 1, so it indexes a real entry of
                        // the quality tables.
                        if(itemQuality <= 0)//配置
                        {
                            itemQuality = 1;
                        }

                        // The key is the current tile count, which keeps keys contiguous from 0
                        // within one rebuild.
                        int posId = Dic_AllIvtItemInfo.Count;

                        //数据
                        tempItemInfo.SetItemId(itemId);
                        tempItemInfo.SetItemPosId(posId);
                        tempItemInfo.SetItemNum(count_use);
                        //显示
                        tempItemInfo.SetShow("*" + count_use);
                        tempItemInfo.SetShowIcon(icon, icon2);
                        // Element 0 of each quality table is passed as the atlas and element
                        // [quality] as the sprite, matching how ShowThisIvtInfo draws the detail
                        // icon.
                        var qHB = QualityConfig.InventoryQuality_Head_Bottom[0];
                        var qHBA = QualityConfig.InventoryQuality_Head_Bottom[itemQuality];
                        var qHE = QualityConfig.InventoryQuality_Head_Edge[0];
                        var qHEA = QualityConfig.InventoryQuality_Head_Edge[itemQuality];
                        tempItemInfo.SetShowIcon2(qHB, qHBA);
                        tempItemInfo.SetShowIcon3(qHE, qHEA);
                        // Tiles report back by message with their int array; see
                        // ChooseThisItemCallBack and UseThisItemCallBack.
                        tempItemInfo.SetChooseItemButtonCallBack(gameObject, "ChooseThisItemCallBack");
                        tempItemInfo.SetUseItemButtonCallBack(gameObject, "UseThisItemCallBack");
                        tempItemInfo.SetItemChoose(false);

                        Dic_AllIvtItemInfo.Add(posId, tempIia);
                    }
                    else
                    {
                        Debug.Log("IniIvtListPlan() lgInfoItem has null");
                    }
                }
            }

            // Lays out all new tiles once, after they have been added.
            IvtList_rootUIGrid.Reposition();                      
        }
        else
        {
            // Reached when the prefab, root, grid or list is missing; the old tiles are already
            // gone, so the grid stays empty.
            Debug.Log("IniIvtListPlan() has null");
        }
    }

    private void GetPlayerIvtList()
    {
        list_item = BackpackManager.Instance.list_items;        
    }

    /// <summary>
    /// info[0] is the template id and info[1] is the tile key. Clicking the same tile again changes
    /// nothing; otherwise the previous tile is unmarked, the panel is redrawn and the new pair is
    /// stored.
    /// </summary>
    public void ChooseThisItemCallBack(int[] info)
    {
        if (NowChooseIvtPosId != info[1]
            || NowChooseIvtId != info[0])
        {
            //取消
            if (NowChooseIvtPosId >= 0)
            {
                var lastChooseIvt = Dic_AllIvtItemInfo[NowChooseIvtPosId].GetComponent<lgInfoItem>();
                lastChooseIvt.SetItemChoose(false);
            }

            //更改
            ShowThisIvtInfo(info[0]);
            NowChooseIvtId = info[0];
            NowChooseIvtPosId = info[1];
        }
    }

    public void UseThisItemCallBack(int[] info)
    {
        // Type 0 means use; SellThisItemCallBack passes type 1.
        OperatingItem(0, info);
    }

    /// <summary>
    /// Sends a one-unit request for the backpack entry whose template id equals info[0], then
    /// updates tile info[1] locally. If the tile shows more than one (info[2] &gt; 1), its count
    /// drops by one; otherwise the tile is removed and a neighbour becomes the selection. If no
    /// entry matches, no request is sent and the selection simply moves to info's tile.
    /// </summary>
    public void OperatingItem(int type ,int[] info)
    {     
        int newChooseIvtPosId = info[1];
        int newChooseIvtId = info[0];

        for (int i = 0; list_item != null && i < list_item.Count; i++)
        {
            var item = list_item[i];
            // Only the first matching entry is acted on, since the loop breaks after it. Type 0
            // calls c on the player. Type 1 sells it_resource entries through RequestUnequip by
            // template id and other entries through sellItem by uuID. Any other type sends nothing
            // but still updates the tile.
            if (info[0] == item.item_data.itemRef.Id)
            {
                //网络层调用
                if (type == 0)//使用
                {
                    PlayerManager.Ins.theMe.c(item.uuID, 1);
                }
                else if(type ==1 && item.item_data.pack_type == ItemKind.it_resource)//出售资源
                {
                    BackpackManager.Instance.RequestUnequip(item.item_data.itemRef.Id, 1);
                }
                else if(type ==1)//出售
                {
                    PlayerManager.Ins.theMe.sellItem(item.uuID, 1);
                }
                

                // info[2] is the count the tile shows; the new count goes into both the tile data
                // and its "*n" label.
                if (info[2] > 1)
                {
                    int index = info[1];
                    if (Dic_AllIvtItemInfo[index] != null)
                    {
                        var tempItemInfo = Dic_AllIvtItemInfo[index].GetComponent<lgInfoItem>();
                        int nums = info[2] - 1;
                        tempItemInfo.SetItemNum(nums);
                        tempItemInfo.SetShow("*" + nums);

                        if(type == 0)
                        {
                            tempItemInfo.setItemCanUse(true);
                        }
                    }
                }
                else                             
                {
                    // Chooses the tile to select after removal by walking keys in the dictionary's
                    // enumeration order. It stops on the key just before info[1], or on the key
                    // just after it when info[1] comes first. With keys 0, 1, 2, removing 1
                    // selects 0 and removing 0 selects 1; removing the only tile leaves -1.
                    int lastPosId = -1;// pos on
                    bool ifCanSeekNext = false;
                    int index = info[1];
                    foreach (var item_temp in Dic_AllIvtItemInfo)
                    {
                        if (item_temp.Key == index)
                        {
                            ifCanSeekNext = true;
                            if (lastPosId >= 0)
                            {
                                break;
                            }
                        }
                        else
                        {
                            lastPosId = item_temp.Key; //pos on is last pos index
                            if (ifCanSeekNext)
                            {
                                break;
                            }
                        }
                    }

                    // info[1] has to be a current key here, because the dictionary indexer throws
                    // for a missing key.
                    if (Dic_AllIvtItemInfo[index] != null)
                    {
                        Dic_AllIvtItemInfo[index].SetActive(false);
                        Destroy(Dic_AllIvtItemInfo[index], 0f);
                        Dic_AllIvtItemInfo.Remove(index);
                    }
                    
                    if (Dic_AllIvtItemInfo.ContainsKey(lastPosId))
                    {
                        newChooseIvtPosId = lastPosId;
                        var iui = Dic_AllIvtItemInfo[lastPosId].GetComponent<lgInfoItem>();
                        newChooseIvtId = iui.ItemId[0];
                    }
                    else
                    {
                        // No tile is left to select; ShowThisIvtInfo(-1) below clears the detail
                        // panel.
                        newChooseIvtPosId = -1;
                        newChooseIvtId = -1;
                    }
                }

                IvtList_rootUIGrid.Reposition();
                break;
            }
            //end
        }


        //添加,更改引用
        if (NowChooseIvtPosId != newChooseIvtPosId
           || NowChooseIvtId != newChooseIvtId)
        {
            //取消
            if (newChooseIvtPosId >= 0)
            {
                // A key of -1 skips this lookup, which would otherwise throw on a missing key.
                var lastChooseIvt = Dic_AllIvtItemInfo[newChooseIvtPosId].GetComponent<lgInfoItem>();
                lastChooseIvt.SetItemChoose(false);
            }

            //更改
            ShowThisIvtInfo(newChooseIvtId);
            // The pair is stored after the redraw. A pair of -1, -1 leaves nothing selected, so
            // SellThisItemCallBack does nothing until a tile is chosen.
            NowChooseIvtId = newChooseIvtId;
            NowChooseIvtPosId = newChooseIvtPosId;
        }
        //end
    }

    public void SellThisItemCallBack()
    {
        // Acts only on the selected tile. Its whole ItemId array is passed on, so OperatingItem
        // reads the id, key and count from it.
        if (NowChooseIvtPosId >= 0 && Dic_AllIvtItemInfo.Count > 0)
        {
            var thisItemInfo = Dic_AllIvtItemInfo[NowChooseIvtPosId].GetComponent<lgInfoItem>();
            int[] info = thisItemInfo.ItemId;            


            OperatingItem(1, info);
        }
    }

    /// <summary>
    /// An id above 0 redraws the panel from the first backpack entry with that template id, and
    /// leaves the panel unchanged if none matches. An id of 0 or less clears the name, the icons
    /// and the lines.
    /// </summary>
    private void ShowThisIvtInfo(int ivtId)
    {
        if (ivtId > 0)
        {
            //添加新的
            for (int i = 0; list_item != null && i < list_item.Count; i++)
            {
                var item = list_item[i];
                if (ivtId == item.item_data.itemRef.Id)
                {
                    //清理
                    int tempLength;
                    for (tempLength = 0; tempInfoList != null && tempLength < tempInfoList.Count; tempLength++)
                    {
                        // Detaching the lines before the deferred Destroy keeps them out of the
                        // grid's Reposition later in this frame.
                        tempInfoList[tempLength].transform.parent = null;
                        tempInfoList[tempLength].SetActive(false);
                        Destroy(tempInfoList[tempLength], 0f);
                    }
                    if (tempInfoList != null)
                    {
                        tempInfoList.Clear();
                    }


                    //shared params
                    ////道具参数
                    string itemName = item.item_data.itemRef.name;
                    string icon = item.item_data.itemRef.icon_atlas;
                    string icon2 = item.item_data.itemRef.icon_spriteName;
                    int itemId = item.item_data.itemRef.Id;
                    int itemQuality = item.item_data.itemRef.quality;
                    string itemInfo = item.item_data.itemRef.describe;

                    //定义
                    if (itemQuality <= 0)//配置
                    {
                        itemQuality = 1;
                    }
                    // Uses the same quality-table indexing as the tiles: element 0 is the atlas
                    // name and element [quality] is the sprite.
                    var qHB = QualityConfig.InventoryQuality_Head_Bottom[0];
                    var qHBA = QualityConfig.InventoryQuality_Head_Bottom[itemQuality];

                    //图标
                    if (Ivt_Name)
                    {
                        Ivt_Name.text = itemName;
                    }

                    if (Ivt_Icon)
                    {
                        Ivt_Icon.atlas = lgAtlasMag.inst.GetThisAtlas(icon);
                        Ivt_Icon.spriteName = icon2;
                    }

                    if (Ivt_Quality)
                    {
                        Ivt_Quality.atlas = lgAtlasMag.inst.GetThisAtlas(qHB);
                        Ivt_Quality.spriteName = qHBA;
                    }

                    string tempString = itemInfo;
                    int itemInfoLength = tempString.Length;
                    string strShow = string.Empty;
                    int removeIndex = 0;
                    // Cuts the description into lines of LimitNumOnce characters; 30 characters
                    // with the limit 12 give lines of 12, 12 and 6. A text exactly 12 long stays
                    // one line, and an empty description adds no lines, only the price line.
                    while (itemInfoLength > 0)
                    {
                        if (itemInfoLength > LimitNumOnce)
                        {
                            removeIndex = LimitNumOnce;
                        }
                        else
                        {
                            removeIndex = 0;
                        }

                        if (removeIndex > 0)
                        {
                            // Remove(n) keeps the first n characters for this line, and Remove(0,
                            // n) drops them from what remains.
                            strShow = tempString.Remove(removeIndex);
                            tempString = tempString.Remove(0, removeIndex);
                        }
                        else
                        {
                            strShow = tempString;
                            tempString = string.Empty;
                        }

                        var Iiii = Instantiate(Ivt_info_prab) as GameObject;
                        //实例资源操作
                        Iiii.transform.parent = Ivt_Info_root.transform;
                        Iiii.transform.localPosition = Vector3.zero;
                        Iiii.transform.localScale = Vector3.one;

                        var tempItemInfo = Iiii.GetComponent<lgInfoItem>();
                        if (tempItemInfo)
                        {
                            tempItemInfo.SetShow(strShow);

                            tempInfoList.Add(Iiii);                                                       
                        }
                        else
                        {
                            Debug.Log("ShowThisIvtInfo() Ivt_info_prab has null");
                        }

                        itemInfoLength = tempString.Length;
                    }
                    //价格
                    var Iiii2 = Instantiate(Ivt_info_prab) as GameObject;
                    //实例资源操作
                    Iiii2.transform.parent = Ivt_Info_root.transform;
                    Iiii2.transform.localPosition = Vector3.zero;
                    Iiii2.transform.localScale = Vector3.one;

                    var tempItemInfo2 = Iiii2.GetComponent<lgInfoItem>();
                    if (tempItemInfo2)
                    {
                        // The price line is the first UiText.UseString entry, then a colon, then
                        // the template's price.
                        string pri = UiText.UseString[0] +
                                          ": " + item.item_data.itemRef.price;
                        tempItemInfo2.SetShow(pri);
                        tempInfoList.Add(Iiii2);
                    }
                    else
                    {
                        Debug.Log("ShowThisIvtInfo() Ivt_info_prab has null");
                    }

                    if (Ivt_Info_uigrid)
                    {
                        Ivt_Info_uigrid.Reposition();
                    }                    

                    // Stops after the first matching entry, so repeated entries with the same id
                    // do not add lines again.
                    break;
                        //能推出就推出                            
                    }
                    //end
            }
        }
        else //initial again
        {
            if (Ivt_Name)
            {
                Ivt_Name.text = string.Empty;
            }

            if (Ivt_Icon)
            {
                Ivt_Icon.atlas = null;
                Ivt_Icon.spriteName = string.Empty;
            }

            if (Ivt_Quality)
            {
                Ivt_Quality.atlas = null;
                Ivt_Quality.spriteName = string.Empty;
            }

            if (Ivt_Info_uigrid)
            {
                Ivt_Info_uigrid.Reposition();
            }

            //清理
            for (int i = 0; tempInfoList != null && i < tempInfoList.Count; i++)
            {
                tempInfoList[i].transform.parent = null;
                tempInfoList[i].SetActive(false);
                Destroy(tempInfoList[i], 0f);
            }
            if (tempInfoList != null)
            {
                tempInfoList.Clear();
            }
        }
    }
}
