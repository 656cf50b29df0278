/*
 * Acts as the single shared hub for the client session. It builds and drives the top-level state
 * machine, loads configuration tables from an SQLite file into the various config stores, keeps
 * the local player's MainRole in step with login data from the server, and ticks several countdown
 * timers. OnStart does full setup on its first call and on later calls only picks the next state;
 * mainFrameUpdate runs one tick per call, and its first call pushes the machine into
 * verifyConfigState. initAllConfig, reached through B, opens the database with DBInit before any
 * init_ method runs, because each of them reads through theDB. reInitGame resets session state
 * across many singletons and routes back to a login state, but while a fight is running it leaves
 * that routing to the next OnStart.
 */
using UnityEngine;
using System.Collections;


using Mono.Data.Sqlite;




using System;
using System.Collections.Generic;
using System.IO;
using App.ServerConfig;
using App.Babies;
using App.Inventory;
using Attributes;
using AiOrders;
using BattleModel;
using Battle;
using Callbacks;
using Equipment;
using Game.Core;
using Interface;

namespace App.GameFlags
{
    public class PlayerManager
    {
        /// <summary>
        /// nColdTime and fLastTime form a countdown driven by oneSecReflash: nColdTime holds the
        /// whole seconds left and fLastTime the realtimeSinceStartup of the last step. The
        /// countdown only moves while nColdTime is above zero.
        /// </summary>
        public int nColdTime;
        public float fLastTime;
        /// <summary>
        /// Set at the end of the first OnStart; after that OnStart skips setup and only chooses the
        /// next state.
        /// </summary>
        private bool isinit = false;
        /// <summary>
        /// Backing field for Ins; it stays null until Ins or Instance is first read.
        /// </summary>
        private static PlayerManager ins;
        /// <summary>
        /// Set once resetReLoginSJ has derived the skill-point timer through getCdTime; reInitGame
        /// clears it so the next login works the timer out again.
        /// </summary>
        public bool JndInit;

        public bool isTestMod;
        /// <summary>
        /// Selects DBInit's streaming-assets branch, and is checked only when
        /// ClientTestFlags.is_test_pc is false.
        /// </summary>
        public bool isTestDB;
        /// <summary>
        /// Defaults to true and gates the DebugManager call in mainFrameUpdate; a(bool) overwrites
        /// it.
        /// </summary>
        public bool is_debug = true;

        /// <summary>
        /// Assigned only in DBInit's isTestDB branch.
        /// </summary>
        public string db_path_cur;

        /// <summary>
        /// Holds the uppercase hex digest of the extracted database file from DBInit's
        /// server-config branch, or an empty string if hashing failed.
        /// </summary>
        public string db_MD5;

        public bool in_game;
        public int NowSendTime;

        /// <summary>
        /// Makes the first mainFrameUpdate call request verifyConfigState exactly once.
        /// </summary>
        private bool isFirstShowProgressUI = true;


        public List<UIRelifeObj> list_UIRelifeObj = new List<UIRelifeObj>();

        /// <summary>
        /// 0是游戏从头开始
        /// 1是从大厅到战场
        /// 2是预加载小地图
        /// </summary>
        public int ComeFrom = 2;
        public int From2Menu = -1;
        // 玩家 选中的 大世界id
        public int PlayerChooseBigDuId = -1;
        public int PlayerShowSmallDuId = -1;

        /// <summary>
        /// Filled at the end of initAllConfig from RoleConfigStore, so it is null until the role
        /// table has been loaded.
        /// </summary>
        public HeroData2 ROLE;
        public autoCloseUI autoCloseUICS;
        /// <summary>
        /// The one connection that every init_ method and both raw query helpers read through;
        /// DBInit creates it on demand and releaseDBInit discards it.
        /// </summary>
        public DatabaseConnection theDB;
        private AccInfo cachedAccInfo;
        /// <summary>
        /// Stays null until the first SetLoginData or setPlayerData. setInitSkills,
        /// set_Me_testSkill and f use it directly, so login data must be applied before they run;
        /// mainFrameUpdate and reflashSkillJnd test it first.
        /// </summary>
        public MainRole theMe;
        public AccInfo AccInfo;
        // States
        public StateMachine mainState;
        StateMachine preState;

        public int SendTimeLimit = 10;

        private string svr_notice_url;

        /// <summary>
        /// Set by reInitGame when a re-login is requested during fightState; the next OnStart
        /// consumes it and routes to a login state instead of newLeaderState.
        /// </summary>
        private bool to_login_status;

        public int ChatLvlLimit = 10;

        public float fSkillUpLastTime;

        /// <summary>
        /// fightloseTime, loseTime and JJCLoseTime hold the elapsed real seconds measured on the
        /// last long gap of their countdowns. JJCReflashTime counts down from the value set in
        /// setJJCReflashTime, and JJCLastTime is the time of its last step.
        /// </summary>
        public float fightloseTime;
        public float loseTime;
        public float JJCReflashTime;
        public float JJCLastTime;
        public float JJCLoseTime;
        
        /// <summary>
        /// Turns on the count-up in reflashSLtime. SLReflashTime is the total counted and
        /// SLLastTime is the timestamp of the last step, stored as an int so fractions of a second
        /// are dropped.
        /// </summary>
        public bool OpenSLCd;
        public int SLReflashTime;
        public int SLLastTime;
        public int SLCloseTime;
        /// <summary>
        /// Holds 30 slots, and reInitGame sets all of them to zero.
        /// </summary>
        public int[] SLTime = new int[30];

        /// <summary>
        /// 900 seconds, that is 15 minutes, measured by checkLoginTime from its last call with
        /// true.
        /// </summary>
        private float log_out_time = 900;

        private float login_time;

        /// <summary>
        /// Starting at -5 means the first reflashSkillJnd call already counts as ready and adds a
        /// skill point if the player is below the cap.
        /// </summary>
        public int nColdSkillUpTime = -5;

        public bool is_login;
        /// <summary>
        /// Goes up once per mainFrameUpdate call while is_login is true, so it counts ticks, not
        /// seconds; login() and reInitGame reset it to 0.
        /// </summary>
        public float in_game_time;
        public bool is_init_speak;

        public bool SM_Init;
        public bool is_quitGame = false;
        private string debug_config = string.Empty;

