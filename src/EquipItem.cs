/*
 * Shows one equipment item in a list and links it to the shared EquipCursor. Start attaches a
 * click handler to both clickable parts. The owning list wires in callbacks for exchange, detail,
 * selection clearing and drag control through the Set methods. Clicks come in through CallFunc,
 * which highlights the item, loads or skips the cursor and shows details. Drops come in through
 * CallDrop, which hands the item to the exchange callback.
 */
using UnityEngine;

using Callbacks;

public class EquipItem : MonoBehaviour
{
#region public var
    public GameObject Item, Item2, SelectActive;
    public UISprite EquipBG, EquipFG, EquipIMG;
    public UILabel	EquipTypeName, EquipPlus;
    #endregion
    
#region private var
    private string m_AtlasName, m_SpriteName;
    private int m_Quality;
    private int m_Index;
    /// <summary>
    /// Item data passed to the cursor and callbacks; it must be set before CallFunc or
    /// SetEquipItemName runs, since both read its fields.
    /// </summary>
    private Equipment.EquipData m_CXGS;
    private DetailedHandler m_CallExchange;
    private ShowHandler m_CallCloseDraggable;
    private CloseHandler m_CallOpenDraggable;
    private SceneUnitHandler m_CallShowDetail;
    private OpenHandler m_CallSelectClear;

    public Animation thisantive;

#endregion
    
#region  Mono
    public lgUpdatePanel thisUpdatePanelCS;
        // Use this for initialization
    void Start()
    {
        // Both parts route clicks to this item with click id 100; only Item2 gets iconMode 1.
        btEquipEvent qqq = Item.AddComponent<btEquipEvent>();
        qqq.nClickId = 100;
        qqq.EquipMagLogic = null;
        qqq.EquipItemLogic = this;
        qqq = Item2.AddComponent<btEquipEvent>();
        qqq.nClickId = 100;
        qqq.EquipMagLogic = null;
        qqq.EquipItemLogic = this;
        qqq.iconMode = 1;
    }
        
        // Update is called once per frame
    void Update()
    {
            
    }
#endregion

#region Interface
    /// <summary>
    /// When isClickObj is false, this only hides the shared cursor. IsClose 0 loads the cursor with
    /// this item and locks panel dragging; any other value unlocks dragging without touching the
    /// cursor.
    /// </summary>
    public void CallFunc(int statetype,bool isClickObj,int IsClose)
    {
        SoundMag.Ins.Play("DUI2", false, Battle.PlayTrackKind.PT_Effect);
        if (isClickObj)
        {

            // Clears selection through the owner's callback before this item's highlight is shown,
            // so a clear that reaches this item cannot remove its new highlight.
            m_CallSelectClear();
            
            ShowEquipSelectState();
            if (IsClose == 0)
            {
                thisUpdatePanelCS.dragThisPanel.enabled = false;
                // Quality is set after the image and before ShowCursor, because ShowCursor refuses
                // to show while the stored quality is -1.
                EquipCursor.Instance.SetEquipIMG(m_AtlasName, m_SpriteName);
                EquipCursor.Instance.SetEquipQuality(m_Quality);
                EquipCursor.Instance.SetIndex(m_Index);
                EquipCursor.Instance.SetData(m_CXGS);
                EquipCursor.Instance.ShowCursor();
                EquipCursor.Instance.SetIsFromList(true);
                EquipCursor.Instance.SetEquipLevel(m_CXGS.lvl);
            }
            else
            {
                thisUpdatePanelCS.dragThisPanel.enabled = true;
            }
            m_CallShowDetail(m_CXGS);
        }
        else
        {
            EquipCursor.Instance.HideCursor();
        }
    }
    
    public void CallDrop(int SlotState)
    {
        // Hands this item's quality, icon names and data to the owner's exchange callback,
        // together with the slot state of the drop.
        m_CallExchange(SlotState, m_Quality, m_AtlasName, m_SpriteName, m_CXGS);
    }
    
    public void SetEquipItemQuailty(int q)
    {
        string frontBG = Equipment.QualityConfig.InventoryQuality_Head_Bottom[0];
        string frontEdge = Equipment.QualityConfig.InventoryQuality_Head_Bottom[q];
                
        string bgBG = Equipment.QualityConfig.InventoryQuality_Head_Edge[0];
        string bgEdge = Equipment.QualityConfig.InventoryQuality_Head_Edge[q];

        EquipBG.atlas = lgAtlasMag.inst.GetThisAtlas(frontBG);
        EquipBG.spriteName = frontEdge;
                
        EquipFG.atlas = lgAtlasMag.inst.GetThisAtlas(bgBG);
        EquipFG.spriteName = bgEdge;
                
        m_Quality = q;
    }
    
    public void SetEquipItemIMG(string a, string s)
    {
        // Empty names leave the icon and the stored names unchanged.
        if (a != string.Empty && s != string.Empty)
        {
            EquipIMG.atlas = lgAtlasMag.inst.GetThisAtlas(a);
            EquipIMG.spriteName = s;
            
            m_AtlasName = a;
            m_SpriteName = s;
        }
    }
    
    public void SetEquipItemName(string s)
    {
        // Quality is 1-based here: quality 1 picks UI_QualityFrontColor[0], which is put in front
        // of the name.
        EquipTypeName.text = App.Inventory.LocalizedStrings.Instance.UI_QualityFrontColor[m_CXGS.dataRef.quality - 1] + s;
    }
    
    public void SetEquipIndex(int idx)
    {
        m_Index = idx;
    }
    
    public int GetEquipIndex()
    {
        return m_Index;
    }
    
    public void SetExchangeCallback(DetailedHandler trigger)
    {
        m_CallExchange = trigger;
    }
    
    public void SetEquipData(Equipment.EquipData _data)
    {
        m_CXGS = _data;
    }
    
    public void SetCallDraggable(ShowHandler on, CloseHandler off)
    {
        // The first argument is stored as the close callback and the second as the open callback,
        // so CallCloseDraggable invokes on.
        m_CallCloseDraggable = on;
        m_CallOpenDraggable = off;
    }
    
    public void SetCallDetail(SceneUnitHandler detail)
    {
        m_CallShowDetail = detail;
    }
    
    public void SetCallSelectClear(OpenHandler clear)
    {
        m_CallSelectClear = clear;
    }
    
    public void CallCloseDraggable()
    {
        m_CallCloseDraggable();
    }
    
    public void CallOpenDraggable()
    {
        m_CallOpenDraggable();
    }
    
    public void ClearEquipSelectState()
    {
        SelectActive.SetActive(false);

    }
    
    public void ShowEquipSelectState()
    {
        SelectActive.SetActive(true);
        if (thisantive)
        {
            thisantive.Play();
        }



        if (thisUpdatePanelCS != null)
        {
            if (thisantive)
            {
               // Passes the animation clip length to the panel, or 10 when no Animation is
               // assigned.
               thisUpdatePanelCS.SetUadateTime(thisantive.clip.length);
            }
            else
            {
                thisUpdatePanelCS.SetUadateTime(10f);
            }
        }
    }
    
    public void SetEquipPlus(int plus)
    {
        // Zero hides the plus label; 3 shows "+3".
        if (plus == 0)
        {
            EquipPlus.gameObject.SetActive(false);
        }
        else
        {
            EquipPlus.gameObject.SetActive(true);
            EquipPlus.text = "+" + plus.ToString();
        }
    }
    #endregion
}
