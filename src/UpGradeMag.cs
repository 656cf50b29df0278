/*
 * Drives the hero quality-upgrade panel: it picks the hero whose real_id matches lgHeroDefine's
 * ShowHeroMsg, asks ServerSyncHandlers.ApplyQualityLevel for that hero's predicted state after one
 * upgrade, and shows both as cards with the stat gains kept in NumEffect. CreateRightList builds a
 * clickable row for each required item except item ID 1, which goes to the coin_need label, and
 * sets QualityNeed when any of those rows is short. UpGrade checks QualityNeed, coin and the level
 * cap, then hands the request to BabyPackManager with UpdateInfo registered by name as the
 * callback that plays the effects and rebuilds the panel. Every refresh calls SetLeftHead,
 * SetRightHead and CreateRightList after the hero fields are set, since all three read them.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Babies;
using App.GameFlags;
using App.Inventory;
using Equipment;
using Game.Core;
using ChatService = App.GameFlags.ChatService;
using Battle;

public class UpGradeMag : MonoBehaviour {
	/// <summary>
	/// Only the first instance to wake registers itself, but OnDestroy on any instance resets this
	/// to null.
	/// </summary>
	public static UpGradeMag Ins;
	public UITweener TweenPosition; //动画
	public GameObject LeftHeadFather;
	public GameObject RightHeadFather;
	public UILabel LetfQualityLvl;
	public UILabel RightQualityLvl;
	public GameObject HeadPicPrefeb;
	public UIButtonMessage UpGradeButton;
	public GameObject NeedItemPrefeb;
	public UIGrid NeedItemsGrid;
	public UILabel coin_need;
	public GameObject HaveTopQuality;
	public GameObject Pivot;
	public UILabel LvlLimit;
	public GameObject Cost;
	/// <summary>
	/// Candidates searched for the selected hero: the pack's list plus the player's own hero,
	/// rebuilt on every SetUpGradBaby.
	/// </summary>
	private List<HeroData> UpGradeBaby=new List<HeroData>();
	private GameObject UpGrade_LeftOBJ;
	private GameObject UpGrade_RightOBJ;
	private List<GameObject> NeedPrefeb=new List<GameObject>();
	/// <summary>
	/// Stat-gain lines built by SetNum and popped by UpdateInfo.
	/// </summary>
	private List<string> NumEffect=new List<string>();
	/// <summary>
	/// The hero on display; ChoseAfterBaby is its predicted state after one upgrade, or the same
	/// object when it is already at top quality.
	/// </summary>
	private HeroData UpGradeChoseBaby;
	private HeroData ChoseAfterBaby;
	/// <summary>
	/// Set in CreateRightList when any non-coin item is short; UpGrade reads it to refuse the
	/// request.
	/// </summary>
	private bool QualityNeed=false;
	/// <summary>
	/// m_yellow_atlas holds the transGrayAtlas result and gives the button its unavailable look;
	/// m_red_other_atlas holds the button's own atlas.
	/// </summary>
	private UIAtlas m_yellow_atlas;
	private UIAtlas m_red_other_atlas;

	void Awake()
	{
		if(Ins==null) Ins = this;

		UpGradeButton.functionName = "UpGrade";
		UpGradeButton.trigger = UIButtonMessage.Trigger.OnClick;
		UpGradeButton.target = gameObject;

		// Both atlases are captured here, before CreateRightList or CheckUpButtonGray swap the
		// sprite's atlas, so the button's own atlas is still available to restore.
		m_red_other_atlas = UpGradeButton.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas;
		m_yellow_atlas = lgAtlasMag.transGrayAtlas(UpGradeButton.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas);
	}
	void OnDestroy()
	{
		Ins = null;
	}

	public void OpenUI()
	{
		TweenPosition.Play(true); //进入界面

		// SetUpGradBaby must run first: it fills UpGradeChoseBaby and ChoseAfterBaby, which the
		// next three calls read.
		SetUpGradBaby();
		SetLeftHead();
		SetRightHead();
		CreateRightList();

		showRoleMgr.Instance.load3DModel(UpGradeChoseBaby, false);
	}
	
	public void QuitUI()
	{
		TweenPosition.Play(false); //退出界面

		// Destroys the cost rows so the next OpenUI does not stack new rows onto old ones.
		ClearNeedsList();
		UpGradeBaby.Clear ();

	}

	public void ReturnOnClick(GameObject i)
	{
		TweenPosition.Play(false);  //退出界面

		// The caller handles UIReturnBack itself; unlike QuitUI, the cost rows and candidate list
		// are left in place.
		i.SendMessage("UIReturnBack");
	}

	public void SetUpGradBaby()
	{
		UpGradeBaby.Clear();
		UpGradeBaby.AddRange(BabyPackManager.Ins.list_baby_SB);
		UpGradeBaby.Add(PlayerManager.Ins.theMe);
		
		// Linear search by real_id; if nothing matches, UpGradeChoseBaby keeps whatever value it
		// had before.
		for(int i=0;i<UpGradeBaby.Count;i++)
		{
			if(UpGradeBaby[i].prop.real_id==lgHeroDefine.Instance.ShowHeroMsg.real_Id)
			{
				UpGradeChoseBaby = UpGradeBaby[i];
				break;
			}
		}
		int temptype=0;
		// Below top quality the preview comes from ApplyQualityLevel; at top quality the preview
		// is the hero itself, so every difference in SetNum is zero and NumEffect ends up empty.
		if(UpGradeChoseBaby.GetQualityState()==false)
		{
			ChoseAfterBaby = ServerSyncHandlers.ApplyQualityLevel(UpGradeChoseBaby,ref temptype);
		}
		else {ChoseAfterBaby = UpGradeChoseBaby;}
		
		// UpdateInfo pops these lines before it calls SetUpGradBaby again, so they describe the
		// upgrade just made.
		NumEffect.Clear();
		NumEffect.AddRange(SetNum());
	}

	/// <summary>
	/// Builds one line per stat whose value differs between the preview and the current hero: a
	/// label, "+" and the difference. Stats with a zero difference are left out.
	/// </summary>
	List<string> SetNum()
	{
		List<string> tempNum = new List<string>();

		int tempLife = 0;
		// Example: life 1200 before and 1350.5 after gives (int)150.5 = 150, shown as the
		// UI_HeroInfo[0] label plus "+150"; a gain below 1 truncates to 0 and is skipped.
		tempLife = (int)(ChoseAfterBaby.prop.life - UpGradeChoseBaby.prop.life);
		if (tempLife!=0) 
		{
			tempNum.Add(LocalizedStrings.Instance.UI_HeroInfo[0] + "+" + tempLife.ToString());
		}
		int tempNormalAttack = 0;
		tempNormalAttack = (int)(ChoseAfterBaby.prop.normalAttack - UpGradeChoseBaby.prop.normalAttack);
		if (tempNormalAttack!=0) 
		{
			tempNum.Add(LocalizedStrings.Instance.UI_HeroInfo[1] + "+" + tempNormalAttack.ToString());
		}
		int tempSkillAttack = 0;
		tempSkillAttack = (int)(ChoseAfterBaby.prop.skillAttack - UpGradeChoseBaby.prop.skillAttack);
		if (tempSkillAttack!=0) 
		{
			tempNum.Add(LocalizedStrings.Instance.UI_HeroInfo[17] + "+" + tempSkillAttack.ToString());
		}
		int tempPhyDefense = 0;
		tempPhyDefense = (int)(ChoseAfterBaby.prop.phyDefense - UpGradeChoseBaby.prop.phyDefense);
		if (tempPhyDefense!=0) 
		{
			tempNum.Add(LocalizedStrings.Instance.UI_HeroInfo[2] + "+" + tempPhyDefense.ToString());
		}
		int tempMagicDefense = 0;
		tempMagicDefense = (int)(ChoseAfterBaby.prop.magicDefense - UpGradeChoseBaby.prop.magicDefense);
		if (tempMagicDefense!=0) 
		{
			tempNum.Add(LocalizedStrings.Instance.UI_HeroInfo[3] + "+" + tempMagicDefense.ToString());
		}
		int tempHpRec = 0;
		tempHpRec = (int)(ChoseAfterBaby.prop.lifeRec - UpGradeChoseBaby.prop.lifeRec);
		if (tempHpRec!=0) 
		{
			tempNum.Add(LocalizedStrings.Instance.UI_HeroInfo[10] + "+" + tempHpRec.ToString());
		}
		int tempAttackSpeed = 0;
		tempAttackSpeed = (int)(ChoseAfterBaby.prop.attackSpeed - UpGradeChoseBaby.prop.attackSpeed);
		if (tempAttackSpeed!=0) 
		{
			tempNum.Add(LocalizedStrings.Instance.UI_HeroInfo[8] + "+" + tempAttackSpeed.ToString());
		}
		int tempMoveSpeed = 0;
		tempMoveSpeed = (int)(ChoseAfterBaby.prop.moveSpeed - UpGradeChoseBaby.prop.moveSpeed);
		if (tempMoveSpeed!=0) 
		{
			tempNum.Add(LocalizedStrings.Instance.UI_HeroInfo[9] + "+" + tempMoveSpeed.ToString());
		}
		int tempRange = 0;
		tempRange = (int)(ChoseAfterBaby.prop.attackRange - UpGradeChoseBaby.prop.attackRange);
		if (tempRange!=0) 
		{
			tempNum.Add("攻击范围" + "+" + tempRange.ToString());
		}
		// Kept as float, unlike the other stats, so a fractional change such as 0.05 is shown
		// instead of truncating to 0.
		float tempCDReduc = 0;
		tempCDReduc = ChoseAfterBaby.prop.CDReduce - UpGradeChoseBaby.prop.CDReduce;
		if (tempCDReduc!=0) 
		{
			tempNum.Add("冷却缩减" + "+" + tempCDReduc.ToString());
		}
		int tempDeffenseStrike = 0;
		tempDeffenseStrike = (int)(ChoseAfterBaby.prop.phyDefense_strike - UpGradeChoseBaby.prop.phyDefense_strike);
		if (tempDeffenseStrike!=0) 
		{
			tempNum.Add("物妨穿透"+ "+" + tempDeffenseStrike.ToString());
		}
		int tempMagicStrike = 0;
		tempMagicStrike = (int)(ChoseAfterBaby.prop.magicDefense_strike - UpGradeChoseBaby.prop.magicDefense_strike);
		if (tempMagicStrike!=0) 
		{
			tempNum.Add("魔防穿透"+ "+" + tempMagicStrike.ToString());
		}
		int tempCritValue = 0;
		tempCritValue = (int)(ChoseAfterBaby.prop.critValue - UpGradeChoseBaby.prop.critValue);
		if (tempCritValue!=0) 
		{
			tempNum.Add("暴击等级" + "+" + tempCritValue.ToString());
		}
		int tempDodgeProb = 0;
		tempDodgeProb = (int)(ChoseAfterBaby.prop.dodgeProb - UpGradeChoseBaby.prop.dodgeProb);
		if (tempDodgeProb!=0) 
		{
			tempNum.Add("闪避等级"+"+" + tempDodgeProb.ToString());
		}
		int tempCritProb = 0;
		tempCritProb = (int)(ChoseAfterBaby.prop.critProb - UpGradeChoseBaby.prop.critProb);
		if (tempCritProb!=0) 
		{
			tempNum.Add("暴击概率" + "+" + tempCritProb.ToString());
		}
		return tempNum;
	}
	
	/// <summary>
	/// Rebuilds the left card. At top quality the card and quality label move to x = 83 and
	/// HaveTopQuality replaces Pivot; otherwise both sit at x = 0.
	/// </summary>
	public void SetLeftHead()
	{
		if (UpGradeChoseBaby != null) 
		{
			// Destroying the old card first keeps one card under LeftHeadFather across repeated
			// refreshes.
			Destroy(UpGrade_LeftOBJ);
			UpGrade_LeftOBJ = null;
			GameObject tempObj = Instantiate(HeadPicPrefeb) as GameObject;
			if (UpGradeChoseBaby.GetQualityState() == false) 
			{
				LetfQualityLvl.transform.localPosition = new Vector3(0,LetfQualityLvl.transform.localPosition.y,-49);
				HaveTopQuality.SetActive(false);
				Pivot.SetActive(true);
				tempObj.transform.parent = LeftHeadFather.transform;
				tempObj.transform.localPosition = Vector3.zero;
				tempObj.transform.localScale = Vector3.one;
			} 
			else {
				LetfQualityLvl.transform.localPosition = new Vector3(83,LetfQualityLvl.transform.localPosition.y,-49);
				HaveTopQuality.SetActive(true);
				Pivot.SetActive(false);
				tempObj.transform.parent = LeftHeadFather.transform;
				tempObj.transform.localPosition = new Vector3(83,0,0);
				tempObj.transform.localScale = Vector3.one;
			}
			// Entry 0 of each QualityConfig table is passed with the entry at the hero's quality,
			// the same pairing UpGradeNeedMag.SetPic uses with entry 0 as the atlas name.
			string tempIconTop = (string)QualityConfig.HeroQuality_Head_Bottom[0];
			string tempHeadTop = (string)QualityConfig.HeroQuality_Head_Bottom[UpGradeChoseBaby.prop.quality];
			string tempIconBottom = (string)QualityConfig.HeroQuality_Head_BG_Edge[0];
			string tempHeadBottom = (string)QualityConfig.HeroQuality_Head_BG_Edge[UpGradeChoseBaby.prop.quality];
			tempObj.GetComponent<lgHeroCardMag>().Init(UpGradeChoseBaby.nickName, UpGradeChoseBaby.prop.quality, UpGradeChoseBaby.lvl, 
			                                           UpGradeChoseBaby.prop.real_id, 0, 
			                                           UpGradeChoseBaby.prop.icon_atlas, UpGradeChoseBaby.prop.icon_spriteName, 
			                                           tempIconTop, tempHeadTop, tempIconBottom, tempHeadBottom);
			tempObj.GetComponent<lgHeroCardMag>().SetStars(UpGradeChoseBaby.star);
			tempObj.GetComponent<lgHeroCardMag>().Hero_Lv.text = string.Empty;
			// UI_QualityFrontColor is indexed by quality minus 1, so quality must be at least 1;
			// quality 3 with qualityLvl 2 shows entry 2 followed by "+2".
			LetfQualityLvl.text = LocalizedStrings.Instance.UI_QualityFrontColor[UpGradeChoseBaby.prop.quality-1] + "+" + UpGradeChoseBaby.qualityLvl.ToString();
			UpGrade_LeftOBJ = tempObj;
		} 
		else {Debug.Log("升阶宝宝为空");}
	}
	
	/// <summary>
	/// Shows the predicted card only below top quality; at top quality it clears the label and
	/// destroys any card left from an earlier state.
	/// </summary>
	public void SetRightHead()
	{
		if(UpGradeChoseBaby != null)
		{
			if(UpGradeChoseBaby.GetQualityState()==false)
			{
				Destroy(UpGrade_RightOBJ);
				UpGrade_RightOBJ = null;
				GameObject tempObj = Instantiate(HeadPicPrefeb) as GameObject;
				tempObj.transform.parent = RightHeadFather.transform;
				tempObj.transform.localPosition = Vector3.zero;
				tempObj.transform.localScale = Vector3.one;
				string tempIconTop = (string)QualityConfig.HeroQuality_Head_Bottom[0];
				string tempHeadTop = (string)QualityConfig.HeroQuality_Head_Bottom[ChoseAfterBaby.prop.quality];
				string tempIconBottom = (string)QualityConfig.HeroQuality_Head_BG_Edge[0];
				string tempHeadBottom = (string)QualityConfig.HeroQuality_Head_BG_Edge[ChoseAfterBaby.prop.quality];
				tempObj.GetComponent<lgHeroCardMag>().Init(ChoseAfterBaby.nickName, ChoseAfterBaby.prop.quality, ChoseAfterBaby.lvl, 
				                                           ChoseAfterBaby.prop.real_id, 0, 
				                                           ChoseAfterBaby.prop.icon_atlas, ChoseAfterBaby.prop.icon_spriteName, 
				                                           tempIconTop, tempHeadTop, tempIconBottom, tempHeadBottom);
				tempObj.GetComponent<lgHeroCardMag>().SetStars(UpGradeChoseBaby.star);
				tempObj.GetComponent<lgHeroCardMag>().Hero_Lv.text = string.Empty;
				RightQualityLvl.text = LocalizedStrings.Instance.UI_QualityFrontColor[ChoseAfterBaby.prop.quality-1] + "+" + ChoseAfterBaby.qualityLvl.ToString();
				UpGrade_RightOBJ = tempObj;
			}
			if(UpGradeChoseBaby.GetQualityState()==true)
			{
				RightQualityLvl.text = string.Empty;
				Destroy(UpGrade_RightOBJ);
			}
			
		}
		else{Debug.Log("升阶宝宝为空");}
	}

	/// <summary>
	/// Rebuilds the cost area. Item ID 1 fills the coin_need label and does not touch QualityNeed;
	/// every other item gets a clickable row under NeedItemsGrid.
	/// </summary>
	public void CreateRightList()
	{
		if (UpGradeChoseBaby != null) 
		{
			if (UpGradeChoseBaby.GetQualityState () == false) 
			{
				ClearNeedsList ();
				// Reset before the loop so only items still short after this pass block the
				// upgrade.
				QualityNeed = false;

				List<item_up_need> tempItems = UpGradeChoseBaby.GetNeedItems ();
				for (int i=0; i<tempItems.Count; i++) {
					int havenum = PlayerManager.Ins.theMe.GetItemInventoryCountByID (tempItems [i].itemID);
					int needNum = tempItems [i].itemCount;

					string iconColor = string.Empty;
					string numColor = string.Empty;
					if (tempItems[i].itemID == 1)
					{
						if(havenum < needNum)
						{
							iconColor = LocalizedStrings.Instance.UI_RedColor;
							// The atlas set here is replaced in every case by CheckUpButtonGray at
							// the end of this method.
							UpGradeButton.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas =m_yellow_atlas;
						}
						else if(havenum >= needNum)
						{
							UpGradeButton.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas = m_red_other_atlas;
							iconColor = LocalizedStrings.Instance.UI_GreenColor;
						}
						numColor = iconColor + needNum.ToString()+"[-]";

						Cost.SetActive(true);
						if(coin_need != null)	
						{
							coin_need.text = numColor;
						}
					}
					else
					{

						GameObject NewOBJ = Instantiate(NeedItemPrefeb) as GameObject;
						NewOBJ.transform.parent = NeedItemsGrid.transform;
						NewOBJ.transform.localScale = Vector3.one;
						NewOBJ.transform.localPosition = Vector3.zero;
						// The row's click calls OpneGo_Fuben on its UpGradeNeedMag, which sends
						// the item back to OpenGo_Fuben_Panel here through the name given to
						// SetFun.
						UIButtonMessage Pick = NewOBJ.gameObject.AddComponent<UIButtonMessage>();
						Pick.functionName = "OpneGo_Fuben";
						Pick.target = NewOBJ;
						Pick.trigger = UIButtonMessage.Trigger.OnClick;
						UpGradeNeedMag tempScript = NewOBJ.GetComponent<UpGradeNeedMag>();
						RuneConfig tempItem = ItemCatalog.Instance.GetResource(tempItems[i].itemID);
						tempScript.InitNeed_SetPick(tempItem);
						tempScript.SetFun(gameObject, "OpenGo_Fuben_Panel");
						if(havenum < needNum)
						{
							QualityNeed=true;
							// Short items show have/need in red, e.g. 3/10; satisfied items show
							// need/need in green, so holding 15 against 10 still reads 10/10.
							string tempNum = LocalizedStrings.Instance.UI_RedColor + havenum + "/" + needNum + LocalizedStrings.Instance.UI_ColorEnd;
							tempScript.SetNumber(tempNum);
						}
						else if(havenum >= needNum)
						{
							string tempNum = LocalizedStrings.Instance.UI_GreenColor + needNum + "/" + needNum + LocalizedStrings.Instance.UI_ColorEnd;
							tempScript.SetNumber(tempNum);
						}
						NeedPrefeb.Add(NewOBJ);
					}
				}

				// GetSelfTitle acts as the minimum level; below it the number gets the red color
				// prefix.
				if(UpGradeChoseBaby.lvl >= UpGradeChoseBaby.GetSelfTitle())
				{
					
					LvlLimit.text = LocalizedStrings.Instance.LvlNeed+UpGradeChoseBaby.GetSelfTitle();
				}
				else
				{
					LvlLimit.text = LocalizedStrings.Instance.LvlNeed+LocalizedStrings.Instance.UI_RedColor+UpGradeChoseBaby.GetSelfTitle();
				}
				// Tells the NGUI grid to lay out the new rows on its next update.
				NeedItemsGrid.repositionNow = true;
			} 
			else
			{
				LvlLimit.text = string.Empty;
				Cost.SetActive(false);
			}
			// Runs for both branches so the button look follows the state just computed.
			CheckUpButtonGray (QualityNeed);
		} 
		else{Debug.Log("升阶宝宝为空");}
	}

	void ClearNeedsList()
	{
		for (int i=0; i< NeedPrefeb.Count; i++) 
		{
			// Destroy only takes effect at the end of the frame, so detaching first takes the row
			// out of the grid at once and a reposition in the same frame skips it.
			NeedPrefeb[i].transform.parent = null;
			Destroy(NeedPrefeb[i]);
		}
		NeedPrefeb.Clear ();
	}

	/// <summary>
	/// Receives the RuneConfig sent by a cost row and opens the dungeon panel for that item, with
	/// null as the second argument.
	/// </summary>
	public void OpenGo_Fuben_Panel(RuneConfig tempItem)
	{
		Pop_Dungeon_Panel.ins.InitItem(tempItem,null);
	}

	/// <summary>
	/// With no non-coin item short, it checks the coin entry (item ID 1) first: if short, it opens
	/// the gold-purchase panel with BuyCoinConfirm as callback and stops. The level cap then
	/// decides between sending the request and notice DT92; DT89 and DT39 cover short items and top
	/// quality.
	/// </summary>
	public void UpGrade()
	{
		if (UpGradeChoseBaby != null) 
		{
			if(UpGradeChoseBaby.GetQualityState()==false)
			{
				if (QualityNeed == false) 
				{
					List<item_up_need> tempItems = UpGradeChoseBaby.GetNeedItems ();
					for (int i=0; i<tempItems.Count; i++) 
					{
						int havenum = PlayerManager.Ins.theMe.GetItemInventoryCountByID (tempItems [i].itemID);
						int needNum = tempItems [i].itemCount;
						if (tempItems [i].itemID == 1) 
						{
							if (havenum < needNum) 
							{
								PopInformationWindow.ins.InitGoldPanel (ChatService.Ins.BuyCoinCount (), ChatService.Ins.BuyCoinNeedTourMarks (), 
									                                     VipService.Instance.GetCoinTimes (), ChatService.Ins.butCoinTImes, BuyCoinConfirm);
								return;
							}
							// Once the coin entry is found with enough, the loop stops; the other
							// items were already judged through QualityNeed.
							break;
						}
					}
					if(UpGradeChoseBaby.lvl >= UpGradeChoseBaby.GetSelfTitle())
					{
						SoundMag.Ins.Play("UPGRADE",false,PlayTrackKind.PT_Effect);
						// UpQuality_FunObj and UpQuality_FunName name UpdateInfo on this object;
						// UpdateInfo clears both once it has run.
						BabyPackManager.Ins.StartBabyRequest(UpGradeChoseBaby);
						BabyPackManager.Ins.UpQuality_FunObj = gameObject;
						BabyPackManager.Ins.UpQuality_FunName = "UpdateInfo";
						return;
					}
					else{
						NoticeMsg.Ins.CallNoticeMsg1Prefab("DT92",0);
					}
				}
				if(QualityNeed == true)
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab("DT89",0);
				}
			}
			else {NoticeMsg.Ins.CallNoticeMsg1Prefab("DT39",0);}
		}
		else{Debug.Log("升阶宝宝为空");}
	}
	
	/// <summary>
	/// Buys only when the player confirmed and holds at least BuyCoinNeedTourMarks diamonds, and
	/// only while butCoinTImes is below GetCoinTimes; otherwise it shows notice DT149 or EF12.
	/// </summary>
	public void BuyCoinConfirm(bool state)
	{	//不管怎么样先买金币
		if(state && PlayerManager.Ins.theMe.diamond >= ChatService.Ins.BuyCoinNeedTourMarks())
		{
			//次数未满购买
			if(ChatService.Ins.butCoinTImes < VipService.Instance.GetCoinTimes())
			{
				Loading.Ins.StartLoading();
				ChatService.Ins.GoidCount = ChatService.Ins.BuyCoinCount();
				ChatService.Ins.BuyCoin();
			}
			else
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT149",0);
			}
		}
		else
		{
			NoticeMsg.Ins.CallNoticeMsg1Prefab("EF12",0);
		}
	}

	/// <summary>
	/// state true (a non-coin item is short) grays the button. With state false the button is also
	/// gray at top quality or below the level cap; lgHeroMag's Notice, hidden at the start, is
	/// shown again only when every check passes.
	/// </summary>
	public void CheckUpButtonGray(bool state)
	{
		if (lgHeroMag.Ins != null && lgHeroMag.Ins.Notice) 
		{
			lgHeroMag.Ins.Notice.SetActive(false);
		}
		if (state ==true) 
		{
			UpGradeButton.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas = m_yellow_atlas;
			// "[9c9c9c]" is an NGUI color tag that grays the text; the active branches set the
			// text without it.
			UpGradeButton.transform.FindChild("Label").GetComponent<UILabel>().text = "[9c9c9c]"+LocalizedStrings.Instance.SkillUpQuality;
			UpGradeButton.transform.FindChild("Label").GetComponent<UILabel>().effectColor = new Color(0,0,0,1);
		}
		if (state ==false) 
		{
			UpGradeButton.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas = m_red_other_atlas;
			UpGradeButton.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.SkillUpQuality;
			if(UpGradeChoseBaby.GetQualityState()==false)
			{
				UpGradeButton.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas = m_red_other_atlas;
				UpGradeButton.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.SkillUpQuality;
			}
			else
			{
				UpGradeButton.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas = m_yellow_atlas;
				UpGradeButton.transform.FindChild("Label").GetComponent<UILabel>().text = "[9c9c9c]"+LocalizedStrings.Instance.SkillUpQuality;
				UpGradeButton.transform.FindChild("Label").GetComponent<UILabel>().effectColor = new Color(0,0,0,1);
				return;
			}
			if(UpGradeChoseBaby.lvl >= UpGradeChoseBaby.GetSelfTitle())
			{
				UpGradeButton.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas = m_red_other_atlas;
				UpGradeButton.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.SkillUpQuality;
			}
			else
			{
				UpGradeButton.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas = m_yellow_atlas;
				UpGradeButton.transform.FindChild("Label").GetComponent<UILabel>().text = "[9c9c9c]"+LocalizedStrings.Instance.SkillUpQuality;
				UpGradeButton.transform.FindChild("Label").GetComponent<UILabel>().effectColor = new Color(0,0,0,1);
				return;
			}
			if (lgHeroMag.Ins != null && lgHeroMag.Ins.Notice) 
			{
				lgHeroMag.Ins.Notice.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Full refresh for a newly chosen hero; SetUpGradBaby runs first to pick it.
	/// </summary>
	public void ChoseHeadChangeInfo()
	{
		ClearNeedsList ();
		SetUpGradBaby();
		SetLeftHead();
		SetRightHead();
		CreateRightList();
	}

	/// <summary>
	/// Refresh without reselecting the hero: coin and item counts are read again, while
	/// ChoseAfterBaby and NumEffect stay as they were.
	/// </summary>
	public void GetGoidUpdatePanel()
	{
		if (UpGradeChoseBaby != null) 
		{
			ClearNeedsList ();
			SetLeftHead();
			SetRightHead();
			CreateRightList();
		} 
		else{Debug.Log("升阶宝宝为空");}
	}

	/// <summary>
	/// Same refresh as GetGoidUpdatePanel.
	/// </summary>
	public void HavestUpdateUI()
	{
		if (UpGradeChoseBaby != null) 
		{
			ClearNeedsList ();
			SetLeftHead();
			SetRightHead();
			CreateRightList();
		} 
		else{Debug.Log("升阶宝宝为空");}
	}

	/// <summary>
	/// Effects use NumEffect from the previous SetUpGradBaby, the gains just applied; only
	/// afterwards is the hero reselected and a new preview computed.
	/// </summary>
	public void UpdateInfo()
	{
		if(lgPopNumEffect.Ins != null)
		{
			lgPopNumEffect.Ins.InitPopNums(NumEffect,lgPopNumEffect.Ins.WordX,lgPopNumEffect.Ins.WordY);
		}
		if (lgUpWordEffect.Ins != null) 
		{
			lgUpWordEffect.Ins.InitWordEffect("UI_JM_EffectChar_UpGrade",0.0f,0.0f);
		}
		if(lgHeroMag.Ins != null)
		{
			lgHeroMag.Ins.UpdateRoleInfo();
		}
		NoticeMsg.Ins.PlayUpEffect();
		
		ClearNeedsList();
		SetUpGradBaby();
		SetLeftHead();
		SetRightHead();
		CreateRightList();

		// Clearing the callback fields ends the link set up in UpGrade.
		BabyPackManager.Ins.RefreshAllBabies(UpGradeChoseBaby);
		BabyPackManager.Ins.UpQuality_FunObj = null;
		BabyPackManager.Ins.UpQuality_FunName = string.Empty;
	}
}
