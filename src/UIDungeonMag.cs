/*
 * Runs the dungeon selection screen. It builds chapter buttons and per-chapter stage buttons for
 * normal or elite mode, switches between the mode panels (battlefield, PVP, exam, Yuanzheng,
 * special events) and opens a stage detail panel. Setup waits for the first Update or OpenUI,
 * guarded by b_FristEnter, and runs ClearBigDuUI, GetPlayerDuInfo and IniDuInfo in that order; a
 * mode switch or the end of a fade runs the same chain. nowShowType is the shared state most
 * methods branch on, and BigDuIndexYz records which mode panel was last opened. Replies from other
 * managers come back through method names registered with them before each request.
 */
using UnityEngine;
using System.Collections.Generic;
using App.GameFlags;
using AiOrders;
using BattleModel;
using Callbacks;
using Battle;
using App.Inventory;
using App.Babies;

/// <summary>
/// Awake stores the instance in the static Ins and OnDestroy clears it, so other scripts reach the
/// live screen through Ins. A second instance's Awake would replace that reference.
/// </summary>
public class UIDungeonMag : MonoBehaviour {
	#region Comtrol
	/// <summary>
	/// Mode buttons. AddCSToDuButton gives each one a UIDuButton whose BigDuId is its array index,
	/// and ButtonOnClick reads that index as BigId. UpdataBTOpen maps a category value n to element
	/// n-1.
	/// </summary>
	public GameObject[] obj_DuType;
	private UIDuButton[] DuButton;
	public GameObject obj_BattleField;
	public GameObject obj_NormalDu;
	public GameObject obj_Execellent;
	public GameObject obj_SpecialEventDu;
	public GameObject obj_PVP;
	public GameObject obj_Exam;
	public GameObject obj_Yuanzhen;
	public GameObject ShowParticle;
	/// <summary>
	/// Indexed by the category value minus one in PlayChooseParticle; a category outside the array
	/// shows no highlight.
	/// </summary>
	public GameObject[] ShowParticleObjRoots;
	public GameObject BattleField;
	public GameObject NormalDu;
	public GameObject Execellent;
	public GameObject SpecialEventDu;
	public GameObject PVP;
	public GameObject YuanzhengBt;
	public lgyuanzhenMag MyyuanzhenMag;

	/// <summary>
	/// Length of smallDuObjs. Stage positions (areaPos) are 1-based and stored at position-1, so a
	/// position above this count would index past the array. Passing SmallDuNum+1 as the stage
	/// limit means "all stages", because UpdateSmallDu clamps it to the mission count.
	/// </summary>
	public int SmallDuNum = 15;
	/// <summary>
	/// Stages per row. Position p goes to row (p-1)/SmallDuRowNum and column (p-1)%SmallDuRowNum;
	/// with 5 per row, position 7 lands in row 1, column 1.
	/// </summary>
	public int SmallDuRowNum = 5;
	public int DuTypeNum = 6;
	public GameObject SmallDuPrefabNormal;
	public GameObject SmallDuPrefabElite;
	public GameObject[] obj_SmallDuRoot;
	public UIGrid[] SmallDuRootUIGrid;

	public UIGrid ExplorerRoot;
	public GameObject ExplorerPrefb;
	public GameObject MovePostion;//小兵战斗时的玩家需要移动到的位置
	#endregion

	#region Prit
	private int curChapterIndex;//玩家此时应该在哪章节
	private bool b_CheckGuide = false;//开始判断新手引导
	/// <summary>
	/// Allocated once in IniFristData and indexed by stage position minus one. UpdateSmallDu,
	/// ReturnOnClick and QuitUI destroy its entries and set them back to null.
	/// </summary>
	private GameObject[] smallDuObjs; //小地图
	private UILabel[] smallDuLabels; 
	private List<GameObject> bossSmallDus = new List<GameObject>(); //boss所在小地图
	private DungeonCategory nowShowType;  //当前大地图类型
	/// <summary>
	/// Set by GetPlayerDuInfo. IniDuInfo creates one chapter button for each of chapters
	/// 1..BigDuIndex, and AddOneBigDu positions the buttons relative to it.
	/// </summary>
	private int BigDuIndex;  //玩家能挑战的最大关卡(大关)
	private int maxSmallDuIndex;  //玩家可以挑战的最大关卡(小关)
	#endregion

	#region Variable
	public int BigDuNumShowArrow = 6;
	public GameObject BigDuButtonFather;
	public GameObject prab_BigDuButton;
	/// <summary>
	/// Keyed by chapter number. Dictionary.Add throws on a repeated key, so ClearBigDuUI must empty
	/// it before IniDuInfo adds the buttons again.
	/// </summary>
	private Dictionary<int, UIDuButton> dic_BigDuButtons = new Dictionary<int, UIDuButton>();
	private List<GameObject> obj_BigDus = new List<GameObject>();
	public UIGrid BigDuRootUIGrid;
	public UIPanel BigDuRootPanel;
	public DungeonInfoKind OpenSmallDuInfo;
	public GameObject NormalDuInfo;
	public GameObject EliteDuInfo;
	private UIDUInfoMag NormalDuInfoMag;
	private UIDUInfoMag EliteDuInfoMag;
	/// <summary>
	/// Chapter whose stages are shown; -1 means none chosen, and IniDuInfo then falls back to the
	/// furthest chapter. UpdateSmallDu copies it into PlayerManager.PlayerChooseBigDuId, and
	/// IniFristData reads that back on a later entry.
	/// </summary>
	private int BigDavNoChoose = -1;
	/// <summary>
	/// Tag of the last opened mode panel: 1 battlefield, 2 normal, 3 elite, 4 special event, 5 PVP,
	/// 7 exam, 8 Yuanzheng. ButtonOnClick compares against it to skip reopening the panel already
	/// shown.
	/// </summary>
	private int BigDuIndexYz = 0;
	public bool OpenPvpListUI = false;
	/// <summary>
	/// ReturnOnClick and QuitUI set it back to false, so the next Update or OpenUI runs
	/// IniFristData again.
	/// </summary>
	private bool b_FristEnter;  //打开控件时是否第一次进入
	private lgUIExamMag pExam;

	private static UIDungeonMag Ins_NGUI;
	public static UIDungeonMag Ins {
		get {
			return UIDungeonMag.Ins_NGUI;
		}
	}

	/// <summary>
	/// The single particle instance that UpdateSmallDu puts on the player's current stage. It is
	/// destroyed at the start of each UpdateSmallDu and hidden or shown by ShowDuAlpha.
	/// </summary>
	private GameObject lastMapEffect;
	public GameObject LastMapXG_p;
	public UIScrollBar GetBigDUposScrollbar;
	private bool b_CreatScroll = false;
	public GameObject UpArrow;
	public GameObject DownArrow;
	private bool b_WaitYz;
	public UILabel BigDuName;
	private int flashBigIndex;
	private int flashSmallId;
	public lgInfoItem[] DuTypeBt;
	public string ButtonColor;
	/// <summary>
	/// Starts at -1, so the first comparison with a real scroll value always differs and the arrows
	/// get set on the first check.
	/// </summary>
	public float oldScrollValue = -1;
	public float newScrollValue = -1;

	/// <summary>
	/// Countdown in seconds, set to alpha_Du.duration when switching between normal and elite. When
	/// it reaches zero in Update, the chapter and stage lists are rebuilt and faded back in.
	/// </summary>
	private float alphaWaitTime;
	public UITweener alpha_Du;
	public BoxCollider box_Du;
	/// <summary>
	/// Arguments of the last ShowThisSmallDuInfo call, kept so FlashSmallDuInfo can show the same
	/// stage again.
	/// </summary>
	private int showBigIndex;
	private int showSmallId;
	private string showTypeString;
	private BattleInfo harvestMapInfo; //奖励小队领取时的地图
	//采集队
	public bool b_ShowHarvestUI = false;
	public UIDuHarvestMag UIDuHarvestMagCS;
	#region UIDuEmploy
	//领取雇佣兵
	private bool b_ShowEmployUI;
	public UIDuEmployMag UIDuEmployMagCS;
	public GameObject plan_Employ;
	#endregion

	#region UISetCaption(设置队伍头衔用)
	public UIButtonMessage SetCaptionBt;
	public GameObject SetCaptionUIObj;
	/// <summary>
	/// nowShowType as it was when the caption UI opened; CB_CloseCaptionUI restores it.
	/// </summary>
	private DungeonCategory typeBeforeCaption;
	#endregion
	#endregion

	public DungeonCategory GetNowShowType(){
		return this.nowShowType;
	}

	/// <summary>
	/// Clears the static reference, so Ins returns null once this screen is destroyed.
	/// </summary>
	public void OnDestroy(){
		obj_DuType = null;
		DuButton = null;
		obj_SmallDuRoot = null;
		smallDuObjs = null;
		smallDuLabels = null;
        bossSmallDus.Clear();
        UIDungeonMag.Ins_NGUI = null;
    }

	void Awake(){
		// Awake runs before any Update, so Ins is already set when the deferred setup in
		// IniFristData runs.
		UIDungeonMag.Ins_NGUI = this;
	}

