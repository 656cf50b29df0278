/*
 * Plays the summon result screen as a timed state machine. ShowSummonResult, or
 * OpenUI_Showzhaohuan for a single preview, resets the screen, copies the results from
 * FreeTicketManager and sets nowShowState to 1; Update then advances the states frame by frame.
 * Each result, taken in the shuffled order that fenxijiangli builds, either flies in as a tile
 * made by CerateTupian and moved by ShowWuping, or appears as a hero model whose close callback,
 * CB_ShowHeroModelEnd, resumes the sequence. State 6 lights the finished tile and loops back for
 * the next result until none remain, and then state 9 shows the OK and repeat buttons.
 * CerateTupian reads the per-result fields (showItem, showResource, showGodEquip, showHero,
 * NowshowHeroSoul), so they must be set before it is called. IniSome must run before any display
 * so that the slots, the button targets and the model callback exist.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Babies;
using App.GameFlags;
using App.Inventory;
using App.ServerConfig;
using Battle;
using BattleModel;
using Equipment;
using Interface;

public class lgSummonShowResultMag : MonoBehaviour {
	
	/// <summary>
	/// This calltype value selects the super call cost formula in SetcallNeedCfg and onAgain. It is
	/// compared against ConfigItemBase.calltype.
	/// </summary>
	private const int SuperCallType = 4;
	/// <summary>
	/// Resources of this type use the soul quality frame sprites in CerateTupian instead of
	/// SetSkinQuality.
	/// </summary>
	private const int EquipSoulItemType = 5;

	public SummonHeroAnimation thisSummonHero;

    #region ZH
    public UILabel[] lgSummonShowResultMags;
    private bool languageInited;

    /// <summary>
    /// Sets each label's text to the result of LanguageManager.Ins.A, using a key built from the
    /// class name and a 1-based index, so element 0 uses "lgSummonShowResultMag1". The
    /// languageInited flag keeps Start from repeating this.
    /// </summary>
    void InitLanguage()
    {
        for (int i = 0; i < this.lgSummonShowResultMags.Length; i++)
        {
            this.lgSummonShowResultMags[i].text = LanguageManager.Ins.A("lgSummonShowResultMag" + (i + 1).ToString());
        }

        languageInited = true;
    }


    // Use this for initialization
    void Start()
    {
        if (!languageInited) InitLanguage();
    }
    #endregion


    /// <summary>
    /// The display sequence built by fenxijiangli. Each entry encodes a list and an index: 1000+i
    /// for itemList, 2000+i for itemResourceList, 3000+i for list_thisBaby and 4000+i for
    /// list_thisGodEquip. For example, 2001 means the second resource.
    /// </summary>
    private int[] showOrder;
    private SummonCallKind callKind; //召唤类型

    //召唤结果
    private RewardBundle callResult = new RewardBundle();
    /// <summary>
    /// These are the call's extra results. fenxijiangli uses them only to fill showOrder slot 0,
    /// and state 2 reads them for the first shown entry in the six-slot layout and in super calls.
    /// </summary>
    private RewardBundle specialCallResult = new RewardBundle();
    private HeroData showHero;

    //匹配表
	private int thisMax_Tupian_fenxi = -1;
	/// <summary>
	/// The index into showOrder of the entry being shown. State 6 advances it, and state 2 ends the
	/// run once it reaches thisMax_Tupian_fenxi.
	/// </summary>
	private int nowShow_Tupian_fenxi = -1;
	
	//播放阶段
	private int nowShowState = -1;
	
	//特效
	private ParticleSystem QishiAeTemp;
	
    //起势特效播放时间
    public float QishiAeTime = 2;
    //闪光特效播放时间
    public float TupianFlashAeTime = 1;

    //清理的Tupian列表
    private List<GameObject> tupianList = new List<GameObject>();
    public GameObject QishiAe;
	public GameObject QishiAeRoot;
	
	//当前展示的宝宝ID
	public int NowshowHeroSoul;
	//当前展示宝宝星级
	public int NowshowHeroStar;
	
	public GameObject danzhaoBt1;
	public GameObject OKBt;
	public GameObject RepeatBT;
	public UILabel RepeatBTLb;
	public UISprite RepeatBTUs;
	
	public GameObject BG_Multi;
    public GameObject Icon_UIGrid;
    public GameObject Panel_Darklayer;
	public GameObject HeroName;
    public GameObject HeroTip;
	
	public GameObject TupianAnimRoot;
	public GameObject TupianHeroItem;
	public GameObject TupianWupingItem;
	public GameObject TupianRoot;
	public GameObject TupianFlashAe;
    public GameObject[] qualityAeList;
    public GameObject HeroHeadAe;
	
    //物品飞翔的特效播放时间
    public float WupingFlyAeTime = 2;
	
	/// <summary>
	/// Ten grid slot positions filled by IniSome, in two rows of five. Slot i sits in row i/5 and
	/// column i%5, so slot 7 is at (2*cellWidth, -cellHeight, 0.7).
	/// </summary>
	private Vector3[] FenxiMoveList = new Vector3[10];
    /// <summary>
    /// Set by the ShowWuping overloads just before CerateTupian reads it; showResource and
    /// showGodEquip work the same way.
    /// </summary>
    private ItemSlot<ItemEntry> showItem;
    //品质特效起始等级
    public QualityConfig.QualityLevel qualityAeLvl = QualityConfig.QualityLevel.eqt_blue;
	
	//1个物品展示时的通用参数
	private bool NowMoveBytime;
	/// <summary>
	/// Remaps only the x component of the flight. Update evaluates this curve at the linear
	/// progress and lerps x with the result, while y and z stay linear.
	/// </summary>
	public AnimationCurve MoveTupianX;
	public Vector3 MoveIniPos;
	public Vector3 MoveMidPos;
	public GameObject NowMoveObj; //飞向的召唤物
    /// <summary>
    /// The card object inside the latest tile. State 6 turns its name on and then clears the
    /// reference.
    /// </summary>
    private GameObject nowMoveItem;
	/// <summary>
	/// The flash effect and quality effect below are created inactive by CerateTupian, then played
	/// and released by state 6.
	/// </summary>
	public ParticleSystem NowMoveObjAe;
	public ParticleSystem NowMoveObjQualityAe;
	/// <summary>
	/// Seconds the current tile has been flying. ShowWuping resets it to 0, and Update compares it
	/// with WupingFlyAeTime.
	/// </summary>
	private float moveElapsed = -1;
	private bool inited;
    private Vector3 moveTargetPos;
    /// <summary>
    /// Countdown for the current state. While it is above zero, Update does only the countdown and
    /// the flight; when it reaches zero, nowShowState advances by one.
    /// </summary>
    private float stateTimer;

    private ItemSlot<RuneConfig> showResource;
    private ConfigItemBase callCfg;
    private Artifact showGodEquip;

    /// <summary>
    /// True for the single preview opened by OpenUI_Showzhaohuan. In that case state 2 shows the
    /// baby at showIndex, and closing the model ends the whole screen.
    /// </summary>
    private bool isShowOnly;
    private int showIndex = -1;
	
	//使用召唤宝宝使用的控件
	public GameObject SummonheroObj;
	
	//===OpenUI_Showzhaohuan====start===
	private bool canRepeat;
    //===OpenUI_Showzhaohuan====start===
	

	
	
	
	///
	/// ===事件========
	///
	/// <summary>
	///FenxiMoveList 结果中每个特效飞向的位置。
	/// </summary>
	public void IniSome(){
        // Marks setup as done. ShowSummonResult and OpenUI_Showzhaohuan call IniSome only while
        // inited is false, so it runs once per component.
        inited = true;
		
		// Registers CB_ShowHeroModelEnd as the model's close callback. It is the only code that
		// moves the sequence past state 5 after a hero is shown.
		thisSummonHero = gameObject.GetComponent("SummonHeroAnimation") as SummonHeroAnimation;
		thisSummonHero.SetSummonHeroCloseCallback(CB_ShowHeroModelEnd);

		UIGrid theGrid = TupianRoot.GetComponent<UIGrid>();
		for (int i=0; i<10; i++)
		{
			int Grid_Hline = i/5;
			int Grid_Vline = i%5;
			Vector3 theFenxiPos = new Vector3((Grid_Vline * theGrid.cellWidth), (-Grid_Hline * theGrid.cellHeight), 0.7f);
			FenxiMoveList[i] = theFenxiPos;
		}
		
		UIButtonMessage theMessageOK = OKBt.GetComponent<UIButtonMessage>();
		UIButtonMessage theMessageRepeat = RepeatBT.GetComponent<UIButtonMessage>();
		// UIButtonMessage calls its target method by name, so renaming onOk or onAgain would break
		// these buttons.
		theMessageOK.functionName = "onOk";
		theMessageOK.target = gameObject;
		theMessageRepeat.functionName = "onAgain";
		theMessageRepeat.target = gameObject;
	}
	/// <summary>
	/// 抽一次花费的道具
	/// </summary>
	public void SetcallNeedCfg(ConfigItemBase cfg){
		// onAgain reuses the stored config for its cost check and for the call type it sends.
		callCfg = cfg;
		// For the super call type, the shown cost grows with FeatureFlags.Ins.SuperCallNum: with
		// base 100, delta 50 and count 2, the label reads 200. Other call types show needcount.
		if(cfg.calltype == SuperCallType)//不写死用警示读表
		{
            RepeatBTLb.text = (BabySummonConfig.Ins.babySuperCallBaseNum + BabySummonConfig.Ins.babySuperCallDelta * FeatureFlags.Ins.SuperCallNum).ToString();
		}else{
	    	RepeatBTLb.text = callCfg.needcount.ToString();
		}
		
		int item_id = callCfg.needtype;
		RuneConfig tempTwoItem = ItemCatalog.Instance.GetResource(item_id);

		// The icon comes from the resource named by needtype, and the sprite is set only when
		// RepeatBTUs is assigned.
		if(RepeatBTUs != null)
		{	
			RepeatBTUs.atlas = lgAtlasMag.inst.GetThisAtlas(tempTwoItem.icon_atlas);
			RepeatBTUs.spriteName = tempTwoItem.icon_spriteName;
		}
			
	}
	/// <summary>
	/// 开始响应召唤结果
	/// </summary>
    public void ShowSummonResult(SummonCallKind kind)
    {//进入召唤结果界面　暂停小喇叭
        // Pauses both xiaoLaBa displays while this screen is open; closeSummonHero resumes them.
        xiaoLaBaShowMgr.inst.PauseXiaolaba(true);
        xiaoLaBaSysShow.inst.PauseXiaolaba(true);
        if(!inited)
		{
			IniSome();
		}
		// Clearing first destroys tiles left from a previous run and resets the state and
		// counters.
		CleanSummonHero();
		thisSummonHero.ShowPanelSummonHeroAnimation();

        // callKind must be set before fenxijiangli runs, because the super call layout depends on
        // it.
        callKind = kind;
        callResult = FreeTicketManager.Ins.CallResult;
        specialCallResult = FreeTicketManager.Ins.SpecialCallResult;
		
		// Builds showOrder and returns its length. Setting state 1 afterwards lets the next Update
		// start the intro effect.
		thisMax_Tupian_fenxi = fenxijiangli();
		
		nowShow_Tupian_fenxi = 0;
		
		
		
		nowShowState=1;
		
    }

    /// <summary>
    /// 根据结果物品数量返回匹配表大小
    /// </summary>
    public int fenxijiangli()
    {
        // Counts every regular result list. A super call reserves showOrder[0] for the special
        // result, so 2 items and 1 resource give 4 entries: [special, 1000, 1001, 2000] before
        // shuffling.
        int startOffset = 0;
        int specialItemCount = specialCallResult.itemList.Count;
        int specialResourceCount = specialCallResult.itemResourceList.Count;
        int specialBabyCount = specialCallResult.list_thisBaby.Count;
        int specialGodEquipCount = specialCallResult.list_thisGodEquip.Count;

        int totalCount = 0;
        int itemCount = callResult.itemList.Count;
		totalCount += itemCount;
        int resourceCount = callResult.itemResourceList.Count;
		totalCount += resourceCount;
        int babyCount = callResult.list_thisBaby.Count;
		totalCount += babyCount;
        int godEquipCount = callResult.list_thisGodEquip.Count;
		totalCount += godEquipCount;

        if (callKind == SummonCallKind.supercall)
        {
            totalCount += 1;//超级召唤的英雄部分占一个额外格子
            startOffset = 1;
        }

        showOrder = new int[totalCount];
        
        // Every special loop writes to slot 0, so afterwards it holds the code of the last entry
        // of the last non-empty special list; for example, it holds 2000 when the only special
        // result is one resource. For other call kinds, the regular loops below overwrite slot 0
        // again.
        for (int i = 0; i < specialItemCount; i++)
        {
            showOrder[0] = 1000 + i;
        }
        for (int i = 0; i < specialResourceCount; i++)
        {
            showOrder[0] = 2000 + i;
        }
        for (int i = 0; i < specialBabyCount; i++)
        {
            showOrder[0] = 3000 + i;
        }
		
        for (int i = 0; i < specialGodEquipCount; i++)
        {
            showOrder[0] = 4000 + i;
        }
		
		// Regular codes follow the offset in list order: items first, then resources, babies and
		// god equipment.
		for(int i=0;i<itemCount;i++)
		{
            showOrder[i+startOffset] = 1000 + i;
		}
		for(int i=0;i<resourceCount;i++)
		{
            showOrder[itemCount + i+startOffset] = 2000 + i;
		}
        for (int i = 0; i < babyCount; i++)
        {
            showOrder[itemCount + resourceCount + i + startOffset] = 3000 + i;
        }
		for(int i=0;i<godEquipCount;i++)
		{
            showOrder[itemCount + resourceCount + babyCount + i + startOffset] = 4000 + i;
		}

        SummonCallKind Acq_texiao = callKind;
        // Non-super calls swap each position with a random one across the whole range.
        // Random.Range with ints excludes the upper bound, so every index stays within
        // 0..totalCount-1.
        if (Acq_texiao != SummonCallKind.supercall)
        {
            if (totalCount > 1)
            {
                for (int i = 0; i < totalCount; i++)
                {
                    int swapIndex = UnityEngine.Random.Range(0, totalCount);
                    int swapValue = showOrder[i];
                    showOrder[i] = showOrder[swapIndex];
                    showOrder[swapIndex] = swapValue;
                }
            }
        }
        else
        {
            // Super calls swap only within 1..totalCount-1, so the special entry in slot 0 is
            // always shown first.
            if (totalCount > 1)
            {
                for (int i = 1; i < totalCount; i++)
                {
                    int swapIndex = UnityEngine.Random.Range(1, totalCount);
                    int swapValue = showOrder[i];
                    showOrder[i] = showOrder[swapIndex];
                    showOrder[swapIndex] = swapValue;
                }
            }
        }
        return totalCount;
	}
    /// <summary>
    /// Each overload stores its result in the field CerateTupian reads, builds a tile of the
    /// matching type (2 item, 3 resource, 4 god equipment) and starts its flight towards slot
    /// tempMoveTo.
    /// </summary>
    public void ShowWuping(ItemSlot<ItemEntry> item, int tempMoveTo)
    {
        showItem = item;
        NowMoveObj = CerateTupian(2);
        ShowWuping(tempMoveTo);
    }

    public void ShowWuping(ItemSlot<RuneConfig> resource, int tempMoveTo)
    {
        showResource = resource;
        NowMoveObj = CerateTupian(3);
        ShowWuping(tempMoveTo);
        
    }
    public void ShowWuping(Artifact godEquip, int tempMoveTo)
    {
        showGodEquip = godEquip;
        NowMoveObj = CerateTupian(4);
        ShowWuping(tempMoveTo);
    }
    /// <summary>
    /// 展示包括特效实例化，移动动画播放在内的一组效果
    /// </summary>
    public void ShowWuping(int tempMoveTo){
    	// Switches to the multi-result background and puts the tile at its start point. Update
    	// then moves it while state 5's timer runs.
    	ChageBgUi(2);
		NowMoveObj.transform.localPosition = MoveIniPos;
        // A value of -1 targets MoveMidPos and 0..9 target a grid slot; any other value keeps the
        // previous moveTargetPos.
        if (tempMoveTo == -1)//外部自定义飞行结束位置
        {
            moveTargetPos = MoveMidPos;
        }
        else if (tempMoveTo >= 0 && tempMoveTo <= 9)
        {
            moveTargetPos = FenxiMoveList[tempMoveTo];
        }
		
		moveElapsed = 0;
		NowMoveBytime = true;
		
        // Plays the tile's legacy IconAnimation clip alongside the position flight.
        NowMoveObj.animation.Play("IconAnimation");
    }
    public void CB_ShowWupingEnd(){
    	
    }
    /// <summary>
    /// Hides the buttons and the item grid, plays music for hero.prop.s_hujiao and loads the model.
    /// NowshowHeroSoul and NowshowHeroStar must be set beforehand, because LoadingFX receives them.
    /// </summary>
    public void ShowHero(HeroData hero)
    {
        ChageBgUi(1);
        showHero = hero;
        lgMusicPlayMag.inst.PlayThisBabyMusic(hero.prop.s_hujiao);
        thisSummonHero.LoadingFX(hero, NowshowHeroSoul, NowshowHeroStar, callKind);
    }
    /// <summary>
    /// Runs when the hero model closes. ShowHero sets no timer, so this is the only exit from state
    /// 5 for a hero.
    /// </summary>
    public void CB_ShowHeroModelEnd(){
    	
    	if(isShowOnly)
    	{
    		End_Showzhaohuan();
    		return;
    	}
    	
		// For ten-pull and super calls, the hero becomes a grid tile placed directly at its slot,
		// using the same slot rules as items, and state 6 then lights it. Normal calls and sscall
		// calls go straight to the end state.
		if(callKind == SummonCallKind.call10Times ||callKind == SummonCallKind.supercall) 
		{
    		nowShowState = 6;
			
    		if(thisMax_Tupian_fenxi == 1){
    			moveTargetPos = MoveMidPos;
    		}else if(thisMax_Tupian_fenxi == 10){
				moveTargetPos = FenxiMoveList[nowShow_Tupian_fenxi];
			}else if(thisMax_Tupian_fenxi == 6 && nowShow_Tupian_fenxi == 0){
				moveTargetPos = FenxiMoveList[nowShow_Tupian_fenxi+2];
			}else if(thisMax_Tupian_fenxi == 6 && nowShow_Tupian_fenxi != 0){
				moveTargetPos = FenxiMoveList[nowShow_Tupian_fenxi+4];
			}
			
			NowMoveObj = CerateTupian(1);
			NowMoveObj.transform.localPosition = moveTargetPos;
			
			// Cleared only after CerateTupian has used it to build the card.
			showHero = null;
		}else if (callKind == SummonCallKind.normalcall || callKind == SummonCallKind.sscall) 
		{
        	nowShowState = 9;
		}
		
		
    }
	/// <summary>
	/// 插　起势特效
	/// </summary>
	public void PlayQishiAe(bool tempShow){
		
		// The intro effect is created once and kept in QishiAeTemp. It is parented under
		// QishiAeRoot with a reset transform, and layer 0 is set on every child.
		if(QishiAeTemp == null && QishiAe != null)
		{
			GameObject qishiObj= Instantiate(QishiAe) as GameObject;
			ParticleSystem qishiAe  = qishiObj.GetComponent<ParticleSystem>();
			qishiAe.transform.parent = QishiAeRoot.transform;
			qishiAe.transform.localPosition = Vector3.zero;
            qishiAe.transform.rotation = Quaternion.identity;
			qishiAe.transform.localScale = Vector3.one;
            qishiAe.gameObject.layer = 0;
            qishiAe.name = "QishiAe";
            Transform[] transList = qishiAe.GetComponentsInChildren<Transform>();
            foreach (Transform localTrans in transList)
            {
                localTrans.gameObject.layer = 0;
            }
			
			
			QishiAeTemp = qishiAe;
		}
		
		if(QishiAeTemp != null)
		{
			// Stop followed by Simulate(0) rewinds the particles, so each show starts from the
			// beginning. Hiding leaves the effect inactive and stopped.
			QishiAeTemp.gameObject.SetActive(tempShow);	
			QishiAeTemp.Stop();
			QishiAeTemp.Simulate(0);
			if(tempShow)
			QishiAeTemp.Play();
		}
	}
	
	/// <summary>
	/// States: 1 plays the intro and waits QishiAeTime; 2 picks the next showOrder entry; 5 waits
	/// for a flight timer or the model callback; 6 lights the arrived tile and waits
	/// TupianFlashAeTime; 9 shows the buttons; -1 is idle. Because an expired timer adds one, 1
	/// leads to 2 and 5 leads to 6. State 6 returns to 1 with a timer running, so the sequence
	/// skips the intro handler and goes straight to 2.
	/// </summary>
	void Update () {
		
    	
    	// While a timer runs, no state handler executes. The increment happens on the frame the
    	// timer reaches zero, and the handlers see the new state on the next frame.
    	if(stateTimer > 0){
    		stateTimer -= Time.deltaTime;
			
			if(stateTimer  <= 0)
				nowShowState ++;

    		if(nowShowState == 5)
    		{
    			//物品飞翔时候移动处理
    			if(NowMoveBytime)
	    		{
		    		moveElapsed += Time.deltaTime;
		    		// Progress is linear: 0.5 s into a 2 s flight gives a rate of 0.25. The flight
		    		// stops once the elapsed time reaches WupingFlyAeTime.
		    		if(moveElapsed < WupingFlyAeTime)
		    		{
		    			float moveRate = moveElapsed / WupingFlyAeTime;
		    			Vector3 tempMoveVec = Vector3.Lerp(MoveIniPos,moveTargetPos,moveRate);
						float curveRate = MoveTupianX.Evaluate(moveRate);//改善物品飞向特效曲线
		    			tempMoveVec.x = Vector3.Lerp(MoveIniPos,moveTargetPos,curveRate).x;
		    			NowMoveObj.transform.localPosition = tempMoveVec;
		    		}else{
		    			NowMoveBytime = false;
		    		}
	    		}
    		}
    		
    		return;
		}
		
		// The intro plays its effect, and ChageBgUi(0) hides the buttons, name, tip and multi
		// background.
		if(nowShowState == 1)//显示起势特效
		{
			PlayQishiAe(true);
			ChageBgUi(0);
			
    		stateTimer = QishiAeTime;	
		}
		else if(nowShowState == 2)//选择播放特效种类
		{
			// The preview looks up the baby from BabySummonConfig.Ins.b(showIndex) through
			// FindBabyWithIndex, with soul and star set to 0, and then waits in state 5 for
			// CB_ShowHeroModelEnd. Nothing is shown when b returns null.
			if(isShowOnly){
    			
    			int babyIndex = 0;
				BabyData tempTg3 = BabySummonConfig.Ins.b(showIndex);
                if (tempTg3 != null)
                {
                HeroData tempTg4 = BabyPackManager.Ins.FindBabyWithIndex(tempTg3.id, ref babyIndex);
                NowshowHeroSoul = 0;
                NowshowHeroStar = 0;
                ShowHero(tempTg4);
                }
                nowShowState = 5;
				return;
			}
			
			//如果还有东西飞　翔　没飞完
			if(thisMax_Tupian_fenxi > 0 && nowShow_Tupian_fenxi < thisMax_Tupian_fenxi && nowShow_Tupian_fenxi >= 0)
			{
				// Decodes the entry: the thousands range picks the list and the remainder is the
				// index, so 3001 is the second baby.
				int tempSoulFend = showOrder[nowShow_Tupian_fenxi];
                int tempSoulIndex = 0;
				if(tempSoulFend >= 1000 && tempSoulFend < 2000)
				{
					tempSoulIndex = tempSoulFend -1000;
					// The target depends on the layout. One result flies to MoveMidPos and ten
					// results each fly to their own slot. With six, the first goes to slot 2 and
					// entry n goes to slot n+4, so entry 5 lands in slot 9.
					if(thisMax_Tupian_fenxi == 1){
						ShowWuping(callResult.itemList[tempSoulIndex],-1);	
					}else if(thisMax_Tupian_fenxi == 10){
						ShowWuping(callResult.itemList[tempSoulIndex],nowShow_Tupian_fenxi);
					}else if(thisMax_Tupian_fenxi == 6 && nowShow_Tupian_fenxi==0){

						// In the six-slot layout, the first entry prefers the special list at the
						// same index.
						if(specialCallResult.itemList[tempSoulIndex] != null)
						{
							ShowWuping(specialCallResult.itemList[tempSoulIndex],nowShow_Tupian_fenxi+2);	
						}else{
							ShowWuping(callResult.itemList[tempSoulIndex],nowShow_Tupian_fenxi+2);
						}
					}else if(thisMax_Tupian_fenxi == 6 && nowShow_Tupian_fenxi!=0){
						ShowWuping(callResult.itemList[tempSoulIndex],nowShow_Tupian_fenxi+4);
					}
					// The flight time doubles as the state timer, so state 6 follows as soon as
					// the tile arrives.
					stateTimer = WupingFlyAeTime;
					
				}else if(tempSoulFend >= 2000 && tempSoulFend < 3000)
				{
					tempSoulIndex = tempSoulFend -2000;
					if(thisMax_Tupian_fenxi == 1){
						ShowWuping(callResult.itemResourceList[tempSoulIndex],-1);	
					}else if(thisMax_Tupian_fenxi == 10){
						ShowWuping(callResult.itemResourceList[tempSoulIndex],nowShow_Tupian_fenxi);
					}else if(thisMax_Tupian_fenxi == 6 && nowShow_Tupian_fenxi==0){
						if(specialCallResult.itemResourceList[tempSoulIndex] != null)
						{
							ShowWuping(specialCallResult.itemResourceList[tempSoulIndex],nowShow_Tupian_fenxi+2);
						}else{
							ShowWuping(callResult.itemResourceList[tempSoulIndex],nowShow_Tupian_fenxi+2);	
						}
					}else if(thisMax_Tupian_fenxi == 6 && nowShow_Tupian_fenxi!=0){
						ShowWuping(callResult.itemResourceList[tempSoulIndex],nowShow_Tupian_fenxi+4);
					}
					stateTimer = WupingFlyAeTime;
					
				}
                else if (tempSoulFend >= 3000 && tempSoulFend < 4000)
                {
                    tempSoulIndex = tempSoulFend - 3000;
                    // The first entry of a super call is taken from the special babies.
                    HeroData tempBaby = (callKind == SummonCallKind.supercall && nowShow_Tupian_fenxi == 0) ? specialCallResult.list_thisBaby[tempSoulIndex] : callResult.list_thisBaby[tempSoulIndex];
                    // extra holds soul and star separated by an underscore. "0_5" gives soul 0 and
                    // star 5, which later produces a hero card; "3_4" gives soul 3, which produces
                    // a soul item tile with a count of 3.
                    string tempBabyStarLvl = tempBaby.extra;
                    string[] tempBabyStarLvlArr = tempBabyStarLvl.Split('_');
                    NowshowHeroSoul = System.Convert.ToInt32(tempBabyStarLvlArr[0]);
                    NowshowHeroStar = System.Convert.ToInt32(tempBabyStarLvlArr[1]);
                    ShowHero(tempBaby);
                }
                else if (tempSoulFend >= 4000 && tempSoulFend < 5000)
                {
                    tempSoulIndex = tempSoulFend - 4000;
                    if (thisMax_Tupian_fenxi == 1)
                    {
                        ShowWuping(callResult.list_thisGodEquip[tempSoulIndex], -1);
                    }
                    else if (thisMax_Tupian_fenxi == 10)
                    {
                        ShowWuping(callResult.list_thisGodEquip[tempSoulIndex], nowShow_Tupian_fenxi);
                    }
                    else if (thisMax_Tupian_fenxi == 6 && nowShow_Tupian_fenxi == 0)
                    {
                        if (specialCallResult.list_thisGodEquip[tempSoulIndex] != null)
                        {
                            ShowWuping(specialCallResult.list_thisGodEquip[tempSoulIndex], nowShow_Tupian_fenxi + 2);
                        }
                        else
                        {
                            ShowWuping(callResult.list_thisGodEquip[tempSoulIndex], nowShow_Tupian_fenxi + 2);
                        }
                    }
                    else if (thisMax_Tupian_fenxi == 6 && nowShow_Tupian_fenxi != 0)
                    {
                        ShowWuping(callResult.list_thisGodEquip[tempSoulIndex], nowShow_Tupian_fenxi + 4);
                    }
                    stateTimer = WupingFlyAeTime;
                }
				
				// Waits in state 5 for either the flight timer or the model callback.
				nowShowState = 5;
				return;
			}else
			{
				nowShowState = 9;
				return;
			}
			
		}
		else if(nowShowState == 6){//展示一次收集到的物品
			// Stops any remaining flight and snaps the tile to its target before lighting it.
			// NowMoveObjAe is used without a null check, so CerateTupian must have run first.
			NowMoveBytime = false;
			ChageBgUi(2);
			NowMoveObj.transform.localPosition = moveTargetPos;
			// Turns on the name for either kind of card: a hero card or an item card.
			if(nowMoveItem != null)
			{
				lgHeroCardMag heroCard = nowMoveItem.GetComponent<lgHeroCardMag>();
				if(heroCard != null)
				{
					heroCard.SetShowHeroName(true);
				}else{
					InventoryItemEvent itemEvent = nowMoveItem.GetComponent<InventoryItemEvent>();
					if(itemEvent != null)
					{
						itemEvent.SetShowname(true);
					}
				}
			}
			
			nowMoveItem = null;
			// Restarts the flash from time zero and then drops the reference.
			NowMoveObjAe.gameObject.SetActive(true);
			NowMoveObjAe.Stop();
			NowMoveObjAe.Simulate(0f);
			NowMoveObjAe.Play();
			NowMoveObjAe = null;
			
			if(NowMoveObjQualityAe != null)
			{
				NowMoveObjQualityAe.gameObject.SetActive(true);
				NowMoveObjQualityAe.Stop();
				NowMoveObjQualityAe.Simulate(0f);
				NowMoveObjQualityAe.Play();
			
				NowMoveObjQualityAe = null;
			}
			
			// Moves to the next entry and waits TupianFlashAeTime. Because state 1 is set with a
			// timer running, the sequence resumes at state 2, not at the intro.
			nowShow_Tupian_fenxi ++;
			
			stateTimer = TupianFlashAeTime;
			nowShowState = 1;
			
		}
		else if(nowShowState == 9){//召唤结束
			// Shows the OK and repeat buttons and enables repeat. State -1 stops any further
			// handling.
			ChageBgUi(3);	
			nowShowState = -1;
            //防止新手引导召唤任务没有响应
            if (PlayerManager.Ins.mainState.GetCurrentState().stateName == "mainScene")
            {
                GameObject tempCBGo = UIIndexPanelLogic.Ins.CB_Trainobj;
                string tempCBFun = UIIndexPanelLogic.Ins.CB_Trainfun;
                if (tempCBGo != null && tempCBFun != string.Empty)
                {
                    tempCBGo.SendMessage(tempCBFun, SendMessageOptions.DontRequireReceiver);
                }
            }
		}

        
		
		
		
		
	}
	
	//0 起势特效；1 单个宝宝展示；2 物品展示；3 显示确定与再来一次按钮
	public void ChageBgUi(int show){
		
		
		// Mode 0 also hides the hero name and tip. Mode 1 hides the item grid for the hero model.
		// Mode 2 shows the multi background and the grid without the dark layer. Mode 3 only
		// enables the buttons and sets canRepeat, leaving other objects as they are; any other
		// value does nothing.
		if(show == 0)
		{
			danzhaoBt1.SetActive(false);
			OKBt.SetActive(false);
			RepeatBT.SetActive(false);
			Panel_Darklayer.SetActive(true);

            HeroName.SetActive(false);

            HeroTip.SetActive(false);
            BG_Multi.SetActive(false);

		}
		else if(show == 1)
		{
			danzhaoBt1.SetActive(false);
			OKBt.SetActive(false);
			RepeatBT.SetActive(false);
			Panel_Darklayer.SetActive(true);
			BG_Multi.SetActive(false);
            Icon_UIGrid.SetActive(false);
		}
		else if(show == 2)
		{
			danzhaoBt1.SetActive(false);
			OKBt.SetActive(false);
			RepeatBT.SetActive(false);
			Panel_Darklayer.SetActive(false);
			
			BG_Multi.SetActive(true);
            Icon_UIGrid.SetActive(true);
		}
		else if(show == 3)
		{
			RepeatBT.SetActive(true);
			OKBt.SetActive(true);
			
			canRepeat = true;
			
			
			
		}
		
		
	}

    /// <summary>
    /// 添加　一个展示特效　引导一个物品　从起势位置飞向　FenxiMoveList[　N　]
    /// </summary>
    public GameObject CerateTupian(int wuPingType)
    {
        //添加父结点以便统一清理
        GameObject tempTupin = Instantiate(TupianAnimRoot) as GameObject;
        // After reparenting under the grid root, the tile copies the template's local scale and
        // position.
        tempTupin.transform.parent = TupianRoot.transform;
        tempTupin.transform.localScale = TupianAnimRoot.transform.localScale;
        tempTupin.transform.localPosition = TupianAnimRoot.transform.localPosition;
        //添加特效
        ParticleSystem flashAe = ((GameObject)Instantiate(TupianFlashAe)).GetComponent<ParticleSystem>();

        // Each branch below sets the card and its quality, and anchors the effects: AeObjs[1]
        // holds the flash and AeObjs[0] holds the quality effect.
        GameObject qualityAeRoot = null;
        int tempQuality = 0;
        GameObject tempGO = null;

        if (wuPingType == 1)//hero
        {
            // A soul value of 0 builds a hero card from showHero. Its quality effect is always
            // HeroHeadAe, whatever the quality.
            if (NowshowHeroSoul == 0)////=={SmallHeroCard}
            {
                tempGO = Instantiate(TupianHeroItem) as GameObject;
                tempGO.transform.parent = tempTupin.transform ;
                tempGO.transform.localScale = TupianHeroItem.transform.localScale;
                tempGO.transform.localPosition = TupianHeroItem.transform.localPosition;
                lgHeroCardMag tempHeroCardMag = tempGO.GetComponent<lgHeroCardMag>();
                tempHeroCardMag.InitTouxiang(showHero);
             	//特效父类
				flashAe.transform.parent = tempHeroCardMag.AeObjs[1].transform; 
				tempQuality = showHero.prop.quality;
                qualityAeRoot = tempHeroCardMag.AeObjs[0];


                //==特效==添加英雄的品质特效
                GameObject tempHeroQualityAe = HeroHeadAe;
                ParticleSystem HeroAeae = ((GameObject)Instantiate(tempHeroQualityAe)).GetComponent<ParticleSystem>();
                
                HeroAeae.transform.parent = qualityAeRoot.transform;
                HeroAeae.transform.localPosition = Vector3.zero;
                HeroAeae.transform.rotation = Quaternion.identity;
                HeroAeae.transform.localScale = Vector3.one;
                HeroAeae.name = "HeroAe";
                HeroAeae.gameObject.SetActive(false);
                HeroAeae.Stop();
                NowMoveObjQualityAe = HeroAeae;
            }
            else if (NowshowHeroSoul > 0)//=={EquipmentCard}
            {
                //替换的灵魂
                RuneConfig soulItem = showHero.R();
                tempGO = Instantiate(TupianWupingItem) as GameObject;
                tempGO.transform.parent = tempTupin.transform;
                tempGO.transform.localScale = TupianWupingItem.transform.localScale;
                tempGO.transform.localPosition = TupianWupingItem.transform.localPosition;
                InventoryItemEvent tempSoulEvent = tempGO.GetComponent<InventoryItemEvent>();
                tempSoulEvent.SetEqupItem(soulItem.icon_atlas, soulItem.icon_spriteName);
                if (NowshowHeroSoul > 1)
                {
                    tempSoulEvent.SetEqupItemCount(NowshowHeroSoul);
                }
                tempQuality = soulItem.quality;
                // Names are wrapped in the color tag for their quality. The table is indexed by
                // quality - 1, so quality 1 uses the first color.
                tempSoulEvent.Setname(LocalizedStrings.Instance.UI_QualityFrontColor[tempQuality - 1] + soulItem.name + "[-]", false);
                //特效父类
				flashAe.transform.parent = tempSoulEvent.AeObjs[1].transform; 
				
                qualityAeRoot = tempSoulEvent.AeObjs[0];
                tempSoulEvent.Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.SoulQuality_Head_Edge[0]);
                tempSoulEvent.Skin_Quality.spriteName = QualityConfig.SoulQuality_Head_Edge[tempQuality];
                tempSoulEvent.Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.SoulQuality_Head_Bottom[0]);
                tempSoulEvent.Skin_QualityBG.spriteName = QualityConfig.SoulQuality_Head_Bottom[tempQuality];
            }
        }
        else if (wuPingType == 2)
        {
            tempGO = Instantiate(TupianWupingItem) as GameObject;
            tempGO.transform.parent = tempTupin.transform;
            tempGO.transform.localScale = TupianWupingItem.transform.localScale;
            tempGO.transform.localPosition = TupianWupingItem.transform.localPosition;
            InventoryItemEvent tempWupingEvent = tempGO.GetComponent<InventoryItemEvent>();
            tempWupingEvent.SetEqupItem(showItem.item_data.itemRef.icon_atlas, showItem.item_data.itemRef.icon_spriteName);
            if (showItem.count > 1)
            {
                tempWupingEvent.SetEqupItemCount(showItem.count);
            }
            tempQuality = showItem.item_data.itemRef.quality;
            tempWupingEvent.SetSkinQuality(tempQuality);
            tempWupingEvent.Setname(LocalizedStrings.Instance.UI_QualityFrontColor[tempQuality - 1] + showItem.item_data.itemRef.name + "[-]", false);
            //特效父类
			flashAe.transform.parent = tempWupingEvent.AeObjs[1].transform; 
			
            qualityAeRoot = tempWupingEvent.AeObjs[0];
        }
        else if (wuPingType == 3)
        {
            tempGO = Instantiate(TupianWupingItem) as GameObject;
            tempGO.transform.parent = tempTupin.transform;
            tempGO.transform.localScale = TupianWupingItem.transform.localScale;
            tempGO.transform.localPosition = TupianWupingItem.transform.localPosition;
            InventoryItemEvent tempItemEvent = tempGO.GetComponent<InventoryItemEvent>();
            tempItemEvent.SetEqupItem(showResource.item_data.icon_atlas, showResource.item_data.icon_spriteName);

            if (showResource.count > 1)
            {
                tempItemEvent.SetEqupItemCount(showResource.count);
            }
            tempQuality = showResource.item_data.quality;
            // EquipSoulItemType resources take the atlas from element 0 of each soul frame table
            // and the sprite from element quality. Other resources use SetSkinQuality.
            if (showResource.item_data.type == EquipSoulItemType)
            {
                tempItemEvent.Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.SoulQuality_Head_Edge[0]);
                tempItemEvent.Skin_Quality.spriteName = QualityConfig.SoulQuality_Head_Edge[tempQuality];
                tempItemEvent.Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.SoulQuality_Head_Bottom[0]);
                tempItemEvent.Skin_QualityBG.spriteName = QualityConfig.SoulQuality_Head_Bottom[tempQuality];
            }
            else
            {
                tempItemEvent.SetSkinQuality(tempQuality);
            }
            tempItemEvent.Setname(LocalizedStrings.Instance.UI_QualityFrontColor[tempQuality - 1] + showResource.item_data.name + "[-]", false);
            //特效父类
			flashAe.transform.parent = tempItemEvent.AeObjs[1].transform; 
			
			qualityAeRoot = tempItemEvent.AeObjs[0];
        }
        else if (wuPingType == 4)
        {
            tempGO = Instantiate(TupianWupingItem) as GameObject;
            tempGO.transform.parent = tempTupin.transform;
            tempGO.transform.localScale = TupianWupingItem.transform.localScale;
            tempGO.transform.localPosition = TupianWupingItem.transform.localPosition;
            InventoryItemEvent tempInventoryItemEvent = tempGO.GetComponent<InventoryItemEvent>();
            tempInventoryItemEvent.SetEqupItem(showGodEquip.icon_atlas, showGodEquip.icon_spriteName);
            tempQuality = showGodEquip.quality;
            tempInventoryItemEvent.SetSkinQuality(tempQuality);
            tempInventoryItemEvent.Setname(LocalizedStrings.Instance.UI_QualityFrontColor[tempQuality - 1] + showGodEquip.name + "[-]", false);
            //特效父类
			flashAe.transform.parent = tempInventoryItemEvent.AeObjs[1].transform; 
			
            qualityAeRoot = tempInventoryItemEvent.AeObjs[0];
        }
        //设置特效
        flashAe.transform.localPosition = Vector3.zero;
        flashAe.transform.rotation = Quaternion.identity;
        flashAe.transform.localScale = Vector3.one;
        flashAe.gameObject.layer = 0;
        flashAe.name = "TupianFlashAe";

        Transform[] transList = flashAe.GetComponentsInChildren<Transform>();
        foreach (Transform localTrans in transList)
        {
            localTrans.gameObject.layer = 0;
        }
        flashAe.gameObject.SetActive(false);
        flashAe.Stop();
        // State 6 plays these two stored references later.
        NowMoveObjAe = flashAe;
        nowMoveItem = tempGO;

        //飞向的物品上去，此时如果是品质隐藏方法不添加品质
        if (wuPingType == 1 && NowshowHeroSoul == 0)
        {
        }
        else
        {

            //品质比较 > 蓝色 的特效
            if (tempQuality >= (int)qualityAeLvl)
            {

                GameObject QualityAeTempPrefab = qualityAeList[tempQuality - (int)qualityAeLvl];
                ParticleSystem QalityAeae = ((GameObject)(UnityEngine.Object.Instantiate(QualityAeTempPrefab))).GetComponent<ParticleSystem>();
                QalityAeae.transform.parent = qualityAeRoot.transform;
                QalityAeae.transform.localPosition = Vector3.zero;
                QalityAeae.transform.rotation = Quaternion.identity;
                QalityAeae.transform.localScale = Vector3.one;
                QalityAeae.name = "TupianQualityAe";
                QalityAeae.gameObject.SetActive(false);
                QalityAeae.Stop();
                NowMoveObjQualityAe = QalityAeae;
            }
            else
            {
                NowMoveObjQualityAe = null;
            }

        }
        
        
        // Recorded so that ClearTupianList can remove the tile later.
        tupianList.Add(tempTupin);
        return tempTupin;

	}
    //清理生成的　物品展示特效
    public void ClearTupianList()
    {
        // Each tile is hidden and detached before Destroy, which takes effect at the end of the
        // frame; the list is then emptied.
        for (int i = 0; i < tupianList.Count; i++)
        {
            tupianList[i].SetActive(false);
            tupianList[i].transform.parent = null;
            Destroy(tupianList[i]);
        }
        tupianList.Clear();
    }
    //===系统回掉===========
    public void onOk()
    {
        // Closes the model view, then the whole screen through closeSummonHero.
        SoundMag.Ins.Play("BUI3", false, PlayTrackKind.PT_Effect);
        thisSummonHero.CloseUI();
        thisSummonHero.ClearRole();
        closeSummonHero();
    }
    public void onAgain()
    {
        // The model closes before the cost check, so it stays closed even when the check fails.
        thisSummonHero.CloseUI();
        thisSummonHero.ClearRole();

        // When repeat is enabled, the value of theMe.B for the cost resource must reach needcount;
        // otherwise notice DT19 shows and canRepeat stays true. On success, SummonheroObj is
        // handed to MeEventListener and the call type is passed to FreeTicketManager.Ins.B.
        if (canRepeat){
            int tempBaOne_ID = callCfg.needtype;
            RuneConfig tempTwoItem = ItemCatalog.Instance.GetResource(tempBaOne_ID);
            int hasNum = PlayerManager.Ins.theMe.B(tempTwoItem.id);
            if (hasNum < callCfg.needcount)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT19", 0);
                return;
            }
            MeEventListener.Instance.SummonCreater = SummonheroObj;
            FreeTicketManager.Ins.B(callCfg.calltype);
            // Blocks a second request until state 9 enables repeat again.
            canRepeat = false;
        }
        else if (callCfg.calltype == SuperCallType)
        {//不写死用警示读表
            int tempBaOne_ID = callCfg.needtype;
            RuneConfig tempTwoItem = ItemCatalog.Instance.GetResource(tempBaOne_ID);
            int hasNum = PlayerManager.Ins.theMe.B(tempTwoItem.id);
            if (hasNum < (BabySummonConfig.Ins.babySuperCallBaseNum + BabySummonConfig.Ins.babySuperCallDelta * FeatureFlags.Ins.SuperCallNum))
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT19", 0);
                return;
            }
        }

	}
    public void CleanSummonHero()
    {
        // Resets the sequence to idle and destroys all tiles. callResult becomes null until
        // ShowSummonResult sets it again, while specialCallResult is kept.
        NowMoveObjAe = null;
        NowMoveObjQualityAe = null;

        ClearTupianList();
        stateTimer = 0;
        nowShowState = -1;
        callKind = SummonCallKind.call_null;
        thisMax_Tupian_fenxi = -1;
        nowShow_Tupian_fenxi = -1;
        callResult = null;
        isShowOnly = false;
    }
	public void closeSummonHero(){
		// Besides the reset, this hides the screen, clears UIIndexPanelLogic's Camera_Summon and
		// resumes the displays paused by ShowSummonResult.
		CleanSummonHero();
		gameObject.SetActive(false);
        UIIndexPanelLogic.Ins.Camera_Summon = null;
        //回到主城退出召唤结束页面暂停小喇叭标示
        xiaoLaBaShowMgr.inst.PauseXiaolaba(false);
        xiaoLaBaSysShow.inst.PauseXiaolaba(false);
	}
	
	//========demo接口=开始部分召唤=============
	/// <summary>
	/// 召唤结果展示的一个－－New时候
	/// </summary>
	public void OpenUI_Showzhaohuan(int Showindex){
		// Same setup as ShowSummonResult but without reading results; the preview flag routes
		// state 2 to the baby at Showindex.
		if(!inited)
		{
			IniSome();
		}
		CleanSummonHero();
		thisSummonHero.ShowPanelSummonHeroAnimation();
		
		nowShowState = 1;
		isShowOnly = true;
		showIndex = Showindex;
	}
	/// <summary>
	/// 召唤结果展示－－New的被调用时候
	/// </summary>
	public void End_Showzhaohuan(){
		// Closes the screen first, then tells UIIndexPanelLogic that the preview has ended.
		closeSummonHero();
		UIIndexPanelLogic.Ins.End_Showzhaohuan();
	}
}
