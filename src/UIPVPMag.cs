/*
 * Controls the arena panel: a leaderboard, the player's own standing, a challenge counter with
 * cooldown, a reopen countdown, and entry into opponent selection. It is a scene singleton exposed
 * through Ins. Start attaches click handlers: btPVPEvent with ids 0 and 1 for the pay and enter
 * buttons, and a UIButtonMessage that calls reflashJJC. UpdateItems rebuilds the rows and the
 * player info from Battle.ArenaCallbacks.Ins, and Update redraws the countdowns each frame from
 * PlayerManager values. Entering a fight subscribes to PK_LIST_UPDATE and slides in the chooser
 * panel; ReturnOnClick and CloseUI undo this.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPVPMag : MonoBehaviour 
{

    private static UIPVPMag m_Ins;
    public static UIPVPMag Ins { get { return m_Ins; } }

    /// <summary>
    /// Handed to BuildNumberSprites together with CurrentRank for the rank digits.
    /// </summary>
    List<GameObject> currentRank_GOs = new List<GameObject>();
    /// <summary>
    /// Rows created by UpdateItems and destroyed by ClearItem.
    /// </summary>
    List<GameObject> rankList_GOs = new List<GameObject>();
    public UILabel PlayerName;
    public GameObject CurrentRank;
    public GameObject NoPaiming;
	public GameObject PicPrefab;
	public UILabel Prestige;
	public UILabel WinCount;
    public UILabel TopRank;

    public UIGrid RankList;
    public GameObject Rankprefb;
    public UILabel PayMoneyCount;

    public GameObject ChallengeCountObj;
    public GameObject ColdTimeObj;
    public UILabel[] ChallengeCount;
    public UILabel[] ColdTime;

    public GameObject PayMoneyButton;
    public GameObject EnterButton;

    public UILabel ChallengeLog;

    public GameObject ChooseMag;
    public GameObject PanelMain;

    public UILabel RefreshTime;
    public GameObject RefreshButton;

    public GameObject LeftTimesGameObject;
    public UILabel[] LeftTimes;

    /// <summary>
    /// True only while the player has no fights left; it gates ColdTimeCount in Update.
    /// </summary>
    bool isStartTime = false;

    bool WaitReturnForFlashUi;
    /// <summary>
    /// Set once the enter button has started loading opponents. ReturnOnClick uses it to choose
    /// between sliding back to the main panel and closing.
    /// </summary>
    bool waitForGoPK;
    string currentRankCount = string.Empty;

    public UIDungeonMag thismag;

    int total_count;

    int currentFightTimes;
    bool FirstIn;
    /// <summary>
    /// Write cursor used by ColdTimeCount. SetChallengeCount and UpdateItems declare a local i that
    /// hides this field.
    /// </summary>
    int i = -1;
    int hour;
    int minute;
    /// <summary>
    /// Set by FormatTime(string) and ends up holding the total seconds; UpdataFightTimes passes it
    /// to SetColdTime.
    /// </summary>
    int second;
    /// <summary>
    /// -1 forces the first redraw. After that, the labels are rewritten only once the value has
    /// dropped by at least 1.
    /// </summary>
    int lastColdTime = -1;
    int currentColdTime = -1;
    /// <summary>
    /// Hours, minutes and seconds split from the cooldown in ColdTimeCount.
    /// </summary>
    int m;
    int n;
    int o;


    public void OnDestroy()
    {
        m_Ins = null;
    }

    /// <summary>
    /// Ins becomes usable from Awake. OnDestroy resets it to null so a destroyed panel is not
    /// returned.
    /// </summary>
    void Awake()
    {
        m_Ins = this;
    }

    
    public void re_login_game()
    {
        FirstIn = false;
        
    }


    void Start()
    {
        m_Ins = this;
        // Click ids matter: CallFunc treats 0 as "pay" and 1 as "enter".
        btPVPEvent PayButtonEvent = PayMoneyButton.AddComponent<btPVPEvent>();
        PayButtonEvent.nClickId = 0;
        PayButtonEvent.PVPLogic = this;

        btPVPEvent EnterEvent = EnterButton.AddComponent<btPVPEvent>();
        EnterEvent.nClickId = 1;
        EnterEvent.PVPLogic = this;

        RefreshButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        RefreshButton.GetComponent<UIButtonMessage>().functionName = "reflashJJC";
        RefreshButton.GetComponent<UIButtonMessage>().target = this.gameObject;

    }


    /// <summary>
    /// Enter (1) with fights left requests the opponent list and waits. With no fights left it
    /// falls through to the same purchase path as pay (0). That path opens a purchase dialog with
    /// BuyFlash as the callback when diamonds cover reflashNeedDiamand, and otherwise shows notice
    /// DT55.
    /// </summary>
    public void CallFunc(int clickId)
    {
        SoundMag.Ins.Play("DUI12", false, Battle.PlayTrackKind.PT_Effect);

        Debug.Log("Current clickId" + clickId);

        if (clickId == 1)
        {
            if (Battle.ArenaCallbacks.Ins.curFightTimes > 0)
            {
               QS_GetPKRoleInfo();
               waitForGoPK = true;
               Loading.Ins.StartLoading();
            }
            else
            {
                waitForGoPK = false;
                if (App.GameFlags.PlayerManager.Ins.theMe.diamond >= Battle.ArenaCallbacks.Ins.reflashNeedDiamand)
                {
                    NoticeMsg.Ins.CallTimesNoticeMsg(App.GameFlags.ChallengeType.JJC, App.Inventory.LocalizedStrings.Instance.str_Duchongzhi, 0, Battle.ArenaCallbacks.Ins.reflashNeedDiamand, Game.Core.VipService.Instance.GetRefreshJjc(), Battle.ArenaCallbacks.Ins.curReflashTimes, BuyFlash);
                }
                else
                {
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("DT55", 0);
                }
               
            }
            
        }

        if (clickId == 0)
        {
            if (App.GameFlags.PlayerManager.Ins.theMe.diamond >= Battle.ArenaCallbacks.Ins.reflashNeedDiamand)
            {
                NoticeMsg.Ins.CallTimesNoticeMsg(App.GameFlags.ChallengeType.JJC, App.Inventory.LocalizedStrings.Instance.str_Duchongzhi, 0, Battle.ArenaCallbacks.Ins.reflashNeedDiamand,Game.Core.VipService.Instance.GetRefreshJjc(), Battle.ArenaCallbacks.Ins.curReflashTimes, BuyFlash);
            }
            else
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT55", 0);
            }
        }

     
    }

    void openReward()
    {
        SoundMag.Ins.Play("EUI31", false, Battle.PlayTrackKind.PT_Effect);
        uiBattleFieldRewardMag.inst.openBattleFieldReward( Battle.BattleFieldData.Ins.A(0),null,1);
    }

    void ShowLog()
    {
        PopInformationWindow.ins.PvpLog.InitLgPvPLog();

    }

    /// <summary>
    /// Subscribing before calling d() ensures a PK_LIST_UPDATE raised during or after that call
    /// reaches CB_GetPKRoleInfo, which unsubscribes itself.
    /// </summary>
    void QS_GetPKRoleInfo()
    {
        App.GameFlags.GameEvents.Subscribe(App.GameFlags.GameEvents.PK_LIST_UPDATE, CB_GetPKRoleInfo);
        Battle.ArenaCallbacks.Ins.d();

    }

    void reflashJJC()
    {
        // The cost shown here ("50") and the check in FuncReflashJJC (50) are separate literals
        // and must change together.
        NoticeMsg.Ins.CallNoticeMsg(App.Inventory.LocalizedStrings.Instance.ReCd, "50", "UI_Icon_Currency", "UI_Icon_Currency_Gem", FuncReflashJJC);
    }

    void FuncReflashJJC(bool sure)
    {
        if (sure)
        {


            if (App.GameFlags.PlayerManager.Ins.theMe.diamond >= 50)
            {

                Battle.ArenaCallbacks.Ins.e();
            }
            else
            {
                NoticeMsg.Ins.CallNoticeMsg("DT21", 0);
            }
        }
    }

    /// <summary>
    /// Runs once per subscription. It stops loading, slides both panels forward, tells thismag the
    /// list is open if it is set, and initialises the chooser.
    /// </summary>
    public void CB_GetPKRoleInfo()
    {
        Loading.Ins.StopLoading();
        App.GameFlags.GameEvents.Unsubscribe(App.GameFlags.GameEvents.PK_LIST_UPDATE, CB_GetPKRoleInfo);
        PanelMain.GetComponent<TweenPosition>().Play(true);
        ChooseMag.GetComponent<TweenPosition>().Play(true);
        if (thismag)
        {
            thismag.OpenPvpListUi(true);
        }
        ChooseMag.GetComponent<lgPKChooseMag>().IniPKUI();

    }
    /// <summary>
    /// Runs only on confirmation; the purchase is allowed only while curReflashTimes is below the
    /// limit from GetRefreshJjc, and otherwise notice DT149 is shown.
    /// </summary>
    public void BuyFlash(bool t)
    {
        if (t == true)
        {
            if (Battle.ArenaCallbacks.Ins.curReflashTimes < Game.Core.VipService.Instance.GetRefreshJjc())
            {
                Battle.ArenaCallbacks.Ins.E();
            }
            else
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT149",0);
            }
        }
    }




    /// <summary>
    /// The reopen countdown is refreshed every frame; the cooldown only while isStartTime is set
    /// and nColdTime is positive.
    /// </summary>
    void Update()
    {
        UpdateReflashTime();
        if (isStartTime && App.GameFlags.PlayerManager.Ins.nColdTime > 0)
            ColdTimeCount();

    }

    /// <summary>
    /// If arena data is already loaded, ARENA_INIT is dispatched at once; otherwise D() is called
    /// and loading starts. UpdateItems ends with StopLoading.
    /// </summary>
    public void OpenUI()
    {
      
        if( Battle.ArenaCallbacks.Ins.is_init_net == true)
        {
            App.GameFlags.GameEvents.Dispatch(App.GameFlags.GameEvents.ARENA_INIT);

        }
        else
        {
            Battle.ArenaCallbacks.Ins.D();
            Loading.Ins.StartLoading();
        }


    }

    /// <summary>
    /// While JJCReflashTime is positive the countdown replaces the enter button. The activeSelf
    /// checks avoid calling SetActive every frame when nothing changes.
    /// </summary>
    public void UpdateReflashTime()
    {
        if(App.GameFlags.PlayerManager.Ins.JJCReflashTime > 0)
        {
            FormatTime((int)App.GameFlags.PlayerManager.Ins.JJCReflashTime);
            if (LeftTimesGameObject.activeSelf == false)
                LeftTimesGameObject.SetActive(true);
            if (EnterButton.activeSelf == true)
                EnterButton.SetActive(false);
        }
        else
        {
            if (LeftTimesGameObject.activeSelf == true)
                LeftTimesGameObject.SetActive(false);
            if (EnterButton.activeSelf == false)
                EnterButton.SetActive(true);
        }
    }

    /// <summary>
    /// With fights left it shows the "max/current" counter. At zero it switches to the cooldown
    /// view and seeds nColdTime from second.
    /// </summary>
    public void UpdataFightTimes()
    {
        currentFightTimes = Battle.ArenaCallbacks.Ins.curFightTimes;
            isStartTime = false;
            if (currentFightTimes > 0)
            {
                SetChallengeCount(currentFightTimes, Battle.ArenaCallbacks.Ins.fightTimesMax);
            }
            else
            {
                isStartTime = true;
                ChallengeCountObj.SetActive(false);
                SetColdTime(second);
                ColdTimeObj.SetActive(true);
            }
    }

    /// <summary>
    /// Expects three colon-separated integers: "01:02:03" gives 1×3600 + 2×60 + 3 = 3723, stored in
    /// second.
    /// </summary>
    public void FormatTime(string str)
    {
        string[] timeTex = str.Split(':');
        hour = System.Convert.ToInt32(timeTex[0]);
        minute = System.Convert.ToInt32(timeTex[1]);
        second = System.Convert.ToInt32(timeTex[2]);
        second = hour * 3600 + minute * 60 + second;
    }


    public void UpdateItems()
    {
        UpdataFightTimes();
        if (RankList)
        {
            ClearItem();
            List<Battle.PvpRankEntry> pvp = Battle.ArenaCallbacks.Ins.list_playerRank;
            // Sorts the shared list in place by ascending rank, so the caller's list order changes
            // too.
            pvp.Sort((a, b) => { return a.rank - b.rank; });

            for (int i = 0; i < Battle.ArenaCallbacks.Ins.list_playerRank.Count; i++)
            {

                GameObject obj = Instantiate(Rankprefb) as GameObject;
                obj.transform.parent = RankList.transform;
                rankList_GOs.Add(obj);
                obj.GetComponent<PVPRankListItem>().SetRankCount(Battle.ArenaCallbacks.Ins.list_playerRank[i].rank);
                obj.GetComponent<PVPRankListItem>().SetPlayerName(Battle.ArenaCallbacks.Ins.list_playerRank[i].playerName, Battle.ArenaCallbacks.Ins.list_playerRank[i].quality);
                obj.GetComponent<PVPRankListItem>().SetPlayerLevel(Battle.ArenaCallbacks.Ins.list_playerRank[i].lvl);

                    // Each row gets a player-info click handler configured for the arena, showing
                    // the team and hiding the add/delete buttons.
                    lgShowPlayerInfoEve Showing = obj.AddComponent<lgShowPlayerInfoEve>();
                    Showing.SetWorldId(Battle.ArenaCallbacks.Ins.list_playerRank[i].world_id);
                    
                    Showing.isShowTeam = true;
                    Showing.isShowAddDelBt = false;
                    Showing.isjjc = true;


            }


            for (int i = 0; i < rankList_GOs.Count; i++)
            {
                // Position and scale are reset after reparenting; repositionNow then lets UIGrid
                // lay the rows out.
                rankList_GOs[i].transform.localPosition = Vector3.zero;
                rankList_GOs[i].transform.localScale = Vector3.one;
            }

            RankList.repositionNow = true;
        }
        currentRankCount = string.Empty;
        SetMyInfo();
        Loading.Ins.StopLoading();
    }

    

    /// <summary>
    /// Rows are deactivated and detached before Destroy so the grid stops seeing them this frame.
    /// </summary>
    void ClearItem()
    {

        for (int i = 0; i < rankList_GOs.Count; i++)
        {

            rankList_GOs[i].SetActive(false);
            rankList_GOs[i].transform.parent = null;
            Destroy(rankList_GOs[i], 0F);
        }

        rankList_GOs.Clear();
        currentRankCount = string.Empty;
    }

    /// <summary>
    /// Writes only when nColdTime is 0, so a running cooldown is not restarted.
    /// </summary>
    public void SetColdTime(int time)
    {
        if (App.GameFlags.PlayerManager.Ins.nColdTime == 0 )
        {

            App.GameFlags.PlayerManager.Ins.nColdTime = time;

        }

    }

    void ColdTimeCount()
    {
        currentColdTime = App.GameFlags.PlayerManager.Ins.nColdTime;
        if (lastColdTime - currentColdTime >= 1 || lastColdTime == -1)
        {
            lastColdTime = currentColdTime;
            // 3725 s gives m=1, n=2, o=5. Labels 0 to 7 then read "5","0",":","2","0",":","1","0",
            // and any further labels are blanked; at least eight labels are required.
            m = currentColdTime / 3600;
            n = (currentColdTime - m * 3600) / 60;
            o = currentColdTime - m * 3600 - n * 60;

            i = 0;
            ColdTime[i].text = ((o % 10) + "");
            i++;
            ColdTime[i].text = (o / 10) + "";
            i++;
            ColdTime[i].text = ":";
            i++;
            ColdTime[i].text = (n % 10) + "";
            i++;
            ColdTime[i].text = (n / 10) + "";
            i++;
            ColdTime[i].text = ":";
            i++;
            ColdTime[i].text = (m % 10) + "";
            i++;
            ColdTime[i].text = (m / 10) + "";
            i++;
            while (i < ColdTime.Length)
            {
                ColdTime[i].text = string.Empty;
                i++;
            }
        }

        if (App.GameFlags.PlayerManager.Ins.nColdTime == 0 && Battle.ArenaCallbacks.Ins.curFightTimes <= 0)
        {
            Battle.ArenaCallbacks.Ins.c();

        }

    }

    /// <summary>
    /// Each number is written ones digit first and supports at most two digits. For max 10 and
    /// current 3 the labels read "0","1","/","3", and the rest are blanked.
    /// </summary>
    void SetChallengeCount(int current, int worldCount)
    {
        ChallengeCountObj.SetActive(true);
        ColdTimeObj.SetActive(false);



        int i = 0;
        int num = 0;
        if (worldCount <= 9)
        {
            ChallengeCount[i].text = worldCount + "";
            i++;
        }
        else if (worldCount > 9)
        {
            num = worldCount % 10;
            ChallengeCount[i].text = num + "";
            i++;
            num = worldCount / 10;
            ChallengeCount[i].text = num + "";
            i++;
        }

        ChallengeCount[i].text = "/";
        i++;

        if (current <= 9)
        {
            ChallengeCount[i].text = current + "";
            i++;
        }
        else if(current > 9)
        {
            num = current % 10;
            ChallengeCount[i].text = num + "";
            i++;
            num = current / 10;
            ChallengeCount[i].text = num + "";
            i++;
        }
        while (i < ChallengeCount.Length)
        {
            ChallengeCount[i].text = string.Empty;
            i++;
        }

    }

    void SetMyInfo()
    {
        // quality is 1-based into the colour prefixes, as in PVPRankListItem.SetPlayerName.
        PlayerName.text = App.Inventory.LocalizedStrings.Instance.UI_QualityFrontColor[App.GameFlags.PlayerManager.Ins.theMe.prop.quality -1] + App.GameFlags.PlayerManager.Ins.theMe.NickName;

        App.Inventory.LocalizedStrings.Instance.BuildNumberSprites(Battle.ArenaCallbacks.Ins.curRank, currentRank_GOs, CurrentRank, PicPrefab, 102, true);

        Prestige.text = App.GameFlags.PlayerManager.Ins.theMe.merit.ToString();
		WinCount.text = Battle.ArenaCallbacks.Ins.continueWinTimes.ToString();
        PayMoneyCount.text = Battle.ArenaCallbacks.Ins.reflashNeedDiamand.ToString();

        TopRank.text = Battle.ArenaCallbacks.Ins.topRank.ToString();

        RefreshTime.text = App.Inventory.LocalizedStrings.Instance.RefreshTime;
    }

    public void SetReflashTime()
    {
        // Remaining seconds until reopening, stored in PlayerManager so UpdateReflashTime picks
        // them up each frame.
        App.GameFlags.PlayerManager.Ins.JJCReflashTime = Battle.ArenaCallbacks.Ins.NextOpenTime - App.GameFlags.FeatureFlags.Ins.WorldTime;
        if(App.GameFlags.PlayerManager.Ins.JJCReflashTime > 0)
        {
            LeftTimesGameObject.SetActive(true);
            EnterButton.SetActive(false);
        }
        else
        {
            LeftTimesGameObject.SetActive(false);
            EnterButton.SetActive(true);
        }
       

    }
    public void CloseUI()
    {
         
        ClearItem();
        ChooseMag.GetComponent<lgPKChooseMag>().QuitPKUI();
        PanelMain.GetComponent<TweenPosition>().Play(false);
        ChooseMag.GetComponent<TweenPosition>().Play(false);
        waitForGoPK = false;
        if (thismag)
        {
            thismag.OpenPvpListUi(false);
        }
        this.gameObject.SetActive(false);

    }

    /// <summary>
    /// From the opponent chooser it only slides back and keeps this panel active. Otherwise it
    /// clears the rows and hides the panel.
    /// </summary>
    public void ReturnOnClick(GameObject go)
    {
        if (waitForGoPK)
        {
           ClearItem();
            ChooseMag.GetComponent<lgPKChooseMag>().QuitPKUI();
            PanelMain.GetComponent<TweenPosition>().Play(false);
            ChooseMag.GetComponent<TweenPosition>().Play(false);
            waitForGoPK = false;
            if (thismag)
            {
                thismag.OpenPvpListUi(false);
            }

        }
        else
        {
            ClearItem();

            this.gameObject.SetActive(false);
        }

        
 
    }
   /// <summary>
   /// Same as CloseUI.
   /// </summary>
   public void QuitUI()
    {
        CloseUI();
    }




    /// <summary>
    /// Refreshes only the rank digits, best rank, win streak and log after a fight, without
    /// rebuilding the leaderboard.
    /// </summary>
    public void UpdateRank_FitghtInfo()
    {
   App.Inventory.LocalizedStrings.Instance.BuildNumberSprites(Battle.ArenaCallbacks.Ins.curRank, currentRank_GOs, CurrentRank, PicPrefab, 102, true);
            

        TopRank.text = Battle.ArenaCallbacks.Ins.topRank.ToString();
        WinCount.text = Battle.ArenaCallbacks.Ins.continueWinTimes.ToString();
        currentRankCount = string.Empty;

        PopInformationWindow.ins.PvpLog.ShowLog();


       
    }

    void PopShop()
    {
        if (UIIndexPanelLogic.Ins != null)
        {
            UIIndexPanelLogic.Ins.OpenSomeShop(Battle.MallKind.MeritMall);
        }

    }

    /// <summary>
    /// Splits seconds into two-digit hour, minute and second labels: 3725 gives
    /// "0","1","0","2","0","5" in LeftTimes[0] to [5].
    /// </summary>
    public void FormatTime(int time)
    {
        int playerHour = time / (60 * 60);
        time = time % (60 * 60);
        int playerMin = time / 60;
        time = time % 60;
        int playerSec = time;
        if (playerHour < 10)
        {
            LeftTimes[0].text = "0";
            LeftTimes[1].text = "" + playerHour;
        }
        else
        {
            LeftTimes[0].text = "" + playerHour / 10;
            LeftTimes[1].text = "" + playerHour % 10;
        }

        if (playerMin < 10)
        {
            LeftTimes[2].text = "0";
            LeftTimes[3].text = "" + playerMin;
        }
        else
        {
            LeftTimes[2].text = "" + playerMin / 10;
            LeftTimes[3].text = "" + playerMin % 10;
        }

        if (playerSec < 10)
        {
            LeftTimes[4].text = "0";
            LeftTimes[5].text = "" + playerSec;
        }
        else
        {
            LeftTimes[4].text = "" + playerSec / 10;
            LeftTimes[5].text = "" + playerSec % 10;
        }
    }
}