    /// <summary>
    /// One-time setup, run from Update or OpenUI while b_FristEnter is false. obj_NormalDu is
    /// switched on while the chapter and stage buttons are built and switched off again at the end;
    /// Open shows it later.
    /// </summary>
    private void IniFristData()
    {
        for (int i = 0; i < SmallDuRootUIGrid.Length; i++)
        {
            // Stage buttons are positioned by hand in UpdateSmallDu from cellWidth, so the grid
            // components are switched off instead of arranging the children themselves.
            SmallDuRootUIGrid[i].enabled = false;
        }
        if (smallDuObjs == null)
        {
            smallDuObjs = new GameObject[SmallDuNum];
        }
        // Another menu can request a category through From2Menu. It is reset to -1 right after it
        // is read, so the request applies only once.
        if (PlayerManager.Ins.From2Menu != -1)
        {
            nowShowType = (DungeonCategory)(PlayerManager.Ins.From2Menu);
            PlayerManager.Ins.From2Menu = -1;
        }
        if(NormalDuInfoMag == null){
            NormalDuInfoMag = NormalDuInfo.GetComponent<UIDUInfoMag>();
        }
        if(EliteDuInfoMag == null){
            EliteDuInfoMag = EliteDuInfo.GetComponent<UIDUInfoMag>();
        }
        UIPVPMag.Ins.thismag = this;
        obj_NormalDu.SetActive(true);
        AddCSToDuButton();
        // BigDavNoChoose is reset before GetPlayerDuInfo, which can set it in elite mode. A
        // chapter saved in PlayerChooseBigDuId then overrides both, so a previously chosen chapter
        // wins.
        BigDavNoChoose = -1;
        ClearBigDuUI();
        GetPlayerDuInfo();
        if (PlayerManager.Ins.PlayerChooseBigDuId != -1)
        {
            BigDavNoChoose = PlayerManager.Ins.PlayerChooseBigDuId;
        }
        IniDuInfo();
        obj_NormalDu.SetActive(false);
        //设置按钮
        if (SetCaptionBt != null)
        {
            // Clicks reach OpenSetCaptionUI by method name, so renaming that method breaks this
            // binding.
            SetCaptionBt.target = this.gameObject;
            SetCaptionBt.functionName = "OpenSetCaptionUI";
            SetCaptionBt.trigger = UIButtonMessage.Trigger.OnClick;
        }
        this.CheckBTOpen();
        IniputongAddjingyingBt();
            // The ButtonColor prefix marks the selected type button; InitTextColor writes the
            // labels back without it.
            DuTypeBt[0].transform.FindChild("Label").GetComponent<UILabel>().text = this.ButtonColor + LocalizedStrings.Instance.str_Common;
    }

    /// <summary>
    /// Each frame: deferred setup, arrow visibility from the scroll bar, the fade countdown for a
    /// mode switch, and polling for Yuanzheng data.
    /// </summary>
    void Update()
    {
        if (!b_FristEnter)
        {
            IniFristData();
            b_FristEnter = true;
        }
    
        if (b_CreatScroll)
        {
            if (GetBigDUposScrollbar)
            {
                newScrollValue = GetBigDUposScrollbar.scrollValue;
                if (newScrollValue != oldScrollValue)
                {
                    // At scroll value 1 only the up arrow shows, at 0 only the down arrow, and
                    // anywhere between both. The checks are exact equality, so only the exact ends
                    // hide an arrow.
                    if (newScrollValue == 1f)
                    {    
                        UpArrow.SetActive(true);
                        DownArrow.SetActive(false);
                    }
                    else if(newScrollValue == 0f)
                    {
                        UpArrow.SetActive(false);
                        DownArrow.SetActive(true);
                    }
                    else
                    {
                        UpArrow.SetActive(true);
                        DownArrow.SetActive(true);
                    }
                    oldScrollValue = newScrollValue;
                }
             }
         }

        //翻页时等待
        if (alphaWaitTime > 0){
            // The rebuild runs once, on the frame the countdown drops to zero or below; after that
            // the value stays non-positive and the block is skipped.
            alphaWaitTime -= UnityEngine.Time.deltaTime;
            if(alphaWaitTime <= 0){
                ClearBigDuUI();
                GetPlayerDuInfo();
                IniDuInfo();
                ShowDuAlpha(true);
            } // end inner if
        } // end if

        // Open(Yuanzheng) sets b_WaitYz, and CheckYzFinish is then polled every frame until its
        // data is ready.
        if(b_WaitYz){
            CheckYzFinish();
        }
	}


	/// <summary>
	/// Reuses an existing UIDuButton or adds one. The array is sized DuTypeNum, but only the first
	/// min(DuTypeNum, obj_DuType.Length) slots are filled; the rest stay null.
	/// </summary>
	public void AddCSToDuButton(){
		DuButton = new UIDuButton[DuTypeNum];
		for (int i = 0; i < DuTypeNum && i < obj_DuType.Length; i++) {
			UIDuButton UIDuButtonCS = obj_DuType [i].GetComponent<UIDuButton> ();
			if (UIDuButtonCS == null) {
				UIDuButtonCS = obj_DuType[i].AddComponent<UIDuButton>();
			}
			DuButton[i] = UIDuButtonCS;
			UIDuButtonCS.thisDuType = DungeonCategory.DungeonNull;
			UIDuButtonCS.BigDuId = i;
			UIDuButtonCS.thisUIDungeonMag = this;
		}
	}


	/// <summary>
	/// Creates chapter buttons 1..BigDuIndex; with BigDuIndex 3 that is three buttons labelled
	/// UI_di + numeral + UI_zhang. It then sets up the scroll arrows, shows the chosen chapter's
	/// stages and finally handles a pending helper friend prompt.
	/// </summary>
	public void IniDuInfo(){
		for (int i = 1; i <= BigDuIndex; i++) {
			MapArea temf = BattleMapDb.Ins.A(i, MapDefs.MapLayer.at_main);
			string temgd = LocalizedStrings.Instance.UI_di+ LocalizedStrings.Instance.ToChineseNumeral(temf.areaNo)+ LocalizedStrings.Instance.UI_zhang;
			AddOneBigDu (temf.areaNo,temgd ,true);
		}
        // Arrows are only used when there are more chapters than BigDuNumShowArrow. With the
        // default 6, seven chapters set b_CreatScroll, and Update keeps checking the scroll bar.
        if (BigDuIndex > BigDuNumShowArrow)
        {
            if(!GetBigDUposScrollbar){
                
            }else{
                newScrollValue = GetBigDUposScrollbar.scrollValue;
                if (newScrollValue != oldScrollValue)
                {
                    if (newScrollValue == 1f)
                    {
                        UpArrow.SetActive(true);
                        DownArrow.SetActive(false);
                    }
                    else if (newScrollValue == 0f)
                    {
                        UpArrow.SetActive(false);
                        DownArrow.SetActive(true);
                    }
                    else
                    {
                        UpArrow.SetActive(true);
                        DownArrow.SetActive(true);
                    }
                    oldScrollValue = newScrollValue;
                }
            }
            b_CreatScroll = true;
        }
        else
        {
            UpArrow.SetActive(false);
            DownArrow.SetActive(false);
            b_CreatScroll = false;
        }
        // If no chapter is chosen, or the choice is the furthest chapter, stages show up to
        // maxSmallDuIndex. An earlier chapter shows all stages, because SmallDuNum+1 is clamped to
        // the mission count.
        if (BigDavNoChoose == -1 || BigDuIndex == BigDavNoChoose)
        {
            SetNowShowBigDuInfo(BigDuIndex);
            UpdateSmallDu(BigDuIndex, maxSmallDuIndex, true);
        }
        else
        {
            SetNowShowBigDuInfo(BigDavNoChoose );
            UpdateSmallDu(BigDavNoChoose, SmallDuNum + 1, true);
        }

        // Prompt "CF5" with the helper's nickname appears only when IsFriend is -1, a helper is
        // set and FriendManager.Ins.B() is greater than the current friend count. The answer goes
        // to AddFriend.
        if (lgHeroDefine.Instance.IsFriend == -1 && lgHeroDefine.Instance.thisHelper!=null)
        {
            if (FriendManager.Ins.B() > FriendManager.Ins.dic_friends.Count)
            {
				string[] strs = new string[1]{lgHeroDefine.Instance.thisHelper.player.nickName};
				NoticeMsg.Ins.CallNoticeMsg("CF5",strs,AddFriend);
            }
            else
            {
                // Clearing both fields here and in AddFriend means a helper is prompted for at
                // most once.
                lgHeroDefine.Instance.IsFriend = 0;
                lgHeroDefine.Instance.thisHelper=null;
            }
		} else {
            lgHeroDefine.Instance.IsFriend = 0;
            lgHeroDefine.Instance.thisHelper = null;
		}
	}

    //添加好友回调
    private void AddFriend(bool ba)
    {
        // On confirmation the helper's world_uuid goes to FriendManager.Ins.b; either way the
        // helper state is cleared.
        if(ba == true){
            FriendManager.Ins.b(lgHeroDefine.Instance.thisHelper.world_uuid);
        }
        lgHeroDefine.Instance.IsFriend = 0;
        lgHeroDefine.Instance.thisHelper = null;
    }

