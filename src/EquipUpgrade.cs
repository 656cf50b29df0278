/*
 * Drives the equipment upgrade panel for one EquipData, which SetEquipData stores.
 * ShowUpgradePanel fills the current, next and final item slots, the material rows (each need
 * against what the player holds) and a grid of property values. Two buttons, wired in Start
 * through btEquipUpgradeEvent, call CallFunc with 0 to upgrade or 1 to close. Material and detail
 * rows are instantiated from prefabs and kept in two lists so they can be destroyed before each
 * rebuild. UpdateDetail decides whether the item counts as below or at its level limit, then hands
 * the chosen level values to FlashLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using Equipment;
using Battle;
using App.Inventory;
using App.GameFlags;
using AiOrders;

public class EquipUpgrade : MonoBehaviour {

    public GameObject UpgradePanel;

    public GameObject CurrentEquip;
    public UISprite EquipBG;
    public UISprite EquipFG;
    public UISprite EquipIMG;
    public UILabel EquipLevel;

    public GameObject NextEquip;
    public UISprite EquipNextBG;
    public UISprite EquipNextFG;
    public UISprite EquipNextIMG;
    public UILabel EquipNextLevel;

    public GameObject FinalEquip;
    public UISprite EquipFinalBG;
    public UISprite EquipFinalFG;
    public UISprite EquipFinalIMG;
    public UILabel EquipFinalLevel;

    public UISprite Arrow;

    public GameObject EquipUpgradeButton;
    public GameObject EquipClose;

    public GameObject MaterialRoot;
    public GameObject MaterialPrefab;

    public UIGrid DetailRoot;
    public GameObject DetailPrefab;

    /// <summary>
    /// Owns every material row made by ShowMaterial; ClearMaterial destroys them and empties the
    /// list.
    /// </summary>
    List<GameObject> MaterialTextureNodeList = new List<GameObject>();
    /// <summary>
    /// Owns every property row made by UpdateDetail; ClearDetail destroys them and empties the
    /// list.
    /// </summary>
    List<GameObject> DetailNodeList = new List<GameObject>();
    EquipData equipData;				// 数据
    List<MaterialNeed> list_res;    //升级资源列表
    /// <summary>
    /// Recomputed by each ShowMaterial: true only when every listed material is held in at least
    /// its needed count. CallFunc reads it to allow or refuse an upgrade.
    /// </summary>
    bool isCanUpgrade = true;
    /// <summary>
    /// Gate for FlashLevel; UpdateDetail sets it right before calling, and FlashLevel clears it
    /// after one write.
    /// </summary>
    bool isFlash = false;
    /// <summary>
    /// Level values last chosen by UpdateDetail; a final value of -1 marks the below-limit case.
    /// </summary>
    int _Show_Current_Value;
    int _Show_Next_Value;
    int _Show_Final_Value;

    /// <summary>
    /// The single live panel, set in Awake and again in Start, and cleared in OnDestroy so Ins then
    /// returns null.
    /// </summary>
    private static EquipUpgrade _Ins = null;
    public static EquipUpgrade Ins
    {
        get { return _Ins; }
    }

    /// <summary>
    /// Empties the node lists without destroying their objects, then releases the static instance.
    /// </summary>
    public void OnDestroy()
    {
        MaterialTextureNodeList.Clear();
        DetailNodeList.Clear();
        _Ins = null;
    }

    void Awake() {
        _Ins = this;
    }

	// Use this for initialization
	void Start () {
        _Ins = this;
        {//强化按钮
            // Each handler's OnClick calls CallFunc with its nClickId, so id 0 is the upgrade
            // button and id 1 the close button.
            btEquipUpgradeEvent bDetails = EquipUpgradeButton.AddComponent<btEquipUpgradeEvent>();
            bDetails.nClickId = 0;
            bDetails.EquipUpgradeLogic = this;
        }
        {//关闭按钮
            btEquipUpgradeEvent bDetails = EquipClose.AddComponent<btEquipUpgradeEvent>();
            bDetails.nClickId = 1;
            bDetails.EquipUpgradeLogic = this;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// A negative iFinalValue (the -1 from the below-limit branch) writes the current and next
    /// labels; any other value writes only the final label. With isFlash false the call does
    /// nothing.
    /// </summary>
    void FlashLevel( int iCurrentValue , int iNextValue , int iFinalValue ) 
    {
        if ( isFlash )
        {
            if ( iFinalValue < 0 )
            {
                SetCurrnetEquipLevel(iCurrentValue);
                SetNextEquipLevel(iNextValue);
            }
            else 
            {
                SetFinalEquipLevel(iFinalValue);
            }
            isFlash = false;
        }
    }
    /// <summary>
    /// Needs SetEquipData first, since it reads equipData. Below the level limit it builds the
    /// material rows; at the limit it clears them. Both branches refresh the detail grid and the
    /// slots.
    /// </summary>
    public void ShowUpgradePanel() {
        UpgradePanel.SetActive(true);
        UpgradePanel.GetComponent<TweenScale>().Play(true);
        if (equipData.lvl < equipData.dataRef.lvl_limit)
        {
            ShowMaterial();
            UpdateDetail(equipData);
        }
        else
        {
            ClearMaterial();
            UpdateDetail(equipData);
        }
    }
    public void HideUpgradePanel()
    {
        // Only material rows are destroyed here; detail rows stay until the next UpdateDetail
        // clears them.
        UpgradePanel.GetComponent<TweenScale>().Reset();
        UpgradePanel.SetActive(false);
        ClearMaterial();
    }
    /// <summary>
    /// Id 0 tries an upgrade and id 1 closes the panel; the click sound plays for any id.
    /// </summary>
    public void CallFunc(int nIndex)
    {
        SoundMag.Ins.Play("DUI2",false , PlayTrackKind.PT_Effect );
        if (nIndex == 0)
        {
            if (isCanUpgrade)
            {
                // Reloads the item by uuid from HeraldryEquipManager, so the limit check and the
                // rebuilt views use its current state rather than the object given to
                // SetEquipData.
                equipData = HeraldryEquipManager.Instance.FindEquipByUuid(equipData.uuid);
                if (equipData.lvl < equipData.dataRef.lvl_limit)
                {
                    // Below the limit: calls RemoveEquipSync, rebuilds the material rows (which
                    // recomputes isCanUpgrade) and the detail rows, then starts the loading
                    // indicator.
                    HeraldryEquipManager.Instance.RemoveEquipSync(equipData);
                    ClearMaterial();
                    ShowMaterial();
                    UpdateDetail(equipData);
                    Loading.Ins.StartLoading();
                }
                else 
                {
                    // At the limit: shows only the final slot with the item's quality frame and
                    // icon, clears the materials and shows notice DT37.
                    HideCurrentEquip();
                    HideNextEquip();
                    ShowFinalEquip();
                    SetEquipFinalItemQuailty( this.equipData.dataRef.quality );
                    SetEquipFinalItemIMG( this.equipData.dataRef.icon_atlas , this.equipData.dataRef.icon_spriteName );
                    ClearMaterial();
                    UpdateDetail(equipData);
                    NoticeMsg.Ins.CallNoticeMsg1Prefab( "DT37" ,0);
                }
            }
            else
            {
                // The last ShowMaterial found a material short, so notice DT38 is shown and
                // nothing else changes.
                NoticeMsg.Ins.CallNoticeMsg1Prefab( "DT38" ,0);
            }
        }
        if (nIndex == 1)
        {
            HideUpgradePanel();
        }
    }
    /// <summary>
    /// Index 0 of each QualityConfig table gives the atlas name, and the quality value picks the
    /// sprite name, so quality must be a valid index into both tables. The next and final slot
    /// setters follow the same pattern.
    /// </summary>
    public void SetEquipItemQuailty( int iItemQuailty ) 
    {
        string atlasNameHead_Bottom = QualityConfig.InventoryQuality_Head_Bottom[0];
        string spriteNameHead_Bottom = QualityConfig.InventoryQuality_Head_Bottom[iItemQuailty];

        string atlasName = QualityConfig.InventoryQuality_Head_Edge[0];
        string spriteName = QualityConfig.InventoryQuality_Head_Edge[iItemQuailty];

        EquipBG.atlas = lgAtlasMag.inst.GetThisAtlas(atlasNameHead_Bottom);
        EquipBG.spriteName = spriteNameHead_Bottom;

        EquipFG.atlas = lgAtlasMag.inst.GetThisAtlas(atlasName);
        EquipFG.spriteName = spriteName;
    }
    /// <summary>
    /// Leaves the current sprite unchanged when either the atlas or the sprite name is empty.
    /// </summary>
    public void SetEquipItemIMG( string atlas ,string iIMG) 
    {
        if (atlas != string.Empty && iIMG != string.Empty)
        {
            EquipIMG.atlas = lgAtlasMag.inst.GetThisAtlas( atlas );
            EquipIMG.spriteName = iIMG;
        }
    }
    /// <summary>
    /// Level 0 hides the label; any other value shows a plus sign before the number, so 3 becomes
    /// +3. The next and final setters behave the same.
    /// </summary>
    public void SetCurrnetEquipLevel( int iValue )
    {
        if (iValue == 0)
        {
            EquipLevel.gameObject.SetActive(false);
        }
        else 
        {
            EquipLevel.gameObject.SetActive(true);
            this.EquipLevel.text = "+"+iValue.ToString();
        }
    }
    public void ShowCurrentEquip ()
    {
        CurrentEquip.SetActive(true);
    }
    public void HideCurrentEquip ()
    {
        CurrentEquip.SetActive(false);
    }

    public void SetEquipNextItemQuailty( int iItemQuailty ) 
    {
        string atlasNameHead_Bottom = QualityConfig.InventoryQuality_Head_Bottom[0];
        string spriteNameHead_Bottom = QualityConfig.InventoryQuality_Head_Bottom[iItemQuailty];

        string atlasName = QualityConfig.InventoryQuality_Head_Edge[0];
        string spriteName = QualityConfig.InventoryQuality_Head_Edge[iItemQuailty];
        
        this.EquipNextBG.atlas = lgAtlasMag.inst.GetThisAtlas(atlasNameHead_Bottom);
        this.EquipNextBG.spriteName = spriteNameHead_Bottom;
        
        this.EquipNextFG.atlas = lgAtlasMag.inst.GetThisAtlas(atlasName);
        this.EquipNextFG.spriteName = spriteName;
    }
    public void SetEquipNextItemIMG( string atlas ,string iIMG) 
    {
        if (atlas != string.Empty && iIMG != string.Empty)
        {
            this.EquipNextIMG.atlas = lgAtlasMag.inst.GetThisAtlas( atlas );
            this.EquipNextIMG.spriteName = iIMG;
        }
    }
    public void SetNextEquipLevel( int iValue )
    {
        if (iValue == 0)
        {
            this.EquipNextLevel.gameObject.SetActive(false);
        }
        else 
        {
            this.EquipNextLevel.gameObject.SetActive(true);
            this.EquipNextLevel.text = "+"+iValue.ToString();
        }
    }
    public void ShowNextEquip ()
    {
        NextEquip.SetActive(true);
    }
    public void HideNextEquip ()
    {
        NextEquip.SetActive(false);
    }
    
    public void SetEquipFinalItemQuailty( int iItemQuailty ) 
    {
        string atlasNameHead_Bottom = QualityConfig.InventoryQuality_Head_Bottom[0];
        string spriteNameHead_Bottom = QualityConfig.InventoryQuality_Head_Bottom[iItemQuailty];

        string atlasName = QualityConfig.InventoryQuality_Head_Edge[0];
        string spriteName = QualityConfig.InventoryQuality_Head_Edge[iItemQuailty];

        EquipFinalBG.atlas = lgAtlasMag.inst.GetThisAtlas(atlasNameHead_Bottom);
        EquipFinalBG.spriteName = spriteNameHead_Bottom;

        EquipFinalFG.atlas = lgAtlasMag.inst.GetThisAtlas(atlasName);
        EquipFinalFG.spriteName = spriteName;
    }
    public void SetEquipFinalItemIMG( string atlas ,string iIMG) 
    {
        if (atlas != string.Empty && iIMG != string.Empty)
        {
            EquipFinalIMG.atlas = lgAtlasMag.inst.GetThisAtlas( atlas );
            EquipFinalIMG.spriteName = iIMG;
        }
    }
    public void SetFinalEquipLevel( int iValue )
    {
        if (iValue == 0)
        {
            this.EquipFinalLevel.gameObject.SetActive(false);
        }
        else 
        {
            this.EquipFinalLevel.gameObject.SetActive(true);
            this.EquipFinalLevel.text = "+"+iValue.ToString();
        }
    }
    /// <summary>
    /// The final slot replaces the current-to-next pair, so the arrow between them is hidden;
    /// HideFinalEquip shows it again.
    /// </summary>
    public void ShowFinalEquip ()
    {
        FinalEquip.SetActive(true);
        Arrow.gameObject.SetActive(false);
    }
    public void HideFinalEquip ()
    {
        FinalEquip.SetActive(false);
        Arrow.gameObject.SetActive(true);
    }
    public void SetEquipData(EquipData iData) 
    {
        equipData = iData;
    }
    /// <summary>
    /// Adds one row per entry from equipData.c(): the icon and quality frame come from the entry's
    /// RuneConfig, plus its name and a held / needed count. It adds to any rows already present,
    /// which is why CallFunc clears first.
    /// </summary>
    public void ShowMaterial() {
        list_res = equipData.c();
        isCanUpgrade = true;
        for (int _index = 0; _index < list_res.Count; ++_index)
        {
            GameObject _material = Instantiate(MaterialPrefab) as GameObject;
            _material.transform.parent = this.MaterialRoot.transform;
            _material.transform.localPosition = Vector3.zero;
            _material.transform.localScale = Vector3.one;
            MaterialTextureNodeList.Add(_material);
            
            RuneConfig _egitem = ItemCatalog.Instance.GetResource( list_res[_index].need_id );
            _material.GetComponent<lgInfoItem>().SetShowIcon( _egitem.icon_atlas ,_egitem.icon_spriteName );

            string atlasNameHead_Bottom = QualityConfig.InventoryQuality_Head_Bottom[0];
            string spriteNameHead_Bottom = QualityConfig.InventoryQuality_Head_Bottom[_egitem.quality];

            string atlasName = QualityConfig.InventoryQuality_Head_Edge[0];
            string spriteName = QualityConfig.InventoryQuality_Head_Edge[_egitem.quality];

            _material.GetComponent<lgInfoItem>().SetShowIcon2(atlasNameHead_Bottom, spriteNameHead_Bottom);
            _material.GetComponent<lgInfoItem>().SetShowIcon3(atlasName, spriteName);

            _material.GetComponent<lgInfoItem>().SetShowIconActive(true);
            _material.GetComponent<lgInfoItem>().SetShowIcon2Active(true);
            _material.GetComponent<lgInfoItem>().SetShowIcon3Active(true);

            // The held count shown is capped at the need. Holding 12 of a needed 5 shows 5 / 5;
            // holding 3 shows 3 / 5 and sets isCanUpgrade false.
            int _theInventoryCount = 0;
            _theInventoryCount = PlayerManager.Ins.theMe.B(list_res[_index].need_id);
            if (list_res[_index].count > _theInventoryCount)
            {
                isCanUpgrade = false;
            }
            else 
            {
                _theInventoryCount = list_res[_index].count;
            }
            
            // After the cap, this branch is taken exactly when the need is met, and it only picks
            // the count's color tag. The name color comes from UI_QualityFrontColor at quality
            // minus one.
            if ( _theInventoryCount >= list_res[_index].count)
            {
                _material.GetComponent<lgInfoItem>().SetShow( LocalizedStrings.Instance.UI_QualityFrontColor[ _egitem.quality -1 ] + _egitem.name  , "[6dcc3d]" + _theInventoryCount.ToString() + " / " + list_res[_index].count.ToString() , true);
            }
            else
            {
                _material.GetComponent<lgInfoItem>().SetShow( LocalizedStrings.Instance.UI_QualityFrontColor[  _egitem.quality -1 ]+ _egitem.name  , "[e61717]" + _theInventoryCount.ToString() + " / " + list_res[_index].count.ToString() , true);
            }
        }
        // Asks the UIGrid to lay out the new rows.
        MaterialRoot.GetComponent<UIGrid>().repositionNow = true;
    }
    public void ClearMaterial() 
    {
        // Each node is deactivated and unparented before Destroy, because Destroy takes effect
        // later in the frame and the grid would otherwise still count the node when it
        // repositions.
        for (int iIndex = 0; iIndex < MaterialTextureNodeList.Count; ++iIndex)
        {
            MaterialTextureNodeList[iIndex].SetActive(false);
            MaterialTextureNodeList[iIndex].transform.parent = null;
            GameObject.Destroy(MaterialTextureNodeList[iIndex]); 
        }
        MaterialTextureNodeList.Clear();
    }
    /// <summary>
    /// Rebuilds the property grid for iData, one row per list_prop entry, titled from
    /// prop_descrip_cn at the prop_id. When iData.D() returns an object, each row shows that
    /// object's value at the same index; when it is null, the current value is shown with the same
    /// tag as the equal case.
    /// </summary>
    public void UpdateDetail( EquipData iData )
    {
        if ( iData != null )
        {
            ClearDetail();
            List<PropertyEntry> _list = iData.list_prop;
            EquipData _nexteequipData = iData.D();
            for (int iIndex = 0; iIndex < _list.Count; ++iIndex)
            {
                GameObject _item = Instantiate(DetailPrefab) as GameObject;
                _item.transform.parent = this.DetailRoot.transform;
                _item.transform.localPosition = Vector3.zero;
                _item.transform.localScale = Vector3.one;
                DetailNodeList.Add(_item);
                _item.GetComponent<EvolutionLeftMag>().SetTitle( QualityConfig.prop_descrip_cn[ (int)(_list[iIndex].prop_id) ] );
                if (_nexteequipData != null)
                {
                    // Rows are matched by index, so both property lists must share one order.
                    // Example: 40 against 55 takes the first tag, 55 against 40 the second, and
                    // equal values the third.
                    if (_nexteequipData.list_prop[iIndex].prop_value > _list[iIndex].prop_value )
                    {
                        _item.GetComponent<EvolutionLeftMag>().SetValue(_nexteequipData.list_prop[iIndex].prop_value, "[6dcc3d]");
                    }
                    else if (_nexteequipData.list_prop[iIndex].prop_value < _list[iIndex].prop_value)
                    {
                        _item.GetComponent<EvolutionLeftMag>().SetValue(_nexteequipData.list_prop[iIndex].prop_value, "[e61717]");
                    }
                    else
                    {
                        _item.GetComponent<EvolutionLeftMag>().SetValue(_nexteequipData.list_prop[iIndex].prop_value, "[f2f2f2]");
                    }
                }
                else
                {
                    _item.GetComponent<EvolutionLeftMag>().SetValue(_list[iIndex].prop_value,"[f2f2f2]");
                }
            }
            this.DetailRoot.repositionNow = true;
            // Compares against the limit of the stored equipData, not iData. Below it, the current
            // and next levels come from iData and the D() result, and final is -1. Otherwise only
            // the final slot shows, with iData's level, and the materials are cleared.
            if (iData.lvl < equipData.dataRef.lvl_limit)
            {
                _Show_Current_Value = iData.lvl;
                _Show_Next_Value = _nexteequipData.lvl;
                _Show_Final_Value = -1;
            }
            else
            {
                _Show_Current_Value = 0;
                _Show_Next_Value = 0;
                _Show_Final_Value = iData.lvl;
                HideCurrentEquip();
                HideNextEquip();
                ShowFinalEquip();
                SetEquipFinalItemQuailty( this.equipData.dataRef.quality );
                SetEquipFinalItemIMG( this.equipData.dataRef.icon_atlas , this.equipData.dataRef.icon_spriteName );
                ClearMaterial();
            }
            // Setting the flag right before the call makes FlashLevel apply exactly these values,
            // once.
            isFlash = true;
            FlashLevel( _Show_Current_Value , _Show_Next_Value , _Show_Final_Value );
        }
    }
    /// <summary>
    /// Same teardown as ClearMaterial, applied to the detail rows, with an explicit zero delay on
    /// Destroy.
    /// </summary>
    public void ClearDetail ()
    {
        for (int iIndex = 0; iIndex < DetailNodeList.Count; ++iIndex)
        {
            DetailNodeList[iIndex].SetActive(false);
            DetailNodeList[iIndex].transform.parent = null;
            GameObject.Destroy(DetailNodeList[iIndex] , 0.0f );
        }
        DetailNodeList.Clear();
    }
}
