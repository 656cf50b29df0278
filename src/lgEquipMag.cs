/*
 * Drives an equipment screen with three parts: a column of slot widgets (one per equipment
 * position), an info panel showing the selected item's stats and reinforce cost, and an upgrade
 * panel for raising quality. Start binds each slot widget to its position and wires the panel
 * buttons to methods here by name. OpenUI then fills the slots from the player's equipped items
 * and shows the selected one. ShowEqInfo records the position it shows in UpClickEquipType and
 * UpClickEquip, and ReinforceEq, ShowUpgradeUI and UpgradeEq all act on that recorded position.
 * Each panel rebuild destroys the previous row objects, instantiates new ones from prefabs and
 * recomputes CanReinforceThisEq or CanUpgradeThisEq, which the action methods read and then clear.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Equipment;
using App.Inventory;
using App.GameFlags;


public class lgEquipMag : MonoBehaviour {

	/// <summary>
	/// Picked in Start from the UIButtonTween components on obj_EquipRightAdd by tweenGroup 2.
	/// </summary>
	UIButtonTween buttonTween;
	/// <summary>
	/// The UIButtonTween on obj_EquipLeft; OpenUI plays it forward, ReturnOnClick and QuitUI play
	/// it backward, together with ObjRightTween and ObjAddRightTween.
	/// </summary>
	UIButtonTween ObjLeftTween;
	UIButtonTween ObjRightTween;
	UIButtonTween ObjAddRightTween;
	/// <summary>
	/// Picked in Start from the UIButtonTween components on obj_EquipRight by tweenGroup 2.
	/// </summary>
	UIButtonTween infoTween;
	public GameObject obj_EquipLeft;
	public GameObject obj_EquipRight;
	public GameObject obj_EquipRightAdd;
	/// <summary>
	/// Slot widgets ordered by position: element k serves the position whose enum value is k+1.
	/// Null entries, or positions past the end of the array, leave that slot unbound.
	/// </summary>
	public GameObject[] PlayerEqList;
	/// <summary>
	/// One equip_ui_info per position, indexed by enum value minus one and sized by the value of
	/// ep_footwear, the last position Start iterates.
	/// </summary>
	equip_ui_info[] UI_equipArr;
	/// <summary>
	/// Position currently highlighted in the slot column. ClickEquip holds the item id in that
	/// position and is refreshed by IniPlayerEquip and ClickOneEq.
	/// </summary>
	private QualityConfig.EquipPos ClickEquipType = QualityConfig.EquipPos.ep_weapons;
	private int ClickEquip = 0;

	public UIButtonMessage ShowUpgradeUIMsg;
	public UIButtonMessage ShowReinforceUIMsg;
	public UIButtonMessage EndShowUpgradeUIMsg;
	public UIButtonMessage EndShowReinforceUIMsg;
	public UIButtonMessage UpgradeMsg;
	public UIButtonMessage ReinforceMsg;
	public GameObject EqInfo_prab;
	public GameObject EqInfo_root;
	public UIGrid EqInfo_rootUIGrid;
	GameObject[] EqInfo_objList;
	public UISprite EqInfo_BG;
	public UISprite EqInfo_QualityBG;
	public UISprite EqInfo_QualityFG;
	public UILabel EqInfo_Name;
	public UILabel EqInfo_Level;
	/// <summary>
	/// Prefixed to each stat increase in the info rows, so a step of 30 is shown as +30.
	/// </summary>
	private string AddSimble = "+";
	private int EqInfoplaceValue = 3 ;

	/// <summary>
	/// Recomputed by each ShowEqInfo from the item costs and the player-level cap. ReinforceEq
	/// clears it on every successful-flag attempt, so another reinforce needs a fresh ShowEqInfo
	/// first.
	/// </summary>
	public bool CanReinforceThisEq = false;
	/// <summary>
	/// Set by SetUpgradeUI, which forces it false at top quality, and cleared by UpgradeEq before
	/// it spends anything.
	/// </summary>
	public bool CanUpgradeThisEq = false;
	/// <summary>
	/// Position last passed to ShowEqInfo. The reinforce and upgrade actions and ShowUpgradeUI use
	/// this rather than ClickEquipType.
	/// </summary>
	private QualityConfig.EquipPos UpClickEquipType = QualityConfig.EquipPos.ep_weapons;
	private int UpClickEquip = 0;
	void Start () 
	{
		// Slot index is enum value minus one, so the loop from ep_weapons to ep_footwear fills
		// indices up to ep_footwear-1.
		UI_equipArr = new equip_ui_info[(int)QualityConfig.EquipPos.ep_footwear];
		for( int i = (int)QualityConfig.EquipPos.ep_weapons ; i <= (int)QualityConfig.EquipPos.ep_footwear ; i++ )
		{
			// Skips positions beyond PlayerEqList and unassigned widgets; their UI_equipArr
			// elements stay null.
			if( i-1 < PlayerEqList.Length)
			if( PlayerEqList[i-1] )
			{
				equip_ui_info thisEq = PlayerEqList[i-1].GetComponent (typeof(equip_ui_info) ) as equip_ui_info;
				// The component is added when missing, so every bound widget gets an equip_ui_info
				// to carry its position and a reference back to this manager.
				if( thisEq == null)
				{
					PlayerEqList[i-1].AddComponent(typeof(equip_ui_info) );
					thisEq = PlayerEqList[i-1].GetComponent (typeof(equip_ui_info) ) as equip_ui_info;
				}
				thisEq.equipType = (QualityConfig.EquipPos)i;
				thisEq.thisMag = this;
				UI_equipArr[i-1] = thisEq;
			}
		}
		// Weapons is the initial selection that OpenUI highlights.
		ClickEquipType = QualityConfig.EquipPos.ep_weapons;
		// UIButtonMessage calls the named method on the target when clicked, so each functionName
		// string must match a method name on this object; renaming a method breaks its button with
		// no compile error.
		if( UpgradeMsg )
		{
			UpgradeMsg.target = this.gameObject;
			UpgradeMsg.functionName = "UpgradeEq";
			UpgradeMsg.trigger = UIButtonMessage.Trigger.OnClick;
		}
		if( ReinforceMsg )
		{
			ReinforceMsg.target = this.gameObject;
			ReinforceMsg.functionName = "ReinforceEq";
			ReinforceMsg.trigger = UIButtonMessage.Trigger.OnClick;
		}

		if( ShowUpgradeUIMsg )
		{
			ShowUpgradeUIMsg.target = this.gameObject;
			ShowUpgradeUIMsg.functionName = "ShowUpgradeUI";
			ShowUpgradeUIMsg.trigger = UIButtonMessage.Trigger.OnClick;
		}
		if( ShowReinforceUIMsg )
		{
			ShowReinforceUIMsg.target = this.gameObject;
			ShowReinforceUIMsg.functionName = "ShowReinforceUI";
			ShowReinforceUIMsg.trigger = UIButtonMessage.Trigger.OnClick;
		}
		if( EndShowUpgradeUIMsg )
		{
			EndShowUpgradeUIMsg.target = this.gameObject;
			EndShowUpgradeUIMsg.functionName = "EndShowUpgradeUI";
			EndShowUpgradeUIMsg.trigger = UIButtonMessage.Trigger.OnClick;
		}
		if( EndShowReinforceUIMsg )
		{
			EndShowReinforceUIMsg.target = this.gameObject;
			EndShowReinforceUIMsg.functionName = "EndReinforceUI";
			EndShowReinforceUIMsg.trigger = UIButtonMessage.Trigger.OnClick;
		}
		
		if( obj_EquipLeft )
		{
			ObjLeftTween = obj_EquipLeft.GetComponent( typeof(UIButtonTween) ) as UIButtonTween;
		}
		if( obj_EquipRight )
		{
			// obj_EquipRight carries several UIButtonTween components told apart only by
			// tweenGroup; if two share a group, the later one in the array wins.
			UIButtonTween[] tweens = obj_EquipRight.GetComponents<UIButtonTween>();
			for( int i = 0 ; i < tweens.Length ; i++ )
			{
				if( tweens[i].tweenGroup == 1 )
				{
					ObjRightTween = tweens[i];
				}
				else if( tweens[i].tweenGroup == 2 )
				{
					infoTween = tweens[i];
				}
			}
		}
		if( obj_EquipRightAdd )
		{
			// Same lookup by tweenGroup as for obj_EquipRight, here filling ObjAddRightTween and
			// buttonTween.
			UIButtonTween[] tweens2 = obj_EquipRightAdd.GetComponents<UIButtonTween>();
			for( int i = 0 ; i < tweens2.Length ; i++ )
			{
				if( tweens2[i].tweenGroup == 1 )
				{
					ObjAddRightTween = tweens2[i];
				}
				else if( tweens2[i].tweenGroup == 2 )
				{
					buttonTween = tweens2[i];
				}
			}
		}
	}

	/// <summary>
	/// Opens the screen: reloads the slots, highlights the selected position, fills the info panel,
	/// then plays the slide-in tweens forward.
	/// </summary>
	public void OpenUI()
	{
		// Must come before SetChoose(true), because IniPlayerEquip calls SetChoose(false) on every
		// slot.
		IniPlayerEquip();
		int num = (int)ClickEquipType;
		UI_equipArr[num-1].SetChoose(true);
		ShowEqInfo(ClickEquipType,ClickEquip );
		if( ObjLeftTween )
		{
			ObjLeftTween.Play(true);
		}
		if( ObjRightTween )
		{
			ObjRightTween.Play(true);
		}
		if( ObjAddRightTween )
		{
			ObjAddRightTween.Play(true);
		}
	}
	/// <summary>
	/// Plays the three panel tweens backward, then sends UIReturnBack to the object passed in by
	/// the caller.
	/// </summary>
	public void ReturnOnClick(GameObject i)
	{
		if( ObjLeftTween )
		{
			ObjLeftTween.Play(false);
		}
		if( ObjRightTween )
		{
			ObjRightTween.Play(false);
		}
		if( ObjAddRightTween )
		{
			ObjAddRightTween.Play(false);
		}
		i.SendMessage("UIReturnBack");
	}
	/// <summary>
	/// Same backward tweens as ReturnOnClick, without sending any message.
	/// </summary>
	public void QuitUI()
	{
		if( ObjLeftTween )
		{
			ObjLeftTween.Play(false);
		}
		if( ObjRightTween )
		{
			ObjRightTween.Play(false);
		}
		if( ObjAddRightTween )
		{
			ObjAddRightTween.Play(false);
		}
	}

	/// <summary>
	/// Reloads every slot widget from the player's equipped items, clears all highlights and
	/// updates ClickEquip to the item id in the selected position. Each position from ep_weapons to
	/// ep_footwear must have been bound in Start, since UI_equipArr is indexed here without a null
	/// check.
	/// </summary>
	public void IniPlayerEquip()
	{
		int i = 0;
		for( QualityConfig.EquipPos eqType = QualityConfig.EquipPos.ep_weapons ; eqType <= QualityConfig.EquipPos.ep_footwear ; eqType ++)
		{
			EquipUpgradeInfo eq = PlayerManager.Ins.theMe.get_eq( eqType);
			int equipID = eq.data.id;
			i = (int)eqType;
			int equipQualityIndex = (int)eq.data.quality;
			// Quality 0 or below is raised to 1, so the sprite lookups below never take element 0
			// as a sprite name.
			if( equipQualityIndex <= 0)
				equipQualityIndex = 1;
			// In both quality tables, element 0 is an atlas name and the element at the quality
			// index is a sprite name; for example, quality 3 draws its atlas from element 0 and
			// its sprite from element 3.
			string UI_Quality_HeadBottom = QualityConfig.InventoryQuality_Head_Bottom[0];
			string UI_Quality_TailBottom = QualityConfig.InventoryQuality_Head_Bottom[equipQualityIndex];
			string UI_Quality_HeadEdge = QualityConfig.InventoryQuality_Head_Edge[0];
			string UI_Quality_TailEdge = QualityConfig.InventoryQuality_Head_Edge[equipQualityIndex];
			UI_equipArr[i-1].setEquip( equipID, eq.lvl, equipQualityIndex, eq.data.icon_atlas, eq.data.icon_spriteName
			                          ,UI_Quality_HeadBottom, UI_Quality_TailBottom , UI_Quality_HeadEdge, UI_Quality_TailEdge);
			UI_equipArr[i - 1].SetChoose(false);
			if( ClickEquipType == eqType )
			{
				ClickEquip = eq.data.id;
			}
			
		}
	}
	/// <summary>
	/// Refreshes one slot widget without touching the selection. UpgradeEq calls it because a
	/// quality change alters the slot's frame sprites.
	/// </summary>
	private void UpdataPosEquip( QualityConfig.EquipPos eqType)
	{
		EquipUpgradeInfo eq = PlayerManager.Ins.theMe.get_eq( eqType);
		int num = (int)eqType;
		int equipQualityIndex = (int)eq.data.quality;
		if( equipQualityIndex <= 0)
			equipQualityIndex = 1;
		string UI_Quality_HeadBottom = QualityConfig.InventoryQuality_Head_Bottom[0];
		string UI_Quality_TailBottom = QualityConfig.InventoryQuality_Head_Bottom[equipQualityIndex];
		string UI_Quality_HeadEdge = QualityConfig.InventoryQuality_Head_Edge[0];
		string UI_Quality_TailEdge = QualityConfig.InventoryQuality_Head_Edge[equipQualityIndex];
		UI_equipArr[num-1].setEquip(eq.data.id, eq.lvl, equipQualityIndex, eq.data.icon_atlas, eq.data.icon_spriteName
		                          ,UI_Quality_HeadBottom, UI_Quality_TailBottom , UI_Quality_HeadEdge, UI_Quality_TailEdge);
	}

	/// <summary>
	/// Does nothing when the position is already selected, so clicking the current slot does not
	/// rebuild the panel.
	/// </summary>
	public void ClickOneEq( QualityConfig.EquipPos type , int equipID)
	{
		if( ClickEquipType != type)
		{
			int num = (int)type;
			UI_equipArr[num-1].SetChoose(true);
			int lastnum = (int)ClickEquipType;
			UI_equipArr[lastnum-1].SetChoose(false);
			// ShowEqInfo also records UpClickEquipType, so after this call both selection fields
			// point at the new position.
			ShowEqInfo( type , equipID );
			ClickEquipType = type;
			ClickEquip = equipID;
		}
	}

	/// <summary>
	/// Builds the info panel for a position: name, level, icon and stat rows come from
	/// GetEqInfoFromDb, while CanReinforceThisEq and the cost label come from
	/// GetEqUpNeedInfoFromDb. The previous stat rows are then replaced.
	/// </summary>
	public void ShowEqInfo( QualityConfig.EquipPos type , int equipID)
	{
		List<string> EqValueDesList = new List<string>();
		List<string> EqValueList = new List<string>();
		List<string> EqValueAddList = new List<string>();

		List<string> EqUpNeedDesList = new List<string>();
		List<string> EqUpNeedValueList = new List<string>();
		List<string> EqUpNeedValueHaveList = new List<string>();
		string EqName = string.Empty;
		string EqLevel = string.Empty;
		
		string EqIcon_atlasName= string.Empty;
		string EqIcon_spriteName= string.Empty;
		
		string EqQuality_BG_atlasName= string.Empty;
		string EqQuality_BG_spriteName= string.Empty;
		
		string EqQuality_FG_atlasName= string.Empty;
		string EqQuality_FG_spriteName= string.Empty;
		// Recorded before anything else so that later reinforce or upgrade clicks target this
		// position.
		UpClickEquipType = type;
		UpClickEquip = equipID;
		int EqQuality = GetEqInfoFromDb(  type , equipID , 
		                                ref EqValueDesList , ref EqValueList , ref EqValueAddList ,
		                                ref EqName , ref EqLevel,
		                                ref EqIcon_atlasName , ref EqIcon_spriteName,
		                                ref EqQuality_BG_atlasName , ref EqQuality_BG_spriteName ,
		                                ref EqQuality_FG_atlasName , ref EqQuality_FG_spriteName);
		CanReinforceThisEq =GetEqUpNeedInfoFromDb(  type , equipID , 
		                                          ref EqUpNeedDesList , ref EqUpNeedValueList , ref EqUpNeedValueHaveList);
		if( EqInfo_BG )
		{
			EqInfo_BG.atlas = lgAtlasMag.inst.GetThisAtlas(EqIcon_atlasName);
			EqInfo_BG.spriteName = EqIcon_spriteName;
		}
		if( EqInfo_QualityBG )
		{
			EqInfo_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(EqQuality_BG_atlasName);
			EqInfo_QualityBG.spriteName = EqQuality_BG_spriteName;
		}
		if( EqInfo_QualityFG )
		{
			EqInfo_QualityFG.atlas = lgAtlasMag.inst.GetThisAtlas(EqQuality_FG_atlasName);
			EqInfo_QualityFG.spriteName = EqQuality_FG_spriteName;
		}
		
		if( EqInfo_Name )
		{
			string colorStr = string.Empty;
			// Quality q selects colour prefix q-1; for example, quality 2 uses element 1. A
			// quality outside 1..Length leaves the name uncoloured.
			if( EqQuality > 0 && EqQuality <= LocalizedStrings.Instance.UI_QualityFrontColor.Length )
			{
				colorStr = LocalizedStrings.Instance.UI_QualityFrontColor[EqQuality-1];
			}
			EqInfo_Name.text = colorStr+EqName;
		}
		if( EqInfo_Level )
		{
			EqInfo_Level.text = "Lv."+EqLevel;
		}

		int i = 0;
		// Old rows are unparented and deactivated before Destroy because Destroy only takes effect
		// at the end of the frame; otherwise the Reposition call below would still lay them out.
		for( i = 0 ; EqInfo_objList!=null &&  i < EqInfo_objList.Length; i ++)
		{
			if( EqInfo_objList[i] != null )
			{
				EqInfo_objList[i].transform.parent = null;
				EqInfo_objList[i].SetActive(false);
				Destroy(EqInfo_objList[i],0);
			}
		}
		// A new array is made on each call. Entries stay null when the prefab is missing, which
		// the cleanup loop above tolerates on the next call.
		EqInfo_objList = new GameObject[EqValueDesList.Count];
		for( i = 0 ; i < EqValueDesList.Count ; i ++)
		{
			// GetEqInfoFromDb fills all three lists in step, so checking EqValueList's count also
			// covers EqValueAddList.
			if( i < EqValueList.Count)
				if( EqInfo_prab )
				{
					GameObject obj = Instantiate(EqInfo_prab) as GameObject;
					lgInfoItem ItemInfo = obj.GetComponent<lgInfoItem>();
					// Assigning transform.parent keeps the world pose, so local position and scale
					// are reset to let the grid place the row.
					obj.transform.parent = EqInfo_root.transform;
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localScale = Vector3.one;
					if( ItemInfo )
					{
						ItemInfo.SetShow( EqValueDesList[i] , EqValueList[i] ,AddSimble+EqValueAddList[i]);
					}
					else
					{
						Debug.Log("lgInfoItem =null ");
					}
					EqInfo_objList[i] = obj;
				}
		}
		// Shows only the first cost's required count, and clears the label when there are no
		// costs.
		if( ReinforceMoney )
		{
			if( EqUpNeedValueList.Count > 0 )
				ReinforceMoney.text = EqUpNeedValueList[0].ToString();
			else
				ReinforceMoney.text = string.Empty;
		}
		if( EqInfo_rootUIGrid )
		{
			EqInfo_rootUIGrid.Reposition();
		}
		else
		{
			Debug.Log("lgInfoItem =null ");
		}
	}
	private bool IsChange = false;
	// Update is called once per frame
	void Update () {
		// Repositions the info grid once, on the first frame after IsChange is set, then clears
		// the flag.
		if( IsChange )
		{
			if( EqInfo_rootUIGrid )
			{
				EqInfo_rootUIGrid.Reposition();
			}
			else
			{
				Debug.Log("lgInfoItem =null ");
			}
			IsChange = false;
		}
	}

	/// <summary>
	/// Appends to the caller's lists (it never clears them) from the item equipped in the given
	/// position, sets the name, level and sprite names, and returns the item's quality index as
	/// stored, without the raise to 1 used in IniPlayerEquip.
	/// </summary>
	public int GetEqInfoFromDb(  QualityConfig.EquipPos type , int equipID , 
	                           ref List<string> EqValueDesList , ref List<string> EqValueList 
	                           , ref List<string> EqValueAddList, ref string EqName , ref string EqLevel
	                           , ref string EqIcon_atlasName , ref string EqIcon_spriteName
	                           , ref string EqQuality_BG_atlasName , ref string EqQuality_BG_spriteName
	                           , ref string EqQuality_FG_atlasName , ref string EqQuality_FG_spriteName)
	{
		EquipUpgradeInfo eq = PlayerManager.Ins.theMe.get_eq(type);
		List<PropertyChange> prop_list = eq.GetNextLevelProps();

		EqName = eq.data.name;
		EqLevel = eq.lvl.ToString();
		EqIcon_atlasName = eq.data.icon_atlas;
		EqIcon_spriteName = eq.data.icon_spriteName;
		int equipQualityIndex = (int)eq.data.quality;
		EqQuality_BG_atlasName = QualityConfig.InventoryQuality_Head_Bottom[0];
		EqQuality_BG_spriteName = QualityConfig.InventoryQuality_Head_Bottom[equipQualityIndex];
		EqQuality_FG_atlasName = QualityConfig.InventoryQuality_Head_Edge[0];
		EqQuality_FG_spriteName = QualityConfig.InventoryQuality_Head_Edge[equipQualityIndex];
		for( int i = 0 ; i < prop_list.Count ; i ++)
		{
			int prop_type = (int)prop_list[i].prop_type;
			EqValueDesList.Add( QualityConfig.prop_descrip_cn[prop_type]);
			EqValueList.Add( prop_list[i].cur_value.ToString() );
			// add_value is treated as the next-level stat, so the row shows the step: cur_value
			// 120 and add_value 150 give 30, displayed as +30.
			float addValue = prop_list[i].add_value - prop_list[i].cur_value;
			EqValueAddList.Add( addValue.ToString() );
		}
		return equipQualityIndex;
	}
	/// <summary>
	/// Lists each reinforce cost's item name, required count and owned count, and returns whether
	/// reinforcing is allowed. The result is false if any item is short or the item's level has
	/// reached the player's level. With no costs and a lower level, it returns true.
	/// </summary>
	public bool GetEqUpNeedInfoFromDb(  QualityConfig.EquipPos type , int equipID , ref List<string> EqUpNeedDesList , ref List<string> EqUpNeedValueList , ref List<string> EqUpNeedValueHaveList)
	{
		bool canLvUp = true;
		EquipUpgradeInfo eq = PlayerManager.Ins.theMe.get_eq(type);
		List<item_up_need> need_list = eq.GetUpgradeCosts();
		for( int i = 0 ; i < need_list.Count ; i ++)
		{
			int itemID = need_list[i].itemID;
			RuneConfig itemdata = ItemCatalog.Instance.GetResource( itemID );
			int itemCount = PlayerManager.Ins.theMe.GetItem(itemID);
			EqUpNeedDesList.Add( itemdata.name);
			EqUpNeedValueList.Add( need_list[i].itemCount.ToString() );
			EqUpNeedValueHaveList.Add( itemCount.ToString() );
			// With 5 needed and 3 owned the result becomes false, but the loop continues so that
			// every cost is still listed.
			if( need_list[i].itemCount > itemCount)
			{
				canLvUp = false;
			}
		}

		// Level cap: an item at level 19 with a level-20 player may be reinforced, but an item at
		// level 20 may not.
		if( eq.lvl >= PlayerManager.Ins.theMe.lvl)
		{
			canLvUp = false;
		}
		return canLvUp;
	}

	/// <summary>
	/// The flag is only as current as the last ShowEqInfo, so the level cap is checked again here.
	/// The flag is cleared in both branches, so repeated clicks cannot reinforce again until
	/// ShowEqInfo recomputes it.
	/// </summary>
	public void ReinforceEq()
	{
		if( CanReinforceThisEq)
		{
			EquipUpgradeInfo eq = PlayerManager.Ins.theMe.get_eq(UpClickEquipType);
			if( eq.lvl >=PlayerManager.Ins.theMe.lvl)
			{
				CanReinforceThisEq = false;
			}
			else
			{
				CanReinforceThisEq = false;
				PlayerManager.Ins.theMe.UpEq( (int)UpClickEquipType , 1);
				// Rebuilds the info panel and recomputes CanReinforceThisEq for the new level.
				ShowEqInfo( UpClickEquipType , UpClickEquip);
				NoticeMsg.Ins.CallNoticeMsg1Prefab("BT2",0);
			}
		}
		else
		{
			// Without the flag, the notice depends on whether the level cap is the reason; any
			// other reason gets the second notice.
			EquipUpgradeInfo eq = PlayerManager.Ins.theMe.get_eq(UpClickEquipType);
			if( eq.lvl >=PlayerManager.Ins.theMe.lvl)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("BF3",0);
			}
			else
				NoticeMsg.Ins.CallNoticeMsg1Prefab("BF2",0);
		}
	}




	//升级
	public UILabel ReinforceMoney;



	/// <summary>
	/// Opens the upgrade panel for UpClickEquipType, the position last shown in the info panel.
	/// </summary>
	public void ShowUpgradeUI()
	{
		obj_Upgrade.SetActive(true);
		SetUpgradeUI(UpClickEquipType , UpClickEquip );
	}
	public void EndShowUpgradeUI()
	{
		obj_Upgrade.SetActive(false);
	}
	/// <summary>
	/// Clears CanUpgradeThisEq before acting. An item whose quality_up_to_id is 0 or below is left
	/// unchanged, with no notice and the flag still cleared.
	/// </summary>
	public void UpgradeEq()
	{
		if( CanUpgradeThisEq)
		{
			CanUpgradeThisEq = false;
			EquipUpgradeInfo eq = PlayerManager.Ins.theMe.get_eq(UpClickEquipType);
			if( eq.data.quality_up_to_id > 0 )
			{
				// After UpEq, the info panel, the upgrade panel and the slot widget are all
				// rebuilt, and SetUpgradeUI recomputes CanUpgradeThisEq for the next step.
				PlayerManager.Ins.theMe.UpEq( (int)UpClickEquipType , 2);
				ShowEqInfo( UpClickEquipType , UpClickEquip);
				SetUpgradeUI(UpClickEquipType , UpClickEquip );
				UpdataPosEquip( UpClickEquipType );
				NoticeMsg.Ins.CallNoticeMsg1Prefab("BT3",0);
			}
		}
		else
		{
			EquipUpgradeInfo eq = PlayerManager.Ins.theMe.get_eq(UpClickEquipType);
			// When upgrading is not allowed, eqt_orange items get their own notice; every other
			// quality gets the second one.
			if( eq.data.quality == QualityConfig.QualityLevel.eqt_orange)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT1",0);
			}
			else
				NoticeMsg.Ins.CallNoticeMsg1Prefab("BF4",0);
		}
	}

	/// <summary>
	/// Root of the upgrade panel; ShowUpgradeUI activates it and EndShowUpgradeUI deactivates it.
	/// </summary>
	public GameObject obj_Upgrade;
	public GameObject obj_UpgradeInfoPrab;
	public GameObject EqUpgrade_root;
	public UIGrid EqUpgrade_rootUIGrid;

	/// <summary>
	/// Stat rows of the upgrade panel, destroyed at the start of each SetUpgradeUI;
	/// EqUpgrade_NeedObjList holds the cost rows in the same way.
	/// </summary>
	private GameObject[] EqInfoUpgrade_objList;
	
	public UISprite EqUpgradeInfo_BG;
	public UISprite EqUpgradeInfo_QualityBG;
	public UISprite EqUpgradeInfo_QualityFG;
	public UISprite EqMaxInfo_BG;
	public UISprite EqMaxInfo_QualityBG;
	public UISprite EqMaxInfo_QualityFG;
	public UISprite EqUpgradeInfo_NextBG;
	public UISprite EqUpgradeInfo_NextQualityBG;
	public UISprite EqUpgradeInfo_NextQualityFG;
	

	public GameObject EqUpgrade_prefab;
	public GameObject EqUpgrade_Needroot;
	public UIGrid EqUpgrade_NeedrootUIGrid;
	private GameObject[] EqUpgrade_NeedObjList;
	public lgInfoItem[] EqUpgrade_Condetion;


	/// <summary>
	/// LowUpgrade_obj is active only below top quality and MaxUpgrade_obj only at it.
	/// </summary>
	public GameObject[] LowUpgrade_obj;
	public GameObject[] MaxUpgrade_obj;

	/// <summary>
	/// Written by GetEqUpgradeInfoFromDb and read right afterwards by SetUpgradeUI.
	/// </summary>
	private bool IsMaxLevel = false;
	
	/// <summary>
	/// Atlas and sprite names for the upgrade panel, written by GetEqUpgradeInfoFromDb. The _S and
	/// _SN pairs describe the current item. The _N and _NN pairs describe the next quality and are
	/// blank at top quality.
	/// </summary>
	private string UpUI_BG_S = string.Empty;
	private string UpUI_BG_N = string.Empty;
	private string UpUI_Quality_BG_S = string.Empty;
	private string UpUI_Quality_BG_N = string.Empty;
	private string UpUI_Quality_FG_S = string.Empty;
	private string UpUI_Quality_FG_N = string.Empty;
	private string UpUI_BG_SN = string.Empty;
	private string UpUI_BG_NN = string.Empty;
	private string UpUI_Quality_BG_SN = string.Empty;
	private string UpUI_Quality_BG_NN = string.Empty;
	private string UpUI_Quality_FG_SN = string.Empty;
	private string UpUI_Quality_FG_NN = string.Empty;
		
	/// <summary>
	/// Rebuilds the upgrade panel: chooses the top-quality or below-top layout, sets the icons,
	/// recomputes CanUpgradeThisEq and replaces both the stat rows and the cost rows.
	/// </summary>
	public void SetUpgradeUI(QualityConfig.EquipPos type , int equipID)
	{
		List<string> EqValueDesList = new List<string>();
		List<string> EqValueList = new List<string>();
		
		List<int> EqUpGoodNeedValueList = new List<int>();
		List<int> EqUpGoodNeedValueHaveList = new List<int>();
		List<string> EqUpIcon_atlasNameList = new List<string>();
		List<string> EqUpIcon_spriteNameList = new List<string>();
		
		
		// Must run first: it sets IsMaxLevel and every UpUI_ field that both branches below read.
		GetEqUpgradeInfoFromDb(  type , equipID , 
		                       ref EqValueDesList , ref EqValueList );

		

		int i = 0 ;
		// At top quality no costs are gathered, so the cost lists stay empty and no cost rows are
		// built below.
		if( IsMaxLevel)
		{
			CanUpgradeThisEq = false;
			for( i = 0 ; i < LowUpgrade_obj.Length ; i ++)
				LowUpgrade_obj[i].SetActive(false);
			for( i = 0 ; i < MaxUpgrade_obj.Length ; i ++)
				MaxUpgrade_obj[i].SetActive(true);
			
			if( EqMaxInfo_BG )
			{
				EqMaxInfo_BG.atlas = lgAtlasMag.inst.GetThisAtlas(UpUI_BG_S);
				EqMaxInfo_BG.spriteName = UpUI_BG_SN;
			}
			if( EqMaxInfo_QualityBG )
			{
				EqMaxInfo_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(UpUI_Quality_BG_S);
				EqMaxInfo_QualityBG.spriteName = UpUI_Quality_BG_SN;
			}
			if( EqMaxInfo_QualityFG )
			{
				EqMaxInfo_QualityFG.atlas = lgAtlasMag.inst.GetThisAtlas(UpUI_Quality_FG_S);
				EqMaxInfo_QualityFG.spriteName = UpUI_Quality_FG_SN;
			}


		}
		else
		{
			CanUpgradeThisEq =GetEqUpgradeNeedInfoFromDb(  type , equipID , 
			                                             ref EqUpGoodNeedValueList , ref EqUpGoodNeedValueHaveList , ref EqUpIcon_atlasNameList , ref EqUpIcon_spriteNameList);

			for( i = 0 ; i < LowUpgrade_obj.Length ; i ++)
				LowUpgrade_obj[i].SetActive(true);
			for( i = 0 ; i < MaxUpgrade_obj.Length ; i ++)
				MaxUpgrade_obj[i].SetActive(false);
			
			if( EqUpgradeInfo_BG )
			{
				EqUpgradeInfo_BG.atlas = lgAtlasMag.inst.GetThisAtlas(UpUI_BG_S);
				EqUpgradeInfo_BG.spriteName = UpUI_BG_SN;
			}
			if( EqUpgradeInfo_QualityBG )
			{
				EqUpgradeInfo_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(UpUI_Quality_BG_S);
				EqUpgradeInfo_QualityBG.spriteName = UpUI_Quality_BG_SN;
			}
			if( EqUpgradeInfo_QualityFG )
			{
				EqUpgradeInfo_QualityFG.atlas = lgAtlasMag.inst.GetThisAtlas(UpUI_Quality_FG_S);
				EqUpgradeInfo_QualityFG.spriteName = UpUI_Quality_FG_SN;
			}
			if( EqUpgradeInfo_NextBG )
			{
				// A blank atlas name clears the atlas rather than looking one up.
				if( UpUI_BG_N != string.Empty)
					EqUpgradeInfo_NextBG.atlas = lgAtlasMag.inst.GetThisAtlas(UpUI_BG_N);
				else
					EqUpgradeInfo_NextBG.atlas =null;
				EqUpgradeInfo_NextBG.spriteName = UpUI_BG_NN;
			}
			if( EqUpgradeInfo_NextQualityBG )
			{
				if( UpUI_Quality_BG_N != string.Empty)
					EqUpgradeInfo_NextQualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(UpUI_Quality_BG_N);
				else
					EqUpgradeInfo_NextQualityBG.atlas =null;
				EqUpgradeInfo_NextQualityBG.spriteName = UpUI_Quality_BG_NN;
			}
			if( EqUpgradeInfo_NextQualityFG )
			{
				if( UpUI_Quality_FG_N != string.Empty)
					EqUpgradeInfo_NextQualityFG.atlas = lgAtlasMag.inst.GetThisAtlas(UpUI_Quality_FG_N);
				else
					EqUpgradeInfo_NextQualityFG.atlas =null;
				EqUpgradeInfo_NextQualityFG.spriteName = UpUI_Quality_FG_NN;
			}
		}
		// Same cleanup as in ShowEqInfo: unparent and deactivate first, because Destroy is
		// deferred and the grids are repositioned in this same call.
		for( i = 0 ; EqInfoUpgrade_objList!=null &&  i < EqInfoUpgrade_objList.Length; i ++)
		{
			if( EqInfoUpgrade_objList[i] != null )
			{
				EqInfoUpgrade_objList[i].transform.parent = null;
				EqInfoUpgrade_objList[i].SetActive(false);
				Destroy(EqInfoUpgrade_objList[i],0);
			}
		}
		for( i = 0 ; EqUpgrade_NeedObjList!=null &&  i < EqUpgrade_NeedObjList.Length; i ++)
		{
			if( EqUpgrade_NeedObjList[i] != null )
			{
				EqUpgrade_NeedObjList[i].transform.parent = null;
				EqUpgrade_NeedObjList[i].SetActive(false);
				Destroy(EqUpgrade_NeedObjList[i],0);
			}
		}
		EqInfoUpgrade_objList = new GameObject[EqValueDesList.Count];
		EqUpgrade_NeedObjList = new GameObject[EqUpGoodNeedValueList.Count];
		
		for( i = 0 ; i < EqValueDesList.Count ; i ++)
		{
			if( i < EqValueList.Count)
				if( obj_UpgradeInfoPrab )
				{
					GameObject obj = Instantiate(obj_UpgradeInfoPrab) as GameObject;
					lgInfoItem ItemInfo = obj.GetComponent<lgInfoItem>();
					obj.transform.parent = EqUpgrade_root.transform;
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localScale = Vector3.one;
					if( ItemInfo )
					{
						ItemInfo.SetShow( EqValueDesList[i] , EqValueList[i] );
					}
					else
					{
						Debug.Log("lgInfoItem =null ");
					}
					EqInfoUpgrade_objList[i] = obj;
				}
		}
		// One cost row per required resource; the icon comes from the item data and the text shows
		// the owned and needed counts.
		for( i = 0 ; i < EqUpGoodNeedValueList.Count ; i ++)
		{
			if( i < EqUpGoodNeedValueHaveList.Count)
				if( EqUpgrade_prefab )
			{
				GameObject obj = Instantiate(EqUpgrade_prefab) as GameObject;
				lgInfoItem ItemInfo = obj.GetComponent<lgInfoItem>();
				obj.transform.parent = EqUpgrade_Needroot.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				if( ItemInfo )
				{
					ItemInfo.SetShowIcon( EqUpIcon_atlasNameList[i] , EqUpIcon_spriteNameList[i]  );
					string itemNum = string.Empty;
					// Text is owned/needed, coloured green when enough is owned. For example, 3
					// owned of 5 needed shows 3/5 in red, and 5 of 5 shows 5/5 in green.
					itemNum = EqUpGoodNeedValueHaveList[i].ToString()+"/"+EqUpGoodNeedValueList[i].ToString();
					if( EqUpGoodNeedValueHaveList[i] >= EqUpGoodNeedValueList[i])
					{
						itemNum =LocalizedStrings.Instance.UI_GreenColor+itemNum;
					}
					else
					{
						itemNum =LocalizedStrings.Instance.UI_RedColor+itemNum;
					}
					ItemInfo.SetShow( itemNum );
				}
				else
				{
					Debug.Log("lgInfoItem =null ");
				}
				EqUpgrade_NeedObjList[i] = obj;
			}
		}
		if( EqUpgrade_rootUIGrid )
		{
			EqUpgrade_rootUIGrid.Reposition();
		}
		else
		{
			Debug.Log("EqUpgrade_rootUIGrid =null ");
		}
		if( EqUpgrade_NeedrootUIGrid )
		{
			EqUpgrade_NeedrootUIGrid.Reposition();
		}
		else
		{
			Debug.Log("EqUpgrade_NeedrootUIGrid =null ");
		}
	}
	
	/// <summary>
	/// A quality of 5 or above counts as top quality, and the panel then lists the current stat
	/// values. Below that it lists the add_value of each quality-up property and takes the next
	/// frame from element quality+1 of the tables, keeping the same icon and atlases; for example,
	/// quality 3 shows frames 3 and 4.
	/// </summary>
	private void GetEqUpgradeInfoFromDb(  QualityConfig.EquipPos type , int equipID , 
	                                    ref List<string> EqValueDesList , ref List<string> EqValueList)
	{
		EquipUpgradeInfo eq = PlayerManager.Ins.theMe.get_eq(type);
		List<PropertyChange> prop_list = new List<PropertyChange>(0);
		UpUI_BG_S= eq.data.icon_atlas;
		UpUI_BG_SN = eq.data.icon_spriteName;
		int equipQualityIndex = (int)eq.data.quality;
		if( equipQualityIndex >= 5)
		{
			IsMaxLevel = true;
			prop_list=eq.GetCurrentProps();
		}
		else
		{
			IsMaxLevel = false;
			prop_list=eq.GetQualityUpProps();
		}
		UpUI_Quality_BG_S= QualityConfig.InventoryQuality_Head_Bottom[0];
		UpUI_Quality_BG_SN= QualityConfig.InventoryQuality_Head_Bottom[equipQualityIndex];
		UpUI_Quality_FG_S= QualityConfig.InventoryQuality_Head_Edge[0];
		UpUI_Quality_FG_SN= QualityConfig.InventoryQuality_Head_Edge[equipQualityIndex];
		if( IsMaxLevel)
		{
			UpUI_BG_NN = string.Empty;
			UpUI_BG_N = string.Empty;
			UpUI_Quality_BG_NN = string.Empty;
			UpUI_Quality_BG_N = string.Empty;
			UpUI_Quality_FG_NN = string.Empty;
			UpUI_Quality_FG_N = string.Empty;
			
			for( int i = 0 ; i < prop_list.Count ; i ++)
			{
				int prop_type = (int)prop_list[i].prop_type;
				EqValueDesList.Add( QualityConfig.prop_descrip_cn[prop_type]);
				float onevalue = prop_list[i].cur_value;
				EqValueList.Add( onevalue.ToString() );
			}
		}
		else
		{
			UpUI_BG_NN = UpUI_BG_SN;
			UpUI_BG_N = UpUI_BG_S;
			UpUI_Quality_BG_NN = QualityConfig.InventoryQuality_Head_Bottom[equipQualityIndex+1];
			UpUI_Quality_BG_N = UpUI_Quality_BG_S;
			UpUI_Quality_FG_NN = QualityConfig.InventoryQuality_Head_Edge[equipQualityIndex+1];
			UpUI_Quality_FG_N = UpUI_Quality_FG_S;
			
			for( int i = 0 ; i < prop_list.Count ; i ++)
			{
				int prop_type = (int)prop_list[i].prop_type;
				EqValueDesList.Add( QualityConfig.prop_descrip_cn[prop_type]);
				float onevalue =prop_list[i].add_value;
				EqValueList.Add( onevalue.ToString() );
			}
		}
	}
	/// <summary>
	/// Applies the same shortage test as GetEqUpNeedInfoFromDb, but over GetUpgradeResources and
	/// without the player-level cap. It collects icon names instead of item names and keeps counts
	/// as ints so SetUpgradeUI can compare them.
	/// </summary>
	private bool GetEqUpgradeNeedInfoFromDb(  QualityConfig.EquipPos type , int equipID , 
	                                        ref List<int> EqUpGoodNeedValueList , ref List<int> EqUpGoodNeedValueHaveList 
	                                        , ref List<string> EqUpIcon_atlasNameList , ref List<string> EqUpIcon_spriteNameList)
	{
		bool canLvUp = true;
		EquipUpgradeInfo eq = PlayerManager.Ins.theMe.get_eq(type);
		List<item_up_need> need_list = eq.GetUpgradeResources();
		for( int i = 0 ; i < need_list.Count ; i ++)
		{
			int itemID = need_list[i].itemID;
			RuneConfig itemdata = ItemCatalog.Instance.GetResource( itemID );
			int itemCount = PlayerManager.Ins.theMe.GetItem(itemID);
			EqUpGoodNeedValueHaveList.Add(itemCount);
			EqUpGoodNeedValueList.Add(need_list[i].itemCount);
			EqUpIcon_atlasNameList.Add( itemdata.icon_atlas);
			EqUpIcon_spriteNameList.Add( itemdata.icon_spriteName);

			if( need_list[i].itemCount > itemCount)
			{
				canLvUp = false;
			}
		}
		return canLvUp;
	}
}