    /// <summary>
    /// 更新小地图的显示
    /// </summary>
    /// <param name="BigDuId">当前刷新地图的id</param>
    /// <param name="SmallDuId">应该显示的小关卡数</param>
    /// <param name="GetTxFromMainMe">是否显示生成的小地图</param>
    public void UpdateSmallDu(int BigDuId, int SmallDuId,bool GetTxFromMainMe) {
		// Object.Destroy is deferred to the end of the frame, so the effect is also stopped,
		// hidden and detached at once, leaving the layout right away.
		if(lastMapEffect!=null)
		{
			lastMapEffect.GetComponent<ParticleSystem>().Play(false);
			lastMapEffect.SetActive(false);
			lastMapEffect.transform.parent = null;
			GameObject.Destroy(lastMapEffect,0);
			lastMapEffect = null;
		}

		int i = 0;
		// Old stage buttons are removed the same way before new ones are built.
		for (i=0; i<smallDuObjs.Length ; i++) {
			if(smallDuObjs[i]!=null){
				smallDuObjs[i].transform.parent = null;
				smallDuObjs[i].SetActive(false);
				GameObject.Destroy(smallDuObjs[i],0);
				smallDuObjs[i] = null;
			}
        }
		// Records the shown chapter and saves it in PlayerManager, so reopening the screen returns
		// to it.
		BigDavNoChoose = BigDuId;
        PlayerManager.Ins.PlayerChooseBigDuId = BigDavNoChoose;
        MapArea tr = BattleMapDb.Ins.A(BigDuId , MapDefs.MapLayer.at_main);
        int TreenLayerMax = 0;
        List<BattleInfo> MyExbomanlist = new List<BattleInfo>();
        // Only normal and elite modes pick a mission list; any other mode leaves the list empty
        // and no stages are built.
        if (this.nowShowType == DungeonCategory.Normal)
        {
            MyExbomanlist = tr.list_normal_mission;
        }
        else if (this.nowShowType == DungeonCategory.Execellent)
        {
            MyExbomanlist = tr.list_elite_mission;
        }
        TreenLayerMax = MyExbomanlist.Count;


        // Clamps the limit to the mission count; for example, 16 (SmallDuNum+1) with 10 missions
        // becomes 10.
        if (SmallDuId > TreenLayerMax) 
        {
            SmallDuId = TreenLayerMax;
        }
		for(i=0; i<TreenLayerMax ;i++)
		{
			int nowPos = MyExbomanlist[i].areaPos;
			// Stages past the limit are not built; with a limit of 4, only positions 1 to 4
			// appear.
			if(nowPos>SmallDuId)
			{
				continue;
			}

			GameObject COy = (GameObject)GameObject.Instantiate(SmallDuPrefabNormal);
			UISmallDuButtonMag DuButtoncs = COy.GetComponent<UISmallDuButtonMag>();

			COy.name = SmallDuPrefabNormal.name + i.ToString();
			// Row and column come from the 1-based position; position 12 with 5 per row sits in
			// row 2 at x = 1 * cellWidth.
			int index = (nowPos-1)/SmallDuRowNum;
			COy.transform.parent = obj_SmallDuRoot[index].transform;

			Vector3 tempV = Vector3.zero;
			tempV.x = SmallDuRootUIGrid[index].cellWidth*((nowPos-1)%SmallDuRowNum);
			COy.transform.localPosition = tempV;
			COy.transform.localScale = Vector3.one;
			if(this.nowShowType == DungeonCategory.Normal)
			{
                // Both modes bind the Normal category, which is the case ButtonOnClick sends to
                // ShowThisSmallDuInfo for stage clicks; the "Normal" or "Elite" string then picks
                // the detail variant.
                DuButtoncs.BindCS(DungeonCategory.Normal,BigDavNoChoose,nowPos,this,"Normal");
			}else if(this.nowShowType == DungeonCategory.Execellent)
			{
                DuButtoncs.BindCS(DungeonCategory.Normal, BigDavNoChoose, nowPos, this, "Elite");
			}
			DuButtoncs.NoShowRobot();
			// Three atlas and sprite pairs, in the order before, main and background.
			string[] sss = new string[6]{MyExbomanlist[i].icon_atlas_before,MyExbomanlist[i].icon_spriteName_before,
				MyExbomanlist[i].icon_atlas,MyExbomanlist[i].icon_spriteName,MyExbomanlist[i].icon_atlas_bg,MyExbomanlist[i].icon_spriteName_bg
			};
			DuButtoncs.SetMapSpriteS(sss);
			// The value LevelManager.Ins.B gives for the mission ID is used as the star rating.
			int tempst_rat = LevelManager.Ins.B(MyExbomanlist[i].ID);
			DuButtoncs.SetStarRatings(tempst_rat);
			DuButtoncs.SetName(MyExbomanlist[i].areaPos.ToString());
			COy.SetActive(GetTxFromMainMe);
			
			// Stored by position, so a repeated areaPos would overwrite the slot, and the earlier
			// object would no longer be destroyed by later clears.
			this.smallDuObjs[nowPos-1] = COy;


            //是最后一张地图
			if (
                (this.nowShowType == DungeonCategory.Normal && this.BigDavNoChoose == this.BigDuIndex)
                || (this.nowShowType == DungeonCategory.Execellent && this.BigDavNoChoose == this.BigDuIndex-1)
				)
			{
				// Within the last chapter the effect goes only on the stage whose position equals
				// the clamped limit. With maxSmallDuIndex 4 it sits on stage 4, and only when the
				// prefab and TexiaoRoot exist.
				if(nowPos == SmallDuId && nowPos <= TreenLayerMax && LastMapXG_p!=null && DuButtoncs.TexiaoRoot!=null )
				{
                    this.lastMapEffect = (GameObject)GameObject.Instantiate(LastMapXG_p);
					this.lastMapEffect.transform.parent = DuButtoncs.TexiaoRoot.transform;
					this.lastMapEffect.transform.localPosition = Vector3.zero;
					this.lastMapEffect.transform.localScale = Vector3.one;

					this.lastMapEffect.GetComponent<ParticleSystem>().Play(true);
				}
			}
        } // end for
    }

    /// <summary>
    /// Works out the furthest chapter (BigDuIndex) and the next stage (maxSmallDuIndex) from
    /// LevelManager progress. If BattleMapDb.Ins.B rejects the current chapter, it steps back one
    /// chapter and counts all its missions as done. A next stage past the mission count moves on to
    /// stage 1 of the following chapter when B accepts it. Example: chapter 2 with 10 missions and
    /// j=10 gives 11, then chapter 3 stage 1.
    /// </summary>
    public void GetPlayerDuInfo()
    {
		if (this.nowShowType == DungeonCategory.Normal) {
			int i = LevelManager.Ins.curAreaID;
			int j = LevelManager.Ins.curNormalLevelID;
			MapArea temt;
			if(!BattleMapDb.Ins.B(i)){
				i--;
				temt = BattleMapDb.Ins.a(i);
				j = temt.list_normal_mission.Count;
			}

			temt = BattleMapDb.Ins.a(i) ;
			int my_normal_level_count = temt.list_normal_mission.Count;

			this.BigDuIndex = temt.areaNo;
			this.maxSmallDuIndex = j + 1;
			if(j==0){
				this.maxSmallDuIndex = 1;
			}

			if(this.maxSmallDuIndex > my_normal_level_count){
				bool tb = BattleMapDb.Ins.B(this.BigDuIndex+1);
				if(tb){
					this.BigDuIndex ++;
					this.maxSmallDuIndex = 1;
				}
			}
		} else if (this.nowShowType == DungeonCategory.Execellent) {
            int i = LevelManager.Ins.curAreaID;
            int j = LevelManager.Ins.curNormalLevelID;
			// Elite progress uses its own chapter and level; a chapter value of 0 is treated as
			// chapter 1.
			int kbigmap = LevelManager.Ins.curepicAreaID;
			int klevel = LevelManager.Ins.curepicLevelID;
			if(kbigmap==0)
			{
				kbigmap = 1;
			}
			if(!BattleMapDb.Ins.B(kbigmap)){
				kbigmap--;
				MapArea tem = BattleMapDb.Ins.a(kbigmap);
				klevel = tem.list_elite_mission.Count;
			}

			MapArea tem1 = BattleMapDb.Ins.a(kbigmap) ;
			int my_normal_level_count = tem1.list_elite_mission.Count;

			this.BigDuIndex = tem1.areaNo;
			this.maxSmallDuIndex = klevel + 1;
			if(klevel == 0){
				this.maxSmallDuIndex = 1;
			}
			if(this.maxSmallDuIndex > my_normal_level_count){
				bool tb = BattleMapDb.Ins.B(this.BigDuIndex+1);
				if(tb){
					this.BigDuIndex ++;
					this.maxSmallDuIndex = 1;
				}
			}

			// Elite progress is capped at the normal chapter; with normal at chapter 3 and a
			// computed elite chapter 4, the result is chapter 3 stage 1.
			if(this.BigDuIndex > i){
				this.BigDuIndex = i;
				this.maxSmallDuIndex = 1;
			}
        }
        // In elite mode, if the furthest elite chapter is the normal chapter and normal is
        // unfinished there, the previous chapter is shown. Example: normal at chapter 3, level 5
        // of 10, gives BigDavNoChoose 2.
        if (this.nowShowType == DungeonCategory.Execellent){
            int normalDuIndex = LevelManager.Ins.curAreaID;
            int normaldu_normalLevelID = LevelManager.Ins.curNormalLevelID;
            MapArea temf = BattleMapDb.Ins.a(normalDuIndex);
            int normal_levelxlTail = temf.list_normal_mission.Count;
            if (this.BigDuIndex == normalDuIndex && normaldu_normalLevelID < normal_levelxlTail)
            {
                this.BigDavNoChoose = normalDuIndex-1;
            }
            else
            {
                this.BigDavNoChoose = this.BigDuIndex;
            }
        }
    }