        /// <summary>
        /// Creates the instance with plain new on first access. Nothing here replaces it
        /// afterwards, so this object lives for the whole process and reInitGame resets its fields
        /// instead of building a new manager.
        /// </summary>
        public static PlayerManager Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new PlayerManager();
                }
                return ins;
            }
        }

        /// <summary>
        /// The setter writes the value to PlayerPrefs under "svrNotice_url" and saves right away so
        /// it survives restarts; the getter only returns the in-memory field and never reads
        /// PlayerPrefs back.
        /// </summary>
        public string SvrNoticeUrl
        {
            get
            {
                return svr_notice_url;
            }
            set
            {
                svr_notice_url = value;
                UnityEngine.PlayerPrefs.SetString("svrNotice_url", svr_notice_url);
                UnityEngine.PlayerPrefs.Save();
            }
        }


        /// <summary>
        /// Every call starts with the language start-up and the auto-close UI setup. The first call
        /// builds the state machine, enters loading, registers the server handlers and sets isinit
        /// last. Later calls only choose a state. If reInitGame left to_login_status set, the flag
        /// is cleared and the machine goes to login in develop mode or for ServerRole.ut_bx users,
        /// and to platformLoginState for everyone else. Without the flag it goes to newLeaderState
        /// and keeps the screen from sleeping.
        /// </summary>
        public void OnStart()
        {
            LanguageManager.Ins.start();



            autoCloseUICS.IniObjShow();

            if (isinit)
            {
                // ComeFrom is copied into UIMgr before the state change, so the state being
                // entered already sees it; reInitGame puts it back to 2.
                UIMgr.Ins.cur_mainScene_index = ComeFrom;
                if (to_login_status)
                {
                    to_login_status = false;
                    if (GameConfig.Ins.is_develop)
                    {
                        mainState.TryChangeState("login");
                    }
                    else
                    {
                        if (GameConfig.Ins.cur_users == ServerRole.ut_bx)
                        {
                            mainState.TryChangeState("login");
                        }
                        else
                        {
                            mainState.TryChangeState("platformLoginState");
                        }
                    }
                }
                else
                {
                    mainState.TryChangeState("newLeaderState");
                    Screen.sleepTimeout = SleepTimeout.NeverSleep;
                }


                LanguageManager.Ins.B();
                return;
            }

            // setupFsm must run before EnterStateByName because it replaces mainState with a new
            // StateMachine. isinit is set only after the handler registration below, so if any
            // step in between throws, the next call repeats the full setup.
            setupFsm();
            mainState.EnterStateByName("loading");


            ServerRequests.A();

            UIMgr.Ins.onInitSys();

            ServerSyncHandlers.RegisterHandlers();

            isinit = true;
        }

        /// <summary>
        /// Called with true, it stores the current real time as the login time. Called with false,
        /// it compares the time since then with log_out_time; once 900 seconds or more have passed,
        /// it shows a notice whose confirm callback is reInitGame, and it does nothing if
        /// NoticeMsg.Ins is null. The false path never updates login_time, so after the limit each
        /// later false call shows the notice again.
        /// </summary>
        public void checkLoginTime(bool bb)
        {
            if (bb)
            {
                login_time = Time.realtimeSinceStartup;
                return;
            }
            float time_now = Time.realtimeSinceStartup;
            if (time_now - login_time >= log_out_time)
            {

                if (NoticeMsg.Ins != null)
                {
                    NoticeMsg.Ins.CallNoticeMsg("网路错误，需要重新登录", new ActivationHandler(Ins.reInitGame));
                }

            }
        }

        /// <summary>
        /// Builds a "serverId_worldId" string from the current server's id in ServerManager and the
        /// world id of theMe, writing "0" for whichever one is null. For server 3 and world 12 the
        /// result is "3_12"; before login with no server chosen it is "0_0". The string is returned
        /// as built, with no hashing.
        /// </summary>
        public string yz_md5()
        {
            ServerInfo serverInfo = ServerManager.Ins.B();
            string res = string.Empty;
            if (serverInfo != null)
            {
                res += serverInfo.id.ToString();
            }
            else
            {
                res += "0";
            }

            res += "_";
            if (theMe != null)
            {
                res += theMe.world_id;
            }
            else
            {
                res += "0";
            }
            return res;
        }

        /// <summary>
        /// Loads configuration in a fixed order. DBInit comes first, because each init_ method
        /// reads through theDB; the table loaders follow, then the event listeners and the
        /// follow-up setup. init_roleCfgInfo must run before the RoleConfigStore lookup that fills
        /// ROLE. init_mixed_config runs near the start, and init_banghui_icon reads the same table
        /// again at the end. The GC.Collect at the close clears the garbage left by all the table
        /// loads in one pass.
        /// </summary>
        public void initAllConfig()
        {

            Ins.DBInit();
            Ins.init_mixed_config();
            Ins.init_role_quality_up();
            Ins.init_nromal_role_quality_up_rule();
            Ins.init_roleCfgInfo();
            Ins.init_ai_lvl();
            Ins.init_visualEffect();
            Ins.init_area_buff();
            Ins.init_reserved_1();
            Ins.init_reserved_2();
            Ins.init_reserved_3();
            Ins.init_area();
            Ins.init_map();
            Ins.init_role_skill();
            Ins.init_role_exp();
            Ins.init_item();
            Ins.init_item_resources();
            Ins.init_reward_contents();
            Ins.init_daily_reward();
            Ins.init_mainline_reward();
            Ins.init_skillWightInfo();
            Ins.init_skillLvlUp();
            Ins.init_skillQuaUp();
            Ins.init_equip();
            Ins.init_equipLvlUp();
            Ins.init_equipWightInfo();
            Ins.init_equipQualityUp();
            Ins.init_reserved_4();
            Ins.init_taven_shop();
            Ins.init_random_skill();
            Ins.init_hallow();
            Ins.init_broadcast();
            Ins.init_recharge();
            Ins.init_shop();
            Ins.init_battle_event();
            Ins.init_battlefield();
            Ins.init_heraldry();
            Ins.init_heraldry_qua_up();
            Ins.init_destiny();
            Ins.init_role_destiny();
            Ins.init_vip();
            Ins.init_vip_price_config();
            Ins.init_union_icon();
            Ins.init_rune();
            RoleCreator.Ins.RefreshRoleName();
            Ins.init_multi();
            MeEventListener.Instance.RegisterEvents();
            BabyEventListener.Instance.RegisterEvents();
            BabySummonConfig.Ins.A();
            ConfigHub.Ins.A();
            LanguageManager.Ins.B();
            // RoleConfigRepository is given theDB directly, so it has to run while the connection
            // opened by DBInit is still set.
            RoleConfigRepository.Ins.LoadConfigs(theDB);



            // The fixed role id 5014 is looked up in the store that init_roleCfgInfo filled
            // earlier in this method.
            ROLE = RoleConfigStore.Instance.GetRole(5014);
            Ins.init_banghui_icon();
            System.GC.Collect();
            return;
        }

        /// <summary>
        /// Takes the client back to a logged-out state without restarting. It stops loading,
        /// restores the time scale, clears the login and timer flags, resets many managers and open
        /// panels, empties the SLTime slots and the fight baby slots, and then routes the state
        /// machine to a login state. The order at the end matters. Outside fightState the machine
        /// changes state directly. Inside fightState it only sets to_login_status for the next
        /// OnStart and then tells MainGameLogic to leave the battle scene.
        /// </summary>
        public void reInitGame(bool confirmed)
        {
            Loading.Ins.StopLoading();
            Debug.LogError("当前游戏状态：\u3000" + Ins.mainState.GetCurrentState().stateName);
            // timeScale is forced back to 1 so that a paused or sped-up battle speed does not
            // carry over into the login screens.
            if (UnityEngine.Time.timeScale != 1)
            {
                UnityEngine.Time.timeScale = 1;
            }

            login_time = 0;
            in_game_time = 0;

            is_init_speak = false;
            is_login = false;


            // Only from mainScene are the index panel's pending function and the current training
            // cleared; other states skip these UI calls.
            if (PlayerManager.Ins.mainState.GetCurrentState().stateName == "mainScene")
            {
                UIIndexPanelLogic.Ins.newOpenFunc = MenuButton.ButtonNull;

                UIIndexPanelLogic.Ins.QuitNowOpenFun();
                NoticeMsg.Ins.EndNowTrain();
            }


            // Each panel singleton from here on is null-checked, so a panel that was never opened
            // is skipped instead of reset.
            if (lgHeroListPlanMag.Ins != null)
            {
                lgHeroListPlanMag.Ins.re_login_game();
            }
            if (UIInventoryMag.Ins != null)
            {
                UIInventoryMag.Ins.re_login_game();
            }


            LevelManager.Ins.A();
            ComeFrom = 2;
            From2Menu = -1;
            JndInit = false;


            // These flags go back to false so that whatever they gate runs again after the next
            // login.
            BabyPackManager.Instance.baby_yz_blood_init = false;
            YuanzhenManager.Ins.b_UpdataMySYZInfo = false;
            YuanzhenManager.Ins.b_UpdataJindu = false;
            YuanzhenManager.Ins.HasIniYz = false;

            SM_Init = false;

            HttpClient.A().a();
            // The calls from here to ClearMessages drop per-account data held in other singletons,
            // such as the backpack, the cached item resources, the rune dictionary, the resting
            // babies and the trumpet and message lists. theMe is null-checked before its rune
            // dictionary is cleared because reInitGame can run before setPlayerData has ever built
            // it.
            BackpackManager.Instance.Reset();
            ServerSyncHandlers.bak_item_res = null;
            if (ins != null && ins.theMe != null)
            {
                Ins.theMe._Resource.dic_rune.Clear();
            }
            BabyPackManager.Instance.list_rest_babys.Clear();
            FriendManager.Ins.C();
            DataLoader.Ins.A();
            ArenaCallbacks.Ins.A();
            BattleManager.Instance.ResetBattleState();
            ModuleRegistry.Ins.UpdateAll();
            TrumpetManager.Instance.ClearAll();
            MessageCenter.Instance.ClearMessages();

            if (UpStarMag.Ins != null)
            {
                UpStarMag.Ins.re_login_game();
            }

            if (Pop_Dungeon_Panel.ins != null)
            {
                Pop_Dungeon_Panel.ins.re_login_game();
            }
            if (PopInformationWindow.ins != null)
            {
                PopInformationWindow.ins.re_login_game();
            }

            if (lgHeroMag.Ins != null)
            {
                lgHeroMag.Ins.ShowBotButton();
            }

            if (selRolePack.Ins != null)
            {
                selRolePack.Ins.re_login_game();
            }
            if (showRoleMgr.Instance != null)
            {
                showRoleMgr.Instance.setVisible(false);
            }

            // Entries 3 and 15 of ActiveButtonControlObjList are null-checked, but GetComponent's
            // result is used directly. Those entries must therefore hold objects that carry
            // lgHeraldryMag and lgMailMag.
            if (UIIndexPanelLogic.Ins != null && UIIndexPanelLogic.Ins.ActiveButtonControlObjList[3] != null)
            {
                UIIndexPanelLogic.Ins.ActiveButtonControlObjList[3].GetComponent<lgHeraldryMag>().re_login_game();
            }

            if (UIIndexPanelLogic.Ins != null && UIIndexPanelLogic.Ins.ActiveButtonControlObjList[15] != null)
            {
                UIIndexPanelLogic.Ins.ActiveButtonControlObjList[15].GetComponent<lgMailMag>().re_login_game();
            }
            if (RelationshipMag.Ins != null)
            {
                RelationshipMag.Ins.re_login_game();
            }
            if (lgRelationshipMag.ins != null)
            {
                lgRelationshipMag.ins.re_login_game();
            }
            if (lgHeroCall.Ins != null)
            {
                lgHeroCall.Ins.re_login_game();
            }
            if (lgSuperCall.Ins != null)
            {
                lgSuperCall.Ins.re_login_game();
            }
            if (ui7DayMag.inst != null)
            {
                ui7DayMag.inst.gameObject.SetActive(false);
            }
            if (xdShopMgr.Inst != null)
            {
                xdShopMgr.Inst.showShop(false);
            }
            if (UIPVPMag.Ins != null)
            {
                UIPVPMag.Ins.re_login_game();
            }
            if (xdShopMgr.inst != null)
            {
                xdShopMgr.inst.re_login_game();
            }
            if (lgHaveUnionMsg.Ins != null)
            {
                lgHaveUnionMsg.Ins.re_login_game();
            }
            if (lgUnionMsg.Ins != null)
            {
                lgUnionMsg.Ins.re_login_game();
            }

            if (Loading.Ins != null)
            {
                Loading.Ins.StopLoading();
            }
            // All 30 SLTime slots are set to zero. After that the first max_fight_baby entries of
            // list_fightBabys are set to null, which needs the list to hold at least that many
            // entries.
            for (int i = 0; i < SLTime.Length; i++)
            {
                SLTime[i] = 0;
            }

            for (int i = 0; i < BabyPackManager.Instance.max_fight_baby; i++)
            {
                BabyPackManager.Instance.list_fightBabys[i] = null;
            }



            // This routing tests the platform describ id "22", where OnStart's deferred branch
            // tests the user role. Develop mode and that id go to login, and everything else goes
            // to platformLoginState. During fightState no change is attempted and to_login_status
            // is set instead.
            if (PlayerManager.Ins.mainState.GetCurrentState().stateName != "fightState")
            {
                if (GameConfig.Ins.is_develop)
                {
                    mainState.TryChangeState("login");
                }
                else if (GameConfig.Ins.curPlatform.describ.id == "22")
                {
                    mainState.TryChangeState("login");
                }
                else
                {
                    mainState.TryChangeState("platformLoginState");
                }
            }
            else
            {
                to_login_status = true;
            }

            // The state is read again after routing, so the check below still finds fightState
            // only when the branch above put the change off.
            ServerManager.Ins.init();




            if (PlayerManager.Ins.mainState.GetCurrentState().stateName == "fightState")
            {
                GameObject gameLogic = GameObject.Find("MainGameLogic");
                if (gameLogic != null)
                {
                    // DontRequireReceiver stops SendMessage from logging an error when no
                    // component on MainGameLogic handles QuitBattleSceneLogic.
                    gameLogic.SendMessage("QuitBattleSceneLogic", SendMessageOptions.DontRequireReceiver);
                }
            }

            // The battlefield matching UI is found by object name and gets
            // goinBattleFieldMagGetData(0) only if it is in the scene; when found, it must carry
            // uiBattleFieldPipeiMag.
            GameObject battleBtn = UnityEngine.GameObject.Find("UI_BattleField (2D)_1");
            if (battleBtn != null)
            {
                battleBtn.GetComponent<uiBattleFieldPipeiMag>().goinBattleFieldMagGetData(0);
            }


            NetworkManager.Ins.A();
        }

        public void re_login()
        {
        }

        /// <summary>
        /// Counts nColdTime down in whole seconds against real time. A gap of 2 seconds or more
        /// subtracts the truncated gap. Because such a gap also passes the 1-second test, one more
        /// second is taken and fLastTime is reset. Example: with nColdTime 10 and 2.5 s since
        /// fLastTime, 2 is taken to give 8, then 1 more to give 7. A gap of 1.2 s takes only one
        /// second, giving 9. Shorter gaps change nothing, so frequent calls step about once per
        /// second.
        /// </summary>
        private void oneSecReflash()
        {
            if (nColdTime > 0)
            {
                if (Time.realtimeSinceStartup - fLastTime >= 2)
                { //2秒判断
                    fightloseTime = Time.realtimeSinceStartup - fLastTime;
                    nColdTime -= (int)fightloseTime;
                }
                if (Time.realtimeSinceStartup - fLastTime >= 1)
                {
                    nColdTime--;
                    fLastTime = Time.realtimeSinceStartup;
                }
            }
        }

        /// <summary>
        /// The remaining arena seconds are the next open time from ArenaCallbacks minus the current
        /// world time from FeatureFlags. JJCLastTime is stamped now, so reflashJJCtime counts down
        /// from this moment.
        /// </summary>
        public void setJJCReflashTime()
        {
            Ins.JJCReflashTime = ArenaCallbacks.Ins.NextOpenTime - FeatureFlags.Ins.WorldTime;
            JJCLastTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Uses the same stepping as oneSecReflash on JJCReflashTime and JJCLastTime.
        /// JJCReflashTime is a float, so whole-second steps keep any fraction it started with; for
        /// example, 5.5 becomes 4.5 after one second.
        /// </summary>
        private void reflashJJCtime()
        {
            if (JJCReflashTime > 0)
            {
                if (Time.realtimeSinceStartup - JJCLastTime >= 2)
                {    //2秒判断
                    JJCLoseTime = Time.realtimeSinceStartup - JJCLastTime;
                    JJCReflashTime -= (int)JJCLoseTime;
                }
                if (Time.realtimeSinceStartup - JJCLastTime >= 1)
                {
                    JJCReflashTime--;
                    JJCLastTime = Time.realtimeSinceStartup;
                }
            }
        }

        /// <summary>
        /// Counts SLReflashTime up while OpenSLCd is true. SLLastTime is an int, so the gap is
        /// measured from a truncated timestamp. With SLLastTime 100 and real time 103.4, the gap
        /// passes 2, so (int)103.4 - 100 = 3 is added, then 1 more, and SLLastTime becomes 103.
        /// Once the total goes above 10000 it goes back to 0.
        /// </summary>
        private void reflashSLtime()
        {
            if (OpenSLCd == true)
            {
                if (Time.realtimeSinceStartup - SLLastTime >= 2)
                {    //2秒判断
                    SLCloseTime = (int)Time.realtimeSinceStartup - SLLastTime;
                    SLReflashTime += SLCloseTime;
                }
                if (Time.realtimeSinceStartup - SLLastTime >= 1)
                {
                    SLReflashTime += 1;
                    SLLastTime = (int)Time.realtimeSinceStartup;
                }
                if (SLReflashTime > 10000)
                {
                    SLReflashTime = 0;
                }
            }
        }

        /// <summary>
        /// Regenerates skill points one at a time up to PlayerStats.ap_max. At or above the cap the
        /// timer is held at sp_reflash_time, so the first new point comes a full period after the
        /// value drops below the cap. Below the cap, a timer at or under zero adds one point,
        /// refreshes the skill panel if it is open, and restarts the timer. The countdown then uses
        /// the same 1-second and 2-second steps as oneSecReflash. Nothing happens until both theMe
        /// and PlayerStats exist.
        /// </summary>
        private void reflashSkillJnd()
        {
            if (theMe != null && PlayerStats.Ins != null)
            {
                if (theMe.SkillJndValue >= PlayerStats.Ins.ap_max) ///// 界值
                {
                    nColdSkillUpTime = PlayerStats.Ins.sp_reflash_time;
                }
                if (nColdSkillUpTime <= 0 && theMe.SkillJndValue < PlayerStats.Ins.ap_max)
                {
                    theMe.SkillJndValue += 1;
                    if (lgSkillMag.ins != null)
                    {
                        lgSkillMag.ins.UpdateNowJnd();
                    }
                    nColdSkillUpTime = PlayerStats.Ins.sp_reflash_time;
                }
                if (nColdSkillUpTime > 0)
                {
                    if (Time.realtimeSinceStartup - fSkillUpLastTime >= 2)
                    { //秒 线程问题的 判断
                        loseTime = Time.realtimeSinceStartup - fSkillUpLastTime;
                        nColdSkillUpTime -= (int)loseTime;
                    }
                    if (Time.realtimeSinceStartup - fSkillUpLastTime >= 1)
                    {
                        nColdSkillUpTime--;
                        fSkillUpLastTime = Time.realtimeSinceStartup;
                    }

                }
            }
        }

        /// <summary>
        /// Works out the seconds left until the next skill point from the server's update time and
        /// world time, both treated as whole seconds from the epoch. Appending "0000000" multiplies
        /// the seconds by 10^7 to get TimeSpan ticks, so 90 becomes 900000000 ticks, which is 90
        /// seconds. NowTime is the update's second within its day, and the current time is measured
        /// from midnight of that same day. Example: an update at 10:00:00 (36000) with
        /// sp_reflash_time 300 gives 36300; a current time of 10:02:00 gives 36120, leaving 180. A
        /// negative result counts as ready in reflashSkillJnd.
        /// </summary>
        public void getCdTime()
        {

            int NowTime = 0;
            int SkillTime = 0;
            int SkillReflashTime = 0;
            int SkillReflashTimeNow = 0;
            string aa = PlayerStats.Ins.sp_update_time.ToString();
            DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            long lTime = long.Parse(aa + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            DateTime sp_update_time = dtStart.Add(toNow);
            NowTime = sp_update_time.Hour * 3600 + sp_update_time.Minute * 60 + sp_update_time.Second;

            SkillTime = NowTime + PlayerStats.Ins.sp_reflash_time;

            string bb = FeatureFlags.Ins.WorldTime.ToString();
            DateTime sp_nowTime1 = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            long lTime1 = long.Parse(bb + "0000000");
            TimeSpan toNow1 = new TimeSpan(lTime1);
            DateTime sp_nowTime = sp_nowTime1.Add(toNow1);
            SkillReflashTimeNow = (int)(sp_nowTime - sp_update_time.Date).TotalSeconds;
            SkillReflashTime = SkillTime - SkillReflashTimeNow;
            nColdSkillUpTime = SkillReflashTime;
        }

        /// <summary>
        /// Runs one client tick. The first call requests verifyConfigState. Each call then steps
        /// HttpClient and NetworkManager, stamina, the four local timers, the debug hook when
        /// is_debug is set, the per-login work, the state machine's current state and the remaining
        /// singletons. UnionManager.RequestInit is sent once per login, on the 51st tick after
        /// login(), because in_game_time must exceed 50 and is_init_speak blocks repeats until
        /// reInitGame clears it.
        /// </summary>
        public void mainFrameUpdate()
        {
            if (isFirstShowProgressUI)
            {
                isFirstShowProgressUI = false;
                mainState.TryChangeState("verifyConfigState");
            }
            HttpClient.A().B();
            NetworkManager.Ins.b();
            if (theMe != null)
            {
                theMe.TickStamina();
            }

            oneSecReflash();
            reflashSkillJnd();
            reflashJJCtime();
            reflashSLtime();
            CategoryManager.Ins.A();
            if (is_debug)
            {
                DebugManager.Ins.C();
            }

            if (is_login)
            {
                DataPreloader.Ins.a();
                in_game_time++;
                if (in_game_time > 50 && !is_init_speak)
                {
                    is_init_speak = true;
                    UnionManager.Instance.RequestInit(0);
                }
            }

            mainState.UpdateCurrent();
            FreeTicketManager.Ins.a();
            PayOrderManager.Ins.B();

            LanguageManager.Ins.a();
        }

        /// <summary>
        /// Marks the session as logged in and restarts the tick count that delays the union request
        /// in mainFrameUpdate.
        /// </summary>
        public void login()
        {
            is_login = true;
            in_game_time = 0;
        }

        public void logout()
        {
        }

        //////////// Data from Server

        public void setPlayerData(js_game_user_login_data data)
        {

            // Builds a new MainRole for the first login from the server data: the job and level
            // come from the role and level strings, the base property record comes from
            // RoleConfigStore by role id, and the nickname is copied. The remaining fields are
            // applied through resetReLoginSJ. Because lvl is already set here, resetReLoginSJ
            // finds it unchanged and skips lvlUp on this path. int.Parse throws on a non-numeric
            // string, which would leave theMe only partly filled.
            theMe = new MainRole();
            theMe.job = (JobKind)int.Parse(data.role);
            theMe.lvl = int.Parse(data.level);

            theMe.prop = RoleConfigStore.Instance.GetRole(int.Parse(data.role));
            theMe.nickName = data.name;
            resetReLoginSJ(data);
        }

        /// <summary>
        /// Copies the server's fields onto the existing theMe, parsing the strings with int.Parse
        /// or Convert.ToInt32. A level change updates lvl and then calls lvlUp. The server's soul
        /// value fills both fightSoul and soul. RefreshUI runs before lastStaUpdateTime, soul and
        /// the quality checks are assigned.
        /// </summary>
        public void resetReLoginSJ(js_game_user_login_data data)
        {
            int ss = int.Parse(data.level);
            if (theMe.lvl != ss)
            {
                theMe.lvl = ss;
                theMe.lvlUp();
            }
            theMe.exp = int.Parse(data.exp);
            theMe.coin = int.Parse(data.coin);
            theMe.sta = int.Parse(data.sta);
            theMe.diamond = int.Parse(data.diamond);
            theMe.merit = int.Parse(data.merit);
            theMe.repute = int.Parse(data.repute);
            theMe.fightSoul = int.Parse(data.soul);
            theMe.NickName = data.name;
            theMe.guide_step = data.guide_step;
            theMe.VipLevel = int.Parse(data.vip_level);
            theMe.yzCoin = data.yzCoin;
            VipService.Instance.VipLevel = theMe.VipLevel;
            theMe.SkillJndValue = int.Parse(data.sp);
            PlayerStats.Ins.sp_update_time = data.sp_update_time;
            theMe.RefreshUI();
            theMe.lastStaUpdateTime = int.Parse(data.lastStaUpdateTIme);
            theMe.soul = System.Convert.ToInt32(data.soul);
            int qua = System.Convert.ToInt32(data.quality);
            int roleId = System.Convert.ToInt32(data.role);
            bool ssFushi = false;
            // If the server quality differs from the current property record, the record is
            // replaced by the one for the id that ServerSyncHandlers.ResolveQualityId returns.
            // That record is then passed by reference to ApplyLevelStats along with 1 and the
            // current level. A change to any of quality, quality level or star sets ssFushi, so
            // theMe.A is called just once with the heraldry equipment list, even when all three
            // change.
            if (theMe.prop.quality != qua)
            {
                int realId = ServerSyncHandlers.ResolveQualityId(roleId, qua);
                theMe.prop = RoleConfigStore.Instance.GetRole(realId);
                if (theMe.prop == null)
                {
                    Debug.LogError("sdfsdfsdf");
                }
                ServerSyncHandlers.ApplyLevelStats(ref theMe.prop, 1, theMe.lvl);
                ssFushi = true;
            }
            if (theMe.qualityLvl != data.quaLvl)
            {
                theMe.qualityLvl = data.quaLvl;
                ssFushi = true;
            }
            if (theMe.star != data.star)
            {
                theMe.star = data.star;
                ssFushi = true;
            }

            if (ssFushi)
            {
                theMe.A(HeraldryEquipManager.Instance.list_equips);
            }

            // The skill-point timer is derived only once per login, and only after the world time
            // has come from the server. A zero WorldTime puts getCdTime off to a later call.
            if (!JndInit && FeatureFlags.Ins.WorldTime != 0)
            {
                getCdTime();// 体力剩余 计算
                JndInit = true;
            }

        }

        /// <summary>
        /// Appends the skills that ConfigManager.Ins.A returns for ids 1, 2, 3, 4 and 9 to
        /// theMe.list_skill, in that order. The list is only appended to, so a second call adds all
        /// five again.
        /// </summary>
        public void setInitSkills()
        {
            SkillData skill = ConfigManager.Ins.A(1);

            SkillData tmpSkill = ServerSyncHandlers.CloneSkill(skill, 2, 2);
            theMe.list_skill.Add(skill);

            skill = ConfigManager.Ins.A(2);
            tmpSkill = ServerSyncHandlers.CloneSkill(skill, 2, 2);
            theMe.list_skill.Add(skill);

            skill = ConfigManager.Ins.A(3);

            tmpSkill = ServerSyncHandlers.CloneSkill(skill, 2, 2);

            theMe.list_skill.Add(skill);
            skill = ConfigManager.Ins.A(4);

            tmpSkill = ServerSyncHandlers.CloneSkill(skill, 2, 2);

            theMe.list_skill.Add(skill);
            skill = ConfigManager.Ins.A(9);

            tmpSkill = ServerSyncHandlers.CloneSkill(skill, 2, 2);

            theMe.list_skill.Add(skill);
        }

        public void set_Me_testSkill()
        {
            theMe.A(1, 1);
            theMe.A(2, 11);
            theMe.A(3, 11);
            theMe.A(8, 11);
            theMe.A(5, 11);
            theMe.A(12, 11);
        }

        // 状态机设置
        public void setupFsm()
        {
            // Each call builds a new StateMachine and drops the old one along with its current
            // state. The names given to the state constructors are the strings that OnStart,
            // reInitGame, mainFrameUpdate and f pass to TryChangeState, so renaming a state means
            // changing those calls too. Transitions are added as ordered from-to pairs. The start
            // path runs from loading to verifyConfigState to firstBoardState, and then to login or
            // platformLoginState.
            mainState = new StateMachine();

            // Setup States

            LoadingState loadingState = new LoadingState("loading");
            mainState.AddState(loadingState);

            VerifyBoardState verifyState = new VerifyBoardState("verifyConfigState");
            mainState.AddState(verifyState);

            LoginState loginState = new LoginState("login");
            mainState.AddState(loginState);

            AvatarSelectState selAvatarState = new AvatarSelectState("selAvatar");
            mainState.AddState(selAvatarState);

            MainMenuState mainSceneState = new MainMenuState("mainScene");
            mainState.AddState(mainSceneState);

            NoticeState svrNoticeState = new NoticeState("svrNotice");
            mainState.AddState(svrNoticeState);

            SoState soState = new SoState("sostate");
            mainState.AddState(soState);

            FirstBoardState firstBoardState = new FirstBoardState("firstBoardState");
            mainState.AddState(firstBoardState);

            PlatformLoginState platformLoginState = new PlatformLoginState("platformLoginState");
            mainState.AddState(platformLoginState);


            // Each pair is one-way. loading can reach login, firstBoardState, svrNotice, mainScene
            // and verifyConfigState, and a return path such as mainScene back to login is added as
            // a pair of its own.
            mainState.AddTransition(loadingState, loginState);
            mainState.AddTransition(loadingState, firstBoardState);
            mainState.AddTransition(firstBoardState, platformLoginState);
            mainState.AddTransition(firstBoardState, loginState);
            mainState.AddTransition(loadingState, svrNoticeState);
            mainState.AddTransition(svrNoticeState, loginState);
            mainState.AddTransition(loginState, selAvatarState);
            mainState.AddTransition(loadingState, mainSceneState);
            mainState.AddTransition(loginState, mainSceneState);
            mainState.AddTransition(mainSceneState, loginState);
            mainState.AddTransition(selAvatarState, mainSceneState);
            mainState.AddTransition(mainSceneState, soState);
            mainState.AddTransition(soState, mainSceneState);
            mainState.AddTransition(mainSceneState, platformLoginState);
            mainState.AddTransition(platformLoginState, mainSceneState);
            mainState.AddTransition(platformLoginState, selAvatarState);



            // newLeaderState can be entered from selAvatar, platformLoginState and login here, and
            // from mainScene further down; it leads on to mainScene and fightState.
            TrainingState leaderState = new TrainingState("newLeaderState");
            mainState.AddState(leaderState);
            mainState.AddTransition(selAvatarState, leaderState);
            mainState.AddTransition(platformLoginState, leaderState);
            mainState.AddTransition(loginState, leaderState);
            mainState.AddTransition(leaderState, mainSceneState);


            FightState fightState = new FightState("fightState");
            mainState.AddState(fightState);
            mainState.AddTransition(leaderState, fightState);
            mainState.AddTransition(fightState, leaderState);
            mainState.AddTransition(mainSceneState, leaderState);
            mainState.AddTransition(mainSceneState, fightState);
            mainState.AddTransition(fightState, mainSceneState);

            // fightState can go straight to login or platformLoginState, and selAvatar can go to
            // both as well.
            mainState.AddTransition(fightState, loginState);
            mainState.AddTransition(fightState, platformLoginState);

            mainState.AddTransition(selAvatarState, loginState);
            mainState.AddTransition(selAvatarState, platformLoginState);

            mainState.AddTransition(loadingState, verifyState);
            mainState.AddTransition(verifyState, firstBoardState);
        }

        public void ResetfsmFight()
        {

        }

        /// <summary>
        /// Calls theDB.A() and then clears the reference, so the next DBInit builds a new
        /// connection instead of returning early.
        /// </summary>
        private void releaseDBInit()
        {
            theDB.A(); theDB = null;
        }      
        private void init_DB()
        {

            // Only releases the current connection; it does not open a new one.
            releaseDBInit();




        }

        /// <summary>
        /// Opens the configuration database once; while theDB is set it returns true at once. It
        /// returns true on every path, so the result never signals a failure. The flags choose the
        /// source: a file beside the build in PC test mode, the streaming-assets copy with
        /// isTestDB, and otherwise an archive in the temporary cache named by ServerConfig2's
        /// config key.
        /// </summary>
        public bool DBInit()
        {

            if (theDB != null)
            {
                return true;
            }
            if (ClientTestFlags.is_test_pc)
            {
                // dataPath is cut by 6 characters in the editor and by 11 in a player build before
                // the file name is appended. For a 40-character path in the editor, the first 34
                // characters are kept.
                string open_path = string.Empty;
                string path = UnityEngine.Application.dataPath;
                int endLength = path.Length;
                if (UnityEngine.Application.isEditor)
                {
                    endLength = endLength - 6;
                }
                else
                {
                    endLength = endLength - 11;
                }
                path = path.Substring(0, endLength);

                path = path + "dota_config.db";

                theDB = new DatabaseConnection("URI=file:" + path);
            }
            else if (isTestDB)
            {
                string path = UnityEngine.Application.streamingAssetsPath + "//dota_config.db";
                db_path_cur = path;
                UnityEngine.Debug.LogError("到前的数据库为：" + db_path_cur);
                theDB = new DatabaseConnection("URI=file:" + path);
            }
            else
            {
                string new_db_path = ServerConfig2.Ins.GetConfigKey();

                string zip_path = Application.temporaryCachePath + "//" + new_db_path + ".zip";

                string unzip_path = Application.temporaryCachePath + "/" + new_db_path;

                // A failed unzip is only logged; the code still goes on to hash and open the
                // expected .db path.
                try
                {
                    ZipUtil.Unzip(zip_path, unzip_path);
                }
                catch
                {
                    Debug.LogError("解压缩出现异常。。。。");
                }

                string result_path = unzip_path + "//" + new_db_path + ".db";

                // The digest is taken from the extracted file before the connection is opened on
                // it, and it is kept in db_MD5.
                db_MD5 = getMD5HashFromFile(result_path);

                UnityEngine.Debug.LogError("本次登陆的怕【配置文件MD5为： " + db_MD5);

                Debug.Log("当前打开的数据库为：" + result_path);

                this.theDB = new DatabaseConnection("URI=file:" + result_path);
               
            }

            return true;
        }

        /// <summary>
        /// For each mixed_config row, the id is passed to ConfigHub.Ins.A. Rows for which that
        /// returns null are skipped. Otherwise the returned object gets its id, describe and config
        /// text from columns 0 to 2 and is handed back through ConfigHub.Ins.A.
        /// </summary>
        public bool init_mixed_config()
        {
            using (SqliteDataReader read = theDB.B("mixed_config"))
            {
                while (read.Read())
                {
                    int id = read.GetInt32(0);
                    ConfigBase mixedTmp = ConfigHub.Ins.A(id);
                    if (mixedTmp == null)
                    {
                    }
                    else
                    {
                        mixedTmp.id = read.GetInt32(0);
                        mixedTmp.describe = read.GetString(1);
                        mixedTmp.config = read.GetString(2);
                        ConfigHub.Ins.A(mixedTmp);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the role table by fixed column positions, so the table layout has to match:
        /// positions 0 to 7, 9 to 49 and 51 are read. Enum fields are cast straight from the stored
        /// ints. The ID is read as a float, and rows with an ID of 0.1 or less are skipped, so ids
        /// of 0 and below never reach RoleConfigStore. role.b() runs on each filled record before
        /// AddRole.
        /// </summary>
        public bool init_roleCfgInfo()
        {
            using (SqliteDataReader readMsg = theDB.B("role"))
            {
                int ii = readMsg.FieldCount;
                while (readMsg.Read())
                {
                    HeroData2 role = new HeroData2();
                    role.ID = readMsg.GetFloat(0);
                    if (role.ID <= 0.1)
                    {
                        continue;
                    }
                    role.Name = readMsg.GetString(1);
                    role.str_normalAttack = readMsg.GetString(2);
                    role.str_magicattack = readMsg.GetString(3);
                    role.str_phyDefense = readMsg.GetString(4);
                    role.str_magicDefense = readMsg.GetString(5);
                    role.str_life = readMsg.GetString(6);
                    role.s_lifeRec = readMsg.GetString(7);
                    role.fStrength = readMsg.GetFloat(9);
                    role.strengthAdd = readMsg.GetFloat(10);

                    role.fAgile = readMsg.GetFloat(11);
                    role.agileAdd = readMsg.GetFloat(12);
                    role.fWit = readMsg.GetFloat(13);
                    role.witAdd = readMsg.GetFloat(14);
                    role.fStamina = readMsg.GetFloat(15);
                    role.staminaAdd = readMsg.GetFloat(16);
                    role.s_att_speed = readMsg.GetString(17);
                    role.s_move_speed = readMsg.GetString(18);
                    role.s_att_range = readMsg.GetString(19);
                    role.guardRange = readMsg.GetFloat(20);
                    role.seeRange = readMsg.GetFloat(21);
                    role.s_critProb = readMsg.GetString(22);
                    role.s_critValue = readMsg.GetString(23);
                    role.s_dodgeProb = readMsg.GetString(24);
                    role.s_phyDefense_strike = readMsg.GetString(25);
                    role.s_magicDefense_strike = readMsg.GetString(26);
                    role.shield = readMsg.GetFloat(27);
                    role.s_CDReduce = readMsg.GetString(28);
                    role.quality = readMsg.GetInt32(29);
                    role.exp = readMsg.GetFloat(30);
                    int tmpAttackType = readMsg.GetInt32(31);
                    role.attack_type = (AttackType)tmpAttackType;
                    role.rat = (RangeKind)(readMsg.GetInt32(32));
                    role.hero_type = (HeroStatKind)(readMsg.GetInt32(33));
                    role.fbxName = readMsg.GetString(34);
                    role.real_id = readMsg.GetInt32(35);
                    role.icon = readMsg.GetString(36);
                    role.ai_level = readMsg.GetInt32(37);
                    role.role_type = (RoleType)(readMsg.GetInt32(38));
                    role.realDefense = readMsg.GetFloat(39);
                    role.upgrageCfg = readMsg.GetString(40);
                    role.hero_career = readMsg.GetInt32(41);
                    role.music_cfg = readMsg.GetString(42);
                    role.health_recvpre = readMsg.GetString(43);
                    role.star = readMsg.GetInt32(44);
                    role.race = readMsg.GetInt32(45);
                    role.MagicShield = readMsg.GetFloat(46);
                    role.describe = readMsg.GetString(47);
                    role.s_hujiao = readMsg.GetString(48);
                    role.BGdescribe = readMsg.GetString(49);
                    role.s_teancity = readMsg.GetString(51);
                    
                    role.b();

                    RoleConfigStore.Instance.AddRole(role);
                }
            }
            return true;
        }

        public bool init_reserved_3()
        {
            // Reads nothing and returns true; initAllConfig still calls it in its place in the
            // sequence.
            return true;
        }

        public bool init_reserved_2()
        {
            return true;
        }

        // 技能表 -> ConfigManager.GetSkill
        public bool init_reserved_1()
        {
            // Fills the skill dictionary by ID through the indexer, so a repeated ID replaces the
            // earlier row instead of throwing. Each loaded skill is marked open no matter what the
            // table holds.
            using (SqliteDataReader read = theDB.B("skill"))
            {
                while (read.Read())
                {
                    SkillData sk = new SkillData();
                    sk.ID = read.GetInt32(0);
                    sk.name = read.GetString(1);
                    sk.describe = read.GetString(2);
                    sk.coldTime = read.GetInt32(3);
                    sk.type = (SkillTargetFlag)read.GetInt32(4);
                    sk.className = read.GetString(5);
                    sk.sttType = (SkillTeamTarget)read.GetInt32(6);
                    sk.clickMode = (App.Effects.SkillCastKind)read.GetInt32(7);
                    sk.ai_param = read.GetString(8);
                    sk.icon_atlas = read.GetString(9);
                    sk.icon_spriteName = read.GetString(10);
                    sk.isOpen = true;
                    sk.effectType = (SkillDamageKind)read.GetInt32(11);
                    sk.impact_type = read.GetInt32(12);
                    sk.spellModifyValue = read.GetFloat(13);
                    sk.lvlBaseValue = read.GetFloat(14);
                    sk.lvlAddValue = read.GetFloat(15);
                    sk.lvlQModifyValue = read.GetFloat(16);
                    ConfigManager.Ins.dic_skill[sk.ID] = sk;
                }
            }
            return true;
        }

        public bool init_taven()
        {


            // Each Tavern row becomes a RoleDestinyInfo built from its first six columns in order
            // and is added through RoleConfigStore.AddTavern.
            using (SqliteDataReader read = theDB.B("Tavern"))
            {
                while (read.Read())
                {
                    RoleDestinyInfo taven = new RoleDestinyInfo();
                    taven.id = read.GetInt32(0);
                    taven.lvl = read.GetInt32(1);
                    taven.role_id = read.GetInt32(2);
                    taven.repute = read.GetInt32(3);
                    taven.describe = read.GetString(4);
                    taven.soul_id = read.GetInt32(5);
                    RoleConfigStore.Instance.AddTavern(taven);
                }
            }
            return true;
        }

        public bool init_daily_reward()
        {
            // Uses the same columns as init_mainline_reward plus finish_need at position 8. Each
            // record's A() runs before the record is passed to RewardDatabase.Ins.A.
            using (SqliteDataReader read = theDB.B("daily_reward"))
            {
                while (read.Read())
                {
                    dayReward dayR = new dayReward();
                    dayR.id = read.GetInt32(0);
                    dayR.title = read.GetString(1);
                    dayR.description = read.GetString(2);
                    dayR.icon = read.GetString(3);
                    dayR.type = read.GetInt32(4);
                    dayR.required = read.GetInt32(5);
                    dayR.target = read.GetString(6);
                    dayR.reward_id = read.GetInt32(7);
                    dayR.finish_need = read.GetInt32(8);
                    dayR.A();
                    RewardDatabase.Ins.A(dayR);
                }
            }
            return true;
        }

        public bool init_mainline_reward()
        {
            using (SqliteDataReader read = theDB.B("mainline_reward"))
            {
                while (read.Read())
                {
                    mainReward mainR = new mainReward();
                    mainR.id = read.GetInt32(0);
                    mainR.title = read.GetString(1);
                    mainR.description = read.GetString(2);
                    mainR.icon = read.GetString(3);
                    mainR.type = read.GetInt32(4);
                    mainR.required = read.GetInt32(5);
                    mainR.target = read.GetString(6);
                    mainR.reward_id = read.GetInt32(7);
                    mainR.A();
                    RewardDatabase.Ins.A(mainR);
                }
            }
            return true;
        }
        public bool init_reward_contents()
        {
            // The reward column is kept as raw text; nothing is parsed at load time.
            using (SqliteDataReader read = theDB.B("reward_contents"))
            {
                while (read.Read())
                {
                    RewardConfig rewardInfo = new RewardConfig();
                    rewardInfo.id = read.GetInt32(0);
                    rewardInfo.describe = read.GetString(1);
                    rewardInfo.reward = read.GetString(2);

                    RewardDatabase.Ins.A(rewardInfo);

                }
            }
            return true;
        }


        public bool init_ai_pro()
        {
            using (SqliteDataReader read = theDB.B("ai_prop"))
            {
                while (read.Read())
                {
                    AiProItem taven = new AiProItem();
                    taven.id = read.GetInt32(0);
                    taven.spell_condition = read.GetInt32(1);
                    taven.param_type = read.GetInt32(2);
                    taven.param = read.GetFloat(3);
                    taven.spell_prob = read.GetFloat(4);
                    aiLibMag.Ins.A(taven);
                }
            }
            return true;
        }

        public bool init_ai_lvl()
        {
            // Rows from both the AI property table and the AI level table go to aiLibMag.Ins.A,
            // and the two are told apart by record type.
            using (SqliteDataReader read = theDB.B("ai_lvl_config"))
            {
                while (read.Read())
                {
                    AiLvlItem taven = new AiLvlItem();
                    taven.lvl = read.GetInt32(0);
                    taven.thinkTime = read.GetFloat(1);
                    aiLibMag.Ins.A(taven);
                }
            }
            return true;
        }
        public bool init_equipLvlUp()
        {
            using (SqliteDataReader read = theDB.B("equip_level_up_need"))
            {
                while (read.Read())
                {
                    UpgradeCostRule taven = new UpgradeCostRule();
                    taven.lvl = read.GetInt32(0);
                    taven.coin = read.GetInt32(1);
                    EquipUpgradeTable.Ins.AddUpgradeRule(taven);
                }
            }
            return true;
        }

        public bool init_equipWightInfo()
        {
            // Each row overwrites the same two EquipUpgradeTable fields, so only the last row's
            // type and quality strings are left when LoadWeights runs after the loop. With an
            // empty table, LoadWeights sees whatever those fields already held.
            using (SqliteDataReader read = theDB.B("equip_weight"))
            {
                while (read.Read())
                {
                    string type = read.GetString(0);
                    string quality = read.GetString(1);

                    EquipUpgradeTable.Ins.equip_wight_qua = quality;
                    EquipUpgradeTable.Ins.equip_wight_type = type;

                }
            }
            EquipUpgradeTable.Ins.LoadWeights();
            return true;
        }

        public bool init_equipQualityUp()
        {
            // Each row's seven columns go straight to SetUpgradeResources for its current quality
            // and quality level; the four need strings stay as text here.
            using (SqliteDataReader read = theDB.B("equip_quality_up_need"))
            {
                while (read.Read())
                {
                    int cur_quality = read.GetInt32(0);
                    int qua_lvl = read.GetInt32(1);
                    string upToNumCfg = read.GetString(2);
                    string need1 = read.GetString(3);
                    string need2 = read.GetString(4);
                    string need3 = read.GetString(5);
                    string need4 = read.GetString(6);
                    EquipUpgradeTable.Ins.SetUpgradeResources(cur_quality, qua_lvl, upToNumCfg, need1, need2, need3, need4);


                }
            }
            return true;
        }

        public bool init_skillLvlUp()
        {
            // The level and coin cost from each row go to SkillLvlUpCfgMag.Ins.A as a pair.
            using (SqliteDataReader read = theDB.B("skill_level_up_need"))
            {
                while (read.Read())
                {
                    int lvl = read.GetInt32(0);
                    int coin = read.GetInt32(1);
                    SkillLvlUpCfgMag.Ins.A(lvl, coin);

                }
            }
            return true;
        }

        public bool init_skillQuaUp()
        {
            using (SqliteDataReader read = theDB.B("skill_quality_up_need"))
            {
                while (read.Read())
                {
                    SkillQuaCostInfo qua_cost = new SkillQuaCostInfo();

                    qua_cost.qua = read.GetInt32(0);
                    qua_cost.str_cfg_1 = read.GetString(1);
                    qua_cost.str_cfg_2 = read.GetString(2);
                    qua_cost.str_cfg_3 = read.GetString(3);

                    SkillLvlUpCfgMag.Ins.A(qua_cost);

                }
            }
            return true;
        }

        public bool init_skillWightInfo()
        {
            // Follows the same last-row-wins pattern as init_equipWightInfo: skill_type and
            // skill_qua are overwritten for each row, and then SkillLvlUpCfgMag.Ins.A() runs once.
            using (SqliteDataReader read = theDB.B("skill_weight"))
            {
                while (read.Read())
                {
                    SkillLvlUpCfgMag.Ins.skill_type = read.GetString(0);
                    SkillLvlUpCfgMag.Ins.skill_qua = read.GetString(1);

                }
            }
            SkillLvlUpCfgMag.Ins.A();
            return true;
        }

        public bool init_reserved_4()
        {
            return true;
        }

        public bool init_quest()
        {
            using (SqliteDataReader read = theDB.B("quest"))
            {
                while (read.Read())
                {
                    QuestItem qui = new QuestItem();
                    qui.id = read.GetInt32(0);
                    qui.name = read.GetString(1);
                    qui.lvl_range = read.GetString(2);
                    qui.sta = read.GetInt32(3);
                    qui.type_per = read.GetString(4);
                    qui.combo = read.GetInt32(5);
                    qui.combo_reward = read.GetString(6);
                    qui.icon = read.GetString(7);
                    qui.pkMapID = read.GetInt32(8);
                    qui.SuperAtk_sta = read.GetInt32(9);

                    questConfigMag.Ins.A(qui);

                }
            }
            return true;
        }

        public bool init_questMap()
        {
            // Each quest map record runs its own A() after all of its columns are set and before
            // it is registered with questConfigMag; the level type, map variant and AI actions are
            // cast straight from ints.
            using (SqliteDataReader read = theDB.B("quest_map"))
            {
                while (read.Read())
                {
                    QuestMapItem qmi = new QuestMapItem();

                    qmi.ID = read.GetInt32(0);
                    qmi.describe = read.GetString(1);
                    qmi.levelType = (MapDefs.LevelType)(read.GetInt32(2));
                    qmi.mapType = (MapDefs.MapVariant)(read.GetInt32(3));
                    qmi.sceneName = read.GetString(4);
                    qmi.meAction = (AiActionKindAlt)(read.GetInt32(5));
                    qmi.friendAction = (AiActionKindAlt)(read.GetInt32(6));
                    qmi.KillThisId = read.GetInt32(7);
                    qmi.KillThisNum = read.GetInt32(8);
                    qmi.monsterInfo = read.GetString(9);
                    qmi.time = read.GetInt32(10);
                    qmi.reward_id = read.GetInt32(11);
                    qmi.strMonsterID = read.GetString(12);

                    qmi.A();

                    questConfigMag.Ins.A(qmi);
                }
            }
            return true;
        }


        public bool init_quest_special_event()
        {
            using (SqliteDataReader read = theDB.B("quest_special_event"))
            {
                while (read.Read())
                {
                    QuestSpecialEventItem qsei = new QuestSpecialEventItem();

                    qsei.id = read.GetInt32(0);
                    qsei.title = read.GetString(1);
                    qsei.describe = read.GetString(2);

                    questConfigMag.Ins.A(qsei);
                }
            }
            return true;
        }

              public bool init_taven_shop()
        {
            // Only positions 0, 1, 3, 4 and 5 are read, so column 2 of TavernShop is never copied
            // onto BabyData.
            using (SqliteDataReader read = theDB.B("TavernShop"))
            {
                while (read.Read())
                {

                    BabyData info = new BabyData();

                    info.shopId = read.GetInt32(0);
                    info.id = read.GetInt32(1);


                    info.soul = read.GetInt32(3);
                    info.soul_id = read.GetInt32(4);
                    info.can_use_comSoul = read.GetInt32(5);

                    BabySummonConfig.Ins.A(info);

                }
            }
            return true;
        }

        /// <summary>
        /// 技能创建随机属性
        /// </summary>
        /// <returns></returns>
        public bool init_random_skill()
        {
            // Only the id column is used, and each id is passed to ConfigManager.Ins.a once per
            // row.
            using (SqliteDataReader read = theDB.B("random_skill"))
            {
                while (read.Read())
                {

                    int id = read.GetInt32(0);
                   
                    ConfigManager.Ins.a(id);

                }
            }
            return true;
        }

        public bool init_hallow()
        {
            
            // The level-up coin, item, sell coin and quality need columns are stored as raw
            // strings, and the property rate at position 6 is read as a float.
            using (SqliteDataReader read = theDB.B("hallow"))
            {
                while (read.Read())
                {
                    Artifact equip = new Artifact();
                    equip.id = read.GetInt32(0);
                    equip.name = read.GetString(1);
                    equip.quality = read.GetInt32(2);
                    equip.lvl_limit = read.GetInt32(3);
                    equip.lvlup_coin = read.GetString(4);
                    equip.lvlup_item = read.GetString(5);
                    equip.lvl_per = read.GetFloat(6);
                    equip.proptype = read.GetString(7);
                    equip.icon = read.GetString(8);
                    equip.is_can_use = read.GetInt32(9);

                    equip.sell_coin = read.GetString(10);
                    
                    equip.quality_need = read.GetString(11);
                    equip.real_id = read.GetInt32(12);
                    equip.describe = read.GetString(13);

                    EquipRepository.Ins.AddArtifact(equip);
                }
            }
            return true;
        }

        public bool init_broadcast()
        {
            // Columns are read out of order (3, 5, 4, 7, then 8 and 9), and columns 1, 2 and 6 are
            // not copied. The two text columns fill ansyInfoArray slots 0 and 1, so
            // MessageTemplate must create that array with at least two slots.
            using (SqliteDataReader read = theDB.B("broadcast"))
            {
                while (read.Read())
                {
                    MessageTemplate info = new MessageTemplate();
                    info.id = read.GetInt32(0);
                    info.lv = read.GetInt32(3);
                    info.repeat = read.GetInt32(5);
                    info.time = read.GetInt32(4);
                    info.required = read.GetInt32(7);

                    info.ansyInfoArray[0] = read.GetString(8);
                    info.ansyInfoArray[1] = read.GetString(9);
                    HornConfigManager.Instance.AddHornConfig(info);
                }
            }
            return true;
        }


        public bool init_recharge()
        {
         
            // closeItem is read with GetBoolean from position 1. Recharge rows (ShopItem) and shop
            // rows (MallInfo) both go through CategoryManager.Ins.A and are told apart by record
            // type.
            using (SqliteDataReader read = theDB.B("recharge"))
            {
                while (read.Read())
                {
                    ShopItem info = new ShopItem();
                    info.id = read.GetInt32(0);
                    info.closeItem = read.GetBoolean(1);
                    info.type = (CurrencyKind)(read.GetInt32(2));
                    info.ziyuanshu = read.GetInt32(3);
                    info.renmingbi = read.GetInt32(4);
                    info.dazhebaifenbi = read.GetFloat(5);
                    info.bgName = read.GetString(6);
                    info.backUp = read.GetString(7);
                    info.name = read.GetString(8);
                    info.goods_no = read.GetString(9);
                    info.index_in_app = read.GetInt32(10);
                    CategoryManager.Ins.A(info);
                }
            }
            return true;
        }

        public bool init_shop()
        {

            using (SqliteDataReader read = theDB.B("shop"))
            {
                while (read.Read())
                {
                    MallInfo info = new MallInfo();
                    info.id = read.GetInt32(0);
                    info.need_id = read.GetInt32(1);
                    info.neet_qtt = read.GetInt32(2);
                    info.lvl_limit = read.GetInt32(3);
                    info.type = read.GetInt32(4);
                    info.content_id = read.GetInt32(5);
                    info.goods_count = read.GetInt32(6);
                    info.bornTime = read.GetString(7);
                    info.useTime = read.GetString(8);
                    CategoryManager.Ins.A(info);
                }
            }
            return true;
        }
          public bool init_battle_event()
        {
            using (SqliteDataReader read = theDB.B("battle_event"))
            {
                while (read.Read())
                {
                    BattleMessage info = new BattleMessage();
                    info.id = read.GetInt32(0);
                    // Event time is read as a float, unlike most time columns here, which are
                    // ints.
                    info.time = read.GetFloat(1);

                    info.msg = read.GetString(2);

                    BattleMessageStore.Ins.AddMessage(info);
                }
            }
            return true;
        }


        public bool init_battlefield()
        {
            // Each battlefield row maps a level range from startLv to endLv onto pk_scene_id.
            using (SqliteDataReader read = theDB.B("battlefield"))
            {
                while (read.Read())
                {
                    LevelRange info = new LevelRange();
                    info.id = read.GetInt32(0);

                    info.startLv = read.GetInt32(1);
                    info.endLv = read.GetInt32(2);
                    info.pk_scene_id = read.GetInt32(3);

                    LevelConfigRegistry.Instance.AddLevelConfig(info);
                }
            }
            return true;
        }

        public bool init_heraldry_qua_up()
        {
            // Uses the same first seven columns as role_quality_up, plus an essence_need string at
            // position 7, and sends each rule to AddHeraldryRule.
            using (SqliteDataReader read = theDB.B("heraldry_quality_up"))
            {
                while (read.Read())
                {
                    UpgradeRule info = new UpgradeRule();
                    info.id = read.GetInt32(0);
                    info.cur_quality = read.GetInt32(1);
                    info.qua_lvl = read.GetInt32(2);
                    info.up_to_id = read.GetInt32(3);
                    info.lvl_need = read.GetInt32(4);
                    info.prop_per = read.GetInt32(5);

                    info.coin_need = read.GetInt32(6);
                    info.essence_need = read.GetString(7);

                    UpgradeRuleManager.Instance.AddHeraldryRule(info);
                }
            }
            return true;
        }

        public bool init_heraldry()
        {
            // Positions 7 and 8 of the heraldry table are not read; reading picks up again at 9
            // with the skill id.
            using (SqliteDataReader read = theDB.B("heraldry"))
            {
                while (read.Read())
                {
                    HeraldrySet equip = new HeraldrySet();
                    equip.id = read.GetInt32(0);
                    equip.name = read.GetString(1);
                    equip.icon = read.GetString(2);

                    equip.pos1 = read.GetInt32(3);
                    equip.pos2 = read.GetInt32(4);
                    equip.pos3 = read.GetInt32(5);
                    equip.pos4 = read.GetInt32(6);


                    equip.skill_id = read.GetInt32(9);
                    equip.describe = read.GetString(10);
                    equip.texiao = read.GetString(11);
                    equip.txxiao_limian = read.GetString(12);
                    equip.lvl_need = read.GetInt32(13);
                    EquipRepository.Ins.AddHeraldry(equip);
                }
            }
            return true;
        }

        public bool init_destiny()
        {
            // Destiny definitions and the per-role mapping from role_sm_sys both go into
            // DestinyManager, through separate add methods.
            using (SqliteDataReader read = theDB.B("destiny"))
            {
                while (read.Read())
                {
                    DestinyConfig destiny = new DestinyConfig();
                    destiny.ID = read.GetInt32(0);
                    destiny.Name = read.GetString(1);
                    destiny.describe = read.GetString(2);
                    destiny.s_roles = read.GetString(3);
                    destiny.prop_id = read.GetInt32(4);
                    destiny.prop_value = read.GetString(5);

                    DestinyManager.Instance.AddDestinyConfig(destiny);
                }
            }
            return true;
        }

        public bool init_role_destiny()
        {
            using (SqliteDataReader read = theDB.B("role_sm_sys"))
            {
                while (read.Read())
                {
                    RoleDestinyConfig roleDestiny = new RoleDestinyConfig();
                    roleDestiny.real_id = read.GetInt32(0);
                    roleDestiny.DestinyConfigText = read.GetString(1);

                    DestinyManager.Instance.AddRoleDestinyConfig(roleDestiny);
                }
            }
            return true;
        }

        public bool init_equip()
        {
            // equipData is a ScriptableObject, so each row is created with
            // ScriptableObject.CreateInstance instead of new, as Unity requires; initEquipData
            // runs once all fields are set.
            using (SqliteDataReader read = theDB.B("equip"))
            {
                while (read.Read())
                {
                    equipData equip = ScriptableObject.CreateInstance<equipData>();
                    equip.id = read.GetInt32(0);
                    equip.name = read.GetString(1);
                    equip.quality = (QualityConfig.QualityLevel)(read.GetInt32(2));
                    equip.pos = (QualityConfig.EquipPos)(read.GetInt32(3));
                    equip.slot1 = read.GetInt32(4);
                    equip.slot2 = read.GetInt32(5);
                    equip.fbxName = read.GetString(6);
                    equip.icon = read.GetString(7);
                    equip.strStamina = read.GetString(8);
                    equip.strStrength = read.GetString(9);
                    equip.strAgile = read.GetString(10);
                    equip.strWit = read.GetString(11);
                    equip.prop_type1 = (RoleProperty)(read.GetInt32(12));
                    equip.str_prop1_param = read.GetString(13);
                    equip.prop_type2 = (RoleProperty)(read.GetInt32(14));
                    equip.str_prop2_param = read.GetString(15);
                    equip.lvl_coin = read.GetInt32(16);
                    equip.str_q_up_item1 = read.GetString(17);
                    equip.str_q_up_item2 = read.GetString(18);
                    equip.str_q_up_item3 = read.GetString(19);
                    equip.equip_type = read.GetInt32(20);
                    equip.quality_up_to_id = read.GetInt32(21);

                    equip.initEquipData();

                    EquipRepository.Ins.AddEquip(equip);


                }
            }
            return true;
        }

        public bool init_role_exp()
        {
            // Each row pairs a level with its experience value for RoleConfigStore.AddLevelExp.
            using (SqliteDataReader read = theDB.B("role_exp"))
            {
                while (read.Read())
                {
                    int lvl = read.GetInt32(0);
                    int exp = read.GetInt32(1);

                    RoleConfigStore.Instance.AddLevelExp(lvl, exp);



                }
            }
            return true;
        }


        public bool init_item()
        {
            // Position 14 is not read, and can_sale comes from position 15. ParseFields runs on
            // each item before AddItem.
            using (SqliteDataReader read = theDB.B("item"))
            {
                while (read.Read())
                {
                    ItemTemplate item = new ItemTemplate();
                    item.Id = read.GetInt32(0);
                    item.icon = read.GetString(1);
                    item.name = read.GetString(2);
                    item.quality = read.GetInt32(3);
                    item.using_type = (ItemTypes.UseType)(read.GetInt32(4));
                    item.using_param = read.GetFloat(5);
                    item.condition_type = (ItemTypes.UseConditionType)(read.GetInt32(6));
                    item.limit_param = read.GetFloat(7);
                    item.is_visible = read.GetBoolean(8);
                    item.describe = read.GetString(9);
                    item.price = read.GetInt32(10);
                    item.layer_count = read.GetInt32(11);
                    item.reward_id = read.GetInt32(12);
                    item.is_can_use = read.GetInt32(13);
                    item.can_sale = read.GetInt32(15);
                    item.ParseFields();
                    ItemCatalog.Instance.AddItem(item);
                }
            }
            return true;
        }

        /// <summary>
        /// 道具出售读取
        /// </summary>
        /// <returns></returns>
        public bool init_item_resources()
        {
            // This table puts price before quality and adds rune type and a map string, so its
            // positions differ from the item table even where the field names match. Each record
            // is parsed and then added with AddResource.
            using (SqliteDataReader read = theDB.B("item_resources"))
            {
                while (read.Read())
                {
                    RuneConfig item = new RuneConfig();
                    item.Id = read.GetInt32(0);
                    item.icon = read.GetString(1);
                    item.name = read.GetString(2);
                    item.price = read.GetInt32(3);
                    item.quality = read.GetInt32(4);
                    item.type = read.GetInt32(5);
                    item.limit = read.GetInt32(6);
                    item.number = read.GetInt32(7);
                    item.describe = read.GetString(8);
                    item.is_visible = read.GetBoolean(9);
                    item.rune_type = read.GetInt32(10);
                    item.layer_count = read.GetInt32(11);
                    item.is_can_use = read.GetInt32(12);
                    item.str_map = read.GetString(13);
                    item.can_sale = read.GetInt32(14);
                    
                    ((ItemTemplate)item).ParseFields();
                    ItemCatalog.Instance.AddResource(item);
                }
            }
            return true;
        }

        public bool init_area_buff()
        {
            // Sustain time and effect ids stay as raw strings, and the damage-over-time interval
            // at position 6 is a float.
            using (SqliteDataReader read = theDB.B("area_buff"))
            {
                while (read.Read())
                {
                    AreaBuffInfo area = new AreaBuffInfo();
                    area.id = read.GetInt32(0);
                    area.name = read.GetString(1);
                    area.art_effect = read.GetString(2);
                    area.area_type = read.GetInt32(3);
                    area.param = read.GetString(4);
                    area.sustain_time = read.GetString(5);
                    area.dotTime = read.GetFloat(6);
                    area.str_effect_id = read.GetString(7);
                    area.music_born = read.GetString(8);



                    AreaBuffMag.Ins.A(area);
                }
            }
            return true;
        }

        public bool init_visualEffect()
        {
            // Both parameter columns are kept as unparsed strings next to the effect type enum.
            using (SqliteDataReader read = theDB.B("visualEffect"))
            {
                while (read.Read())
                {
                    VEffectInfo ve = new VEffectInfo();
                    ve.ID = read.GetInt32(0);
                    ve.strName = read.GetString(1);

                    ve.artType = (ActionEffectType)read.GetInt32(2);
                    ve.strParamFloat = read.GetString(3);
                    ve.strParamString = read.GetString(4);

                    vEffectMagInfo.Ins.A(ve);
                }
            }
            return true;
        }




        /// <summary>
        /// 区域数据
        /// </summary>
        public bool init_area()
        {
            // Areas and maps are both added through BattleMapDb.Ins.A, with the record type
            // telling them apart.
            using (SqliteDataReader read = theDB.B("area"))
            {
                while (read.Read())
                {
                    MapArea ai = new MapArea();
                    ai.id = read.GetInt32(0);
                    ai.name = read.GetString(1);
                    ai.describe = read.GetString(2);
                    ai.type = (MapDefs.MapLayer)(read.GetInt32(3));
                    ai.areaNo = read.GetInt32(4);
                    ai.need_lvl = read.GetInt32(5);
                    BattleMapDb.Ins.A(ai);
                }
            }
            return true;
        }

        public bool init_vip()
        {
            // VIP level rows and the price rows loaded next both go into VipTable, through
            // AddMessage and AddPrice.
            using (SqliteDataReader read = theDB.B("vip"))
            {
                while (read.Read())
                {
                    VipMessage vip = new VipMessage();
                    vip.Vip_Level = read.GetInt32(0);
                    vip.Title = read.GetString(1);
                    vip.NeedDiamond = read.GetInt32(2);
                    vip.sta_times = read.GetInt32(3);
                    vip.coin_times = read.GetInt32(4);
                    vip.friend_amount = read.GetInt32(5);
                    vip.refresh_epic = read.GetInt32(6);
                    vip.refresh_JJC = read.GetInt32(7);
                    vip.description = read.GetString(8);
                    vip.saodangcishu = read.GetInt32(9);
                    VipTable.Instance.AddMessage(vip);
                }
            }
            return true;
        }

        public bool init_vip_price_config()
        {
            using (SqliteDataReader read = theDB.B("vip_price"))
            {
                while (read.Read())
                {
                    VipPriceInfo price = new VipPriceInfo();
                    price.NowTime = read.GetInt32(0);
                    price.sta_price = read.GetInt32(1);
                    price.coin_price = read.GetInt32(2);
                    price.coin_amount = read.GetInt32(3);
                    price.skill_price = read.GetInt32(4);
                    price.epic_price = read.GetInt32(5);
                    price.revice_price = read.GetInt32(6);
                    VipTable.Instance.AddPrice(price);
                }
            }
            return true;
        }

        public bool init_union_icon()
        {
            using (SqliteDataReader read = theDB.B("union_icon"))
            {
                while (read.Read())
                {
                    UnionIcon unionIcon = new UnionIcon();
                    unionIcon.icon_id = read.GetInt32(0);
                    unionIcon.icon = read.GetString(1);
                    UnionIconManager.Instance.AddIcon(unionIcon);
                }
            }
            return true;
        }



        /// <summary>
        /// 副本地图和挑战地图 数据
        /// </summary>
        public bool init_map()
        {
            // Reads positions 0 to 28 in order. map.A() runs only after every field is set, before
            // the map is added to BattleMapDb.
            using (SqliteDataReader read = theDB.B("map"))
            {
                while (read.Read())
                {
                    BattleInfo map = new BattleInfo();

                    ///// 基础数据
                    map.ID = read.GetInt32(0);
                    map.Name = read.GetString(1);
                    map.describe = read.GetString(2);
                    map.stamina = read.GetInt32(3);
                    map.areaID = read.GetInt32(4);
                    map.levelType = (MapDefs.LevelType)(read.GetInt32(5));
                    map.mapType = (MapDefs.MapVariant)(read.GetInt32(6));

                    //// 经过的奖励
                    map.exp = read.GetInt32(7);
                    map.lvl_need = read.GetInt32(8);

                    //// 次数限制
                    map.dayTimes = read.GetInt32(9);

                    //// 地图名
                    map.sceneName = read.GetString(10);

                    //// 地图内的怪物 资源 配置读取
                    map.meAction = (AiActionKindAlt)(read.GetInt32(11));
                    map.friendAction = (AiActionKindAlt)(read.GetInt32(12));
                    map.areaPos = read.GetInt32(13);
                    //// 战斗地图副本的击杀数量
                    map.KillThisId = read.GetInt32(14);
                    map.KillThisNum = read.GetInt32(15);
                    map.monsterInfo = read.GetString(16);
                    map.time = read.GetInt32(17);
                    map.star_time = read.GetInt32(18);
                    map.reward = read.GetString(19);
                    map.small_pic = read.GetString(20);
                    map.icon = read.GetString(21);
                    map.str_music = read.GetString(22);
                    map.str_sub_id = read.GetString(23);
                    map.icon_before = read.GetString(24);
                    map.icon_bg = read.GetString(25);
                    map.diaoluoshuoming = read.GetString(26);

                    map.MapIntensity = read.GetFloat(27);
                    map.shengchengshengfu = read.GetInt32(28);
                    map.A();

                    BattleMapDb.Ins.A(map);



                }
            }
            return true;
        }


        public bool init_role_skill()
        {
            // Each role gets four skill ids at positions 1 to 4 and the matching AI parameter
            // strings at positions 5 to 8.
            using (SqliteDataReader read = theDB.B("role_skill"))
            {
                while (read.Read())
                {

                    RoleAiConfig rsl = new RoleAiConfig();
                    rsl.role_id = read.GetInt32(0);
                    rsl.skill_id1 = read.GetInt32(1);
                    rsl.skill_id2 = read.GetInt32(2);
                    rsl.skill_id3 = read.GetInt32(3);
                    rsl.skill_id4 = read.GetInt32(4);

                    rsl.ai_param1 = read.GetString(5);
                    rsl.ai_param2 = read.GetString(6);
                    rsl.ai_param3 = read.GetString(7);
                    rsl.ai_param4 = read.GetString(8);

                    ConfigManager.Ins.A(rsl);

                }
            }
            return true;
        }

        public bool init_role_quality_up()
        {

            // Uses the same column layout as nromal_role_quality_up_rule; the only difference is
            // the target list, AddRule here and AddNotBabyRule there.
            using (SqliteDataReader read = theDB.B("role_quality_up"))
            {
                while (read.Read())
                {

                    UpgradeRule que_tmp = new UpgradeRule();
                    que_tmp.id = read.GetInt32(0);
                    que_tmp.cur_quality = read.GetInt32(1);
                    que_tmp.qua_lvl = read.GetInt32(2);
                    que_tmp.up_to_id = read.GetInt32(3);
                    que_tmp.lvl_need = read.GetInt32(4);
                    que_tmp.prop_per = read.GetInt32(5);
                    que_tmp.coin_need = read.GetInt32(6);
                    UpgradeRuleManager.Instance.AddRule(que_tmp);
                }
            }
            return true;
        }

        public bool init_nromal_role_quality_up_rule()
        {
            using (SqliteDataReader read = theDB.B("nromal_role_quality_up_rule"))
            {
                while (read.Read())
                {

                    UpgradeRule que_tmp = new UpgradeRule();
                    que_tmp.id = read.GetInt32(0);
                    que_tmp.cur_quality = read.GetInt32(1);
                    que_tmp.qua_lvl = read.GetInt32(2);
                    que_tmp.up_to_id = read.GetInt32(3);
                    que_tmp.lvl_need = read.GetInt32(4);
                    que_tmp.prop_per = read.GetInt32(5);
                    que_tmp.coin_need = read.GetInt32(6);

                    UpgradeRuleManager.Instance.AddNotBabyRule(que_tmp);
                }
            }
            return true;
        }


        public bool init_rune()
        {
            using (SqliteDataReader read = theDB.B("rune"))
            {
                // RuneConfigMag.Ins.a() is called once, inside the using block, before the first
                // row is read. Position 3 of the rune table is not read.
                RuneConfigMag.Ins.a();
                while (read.Read())
                {
                    RuneInfo_ info = new RuneInfo_();
                    info.id = read.GetInt32(0);
                    info.name = read.GetString(1);
                    info.fbxname = read.GetString(2);
                    info.quanzhong = read.GetInt32(4);
                    
                    RuneConfigMag.Ins.A(info);
                }
            }
            return true;
        }

        public Mono.Data.Sqlite.SqliteDataReader runsrlReader(string str)
        {
            // Makes sure the connection exists through DBInit, logs the SQL text and returns the
            // reader from theDB.a. The caller owns that reader and should dispose it, as the init_
            // methods do with using.
            DBInit();

            Debug.Log("执行SQL语句 : " + str);

            return theDB.a(str);
        }


        private string getMD5HashFromFile(string filePath)
        {
            // Hashes the whole file from position 0 and writes each digest byte as two uppercase
            // hex digits, so an MD5 gives 32 characters and the byte 0x0A becomes "0A". Any
            // exception is logged and the string built so far is returned, which is empty when the
            // file cannot be opened.
            string outPutMD5 = string.Empty;
            try
            {
                FileStream file = new FileStream(filePath, System.IO.FileMode.Open, FileAccess.Read);
                System.Security.Cryptography.MD5 MD5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

                file.Position = 0;

                byte[] retVal = MD5.ComputeHash(file);

                for (int i = 0; i < retVal.Length; i++)
                {
                    outPutMD5 += string.Format("{0:X2}", retVal[i]);
                }
                file.Close();
            }
            catch (System.Exception)
            {
                Debug.LogError("MD5 计算错误。。。。。");
            }

            return outPutMD5;
        }


        public static string GetPlayerPlatform()
        {
            // The initial ToString value is always replaced. The switch maps iPhone, Android and
            // WP8 players to fixed names, and sends every other platform, the editor included, to
            // "OTHER".
            string platform = UnityEngine.Application.platform.ToString();
            switch (UnityEngine.Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    platform = "IOS";
                    break;
                case RuntimePlatform.Android:
                    platform = "ANDROID";
                    break;
                case RuntimePlatform.WP8Player:
                    platform = "WP8";
                    break;
                default:
                    platform = "OTHER";
                    break;
            }
            return platform;
        }

     
        private string Utf8ToGb2312(string sText)
        {
            // Encodes the text as UTF-8, converts those bytes to GB2312 and decodes them back into
            // a .NET string. The result differs from the input only where a character has no
            // GB2312 form, and with the default replacement fallback such characters come back as
            // '?'.
            string temp = string.Empty;

            //声明字符集   
            System.Text.Encoding utf8, gb2312;

            //utf8   
            utf8 = System.Text.Encoding.UTF8;
            //gb2312   
            gb2312 = System.Text.Encoding.GetEncoding("gb2312");
            byte[] utf;
            utf = utf8.GetBytes(sText);
            byte[] gb;
            //转换   
            gb = System.Text.Encoding.Convert(utf8, gb2312, utf);


            //返回转换后的字符   
            char[] cs = new char[gb2312.GetCharCount(gb, 0, gb.Length)];
            gb2312.GetChars(gb, 0, gb.Length, cs, 0);
            return new string(cs);
        }

        /// <summary>
        /// 初始化 id和头像icon 关系
        /// </summary>
        public bool init_banghui_icon()
        {
            // Scans mixed_config again for the row with id 22 and parses its config text with
            // ConfigReader.A. The result must be a dictionary whose "list" entry is a list of
            // dictionaries with "id" and "icon" values; each pair is converted with
            // Convert.ToInt32 and passed to YuanzhenManager.AddBoxId. Other rows are ignored.
            using (SqliteDataReader read = theDB.B("mixed_config"))
            {
                while (read.Read())
                {
                    int id = read.GetInt32(0);
                    if (id == 22)
                    {
                        string cfg = read.GetString(2);
                        IDictionary dic = (IDictionary)ConfigReader.A(cfg);
                        List<System.Object> list = dic["list"] as List<System.Object>;

                        int nLen = list.Count;

                        for (int i = 0; i < nLen; ++i)
                        {
                            IDictionary tmpData = list[i] as IDictionary;

                            int _id = Convert.ToInt32(tmpData["id"]);
                            int _icon = Convert.ToInt32(tmpData["icon"]);

                            YuanzhenManager.Ins.AddBoxId(_id, _icon);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 多国语言
        /// </summary>
        public bool init_multi()
        {

            using (SqliteDataReader read = theDB.B("Multiplex_Language"))
            {
                while (read.Read())
                {
                    // The first two string columns of each row are passed to LanguageManager.Ins.A
                    // as a pair.
                    LanguageManager.Ins.A(read.GetString(0), read.GetString(1));
                }
            }
            return true;
        }

        /// <summary>
        /// Alias of Ins, with the same on-first-access creation.
        /// </summary>
        public static PlayerManager Instance { get { return Ins; } }

        public static string ai()
        {
            // Returns the same fixed platform name as GetPlayerPlatform.
            return GetPlayerPlatform();
        }

        public SqliteDataReader A(string sql)
        {
            // Runs the same query as runsrlReader but without DBInit or logging, so theDB must
            // already be set.
            return theDB.a(sql);
        }

        // 配置库校验完成后加载所有配置表
        public void B()
        {
            initAllConfig();
        }

        public void SetLoginData(js_game_user_login_data data)
        {
            // The first login, while theMe is null, builds the role through setPlayerData. Later
            // calls refresh it through resetReLoginSJ and keep the existing MainRole object.
            if (theMe == null)
                setPlayerData(data);
            else
                resetReLoginSJ(data);
        }

        // 资源缺失时 (小地图贴图) 打开调试
        public void a(bool b)
        {
            is_debug = b;
        }

        // 平台登录 (platformLoginState)
        public void b()
        {
            ChatSender.Login();
        }

        // 新手引导状态 (登录, 建角, 战斗回来都经过): 新角色先走第一场引导, 再转入主界面
        public void f()
        {
            // When guide_step is "0", it instantiates the FirstFightTrain prefab from Resources,
            // parents it under NoticeMsg's training manager and sets the step to "1" before
            // IniTrain, so entering this state again does not start the first guide twice. The
            // change to mainScene is requested in every case, and theMe must exist.
            if (theMe.guide_step == "0")
            {
                lgTrainingMag mag = NoticeMsg.Ins.TrainingMag;
                TrainRoot train = ((GameObject)GameObject.Instantiate(Resources.Load("UI/Training/FirstFightTrain"))).GetComponent<FirstFightTrain>();
                train.transform.parent = mag.transform;
                train.Manager = mag;
                theMe.SetGuideStep("1");
                train.IniTrain();
            }
            mainState.TryChangeState("mainScene");
        }
    }
}