    /// <summary>
    /// Entry point each time the screen is shown. Unset types default to Normal, and setup runs if
    /// needed. The map start reply is registered with LevelManager by name, everything is closed,
    /// and the saved type is opened again.
    /// </summary>
    public void OpenUI(){
        DungeonCategory thisType = DungeonCategory.Normal;
        if (nowShowType == DungeonCategory.DungeonNull)
        {
            nowShowType = DungeonCategory.Normal;
        }
        if (!b_FristEnter)
        {
            IniFristData();
            b_FristEnter = true;
        }
		// Lets the Normal or Elite open below skip its sound once.
		b_SkipOpenSound = true;
		// Read before Close, because Close sets nowShowType to DungeonNull.
		thisType = this.nowShowType;
		LevelManager.Ins.Obj_DungeonMag = this.gameObject;
		LevelManager.Ins.MapStartCallFun = "CallBackCheckInBattleScene";
		Close(DungeonCategory.DungeonNull,true);

		Open(thisType);
		ChoosePuTongAddJingying();

		showRoleMgr.Instance.setVisible(false);
		// A stage requested through PlayerShowSmallDuId opens directly in the chosen chapter, and
		// the request is reset to -1 so it is used once.
		if (PlayerManager.Ins.PlayerShowSmallDuId != -1) {
			obj_NormalDu.SetActive(false);
			string aString = "Normal";
			if (nowShowType == DungeonCategory.Execellent) {
				aString = "Elite";
			}
			ShowThisSmallDuInfo (this.BigDavNoChoose, PlayerManager.Ins.PlayerShowSmallDuId,aString);
			PlayerManager.Ins.PlayerShowSmallDuId = -1;
		}
        NoticeMsg.Ins.CheckTrainCanTipOnce();
    }

	public void CloseUI(){
		Close (this.nowShowType);
	}

	public void Open(DungeonCategory type){
		Open (type, true);
	}

	/// <summary>
	/// Set only by OpenUI and cleared by the next Normal or Elite open; other types neither read
	/// nor clear it.
	/// </summary>
	private bool b_SkipOpenSound = false;
	/// <summary>
	/// Each case shows its panel and the other mode buttons, moves the highlight particle, and sets
	/// nowShowType and BigDuIndexYz. tw only controls whether the normal or elite slide tween
	/// replays.
	/// </summary>
	public void Open(DungeonCategory type,bool tw){
		DungeonCategory newType = type;
		switch(newType){
			case DungeonCategory.DungeonNull:
			{
				this.nowShowType = DungeonCategory.DungeonNull;
			}
			break;
			case DungeonCategory.Normal:
			{
				if(obj_NormalDu!=null){
					if (!b_SkipOpenSound) {
						SoundMag.Ins.Play ("DUI18");
					} else {
						b_SkipOpenSound = false;
					}
					obj_NormalDu.SetActive(true);
					PlayChooseParticle(DungeonCategory.Normal);
					Execellent.SetActive(true);
					SpecialEventDu.SetActive(true);
					BattleField.SetActive(true);
					PVP.SetActive(true);
					if(tw){
						obj_NormalDu.GetComponent<TweenPosition>().Reset();
						obj_NormalDu.GetComponent<TweenPosition>().Play(true);
					}
				}
				this.nowShowType = DungeonCategory.Normal;
				this.BigDuIndexYz = 2;
			}
			break;
			case DungeonCategory.Execellent:
			{
				if(obj_NormalDu!=null){
					if (!b_SkipOpenSound) {
						SoundMag.Ins.Play ("DUI18");
					} else {
						b_SkipOpenSound = false;
					}
					obj_NormalDu.SetActive(true);
					// Elite shares the obj_NormalDu panel and the Normal highlight with normal
					// mode; only nowShowType and the tag differ.
					PlayChooseParticle(DungeonCategory.Normal);
					Execellent.SetActive(true);
					SpecialEventDu.SetActive(true);
					BattleField.SetActive(true);
					PVP.SetActive(true);
					if(tw){
						obj_NormalDu.GetComponent<TweenPosition>().Reset();
						obj_NormalDu.GetComponent<TweenPosition>().Play(true);
					}
				}
				this.nowShowType = DungeonCategory.Execellent;
				this.BigDuIndexYz = 3;
			}
			break;
			case DungeonCategory.SpecialEvent:
			{
				if(obj_SpecialEventDu!=null){
					SoundMag.Ins.Play ("DUI12");
					obj_SpecialEventDu.SetActive(true);
					PlayChooseParticle(DungeonCategory.SpecialEvent);
					NormalDu.SetActive(true);
					Execellent.SetActive(true);
					BattleField.SetActive(true);
					PVP.SetActive(true);

					obj_SpecialEventDu.GetComponent<TweenPosition>().Reset();
					obj_SpecialEventDu.GetComponent<TweenPosition>().Play(true);
				}
				this.nowShowType = DungeonCategory.SpecialEvent;
				this.BigDuIndexYz = 4;
			}
			break;
			case DungeonCategory.PVP:
			{
				// If obj_PVP is missing, nothing changes, and nowShowType stays as Close left it.
				if(obj_PVP!=null)
				{
					SoundMag.Ins.Play ("DUI12");
					obj_PVP.SetActive(true);
					PlayChooseParticle(DungeonCategory.PVP);
					NormalDu.SetActive(true);
					Execellent.SetActive(true);
					SpecialEventDu.SetActive(true);
					BattleField.SetActive(true);
					obj_PVP.GetComponent<TweenPosition>().Reset();
					obj_PVP.GetComponent<TweenPosition>().Play(true);
					UIPVPMag.Ins.OpenUI();
					this.nowShowType = DungeonCategory.PVP;
					this.BigDuIndexYz = 5;
				}
			}
			break;
			case DungeonCategory.BattleField:
			{
				SoundMag.Ins.Play ("DUI12");
				PlayChooseParticle(DungeonCategory.BattleField);
				NormalDu.SetActive(true);
				Execellent.SetActive(true);
				SpecialEventDu.SetActive(true);
				PVP.SetActive(true);
				// If battleRs is below 1, the panel opens through tryOpenUI. Otherwise it opens
				// directly and battleRs is reset to 0, so the next open goes through tryOpenUI
				// again.
				if(BattleManager.Instance.battleRs < 1){
					obj_BattleField.GetComponent<uiBattleFieldMag>().tryOpenUI(true);
				}else{
					obj_BattleField.SetActive(true);
					obj_BattleField.GetComponent<uiBattleFieldMag>().jinruzhanchangDataGetItDirect();
					BattleManager.Instance.battleRs = 0;
				}
				
				this.nowShowType = DungeonCategory.BattleField;
				this.BigDuIndexYz = 1;
			}
			break;
			case DungeonCategory.Exam:
			{
				obj_Exam.SetActive(true);
				PlayChooseParticle(DungeonCategory.Exam);
				// The exam component is looked up once and kept.
				if(pExam == null){
					pExam = obj_Exam.GetComponent<lgUIExamMag>();
				}
				pExam.OpenUI();
				this.nowShowType = DungeonCategory.Exam;
				this.BigDuIndexYz = 7;
            }
			break;
			case DungeonCategory.Yuanzheng:
			{
				if(obj_Yuanzhen!=null){
					SoundMag.Ins.Play ("DUI12");
                    // The panel does not open here: data is set up once, the loading screen
                    // starts, and CheckYzFinish completes the open when data is ready.
                    if (!YuanzhenManager.Ins.HasIniYz)
                    {
                        YuanzhenManager.Ins.Initialize();
                    }
                    b_WaitYz = true;
					Loading.Ins.StartLoading();
				}
			}
			break;
			default:
			{
			}
			break;
		}


	}

	/// <summary>
	/// Needs all three readiness flags. It then stops the loading screen, clears b_WaitYz so Update
	/// stops polling, and shows the panel.
	/// </summary>
	public void CheckYzFinish(){
		if(BabyPackManager.Ins.baby_yz_blood_init && YuanzhenManager.Ins.b_UpdataMySYZInfo && YuanzhenManager.Ins.b_UpdataJindu){
			Loading.Ins.StopLoading();
			b_WaitYz = false;
			this.nowShowType = DungeonCategory.Yuanzheng;
			this.BigDuIndexYz = 8;
			PlayChooseParticle(DungeonCategory.Yuanzheng);
			obj_Yuanzhen.SetActive(true);
			MyyuanzhenMag.OpenUI();
		}
	}

	/// <summary>
	/// TrialManager calls CB_OpenExam by name when its request returns; CB_OpenExam clears the
	/// registration and switches panels.
	/// </summary>
	private void OpenExam(){
		TrialManager.Ins.CB_Obj = (this.gameObject);
		TrialManager.Ins.CB_Fun = "CB_OpenExam";
		TrialManager.Ins.b();
	}
    public void CB_OpenExam()
    {
		TrialManager.Ins.CB_Obj = null;
		TrialManager.Ins.CB_Fun =  string.Empty;

        Close(DungeonCategory.DungeonNull);
        Open(DungeonCategory.Exam);

    }

    /// <summary>
    /// One shared particle object is moved under the root for category n at index n-1, so only one
    /// mode is highlighted. Category value 0 only replays the particle, without its children.
    /// </summary>
    private void PlayChooseParticle(DungeonCategory i){
        if ((int)i == 0)
        {
            ShowParticle.GetComponent<ParticleSystem>().Play(false);
        }
        else {
            int ObjIndex = (int)i;
            ObjIndex -= 1;
            if(ObjIndex>=0 && ObjIndex < ShowParticleObjRoots.Length){
                ShowParticleObjRoots[ObjIndex].SetActive(true);
                this.ShowParticle.SetActive(true);
                this.ShowParticle.transform.parent = ShowParticleObjRoots[ObjIndex].transform;
                this.ShowParticle.transform.localPosition = Vector3.zero;
                this.ShowParticle.GetComponent<ParticleSystem>().Play(true);
            }
        }
    }

	/// <summary>
	/// Uses the delayed close for the detail panels.
	/// </summary>
	public void Close(DungeonCategory type){
		Close (type,false);
	}
	/// <summary>
	/// DungeonNull hides every panel; any other type hides only its own. Every path ends with
	/// nowShowType set to DungeonNull, so callers that need the old type must read it before
	/// calling.
	/// </summary>
	public void Close(DungeonCategory type,bool isgo){
		DungeonCategory newType = type;
		switch(newType){
			case DungeonCategory.DungeonNull:
			{
				this.obj_NormalDu.SetActive(false);
				this.obj_Execellent.SetActive(false);
				this.obj_SpecialEventDu.SetActive(false);
				this.obj_BattleField.SetActive(false);
				UIPVPMag.Ins.CloseUI();
				// isgo true closes the detail panels at once; false closes them through
				// coroutines.
				CloseSmallDuInfo(isgo);
				this.obj_Exam.SetActive(false);
				if(MyyuanzhenMag!=null)
				{
					MyyuanzhenMag.CloseUI();
				}
				obj_Yuanzhen.SetActive(false);
			}
			break;
			case DungeonCategory.Normal:
			{
				this.obj_NormalDu.SetActive(false);
			}
			break;
			case DungeonCategory.Execellent:
			{
				this.obj_Execellent.SetActive(false);
			}
			break;
			case DungeonCategory.SpecialEvent:
			{
				this.obj_SpecialEventDu.SetActive(false);
			}
			break;
			case DungeonCategory.PVP:
			{
				UIPVPMag.Ins.CloseUI();
				this.obj_PVP.SetActive(false);
			}
			break;
			case DungeonCategory.BattleField:
			{
				this.obj_BattleField.SetActive(false);
			}
			break;
			case DungeonCategory.Exam:
			{
				this.obj_Exam.SetActive(false);
			}
			break;
			case DungeonCategory.Yuanzheng:
			{
				if(MyyuanzhenMag!=null)
				{
					MyyuanzhenMag.CloseUI();
				}
				this.obj_Yuanzhen.SetActive(false);
			}
			break;
			default:
			{
			}
			break;
		}
		this.nowShowType = DungeonCategory.DungeonNull;

	}

	/// <summary>
	/// Empties the dictionary and destroys the button objects. This must come before IniDuInfo,
	/// since the dictionary rejects repeated keys.
	/// </summary>
	public void ClearBigDuUI(){
        dic_BigDuButtons.Clear();
        for (int i = 0; i < obj_BigDus.Count; i++) {
			obj_BigDus[i].SetActive(false);
			obj_BigDus[i].transform.parent = null;
			GameObject.Destroy(obj_BigDus[i],0);
		}
		obj_BigDus.Clear();

	}

	/// <summary>
	/// The furthest chapter sits at y=0 and earlier ones below it: with BigDuIndex 5 and cellHeight
	/// 100, chapter 2 goes to y=-300. The button is bound as Normal with SmallId 0, so clicks go to
	/// ChangeShowBigDU. The state shown comes from the current mode's map variant, or sa_none in
	/// other modes.
	/// </summary>
	public void AddOneBigDu(int index,string aString,bool IsShow){
		if (prab_BigDuButton) {
            if (BigDuRootUIGrid == null)
            {
                BigDuRootUIGrid = BigDuButtonFather.GetComponent<UIGrid>();
            }
            GameObject Obj = (GameObject)GameObject.Instantiate(prab_BigDuButton);
			Obj.transform.parent = BigDuButtonFather.transform;
            Vector3 tempV = Vector3.zero;
            tempV.y = -BigDuRootUIGrid.cellHeight * (BigDuIndex - index);
			Obj.transform.localPosition = tempV;
			Obj.transform.localScale = Vector3.one;

            UIDuButton Mycs = Obj.GetComponent<UIDuButton>();
			if(Mycs == null){
				Mycs = Obj.AddComponent<UIDuButton>();
			}
			Mycs.thisDuType = DungeonCategory.Normal;
			Mycs.BigDuId = index;
			Mycs.SmallDuId = 0;
			Mycs.thisUIDungeonMag = this;
            Mycs.SetName(aString);
            MapDefs.TollgateState temm = MapDefs.TollgateState.sa_none;
            if(this.nowShowType == DungeonCategory.Normal){
                temm = LevelManager.Ins.A(index, MapDefs.MapVariant.map_normal);
            }else if(this.nowShowType == DungeonCategory.Execellent){
                temm = LevelManager.Ins.A(index, MapDefs.MapVariant.map_elite);
            }
			Mycs.SetTonguan((int) temm);
            dic_BigDuButtons.Add(index,Mycs);
            Obj.SetActive(IsShow);
			obj_BigDus.Add(Obj);
		}

        // Each added button moves the panel and its clip range back to y=0, so a rebuilt list
        // starts at its origin.
        if (BigDuRootPanel != null)
        {
            Vector3 zcode = BigDuRootPanel.gameObject.transform.localPosition;
            zcode.y = 0;
            BigDuRootPanel.gameObject.transform.localPosition = zcode;

            Vector4 zprangecode = BigDuRootPanel.clipRange;
            zprangecode.y = 0f;
            BigDuRootPanel.clipRange = zprangecode;
        }
	}

	public void AddOneSmallDu(int index){

	}

	public void AddOneEliteSmallDu(int index){

	}

	/// <summary>
	/// Mode buttons arrive with type DungeonNull and their array index as BigId; chapter and stage
	/// buttons arrive as Normal. The sound always plays, and the type mask is refreshed at the end.
	/// </summary>
	public void ButtonOnClick(DungeonCategory type,int BigId,int SmallId,string typeString){
        SoundMag.Ins.Play ("DUI12");
		DungeonCategory newType = type;
		switch (newType) {
			case DungeonCategory.DungeonNull:{
					// Index 0 opens the battlefield once the level is high enough; tag 1 means it
					// is already open.
					if(BigId == 0 && this.nowShowType != DungeonCategory.BattleField){
                        if (PlayerManager.Ins.theMe.lvl >= TriggerManager.Instance.open_jiaoduchang_lvl)
                        {
                        if(this.BigDuIndexYz != 1){
    						Close(DungeonCategory.DungeonNull);
    						Open (DungeonCategory.BattleField);
						}
                        }
                        else
                        {
                            // The "DT64" text is formatted with the required level; if the lookup
                            // gives an empty string, no notice appears.
                            string jiaoduchang_level_limit=NoticeMsg.Ins.get_key_info ("DT64");
                            if (jiaoduchang_level_limit!=string.Empty)
                            {
                                string jl2=string.Format(jiaoduchang_level_limit,TriggerManager.Instance.open_jiaoduchang_lvl);
                                NoticeMsg.Ins.CallNoticeMsg1Prefab (jl2 ,0);
                            }
                        }
					}else if(BigId == 1 && this.nowShowType != DungeonCategory.Normal && this.nowShowType != DungeonCategory.Execellent){
						// Index 1 rebuilds normal mode with no chosen chapter, so the furthest
						// chapter is shown. nowShowType is set after Close, which clears it, and
						// before GetPlayerDuInfo, which branches on it.
						if(this.BigDuIndexYz != 2 && this.BigDuIndexYz != 3){
							Close(DungeonCategory.DungeonNull);
							this.nowShowType = DungeonCategory.Normal;
							this.BigDavNoChoose = -1;
							ClearBigDuUI();
							GetPlayerDuInfo();
							IniDuInfo();
							Open (DungeonCategory.Normal);
						}
					}else if(BigId == 2){
						// Indexes 2 and 3 only show the not-open notice, and index 5 does nothing.
						NoticeMsg.Ins.CallNoticeMsg(LocalizedStrings.Instance.str_NoOpenTip);
					}else if(BigId == 3){
						NoticeMsg.Ins.CallNoticeMsg(LocalizedStrings.Instance.str_NoOpenTip);
					}else if(BigId == 4 && this.nowShowType != DungeonCategory.PVP){
						if(this.BigDuIndexYz != 5){
                            if (PlayerManager.Ins.theMe.lvl >= TriggerManager.Instance.open_jjc_lvl)
                            {
                                Close(DungeonCategory.DungeonNull);
                                Open(DungeonCategory.PVP);
                            }
                            else
                            {
                                string qjjytl=NoticeMsg.Ins.get_key_info ("DT44");
                                if (qjjytl!=string.Empty)
                                {
                                    string jl2=string.Format(qjjytl,TriggerManager.Instance.open_jjc_lvl);
                                    NoticeMsg.Ins.CallNoticeMsg1Prefab (jl2,0);
                                }
                            }
						}
					}else if(BigId == 5){
					}else if(BigId == 6 && this.nowShowType != DungeonCategory.Exam){
                            if (PlayerManager.Ins.theMe.lvl >= TriggerManager.Instance.open_zhanyi_lvl)
                            {
                                OpenExam();
                            }
                            else
                            {
                                string jl = NoticeMsg.Ins.get_key_info("DT97");
                                if (jl != string.Empty)
                                {
                                    string jl2 = string.Format(jl, TriggerManager.Instance.open_zhanyi_lvl);
                                    NoticeMsg.Ins.CallNoticeMsg1Prefab(jl2, 0);
                                }
                            }
					}else if(BigId == 7 && this.nowShowType != DungeonCategory.Yuanzheng){
                            if (PlayerManager.Ins.theMe.lvl >= TriggerManager.Instance.open_Yz_lvl)
                            {
                                Close(DungeonCategory.DungeonNull);
                                Open(DungeonCategory.Yuanzheng);
                            }
                            else
                            {
                                string ftl = LocalizedStrings.Instance.yz_lvl_limit;
                                if (ftl != string.Empty)
                                {
                                    string jl2 = string.Format(ftl, TriggerManager.Instance.open_Yz_lvl);
                                    NoticeMsg.Ins.CallNoticeMsg1Prefab(jl2, 0);
                                }
                            }
					}
				}
				break;
			// SmallId 0 comes from chapter buttons; any other value is a stage position.
			case DungeonCategory.Normal:{
					if(SmallId == 0){
						ChangeShowBigDU(BigId);
					}else{
						ShowThisSmallDuInfo(BigId,SmallId,typeString);
					}
				}
				break;
			default:
			{
			}
			break;
		}

		ChoosePuTongAddJingying();
	}

    //Normal 精英地图切换显示大章节
    public void ChangeShowBigDU(int BigId)
    {
        if (this.nowShowType == DungeonCategory.Execellent)
        {
            int normalDuIndex = LevelManager.Ins.curAreaID;
            int normaldu_normalLevelID = LevelManager.Ins.curNormalLevelID;
            MapArea temf = BattleMapDb.Ins.a(normalDuIndex);
            int normal_levelxlTail = temf.list_normal_mission.Count;
            if (BigId == normalDuIndex && normaldu_normalLevelID < normal_levelxlTail)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT129");
                return;
            }
        }
        if (this.BigDavNoChoose != BigId)
        {
            // Runs before UpdateSmallDu because it clears the highlight of the old BigDavNoChoose,
            // which UpdateSmallDu overwrites.
            SetNowShowBigDuInfo(BigId);
            if (BigId < this.BigDuIndex)
            {
                UpdateSmallDu(BigId, this.SmallDuNum + 1,true);
            }
            else
            {
                UpdateSmallDu(this.BigDuIndex, this.maxSmallDuIndex,true);
            }

        }
    }

    /// <summary>
    /// The parameter hides the BigDuIndex field, so here BigDuIndex is the chapter to show, while
    /// BigDavNoChoose is still the previous choice.
    /// </summary>
    public void SetNowShowBigDuInfo(int BigDuIndex){
        MapArea temf = BattleMapDb.Ins.A(BigDuIndex, MapDefs.MapLayer.at_main);

        if (BigDuName)
        {
            BigDuName.text = temf.name;
        }

        if (dic_BigDuButtons.ContainsKey(this.BigDavNoChoose))
        {
            dic_BigDuButtons[this.BigDavNoChoose].SetChoose(false);
        }
        if (dic_BigDuButtons.ContainsKey(BigDuIndex))
        {
            dic_BigDuButtons[BigDuIndex].SetChoose(true);
        }
    }


    /// <summary>
    /// 放大地图，设置每一关的详情显示
    /// </summary>
    /// <param name="bigIndex">当前章节</param>
    /// <param name="SmallId">当前点击的关卡</param>
    /// <param name="typeString">Type string.</param>
    public void ShowThisSmallDuInfo(int bigIndex,int SmallId,string typeString) {

        // Ignored while a detail panel is open; FlashSmallDuInfo clears the guard first in order
        // to show a stage again.
        if (this.OpenSmallDuInfo != DungeonInfoKind.DungeonNull)
        {
            return;
        }

        switch (typeString) {
        case "Normal":
            {
                // Both variants use the NormalDuInfo object and NormalDuInfoMag. The mission goes
                // in the first or second slot by mode, and the negated IsLastDu result is the
                // fourth argument.
                if(NormalDuInfo){
                    NormalDuInfo.SetActive(true);
                    this.OpenSmallDuInfo = DungeonInfoKind.NormalDuInfo;
                    // GetThisMapInfo returns null when no mission has that position, and IsLastDu
                    // reads its ID.
                    BattleInfo rg = GetThisMapInfo(bigIndex, SmallId,false);
                    bool canPk = this.IsLastDu(bigIndex,SmallId,rg);
                    NormalDuInfoMag.SetShow(rg, null, DungeonInfoKind.NormalDuInfo,!canPk,this);
                }
            }
            break;
        case "Elite":
            {
                if(NormalDuInfo){
                    NormalDuInfo.SetActive(true);
                    this.OpenSmallDuInfo = DungeonInfoKind.EliteDuInfo;
                    BattleInfo rg = GetThisMapInfo(bigIndex, SmallId,true);
                    bool canPk = this.IsLastDu(bigIndex,SmallId,rg);
                    NormalDuInfoMag.SetShow(null, rg, DungeonInfoKind.EliteDuInfo,!canPk,this);
                    // Kept for FlashMapInfo, which refreshes the elite panel for the same stage.
                    this.flashBigIndex = bigIndex;
                    this.flashSmallId = SmallId;
                }
            }
            break;
        default:
            {
            }
            break;
        }
        // Stored even for an unknown type string, which opens nothing.
        this.showBigIndex = bigIndex;
        this.showSmallId = SmallId;
        this.showTypeString = typeString;
    }

	/// <summary>
	/// Acts only when a panel is open: it clears the guard and calls ShowThisSmallDuInfo with the
	/// stored arguments, which refreshes the shown stage.
	/// </summary>
	public void FlashSmallDuInfo(){
		if (this.OpenSmallDuInfo == DungeonInfoKind.DungeonNull) return;
		this.OpenSmallDuInfo = DungeonInfoKind.DungeonNull;
		ShowThisSmallDuInfo(this.showBigIndex, this.showSmallId, this.showTypeString);
	}

	public void FlashMapInfo(){
		BattleInfo rg = GetThisMapInfo(this.flashBigIndex,this.flashSmallId,true);
		bool canPk = this.IsLastDu(this.flashBigIndex,this.flashSmallId,rg);
		EliteDuInfoMag.SetShow(null, rg, DungeonInfoKind.EliteDuInfo,!canPk,this);
	}

    /// <summary>
    /// Both branches give the same answer: false when LevelManager.Ins.B(ID) is above 0, true
    /// otherwise. With a value of 3 it returns false, and the detail panel receives true as its
    /// fourth argument.
    /// </summary>
    private bool IsLastDu(int bigIndex , int SmallId, BattleInfo Alocal)
    {
        if (bigIndex == this.BigDuIndex && SmallId == this.maxSmallDuIndex)
        {
            int PinTransID = LevelManager.Ins.B(Alocal.ID);
            if (PinTransID > 0)
            {
                return false;
            }
            return true;
        }

        int PinTransID1 = LevelManager.Ins.B(Alocal.ID);
        if (PinTransID1 > 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 获取当前地图信息
    /// </summary>
    /// <returns>The this map info.</returns>
    /// <param name="isElite">If set to <c>true</c> is elite.</param>
    public BattleInfo GetThisMapInfo(int bigIndex , int SmallId,bool isElite) {
        MapArea myTrentF = BattleMapDb.Ins.A(bigIndex , MapDefs.MapLayer.at_main);
        BattleInfo neiF = null;
        if(isElite){
            int mytrenlenght = myTrentF.list_elite_mission.Count;
            for (int i = 0; i < mytrenlenght; i++) { 
                if (myTrentF.list_elite_mission[i].areaPos == SmallId)
                {
                    neiF = myTrentF.list_elite_mission[i];
                    break;
                }
            }
        }else{
            int mytrenlenght = myTrentF.list_normal_mission.Count;
            for (int i = 0; i < mytrenlenght; i++)
            {
                if (myTrentF.list_normal_mission[i].areaPos == SmallId)
                {
                    neiF = myTrentF.list_normal_mission[i];
                    break;
                }
            }
        }
        return neiF;
    }

    /// <summary>
    /// 关闭详情
    /// </summary>
	public void CloseSmallDuInfo(){
		this.CloseSmallDuInfo (false);
	}
    /// <summary>
    /// The guard is cleared first. The panels are closed only after both managers were cached in
    /// IniFristData; before that, only the guard changes.
    /// </summary>
    public void CloseSmallDuInfo(bool frURL)
    {
        this.OpenSmallDuInfo = DungeonInfoKind.DungeonNull;
        if (NormalDuInfoMag && EliteDuInfoMag)
        {
            if (!frURL)
            {
                StartCoroutine(NormalDuInfoMag.CloseDuInfo(0.01f));
                StartCoroutine(EliteDuInfoMag.CloseDuInfo(0.01f));
            }
            else {
                NormalDuInfoMag.CloseDuInfo();
                EliteDuInfoMag.CloseDuInfo();
            }
        }
    }

	/// <summary>
	/// Works back one level at a time. An open detail panel closes, and the normal or elite panel
	/// shows again without its tween. Otherwise an open PVP list closes. Otherwise the screen is
	/// left: UIReturnBack is sent to the clicked object, setup is marked for rerun, and the objects
	/// and the chosen chapter are discarded.
	/// </summary>
	public void ReturnOnClick(GameObject   _self){
		if (this.OpenSmallDuInfo != DungeonInfoKind.DungeonNull) {
			CloseSmallDuInfo();
			// Every type except elite goes back to Normal here.
			if (this.nowShowType != DungeonCategory.Execellent) this.nowShowType = DungeonCategory.Normal;
			Open(this.nowShowType,false);
        }else if(OpenPvpListUI){
            UIPVPMag.Ins.CloseUI();
            this.nowShowType = DungeonCategory.PVP;
		} else {
			//jump back to main Menu
			this.nowShowType = DungeonCategory.Normal;
			this.BigDuIndexYz = 2;
            _self.SendMessage("UIReturnBack");
			b_FristEnter = false;
			this.gameObject.SetActive(false);
			for(int i=0; i<smallDuObjs.Length ; i++) {
				if(smallDuObjs[i]!=null){
					smallDuObjs[i].transform.parent = null;
					smallDuObjs[i].SetActive(false);
					GameObject.Destroy(smallDuObjs[i],0);
					smallDuObjs[i] = null;
				}
			}
			ClearBigDuUI();
			PlayerManager.Ins.PlayerChooseBigDuId = -1;
		}
	}

    /// <summary>
    /// When IsLastDu is true, the chosen chapter is forgotten, so the next open shows the furthest
    /// chapter.
    /// </summary>
    public bool LoadBattleScene(int bigIndex, int SmallId, BattleInfo Alocal)
    {
        bool isLast = IsLastDu(bigIndex, SmallId, Alocal);
        if(isLast){
            PlayerManager.Ins.PlayerChooseBigDuId = -1;
        }
        return isLast;
    }


    public void OpenPvpListUi(bool openPb)
    {
        OpenPvpListUI = openPb;
    }

	/// <summary>
	/// 退出UI，关闭这个里的所有内容。
	/// </summary>
	public void QuitUI()
	{
		// Closes at once without coroutines, since deactivating the object below would stop them.
		// This is the same teardown as leaving through ReturnOnClick, except that
		// PlayerChooseBigDuId is kept.
		CloseSmallDuInfo(true);
        if (MapExplorer.Ins != null)
        {
            MapExplorer.Ins.HideExplorerScence();
        }
        CloseUI();
        b_FristEnter = false;
		this.gameObject.SetActive(false);
		for(int i=0; i < smallDuObjs.Length ; i++) {
			if(smallDuObjs[i]!=null){
				smallDuObjs[i].transform.parent = null;
				smallDuObjs[i].SetActive(false);
				GameObject.Destroy(smallDuObjs[i],0);
				smallDuObjs[i] = null;
			}
		}
		ClearBigDuUI();
        //关闭队伍头衔编辑界面
        if(SetCaptionUIObj != null){
            SetCaptionUIObj.SetActive(false);
        }

        //换账号后可能出现没关闭情况
        alphaWaitTime = 0;
	}


    /// <summary>
    /// Closes the detail panel with the delay and shows the normal panel again.
    /// </summary>
    public void CB_CloseSmallDuInfo()
    {
        CloseSmallDuInfo();
        obj_NormalDu.SetActive(true);
    }

    /// <summary>
    /// LevelManager calls this by the name registered in OpenUI. r == 0 lets the open detail panel
    /// load the battle, and any other value refuses it. Both results go to NormalDuInfoMag, and
    /// only while a normal or elite detail is open.
    /// </summary>
    public void CallBackCheckInBattleScene(js_map_start data)
    {
        if (data.r == 0)
        {
            if (OpenSmallDuInfo == DungeonInfoKind.NormalDuInfo || OpenSmallDuInfo == DungeonInfoKind.EliteDuInfo)
            {
                NormalDuInfoMag.CanLoadBattleScene();
            }
        }
        else
        {
            if (OpenSmallDuInfo == DungeonInfoKind.NormalDuInfo || OpenSmallDuInfo == DungeonInfoKind.EliteDuInfo)
            {
                NormalDuInfoMag.NotCanLoadBattleScene();
            }
        }
    }


    /// <summary>
    /// ///以下与领取奖励和托管有关系
    /// </summary>
    #region 以下与领取奖励和托管有关系

    private void IniputongAddjingyingBt() {

        // Each type button gets its index as ID and position, and calls ChangePuTongAddJingying by
        // name when clicked.
        if (DuTypeBt != null ) {
            for (int i = 0; i < DuTypeBt.Length; i++) {
                DuTypeBt[i].SetItemId(i);
                DuTypeBt[i].SetItemPosId(i);
                DuTypeBt[i].SetUseItemButtonCallBack(this.gameObject, "ChangePuTongAddJingying");
            }
        }
	}

	//返回 int[]{校场类型，选择的小按钮ID}；
	public void ChangePuTongAddJingying(int[] readParm){

		// readParm[1] is the clicked button's index: 0 gives normal, 1 gives elite, anything else
		// leaves DungeonNull. InitTextColor removes the prefix from both labels before the chosen
		// one gets it again.
		int ArrayId = readParm[1];
		DuTypeBt[ArrayId].setItemCanUse(true);
        DungeonCategory thistype = DungeonCategory.DungeonNull;
        InitTextColor();
        if (ArrayId == 0)
        {
            thistype = DungeonCategory.Normal;
			DuTypeBt[0].transform.FindChild("Label").GetComponent<UILabel>().text = this.ButtonColor + LocalizedStrings.Instance.str_Common;
        }
        else if (ArrayId == 1)
        {
            thistype = DungeonCategory.Execellent;
			DuTypeBt[1].transform.FindChild("Label").GetComponent<UILabel>().text = this.ButtonColor + LocalizedStrings.Instance.str_Elit;
        }
        

        // Normal progress at the end of a chapter counts as the next chapter. With EliteDuOpenNeed
        // 3, chapter 2 with 10 of 10 done becomes 3 and elite opens; with 9 of 10 it stays 2,
        // "DT128" names the chapter that must be cleared, and the normal label is highlighted
        // again.
        if (thistype == DungeonCategory.Execellent)
        {
            int normalDuIndex = LevelManager.Ins.curAreaID;
            int normaldu_normalLevelID = LevelManager.Ins.curNormalLevelID;
            MapArea temf = BattleMapDb.Ins.a(normalDuIndex);
            int normal_levelxlTail = temf.list_normal_mission.Count;
            if (normaldu_normalLevelID == normal_levelxlTail)
            {
                normalDuIndex++;
                normaldu_normalLevelID = 0;
            }

            if (normalDuIndex < LocalizedStrings.Instance.EliteDuOpenNeed)
            {
                MapArea temfaa = BattleMapDb.Ins.A(LocalizedStrings.Instance.EliteDuOpenNeed - 1, MapDefs.MapLayer.at_main);
                string[] aString = {
                                               LocalizedStrings.Instance.UI_di +LocalizedStrings.Instance.ToChineseNumeral(temfaa.areaNo)+LocalizedStrings.Instance.UI_zhang+temfaa.name
                                           };
                NoticeMsg.Ins.CallNoticeMsg2Prefab("DT128", aString);
                this.InitTextColor();
				DuTypeBt[0].transform.FindChild("Label").GetComponent<UILabel>().text = this.ButtonColor + LocalizedStrings.Instance.str_Common;
                return;
            }
        }

        // Only an actual change acts: set the type, move the mask and forget the chosen chapter.
        // Without a fade, the lists rebuild at once; with one, they fade out, and Update rebuilds
        // them when the countdown ends.
        if (this.nowShowType != thistype)
        {
            this.nowShowType = thistype;
            this.ChoosePuTongAddJingying();

            this.BigDavNoChoose = -1;
            // Set only when alpha_Du exists; otherwise the countdown keeps its current value,
            // normally 0, and the rebuild happens at once.
            if (alpha_Du != null)
            {
                alphaWaitTime = alpha_Du.duration;
            }
            if (alphaWaitTime <= 0)
            {
                ClearBigDuUI();
                GetPlayerDuInfo();
                IniDuInfo();
            }
            else
            {
                this.ShowDuAlpha(false);
            }
        }
	}

    /// <summary>
    /// Plays the tween forward when showing and in reverse when hiding. box_Du is enabled while
    /// hidden and disabled once shown, and the current-stage effect follows the same visibility.
    /// </summary>
    private void ShowDuAlpha(bool ntob) {
        if(alpha_Du!=null && box_Du!=null){
            this.alpha_Du.Play(ntob);
            this.box_Du.enabled = !ntob;
        }
        if (lastMapEffect != null) {
            this.lastMapEffect.SetActive(ntob);
        }
    }

    /// <summary>
    /// Shows the mask only on the current mode's button; in any mode other than normal or elite,
    /// the masks are left unchanged.
    /// </summary>
    private void ChoosePuTongAddJingying() {
        int index = -1;
        if (this.nowShowType == DungeonCategory.Normal)
        {
            index = 0;
        }
        else if (this.nowShowType == DungeonCategory.Execellent)
        {
            index = 1;
        }
        if (index != -1 && index < DuTypeBt.Length)
        {
            for (int i = 0; i < DuTypeBt.Length; i++)
            {
                DuTypeBt[i].SetMaskPanelShow(false);
            }
            DuTypeBt[index].SetMaskPanelShow(true);
        }
	}

	/// <summary>
	/// Writes both labels without the ButtonColor prefix; this needs at least two type buttons.
	/// </summary>
	private void InitTextColor(){
		DuTypeBt[0].transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.str_Common;
		DuTypeBt[1].transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.str_Elit;
	}
    #endregion
    #region 以下用于详情界面的领取小队

    /// <summary>
    /// b_ShowHarvestUI ignores repeated requests while the harvest UI is open; CB_HarvestReturn
    /// clears it.
    /// </summary>
    public void CB_BT_ShowHarvestUI(BattleInfo i)
    {
            if (!b_ShowHarvestUI)
            {
                b_ShowHarvestUI = true;
                this.harvestMapInfo = i;
                OpenHarvestUI();
            }
    }
    #region 领取奖励
    //打开UI，状态控制
    void OpenHarvestUI()
    {
        // The child named "Scale" must carry a TweenScale. Its finish callback is cleared before
        // the UI opens with the saved mission.
        if (UIDuHarvestMagCS)
        {
            UIDuHarvestMagCS.UIDungeonMagCS = this;
            UIDuHarvestMagCS.gameObject.SetActive(true);
            UIDuHarvestMagCS.gameObject.transform.FindChild("Scale").GetComponent<TweenScale>().Play(true);
            UIDuHarvestMagCS.gameObject.transform.FindChild("Scale").GetComponent<TweenScale>().Reset();
            UIDuHarvestMagCS.gameObject.transform.FindChild("Scale").GetComponent<TweenScale>().onFinished = null;

            UIDuHarvestMagCS.OpenUI(this.harvestMapInfo);
        }
    }
    /// <summary>
    /// 关闭领取界面后回调
    /// </summary>
    public void CB_HarvestReturn()
    {
        // Refreshes the detail panel's remaining attempts after the harvest UI closes.
        b_ShowHarvestUI = false;
        //刷新详情界面的挑战次数
        NormalDuInfoMag.UpdataTiaozhancishu(0);
    }

    private void CloseHarvestUI() {
        if(UIDuHarvestMagCS){
            UIDuHarvestMagCS.CloseUI();
        }
    }
    #endregion
    #endregion

    #region 处理雇佣兵
    /// <summary>
    /// 点击雇佣兵后调用
    /// </summary>
    public void CB_BT_ShowEmployUI()
    {
        // Requests mercenary data and shows the loading screen; GetSupportResult stops loading and
        // opens the selection only when the result is 1.
        AskEmploy();
        Loading.Ins.StartLoading();
    }

    void OpenEmployUI()
    {
        if (plan_Employ)
        {
            plan_Employ.SetActive(true);
        }

        if (UIDuEmployMagCS)
        {
            UIDuEmployMagCS.UIDungeonMagCS = this;
            UIDuEmployMagCS.OpenUI();
        }
    }

    public void CloseEmployUI()
    {
        if (UIDuEmployMagCS)
        {
            UIDuEmployMagCS.CloseUI();
        }
    }

    /// <summary>
    /// 选择好雇佣兵后的回调
    /// </summary>
    /// <param name="supdata"></param>
    public void CB_BT_ChooseEmploy(EmployData supdata)
    {
        // The chosen mercenary is passed on only while a normal or elite detail panel is open.
        CloseEmployUI();
        if (OpenSmallDuInfo == DungeonInfoKind.NormalDuInfo || OpenSmallDuInfo == DungeonInfoKind.EliteDuInfo)
        {
            this.NormalDuInfoMag.UpdataEmploy(supdata);
        }
    }

    public void AskEmploy()
    {
        MercenaryCallbacks.Ins.CB_obj = this.gameObject;
        MercenaryCallbacks.Ins.CB_Fun = "GetSupportResult";
        MercenaryCallbacks.Ins.A(null);
    }
    public void GetSupportResult(int result)
    {
        MercenaryCallbacks.Ins.CB_obj = null;
        MercenaryCallbacks.Ins.CB_Fun =  string.Empty;
        Loading.Ins.StopLoading();
        if (result == 1)
        {
            OpenEmployUI();
        }
    }
    #endregion


    /// <summary>
    /// 点击设置队伍头衔
    /// </summary>
    #region 设置队伍头衔按钮控制
    public void OpenSetCaptionUI()
    {
        // Opens only when the object has an lgSetCaptionUiMag. nowShowType becomes SetCaptionUi
        // while the previous type waits in typeBeforeCaption for CB_CloseCaptionUI.
        if (SetCaptionUIObj != null)
        {
            SetCaptionUIObj.SetActive(false);
            SoundMag.Ins.Play("DUI12");
            lgSetCaptionUiMag msm = SetCaptionUIObj.GetComponent<lgSetCaptionUiMag>();
            if(msm!=null)
            {
                msm.thisMag = this;
                msm.OpenUI();
                typeBeforeCaption = nowShowType;
                nowShowType = DungeonCategory.SetCaptionUi;
            }
        }
    }
    #endregion


    #region 有些按钮和界面未开启时，恢复
    /// <summary>
    /// Greys or ungreys the exam, battlefield, PVP and Yuanzheng buttons against their unlock
    /// levels.
    /// </summary>
    public void CheckBTOpen(){
        int nvwangji = 0;
        int myLevel = PlayerManager.Ins.theMe.lvl;
		this.UpdataBTOpen (myLevel,TriggerManager.Instance.open_zhanyi_lvl,DungeonCategory.Exam);
		this.UpdataBTOpen (myLevel,TriggerManager.Instance.open_jiaoduchang_lvl,DungeonCategory.BattleField);
		this.UpdataBTOpen (myLevel,TriggerManager.Instance.open_jjc_lvl,DungeonCategory.PVP);
		this.UpdataBTOpen (myLevel,TriggerManager.Instance.open_Yz_lvl,DungeonCategory.Yuanzheng);
    }


	/// <summary>
	/// Category value n maps to obj_DuType[n-1] and must lie in 1..Length. A level of 20 against a
	/// limit of 25 sets the grey state; 25 or more clears it.
	/// </summary>
	private void UpdataBTOpen(int nolvel,int lvellimit,DungeonCategory type){
		int index = (int)type;
		if (index > 0 && index <= obj_DuType.Length && obj_DuType [index - 1] != null) {
			lgBTControlMag DuButtoncs = obj_DuType [index - 1].GetComponent<lgBTControlMag> ();
			if (DuButtoncs != null) {
				if (nolvel < lvellimit) {
					DuButtoncs.SetOnGrayState ();
				} else {
					DuButtoncs.SetOffGrayState ();
				}
			}
		}
	}
    /// <summary>
    /// 是否显示队伍头衔按钮
    /// </summary>
    /// <param name="IsShow"></param>
    public void SetShowCaptionBt(bool IsShow)
    {
        if (SetCaptionBt != null)
        {
        }
        
    }

    public void CB_CloseCaptionUI()
    {
        nowShowType = typeBeforeCaption;
        typeBeforeCaption = DungeonCategory.DungeonNull;
    }
    #endregion


    /// <summary>
    /// Closes the harvest UI, passing true, only while it is flagged open.
    /// </summary>
    public void CheckHarvestUIAndClose() {
		if (b_ShowHarvestUI && UIDuHarvestMagCS!=null) {
			UIDuHarvestMagCS.CloseUI(true);
		}
	}
}
