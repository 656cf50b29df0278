/*
 * Shows the detail panel for one dungeon stage and turns its buttons into game requests. SetShow
 * is the entry point: it sets up the buttons on first use, fills the labels, stars, reward icons
 * and team portraits from a BattleInfo, and works out the elite-run count. Clicks reach
 * ButtonOnClick as a string key. A challenge sends a start-map request and sets canLoadFalg, which
 * blocks further clicks until CanLoadBattleScene or NotCanLoadBattleScene clears it. Buy and
 * captain actions register this object's methods as callbacks and update the panel when those
 * callbacks run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using App.Inventory;
using App.GameFlags;
using App.Babies;
using AiOrders;
using Attributes;
using Battle;
using BattleModel;
using Equipment;
using Game.Core;
using ChatService = App.GameFlags.ChatService;

using lgT = UnityEngine.Transform;
using lgGOB = UnityEngine.GameObject;

/// <summary>
/// Only one panel is expected at a time: Awake stores the instance in Ins. Most work waits until
/// SetShow is called, because the buttons are wired lazily on that first call.
/// </summary>
public class UIDUInfoMag : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it is still null for any code that reads it before this component has
    /// awakened.
    /// </summary>
    static public UIDUInfoMag Ins = null;
    /// <summary>
    /// 副本id
    /// </summary>
    public int DuId;
    /// <summary>
    /// 大副本id
    /// </summary>
    public int BigDuId;
    /// <summary>
    /// 小副本id
    /// </summary>
    public int SmallDuId;
    /// <summary>
    /// 副本名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 副本介绍
    /// </summary>
    public string ShowInfo;
    /// <summary>
    /// 类型
    /// </summary>
    public DungeonInfoKind thisDuType;

    /// <summary>
    /// Label and sprite references are set in the scene; most writers check them for null before
    /// use, but some (obj_Employ, putongtiaozhan, jingyingtiaozhan, obj_Harvest) are used without a
    /// check.
    /// </summary>
    public UILabel NameLabel;
    public UILabel InfoLabel;
    public UILabel NeedAPLabel;
    public UILabel MapType;
    public UILabel NeedLv;
    public UILabel MapReward;

    public UILabel CombatValue1;
    public UILabel CombatValue2;

    /// <summary>
    /// Index 0 belongs to the player's own portrait. Team heroes use indices from 1 up, one above
    /// their HeroIconS slot.
    /// </summary>
    public UILabel[] HeroNameS = new UILabel[4];

    public UISprite PlayerIcon;
    public UISprite PlayerIconBG;
    public UISprite PlayerIconFG;
    public GameObject PlayerHeadGob;
    public UILabel PlayerLv;

    public UISprite[] HeroIconS;
    public UISprite[] HeroQualityBG;
    public UISprite[] HeroQualityFG;
    public UILabel[] HeroLvS;
    /// <summary>
    /// Same layout as HeroNameS: index 0 is the player's experience bar and index k+1 belongs to
    /// hero slot k.
    /// </summary>
    public UISlider[] HeroExpS = new UISlider[4];
    public GameObject[] HeadGob;

    public UISprite LittleMap;

    public UISprite   FriendIcon;
    public UISprite FriendIconBG;
    public UISprite FriendIconFG;
    public UILabel    FriendName;
    public UILabel    FriendLv;
    public UISlider   FriendExpS;

    public GameObject obj_Friend_zhiyuanTetle;

    public GameObject obj_Challenge;
    public GameObject obj_Employ;
    public GameObject obj_Harvest;
    public GameObject obj_Close;

    /// <summary>
    /// Atlas and sprite names for lit and unlit stars, read by SetStarRatings through lgAtlasMag.
    /// </summary>
    public string brightstar_atlas = "UI_Battle";
    public string brightstar_spriteName = "UI_JM_Index_IMG_YellowStar";
    public string graytstar_atlas = "UI_Battle";
    public string graystar_spriteName = "UI_JM_Index_IMG_GrayStar";


    public UISprite[] StarRatings;
    private UIDuButton objDuBt_Challenge = null;
    private UIDuButton objDuBt_Employ = null;
    private UIDuButton objDuBt_Harvest = null;
    private UIDuButton objDuBt_Close = null;

    /// <summary>
    /// SetShow assigns the same BattleInfo to both fields, so the normal and elite start paths load
    /// the same stage.
    /// </summary>
    private BattleInfo showDu = null;//正在显示的副本
    private BattleInfo int_showDu = null;//玩家正在挑战的副本

    /// <summary>
    /// True while a start-map request is pending. ButtonOnClick returns at once while it is set, so
    /// a second tap cannot send a second request.
    /// </summary>
    private bool canLoadFalg = false;
    /// <summary>
    /// Records which start path was taken: false for Challenge and true for Elite.
    /// CanLoadBattleScene reads it to choose the menu code and the BattleInfo to load.
    /// </summary>
    private bool isEmployed = false;
    private bool istianxsc = false;

    public UISprite HarvestBg;
    public GameObject RwardPrefab;
    public GameObject RwardGrid;
    /// <summary>
    /// 头像UI
    /// </summary>
    public GameObject HeadInfoPrefeb;
    /// <summary>
    /// Reward icons that were spawned into RwardGrid, kept so that ClearRewarditem can destroy them
    /// before the next stage is shown.
    /// </summary>
    List<GameObject> list_rewardItem = new List<GameObject>();
    List<HeroData> list_hero = new List<HeroData>();
    private UIDungeonMag myDungeonMag = null;
    GameObject logicgo = null;

    /// <summary>
    /// 精英副本领奖倒计时，秒
    /// </summary>
    int ColdTimeCount1 = 0;
    /// <summary>
    /// Star count from the last SetStarRatings call. The Harvest button needs it to equal 3.
    /// </summary>
    int ratingCount = 0;
    /// <summary>
    /// Elite runs left, computed in SetShow and UpdataTiaozhancishu. The Elite click path asks the
    /// player to buy more when it is 0 or less.
    /// </summary>
    int eliteTimesLeft = 0;
    /// <summary>
    /// Set in ButtonOnClick just before the buy-times dialog opens. BuyTimesConfirm then compares
    /// the player's diamonds with it, so it has to be filled before that callback runs.
    /// </summary>
    int usedTime = 0;
    /// <summary>
    /// The helper chosen for this stage, or null. UpdataEmploy sets it, and the start request and
    /// battle load both read it.
    /// </summary>
    private EmployData friend = null;
    public UILabel EliteNum;

    public UILabel EliteNTiaozhan;
    public UILabel EliteTiaozhan;
    public UILabel ColdTime;
    /// <summary>
    /// Realtime (seconds since startup) of the last one-second tick of the elite refresh countdown.
    /// </summary>
    float f_fixcoldtime = 0f;

    public GameObject showplan;

    #region 首发角色设置新增
    public UISprite[] CaptionIconS;
    public GameObject putongtiaozhan;
    public GameObject jingyingtiaozhan;
    /// <summary>
    /// Gray and color versions of the Harvest button's atlas, built once in IniSome and swapped by
    /// SetShow depending on the star count.
    /// </summary>
    private UIAtlas Task_finishicon_aneAtlas_gray;
    private UIAtlas Task_finishicon_aneAtlas_color;
    public UISprite[] pivots;
    public GameObject BigBox;
    public GameObject SetcaptionButton;
    /// <summary>
    /// True while captain-selection mode is open. SetThisCaption ignores clicks unless it is set.
    /// </summary>
    private bool mdf_Caption = false;
    /// <summary>
    /// Portrait objects in display order: the player's head first, then each team hero.
    /// OpenSetCaptionUI and SetCaptionUpdateUI use these positions to index pivots and
    /// CaptionIconS.
    /// </summary>
    List<GameObject> list_Obj_HeadInfo = new List<GameObject>();
    #endregion

    private void Awake() {
        Ins = this;
    }


    private bool isInied = false;
    /// <summary>
    /// Runs once, on the first SetShow. Each of the four buttons gets a UIDuButton that calls
    /// ButtonOnClick on this object with its own key string, which is how a click is routed to a
    /// switch case.
    /// </summary>
    void IniSome() {
        isInied = true;
        if (obj_Challenge) {
            objDuBt_Challenge = obj_Challenge.AddComponent<UIDuButton>();
            objDuBt_Challenge.RecObj = this.gameObject;
            objDuBt_Challenge.CallBackFun = "ButtonOnClick";
            objDuBt_Challenge.SomeData = "Challenge";
        }

        if (obj_Employ) {
            objDuBt_Employ = obj_Employ.AddComponent<UIDuButton>();
            objDuBt_Employ.RecObj = this.gameObject;
            objDuBt_Employ.CallBackFun = "ButtonOnClick";
            objDuBt_Employ.SomeData = "Employ";
        }

        if (obj_Harvest) {
            objDuBt_Harvest = obj_Harvest.AddComponent<UIDuButton>();
            objDuBt_Harvest.RecObj = this.gameObject;
            objDuBt_Harvest.CallBackFun = "ButtonOnClick";
            objDuBt_Harvest.SomeData = "Harvest";
        }

        if (obj_Close) {
            objDuBt_Close = obj_Close.AddComponent<UIDuButton>();
            objDuBt_Close.RecObj = this.gameObject;
            objDuBt_Close.CallBackFun = "ButtonOnClick";
            objDuBt_Close.SomeData = "Close";
        }

        // Found by name in the scene. If no object with that name exists, CanLoadBattleScene skips
        // all of its battle-setup messages.
        if (logicgo == null)
        {
            logicgo = GameObject.Find("MainGameLogic");
        }

        // Takes the color atlas from the Harvest button's own sprite and builds a gray copy from
        // it, so obj_Harvest must already be assigned by this point.
        if (Task_finishicon_aneAtlas_gray == null || Task_finishicon_aneAtlas_color == null)
        {
            Task_finishicon_aneAtlas_color = obj_Harvest.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas;
            Task_finishicon_aneAtlas_gray = lgAtlasMag.transGrayAtlas(Task_finishicon_aneAtlas_color);
        }

        #region 新增
        // Both the set-captain button and the full-screen BigBox send OpenSetCaptionUI, so
        // clicking the box while the mode is open toggles the mode off again.
        if (SetcaptionButton)
        {
            SetcaptionButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
            SetcaptionButton.GetComponent<UIButtonMessage>().functionName = "OpenSetCaptionUI";
            SetcaptionButton.GetComponent<UIButtonMessage>().target = this.gameObject;
        }

        if (BigBox)
        {
            BigBox.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
            BigBox.GetComponent<UIButtonMessage>().functionName = "OpenSetCaptionUI";
            BigBox.GetComponent<UIButtonMessage>().target = this.gameObject;
            // Hidden at start; OpenSetCaptionUI shows it only while captain selection is open.
            BigBox.SetActive(false);
        }
        #endregion
    }

    /// <summary>
    /// Lights the first i stars and grays the rest. For example, i = 2 with three star sprites
    /// makes indices 0 and 1 bright and index 2 gray. The value is stored in ratingCount even when
    /// it is out of range; a negative count or a count above the array length leaves the sprites
    /// unchanged.
    /// </summary>
    public void SetStarRatings(int i)
    {
        ratingCount = i;

        if (StarRatings != null && i <= StarRatings.Length && i >= 0 ) {

            for (int j = 0; j < StarRatings.Length; j++) {
                if(j < i)
                {
                    StarRatings[j].atlas = lgAtlasMag.inst.GetThisAtlas(brightstar_atlas);
                    StarRatings[j].spriteName = brightstar_spriteName;
                }
                else
                {
                    StarRatings[j].atlas = lgAtlasMag.inst.GetThisAtlas(graytstar_atlas);
                    StarRatings[j].spriteName = graystar_spriteName;
                }
            }


        }

    }

    /// <summary>
    /// mdf_FI wins whenever it is non-null, and mddShow is then ignored entirely. Both branches run
    /// the same steps: resolve the area name, refresh the labels and rewards, clear the helper, and
    /// set the stars and Harvest look from the same LevelManager.Ins.B result.
    /// </summary>
    public void SetShow(BattleInfo mddShow, BattleInfo mdf_FI, DungeonInfoKind duType,bool canDo, UIDungeonMag dungmag) {

        if (!isInied) IniSome();

        myDungeonMag = dungmag;
        if (mdf_FI != null)
        {
            BigDuId = mdf_FI.areaID;
            SmallDuId = mdf_FI.areaPos;
            MapArea bigDu = BattleMapDb.Ins.A(BigDuId, MapDefs.MapLayer.at_main);
            // The display name joins the main-layer area name and the stage name, giving the form
            // "AreaName(StageName)".
            Name = bigDu.name + "(" + mdf_FI.Name + ")";
            ShowInfo = mdf_FI.describe;
            DuId = mdf_FI.ID;
            thisDuType = duType;
            UpdataShowInfo(mdf_FI);
            // Passing null clears any helper chosen for the previous stage, so every newly shown
            // stage starts with an empty helper slot.
            UpdataEmploy(null);
            showDu = mdf_FI;
            int_showDu = mdf_FI;
            // Clears any pending-request lock, so the buttons respond for the newly shown stage.
            canLoadFalg = false;
            istianxsc = canDo;
            SetStarRatings(LevelManager.Ins.B(mdf_FI.ID));
            int isharves = LevelManager.Ins.B(mdf_FI.ID);

            // Only a value of 3 shows Harvest in full color. Any other value swaps in the gray
            // atlas and puts a color tag in front of the label text.
            if (isharves != 3)
            {
                obj_Harvest.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas = Task_finishicon_aneAtlas_gray;
                obj_Harvest.transform.FindChild("Label").GetComponent<UILabel>().text = "[9c9c9c]"+LanguageManager.Ins.A("Panel_SelDungeon16");
            }
            else
            {
                obj_Harvest.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas= Task_finishicon_aneAtlas_color;
                obj_Harvest.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Ins.A("Panel_SelDungeon16");
            }
        }
        else
        {
            BigDuId = mddShow.areaID;
            SmallDuId = mddShow.areaPos;

            MapArea bigDu = BattleMapDb.Ins.A(BigDuId, MapDefs.MapLayer.at_main);
            Name = bigDu.name + "(" + mddShow.Name + ")";
            ShowInfo = mddShow.describe;
            DuId = mddShow.ID;
            thisDuType = duType;
            UpdataShowInfo(mddShow);
            UpdataEmploy(null);
            showDu = mddShow;
            int_showDu = mddShow;
            canLoadFalg = false;
            istianxsc = canDo;
            SetStarRatings(LevelManager.Ins.B(mddShow.ID));
            int isharves = LevelManager.Ins.B(mddShow.ID);

            if (isharves != 3)
            {
                obj_Harvest.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas = Task_finishicon_aneAtlas_gray;
                obj_Harvest.transform.FindChild("Label").GetComponent<UILabel>().text = "[9c9c9c]" + LanguageManager.Ins.A("Panel_SelDungeon16");
            }
            else
            {
                obj_Harvest.transform.FindChild("SlicedSprite").GetComponent<UISprite>().atlas = Task_finishicon_aneAtlas_color;
                obj_Harvest.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageManager.Ins.A("Panel_SelDungeon16");
            }
        }


        // Elite stages get a limited number of runs. maxcoldTime is the stage's dayTimes and the
        // remainder subtracts dic_epic's entry for the stage. For example, dayTimes 3 with an
        // entry of 1 shows "( 2 / 3 )"; with no entry, all 3 remain.
        if (duType == DungeonInfoKind.EliteDuInfo) {
            int maxcoldTime = 0;
            int mdf_eliteColdTime = 0;         

            maxcoldTime = int_showDu.dayTimes;
            if (LevelManager.Ins.dic_epic.ContainsKey(int_showDu.ID)) mdf_eliteColdTime = maxcoldTime - LevelManager.Ins.dic_epic[int_showDu.ID];
            else mdf_eliteColdTime = maxcoldTime;
            eliteTimesLeft = mdf_eliteColdTime;

            // When no runs remain, the countdown becomes the refresh time minus the seconds
            // elapsed since midnight. At 14:30:00 the elapsed value is 52200, so a refresh time of
            // 64800 leaves 12600 seconds.
            if (mdf_eliteColdTime == 0) {
                ColdTimeCount1 = DateTime.Now.Hour * 3600 + DateTime.Now.Minute * 60 + DateTime.Now.Second;
                ColdTimeCount1 = FeatureFlags.Ins.elic_Reflsh_time - ColdTimeCount1;
            }
            if (EliteNum) {
                if (mdf_eliteColdTime == 0) {
                    EliteNum.text = LocalizedStrings.Instance.str_reflash;
                } else {
                    EliteNum.text = "( " + mdf_eliteColdTime.ToString() + " / " + maxcoldTime.ToString() + " )";
                }
                // A stage with dayTimes 0 hides the count label and shows the EliteNTiaozhan label
                // in place of EliteTiaozhan.
                if (maxcoldTime == 0) EliteNum.gameObject.SetActive(false);
                else EliteNum.gameObject.SetActive(true);
            }
            if (EliteNTiaozhan != null && EliteTiaozhan != null) {
                if (maxcoldTime == 0) {
                    EliteNTiaozhan.gameObject.SetActive(true);
                    EliteTiaozhan.gameObject.SetActive(false);
                } else {
                    EliteNTiaozhan.gameObject.SetActive(false);
                    EliteTiaozhan.gameObject.SetActive(true);
                }
            }
        }    

        if (showplan != null) {
            // Clears any onFinished handler before replaying the open tween, so that no earlier
            // completion callback fires when this tween ends.
            TweenScale planTween = showplan.GetComponent<TweenScale>();
            if (planTween) {                                
                planTween.onFinished = null;

                planTween.Play(true);
                planTween.Reset();
            }
        }
        

        //LogicBlock_ZhiYuan
        int curAreaId = LevelManager.Ins.curAreaID;
        int curNormalLevelId = LevelManager.Ins.curNormalLevelID;
        bool isZhiYuanUnlocked = false;

        // The helper (Employ) button appears once the player is past area 1, or within area 1 has
        // reached the zhiyuanOpenlvl level. For example, area 1 at level 4 with an opening level
        // of 5 keeps it hidden.
        if (curAreaId > 1 || (curAreaId == 1 && curNormalLevelId >= LocalizedStrings.Instance.zhiyuanOpenlvl))
        {
            isZhiYuanUnlocked = true;            
        }
        else
        {
            isZhiYuanUnlocked = false;            
        }
        

        obj_Employ.SetActive(isZhiYuanUnlocked);

        // The challenge button's key is changed per stage type: elite stages send "Elite", which
        // routes clicks to the Elite case in ButtonOnClick, and normal stages send "Challenge".
        if (duType == DungeonInfoKind.NormalDuInfo)
        {
            putongtiaozhan.SetActive(true);
            jingyingtiaozhan.SetActive(false);
            if (obj_Challenge)
                objDuBt_Challenge.SomeData = "Challenge";
        }
        else if (duType == DungeonInfoKind.EliteDuInfo)
        {
            putongtiaozhan.SetActive(false);
            jingyingtiaozhan.SetActive(true);
            if (obj_Challenge)
                objDuBt_Challenge.SomeData = "Elite";
        }

    }


    /// <summary>
    /// Runs from Update every frame. The countdown drops by one roughly once per realtime second,
    /// using f_fixcoldtime as the last tick time, and stops changing once it reaches 0.
    /// </summary>
    private void ColdTimeCount() {
        if (ColdTime) {
            if (ColdTimeCount1 > 0) {
                if (Time.realtimeSinceStartup - f_fixcoldtime >= 2f) {
                    ColdTimeCount1 -= (int)f_fixcoldtime;
                }
                if (Time.realtimeSinceStartup - f_fixcoldtime >= 1f) {
                    ColdTimeCount1 -= 1;
                    f_fixcoldtime = Time.realtimeSinceStartup;
                }
            }
            // Formats without zero padding: 3725 seconds gives h = 1, m = (3725 - 3600) / 60 = 2,
            // s = 5, shown as "1:2:5". Once the count is 0 or less, the label keeps its last text.
            if (ColdTimeCount1 > 0) {
                int h = ColdTimeCount1 / 3600;
                int m = (ColdTimeCount1 - h * 3600) / 60;
                int s = ColdTimeCount1 - h * 3600 - m * 60;
                ColdTime.text = h.ToString() + ":" + m.ToString() + ":" + s.ToString();
            }
        }
    }

    /// <summary>
    /// Rebuilds everything that depends on the stage, so it first destroys the portrait objects
    /// from the previous call before spawning new ones.
    /// </summary>
    private void UpdataShowInfo(BattleInfo mddShow) {

        ClearHeadInfoList();

        if (LittleMap) {            
            LittleMap.atlas = lgAtlasMag.inst.GetThisAtlas(mddShow.small_map_icon_atlse);
            LittleMap.spriteName = mddShow.small_map_icom_spirite;
        }

        if (NameLabel) {
            NameLabel.text = Name;
        }

        if (InfoLabel) {
            InfoLabel.text = ShowInfo;
        }

        if (NeedAPLabel) {
            // Stamina and level needs are wrapped in the localized red color markers when the
            // player falls short of them, and are shown plain otherwise.
            if (mddShow.stamina > PlayerManager.Ins.theMe.sta)            
                NeedAPLabel.text = LocalizedStrings.Instance.UI_RedColor + mddShow.stamina.ToString() + LocalizedStrings.Instance.UI_ColorEnd;
            else
                NeedAPLabel.text = mddShow.stamina.ToString();
        }

        if (MapType) {
            // levelType counts from 1, so type 1 reads UI_DU_MapType[0].
            MapType.text = LocalizedStrings.Instance.UI_DU_MapType[(int)mddShow.levelType - 1];
        }

        if (NeedLv) {
            if (mddShow.lvl_need > PlayerManager.Ins.theMe.lvl)
                NeedLv.text = LocalizedStrings.Instance.UI_RedColor + LocalizedStrings.Instance.UI_DU_NeedLv + mddShow.lvl_need.ToString() + LocalizedStrings.Instance.UI_ColorEnd;
            else
                NeedLv.text = LocalizedStrings.Instance.UI_DU_NeedLv + mddShow.lvl_need.ToString();
        }

        // A stage without reward data leaves the previous reward icons in place, because
        // ClearRewarditem is only called inside this branch.
        if (mddShow.reward != null)
        {
            ClearRewarditem();            
            // The reward data is split into five lists: souls, babies, god equipment, resource
            // items and ordinary items. Each list spawns one RwardPrefab per entry under
            // RwardGrid. In every quality table, element 0 is passed as the atlas name and the
            // entry's quality selects the sprite, so qualities must be valid indices of at least
            // 1.
            RewardBundle loot = new RewardBundle();
            loot.init(mddShow.reward);
            if (loot.list_soul.Count != 0)
            {
                for (int i = 0; i < loot.list_soul.Count; i++)
                {
                    GameObject obj = Instantiate(RwardPrefab) as GameObject;
                    obj.GetComponent<InventoryItemEvent>().Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.SoulQuality_Head_Edge[0]);
                    obj.GetComponent<InventoryItemEvent>().Skin_Quality.spriteName = QualityConfig.SoulQuality_Head_Edge[loot.list_soul[i].item_data.quality];

                    obj.GetComponent<InventoryItemEvent>().Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.SoulQuality_Head_Bottom[0]);
                    obj.GetComponent<InventoryItemEvent>().Skin_QualityBG.spriteName = QualityConfig.SoulQuality_Head_Bottom[loot.list_soul[i].item_data.quality];
                    
                    obj.GetComponent<InventoryItemEvent>().EqupItem.GetComponent<UISprite>().atlas = lgAtlasMag.inst.GetThisAtlas( loot.list_soul[i].item_data.icon_atlas);
                    obj.GetComponent<InventoryItemEvent>().EqupItem.GetComponent<UISprite>().spriteName = loot.list_soul[i].item_data.icon_spriteName;
                    obj.AddComponent<UIOnPressEvent>().SetItem(obj, loot.list_soul[i].item_data);
                    obj.transform.parent = RwardGrid.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    list_rewardItem.Add(obj);
                }
            }

            if (loot.list_thisBaby.Count != 0)
            {
                for (int i = 0; i < loot.list_thisBaby.Count; i++)
                {
                    GameObject obj = Instantiate(RwardPrefab) as GameObject;
                    obj.GetComponent<InventoryItemEvent>().Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.HeroQuality_Head_Edge[0]);
                    obj.GetComponent<InventoryItemEvent>().Skin_Quality.spriteName = QualityConfig.HeroQuality_Head_Edge[loot.list_thisBaby[i].prop.quality];

                    obj.GetComponent<InventoryItemEvent>().Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.HeroQuality_Head_Bottom[0]);
                    obj.GetComponent<InventoryItemEvent>().Skin_QualityBG.spriteName = QualityConfig.HeroQuality_Head_Bottom[loot.list_thisBaby[i].prop.quality];
                    
                    obj.GetComponent<InventoryItemEvent>().EqupItem.GetComponent<UISprite>().atlas = lgAtlasMag.inst.GetThisAtlas( loot.list_thisBaby[i].prop.icon_atlas);
                    obj.GetComponent<InventoryItemEvent>().EqupItem.GetComponent<UISprite>().spriteName = loot.list_thisBaby[i].prop.icon_spriteName;
                    obj.AddComponent<UIOnPressEvent>().SetItem(obj, loot.list_thisBaby[i]);
                    obj.transform.parent = RwardGrid.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    list_rewardItem.Add(obj);
                }
            }

            if (loot.list_thisGodEquip.Count != 0)
            {
                for (int i = 0; i < loot.list_thisGodEquip.Count; i++)
                {
                    GameObject obj = Instantiate(RwardPrefab) as GameObject;
                    obj.GetComponent<InventoryItemEvent>().Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas( QualityConfig.InventoryQuality_Head_Edge[0]);
                    obj.GetComponent<InventoryItemEvent>().Skin_Quality.spriteName = QualityConfig.InventoryQuality_Head_Edge[loot.list_thisGodEquip[i].quality];

                    obj.GetComponent<InventoryItemEvent>().Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.InventoryQuality_Head_Bottom[0]);
                    obj.GetComponent<InventoryItemEvent>().Skin_QualityBG.spriteName = QualityConfig.InventoryQuality_Head_Bottom[loot.list_thisGodEquip[i].quality];

                    obj.GetComponent<InventoryItemEvent>().EqupItem.GetComponent<UISprite>().atlas = lgAtlasMag.inst.GetThisAtlas(loot.list_thisGodEquip[i].icon_atlas);
                    obj.GetComponent<InventoryItemEvent>().EqupItem.GetComponent<UISprite>().spriteName = loot.list_thisGodEquip[i].icon_spriteName;
                    obj.AddComponent<UIOnPressEvent>().SetItem(obj, (ItemTemplate)loot.list_thisGodEquip[i]);
                    obj.transform.parent = RwardGrid.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    list_rewardItem.Add(obj);
                }
            }

            if (loot.itemResourceList.Count != 0)
            {
                for (int i = 0; i < loot.itemResourceList.Count; i++)
                {
                    GameObject obj = Instantiate(RwardPrefab) as GameObject;

                    InventoryItemEvent curskin = obj.GetComponent<InventoryItemEvent>();
                    int qua = loot.itemResourceList[i].item_data.quality;
                    // Resource items of type 5 use the soul frame tables; every other type uses
                    // the inventory frames.
                    if (loot.itemResourceList[i].item_data.type == 5)
                    {
                        curskin.Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.SoulQuality_Head_Edge[0]);
                        curskin.Skin_Quality.spriteName = QualityConfig.SoulQuality_Head_Edge[qua];

                        curskin.Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.SoulQuality_Head_Bottom[0]);
                        curskin.Skin_QualityBG.spriteName = QualityConfig.SoulQuality_Head_Bottom[qua];
                    }
                    else
                    {
                        curskin.Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.InventoryQuality_Head_Edge[0]);
                        curskin.Skin_Quality.spriteName = QualityConfig.InventoryQuality_Head_Edge[qua];


                        curskin.Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.InventoryQuality_Head_Bottom[0]);
                        curskin.Skin_QualityBG.spriteName = QualityConfig.InventoryQuality_Head_Bottom[qua];
                    }

                    curskin.EqupItem.GetComponent<UISprite>().atlas = lgAtlasMag.inst.GetThisAtlas(loot.itemResourceList[i].item_data.icon_atlas);
                    curskin.EqupItem.GetComponent<UISprite>().spriteName = loot.itemResourceList[i].item_data.icon_spriteName;
                    obj.AddComponent<UIOnPressEvent>().SetItem(obj, loot.itemResourceList[i].item_data);


                    obj.transform.parent = RwardGrid.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    list_rewardItem.Add(obj);
                }
            }

            if (loot.itemList.Count != 0)
            {
                for (int i = 0; i < loot.itemList.Count; i++)
                {
                    GameObject obj = Instantiate(RwardPrefab) as GameObject;
                    obj.GetComponent<InventoryItemEvent>().Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.InventoryQuality_Head_Edge[0]);
                    obj.GetComponent<InventoryItemEvent>().Skin_Quality.spriteName = QualityConfig.InventoryQuality_Head_Edge[loot.itemList[i].item_data.itemRef.quality];

                    obj.GetComponent<InventoryItemEvent>().Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.InventoryQuality_Head_Bottom[0]);
                    obj.GetComponent<InventoryItemEvent>().Skin_QualityBG.spriteName = QualityConfig.InventoryQuality_Head_Bottom[loot.itemList[i].item_data.itemRef.quality];
                    
                    obj.GetComponent<InventoryItemEvent>().EqupItem.GetComponent<UISprite>().atlas = lgAtlasMag.inst.GetThisAtlas(loot.itemList[i].item_data.itemRef.icon_atlas);
                    obj.GetComponent<InventoryItemEvent>().EqupItem.GetComponent<UISprite>().spriteName = loot.itemList[i].item_data.itemRef.icon_spriteName;
                    obj.AddComponent<UIOnPressEvent>().SetItem(obj, loot.itemList[i].item_data.itemRef);
                    obj.transform.parent = RwardGrid.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    list_rewardItem.Add(obj);
                }
            }
            // Asks the grid to lay out the newly parented icons, which were all placed at the
            // local origin.
            RwardGrid.GetComponent<UIGrid>().repositionNow = true;
            loot = null;
        }


        if (PlayerIcon) {
            // The player's own portrait is added first, so it takes position 0 in
            // list_Obj_HeadInfo, matching CaptionIconS[0] and HeroExpS[0].
            GameObject headObj = Instantiate(HeadInfoPrefeb) as GameObject;
            headObj.transform.parent = PlayerHeadGob.transform;
            headObj.transform.localPosition = Vector3.zero;
            headObj.transform.localScale = Vector3.one;
            // The collider is turned off while the card is set up and turned on again afterwards.
            // GetComponent<BoxCollider>() is checked for null here but not on the later enable.
            if (headObj.GetComponent<BoxCollider>() != null) {
                headObj.GetComponent<BoxCollider>().enabled = false;
            }

            headObj.GetComponent<lgHeroCardMag>().InitTouxiang(PlayerManager.Ins.theMe, false, true);
            // The card is told to call SetThisCaption on this panel, and a click on the card sends
            // SetCaption to the card itself; together these carry a captain choice back here.
            headObj.GetComponent<lgHeroCardMag>().SetCaptionFunc(this.gameObject, "SetThisCaption");
            headObj.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
            headObj.GetComponent<UIButtonMessage>().functionName = "SetCaption";
            headObj.GetComponent<UIButtonMessage>().target = headObj;
            headObj.GetComponent<BoxCollider>().enabled = true;
            list_Obj_HeadInfo.Add(headObj);
        }
        if(CaptionIconS[0]!= null)
        {
            CaptionIconS[0].gameObject.SetActive(PlayerManager.Ins.theMe.isCaptain);
        }
        if (HeroExpS[0] != null) {
            HeroExpS[0].gameObject.SetActive(true);
            int needExp = RoleConfigStore.Instance.GetLevelExp(PlayerManager.Ins.theMe.lvl);
            int nowExp = PlayerManager.Ins.theMe.exp;
            // The bar fills to current experience over the experience needed for the level: for
            // example 150 of 600 gives 0.25. Float division by a needExp of 0 gives infinity, or
            // NaN when nowExp is also 0.
            float value = (float)nowExp / (float)needExp;
            HeroExpS[0].sliderValue = value;
        }

        UpdataTeam();
    }

    /// <summary>
    /// Fills the team section from GetHeroCombatList. Entry 0 of that list never gets a hero slot,
    /// because the loop starts at 1. Null entries are skipped without using up a slot, so the
    /// portraits pack to the left.
    /// </summary>
    private void UpdataTeam() {
        list_hero = lgHeroDefine.Instance.GetHeroCombatList();
        if (CombatValue1) {
            // The total starts from the player's fightValue and adds the i() result of each
            // non-null list entry, index 0 included.
            int mdf_FightValue = PlayerManager.Ins.theMe.fightValue;
            for (int i = 0; i < list_hero.Count; i++) {
                if (list_hero[i] != null) {
                    mdf_FightValue = mdf_FightValue + list_hero[i].i();
                }
            }
            CombatValue1.text = mdf_FightValue.ToString();
        }

        
        SetHeroInfoNull();
        int k = 0;
        // herocount is 5, so list indices 1 to 4 can fill at most four slots, k = 0 to 3. Every
        // portrait created here is added to list_Obj_HeadInfo after the player's own portrait.
        for (int i = 1; i < herocount && i < list_hero.Count; i++) {
            if (list_hero[i] != null) {
                GameObject heroObj = Instantiate(HeadInfoPrefeb) as GameObject;
                heroObj.transform.parent = HeadGob[k].transform;
                heroObj.transform.localPosition = Vector3.zero;
                heroObj.transform.localScale = Vector3.one;
                if (heroObj.GetComponent<BoxCollider>() != null) {
                    heroObj.GetComponent<BoxCollider>().enabled = false;
                }

                heroObj.GetComponent<lgHeroCardMag>().InitTouxiang(list_hero[i], false, true);
                heroObj.GetComponent<lgHeroCardMag>().SetCaptionFunc(this.gameObject, "SetThisCaption");
                heroObj.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
                heroObj.GetComponent<UIButtonMessage>().functionName = "SetCaption";
                heroObj.GetComponent<UIButtonMessage>().target = heroObj;
                heroObj.GetComponent<BoxCollider>().enabled = true;
                list_Obj_HeadInfo.Add(heroObj);
                
                int quality = list_hero[i].prop.quality;
                HeroIconS[k].gameObject.SetActive(false);
                HeroLvS[k].gameObject.SetActive(true);
                if (HeroNameS[k + 1] != null) {
                    HeroNameS[k + 1].gameObject.SetActive(true);
                }
                HeroIconS[k].atlas = lgAtlasMag.inst.GetThisAtlas( list_hero[i].prop.icon_atlas);
                HeroIconS[k].spriteName = list_hero[i].prop.icon_spriteName;
                HeroLvS[k].text = LocalizedStrings.Instance.UI_DU_NeedLv  + list_hero[i].lvl.ToString();
                if (HeroNameS[k + 1] != null) {
                    // UI_QualityFrontColor is indexed by quality minus 1, and the trailing "[-]"
                    // ends the NGUI color so that later text is not tinted.
                    HeroNameS[k + 1].text = LocalizedStrings.Instance.UI_QualityFrontColor[quality-1] + list_hero[i].NickName + "[-]";
                }
                HeroQualityBG[k].gameObject.SetActive(false);
                HeroQualityFG[k].gameObject.SetActive(false);
                string sbg = QualityConfig.HeroQuality_Head_Bottom[0];
                string sbgS = QualityConfig.HeroQuality_Head_Bottom[quality];

                string sfg = QualityConfig.HeroQuality_Head_Edge[0];
                string sfgS = QualityConfig.HeroQuality_Head_Edge[quality];

                HeroQualityBG[k].atlas = lgAtlasMag.inst.GetThisAtlas(sbg);
                HeroQualityBG[k].spriteName = sbgS;


                HeroQualityFG[k].atlas = lgAtlasMag.inst.GetThisAtlas(sfg);
                HeroQualityFG[k].spriteName = sfgS;

                if (HeroExpS[k + 1] != null) {
                    HeroExpS[k + 1].gameObject.SetActive(true);
                    int needExp = RoleConfigStore.Instance.GetLevelExp(list_hero[i].lvl);
                    int nowExp = list_hero[i].exp;
                    float value = (float)nowExp / (float)needExp;
                    HeroExpS[k + 1].sliderValue = value;
                }
                if (CaptionIconS[k + 1] != null)
                {
                    CaptionIconS[k + 1].gameObject.SetActive(list_hero[i].isCaptain);
                }
                k++;
            }
        }
    }

    //所有显示控制信息都要执行一遍
    void SetHeroInfoNull() {
        // Runs for slots 0 to 3 (herocount - 1 = 4 slots). HeroNameS, HeroExpS and CaptionIconS
        // are read at indices 1 to 4, because index 0 belongs to the player. It also turns off
        // every pivot marker, so captain selection starts with none shown.
        for (int i = 0; i < herocount - 1; i++) {
            HeroIconS[i].gameObject.SetActive(false);
            HeroLvS[i].gameObject.SetActive(false);
            if (HeroNameS[i + 1] != null) {
                HeroNameS[i + 1].gameObject.SetActive(false);
            }
            HeroQualityBG[i].gameObject.SetActive(false);
            HeroQualityFG[i].gameObject.SetActive(false);
            if (HeroExpS[i + 1] != null) {
                HeroExpS[i + 1].gameObject.SetActive(false);
            }
            if (CaptionIconS[i + 1] != null) {
                CaptionIconS[i + 1].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < pivots.Length; i++) {
            pivots[i].enabled = false;
        }
    }

    /// <summary>
    /// Null clears the helper slot and shows the plus sprite inside the frame. Otherwise the slot
    /// shows the helper's icon, quality frame, experience bar, level and name, and CombatValue2
    /// shows "+" followed by the result of f_emp.b().
    /// </summary>
    public void UpdataEmploy(EmployData f_emp) {
        if (f_emp == null) {
            friend = null;
            if (FriendIcon) {
                FriendIcon.gameObject.SetActive(false);
                FriendIconFG.gameObject.SetActive(false);
                FriendIconBG.atlas = lgAtlasMag.inst.GetThisAtlas(lgAtlasMag.inst.UI_Plus_Atlas);
                FriendIconBG.spriteName = lgAtlasMag.inst.UI_Plus_spriteName;
            }
            if (FriendLv) {
                FriendLv.text = string.Empty;
            }
            if (CombatValue2) {
                CombatValue2.text = string.Empty;
            }
            if (FriendName) {
                FriendName.gameObject.SetActive(false);
                FriendName.text = string.Empty;
            }
            if (obj_Friend_zhiyuanTetle) {
                obj_Friend_zhiyuanTetle.SetActive(true);
            }
            if (FriendExpS != null) {
                FriendExpS.gameObject.SetActive(false);
            }
        } else {
            friend = f_emp;
            if (FriendIcon) {
                FriendIcon.gameObject.SetActive(true);
                FriendIconFG.gameObject.SetActive(true);
                FriendIcon.atlas = lgAtlasMag.inst.GetThisAtlas(f_emp.player.prop.icon_atlas);
                FriendIcon.spriteName = f_emp.player.prop.icon_spriteName;

                string sbg = QualityConfig.HeroQuality_Head_Bottom[0];
                string sbgS = QualityConfig.HeroQuality_Head_Bottom[f_emp.player.prop.quality];
                string sfg = QualityConfig.HeroQuality_Head_Edge[0];
                string sfgS = QualityConfig.HeroQuality_Head_Edge[f_emp.player.prop.quality];

                FriendIconBG.atlas = lgAtlasMag.inst.GetThisAtlas(sbg);
                FriendIconBG.spriteName = sbgS;


                FriendIconFG.atlas = lgAtlasMag.inst.GetThisAtlas(sfg);
                FriendIconFG.spriteName = sfgS;

                if(FriendExpS!=null)
                {
                    FriendExpS.gameObject.SetActive(true);
                    int needExp = RoleConfigStore.Instance.GetLevelExp(f_emp.player.lvl);
                    int nowExp = f_emp.player.exp;
                    float value = (float)nowExp / (float)needExp;
                    FriendExpS.sliderValue = value;
                }
            }

            if (FriendLv) {
                FriendLv.text = LocalizedStrings.Instance.UI_DU_NeedLv + " " + f_emp.player.lvl.ToString();

            }
            if (CombatValue2) {
                int fightMount = f_emp.b();
                CombatValue2.text = "+" + fightMount;
            }

            if (FriendName) {
                FriendName.gameObject.SetActive(true);
                // The name color is indexed by quality minus 1, the same scheme used for the team
                // hero names.
                FriendName.text = LocalizedStrings.Instance.UI_QualityFrontColor[f_emp.player.prop.quality-1] + f_emp.player.NickName;
            }
            if (obj_Friend_zhiyuanTetle) {
                obj_Friend_zhiyuanTetle.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Confirmation callback. When the LevelManager.Ins.A count for this stage is below
    /// VipService's GetRefreshEpic, it calls a() on the stage and shows the loading overlay;
    /// otherwise it shows the DT149 notice.
    /// </summary>
    public void BuyFlash(bool b) {
        if (b) {
            int k = LevelManager.Ins.A(int_showDu.ID);
            if (k < VipService.Instance.GetRefreshEpic()) {
                LevelManager.Ins.a(int_showDu);
                Loading.Ins.StartLoading();
            } else {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT149", 0);
            }
        }
    }

    public void CB_GotoShop(bool b) {
        if (b) {
            xdShopMgr.inst.showShop(true);
        }
    }

    /// <summary>
    /// Receives the key string set in IniSome and SetShow. The canLoadFalg guard covers every case,
    /// Close included.
    /// </summary>
    public void ButtonOnClick(string buttonName) {
        
        if (canLoadFalg) return;
        switch (buttonName) {
            case "Challenge": {
                    SoundMag.Ins.Play("DUI14", false, PlayTrackKind.PT_Effect);
                    // On an elite stage the "Challenge" key does not start a run; it opens the
                    // buy-times dialog and first stores usedTime for BuyTimesConfirm.
                    if (thisDuType == DungeonInfoKind.EliteDuInfo) {

                        int FubenKey = LevelManager.Ins.A(int_showDu.ID);
                        usedTime = ChatService.Ins.A(FubenKey);

                        NoticeMsg.Ins.CallTimesNoticeMsg(ChallengeType.JYFuben, LocalizedStrings.Instance.str_Duchongzhi, 0, usedTime, VipService.Instance.GetRefreshEpic(), FubenKey, BuyTimesConfirm);
                    } else {
                        // Checks run in order: stamina first, opening the stamina purchase dialog,
                        // then the required level. Only when both pass is the lock set and the
                        // request sent.
                        if (PlayerManager.Ins.theMe.sta < showDu.stamina) {
                            NoticeMsg.Ins.CallTimesNoticeMsg(ChallengeType.Sta, "购买体力", ChatService.Ins.b(), ChatService.Ins.C(), VipService.Instance.GetStaTimes(), ChatService.Ins.buyStaTimes, BuyStaConfirm);
                            return;
                        }
                        if (PlayerManager.Ins.theMe.lvl < showDu.lvl_need)
                        {
                            NoticeMsg.Ins.CallNoticeMsg1Prefab("AC1", 0);
                            return;
                        }
                        canLoadFalg = true ;
                        isEmployed = false;
                        // With no helper the request sends "0" as the friend id; otherwise it
                        // sends the helper's world_uuid, with a 1 flag when FriendManager.Ins.A
                        // reports that id.
                        if (friend == null) {
                            RequestApi.StartMap(showDu, "0", 0);
                        } else {
                            int isNPC = 0;
                            string friend_u_id = friend.world_uuid.ToString();
                            bool isNPCfriend = FriendManager.Ins.A( friend_u_id);
                            if(isNPCfriend)
                            {
                                isNPC = 1;                                
                            }
                            RequestApi.StartMap(showDu, friend_u_id, isNPC);
                        }
                        Loading.Ins.StartLoading();
                    }
                }
                break;
            case "Employ": {
                    SoundMag.Ins.Play("DUI12", false, PlayTrackKind.PT_Effect);
                    myDungeonMag.CB_BT_ShowEmployUI();
                }
                break;
            case "Harvest": {
                    SoundMag.Ins.Play("DUI12", false, PlayTrackKind.PT_Effect);
                    if (PlayerManager.Ins.theMe.lvl >= TriggerManager.Instance.open_saodang) {
                        if (ratingCount == 3)
                        {
                            myDungeonMag.CB_BT_ShowHarvestUI(showDu);
                        }
                        else
                        {
                            NoticeMsg.Ins.CallNoticeMsg1Prefab("DT77", 0);
                        }
                    }
                    else {
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("DT76", 0);
                    }

                }

                break;
            case "Elite":
                {
                    SoundMag.Ins.Play("DUI15", false, PlayTrackKind.PT_Effect);
                    if (PlayerManager.Ins.theMe.sta < showDu.stamina) {
                        NoticeMsg.Ins.CallNoticeMsg("购买体力", ChatService.Ins.b(), ChatService.Ins.C(), string.Empty, string.Empty, LocalizedStrings.Instance.PowerTip, BuyStaConfirm);
                        return;
                    }
                    if (PlayerManager.Ins.theMe.lvl < showDu.lvl_need) {
                        NoticeMsg.Ins.CallNoticeMsg1Prefab("等级不够", 0);
                        return;
                    }
                    // The buy-times prompt appears only when no runs remain and the stage has a
                    // positive dayTimes, so a stage with dayTimes 0 is never stopped by this
                    // check.
                    if (eliteTimesLeft <= 0 && int_showDu.dayTimes > 0) {
                        int FubenKey = LevelManager.Ins.A(int_showDu.ID);
                        usedTime = ChatService.Ins.A(FubenKey);

                        NoticeMsg.Ins.CallTimesNoticeMsg(ChallengeType.JYFuben, LocalizedStrings.Instance.str_Duchongzhi, 0, usedTime, VipService.Instance.GetRefreshEpic(), FubenKey, BuyTimesConfirm);
                        return;
                    }
                    canLoadFalg = true;
                    // Marks the elite path so that CanLoadBattleScene uses menu code 3 and loads
                    // int_showDu.
                    isEmployed = true;
                    if (friend == null) {
                        RequestApi.StartMap(int_showDu, "0", 0);
                    } else {
                        int isNPC = 0;
                        string friend_u_id = friend.world_uuid.ToString();
                        bool isNPCfriend = FriendManager.Ins.A( friend_u_id);
                        if (isNPCfriend)
                        {
                            isNPC = 1;
                        }
                        RequestApi.StartMap(int_showDu, friend_u_id, isNPC);
                    }
                    Loading.Ins.StartLoading();
                }
                break;
            case "Close":
                {
                    // Plays the close tween through the index panel, and once it finishes
                    // ClosePanelCallback tells the dungeon manager to close this small panel.
                    UIIndexPanelLogic.Ins.ClosePanelCallBack(showplan.GetComponent<TweenScale>(), ClosePanelCallback);
                }
                break;
        }
    }

    void ClosePanelCallback(UITweener thistween)
    {
        myDungeonMag.CB_CloseSmallDuInfo();
    }



    /// <summary>
    /// Response handler for a successful start request. It releases the click lock, hides the
    /// loading overlay and asks the dungeon manager to load the stage; a true result is passed on
    /// as last-map value 1 and false as -1.
    /// </summary>
    public void CanLoadBattleScene() {
        canLoadFalg = false;
        PlayerManager.Ins.ComeFrom = 2;
        Loading.Ins.StopLoading();
        bool i4Last = myDungeonMag.LoadBattleScene(BigDuId, SmallDuId, showDu);
        int i4LastMap = -1;
        if (i4Last) i4LastMap = 1;
        else i4LastMap = -1;
        // Both paths switch to "fightState" and send the same messages to MainGameLogic. The
        // normal path also sends a tutorial sound string when one exists, and loads showDu instead
        // of int_showDu. Receivers are optional, so a missing handler is ignored silently.
        if (!isEmployed) {
            PlayerManager.Ins.From2Menu = 2;
            if (logicgo != null) {
                PlayerManager.Ins.mainState.TryChangeState("fightState");
                string istr = LocalizedStrings.Instance.GetTutorialSound( BigDuId, SmallDuId);
                if (istr != string.Empty) {
                    logicgo.SendMessage("SetTrainstr", istr, SendMessageOptions.DontRequireReceiver);
                }
                logicgo.SendMessage("SetIsLastMap", i4LastMap, SendMessageOptions.DontRequireReceiver);
                logicgo.SendMessage("SetDuType", 1, SendMessageOptions.DontRequireReceiver);
                if (friend != null) logicgo.SendMessage("SetHelpRole", friend, SendMessageOptions.DontRequireReceiver);
                else logicgo.SendMessage("SetHelpRoleNull", SendMessageOptions.DontRequireReceiver);
                logicgo.SendMessage("loadBattleScene", showDu, SendMessageOptions.DontRequireReceiver);
            }                         
        } else if (isEmployed) {
            PlayerManager.Ins.From2Menu = 3;
            if (logicgo != null) {
                PlayerManager.Ins.mainState.TryChangeState("fightState");
                logicgo.SendMessage("SetDuType", 1, SendMessageOptions.DontRequireReceiver);
                if (friend != null) logicgo.SendMessage("SetHelpRole", friend, SendMessageOptions.DontRequireReceiver);
                else logicgo.SendMessage("SetHelpRoleNull", SendMessageOptions.DontRequireReceiver);
                logicgo.SendMessage("SetIsLastMap", i4LastMap, SendMessageOptions.DontRequireReceiver);
                logicgo.SendMessage("loadBattleScene", int_showDu, SendMessageOptions.DontRequireReceiver);
            }            
        }
    }

    /// <summary>
    /// Response handler for a failed start request. It releases the click lock so the player can
    /// try again, and hides the loading overlay.
    /// </summary>
    public void NotCanLoadBattleScene() {
        canLoadFalg = false;
        Loading.Ins.StopLoading();
    }
     
    /// <summary>
    /// When fdt is 0 or less, the panel is hidden as soon as the coroutine first runs; otherwise
    /// after fdt scaled seconds. The Harvest button is reset to its normal state in both cases.
    /// </summary>
    public IEnumerator CloseDuInfo(float fdt) {
        lgUIButtonExpand thisHarvest = obj_Harvest.GetComponent<lgUIButtonExpand>();
        if (thisHarvest)
        {
            thisHarvest.SetButtonNormal();
        }
        if (fdt <= 0) {
            this.gameObject.SetActive(false);
        } else {
            yield return new WaitForSeconds(fdt);
            this.gameObject.SetActive(false);
        }
    }
    public void CloseDuInfo() {
        lgUIButtonExpand thisHarvest = obj_Harvest.GetComponent<lgUIButtonExpand>();
        if (thisHarvest)
        {
            thisHarvest.SetButtonNormal();
        }
        this.gameObject.SetActive(false);
    }

    void Update() {
        ColdTimeCount();
    }

    private void OnDestroy() {
        CloseDuInfo(0.0f);
    }
    /// <summary>
    /// Destroys every spawned reward icon and empties the list, so that repeated SetShow calls do
    /// not stack icons in the grid.
    /// </summary>
    void ClearRewarditem() {
        if (list_rewardItem.Count != 0) {
            for (int i = 0; i < list_rewardItem.Count; i++) {
                Destroy(list_rewardItem[i], 0);
            }
        }
        list_rewardItem.Clear();
    }
    /// <summary>
    /// Confirmation callback for buying elite runs. It checks the refresh count against the VIP
    /// limit, then the player's diamonds against usedTime. On success it registers
    /// UpdataTiaozhancishu as the reply callback before sending the request with showDu.
    /// </summary>
    public void BuyTimesConfirm(bool b) {
        if (b) {
            int k = LevelManager.Ins.A(int_showDu.ID);
            if (k < VipService.Instance.GetRefreshEpic()) {

                if (PlayerManager.Ins.theMe.diamond >= usedTime) {
                    ChatService.Ins.myJYMap_BuyTimes_UICB = UpdataTiaozhancishu;
                    ChatService.Ins.b_CB_JYMap_BuyTimes = true;
                    ChatService.Ins.A(showDu);
                } else {
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("DT21", 0);
                }
            } else {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT149", 0);
            }
        }
    }

    /// <summary>
    /// Reply for an elite-run purchase. It unregisters itself first, then recomputes the remaining
    /// runs from dayTimes and dic_epic. If the stage has no dic_epic entry, both the label and
    /// eliteTimesLeft stay unchanged.
    /// </summary>
    public void UpdataTiaozhancishu(int i) {
        ChatService.Ins.myJYMap_BuyTimes_UICB = null;
        ChatService.Ins.b_CB_JYMap_BuyTimes = false;
        int mdf_eliteColdTime = 0;
        int maxcoldTime = int_showDu.dayTimes;
        if (LevelManager.Ins.dic_epic.ContainsKey(int_showDu.ID)) {
            mdf_eliteColdTime = maxcoldTime - LevelManager.Ins.dic_epic[int_showDu.ID];
            if (EliteNum) {
                if (mdf_eliteColdTime == 0) {
                    EliteNum.text = LocalizedStrings.Instance.str_reflash;
                } else {
                    EliteNum.text = "( " + mdf_eliteColdTime.ToString() + " / " + maxcoldTime.ToString() + " )";
                }
            }
            eliteTimesLeft = mdf_eliteColdTime;
        }
    }

    /// <summary>
    /// Total portrait positions: one for the player plus up to four team heroes.
    /// </summary>
    private int herocount = 5;
    /// <summary>
    /// Each portrait is detached from its parent before Destroy, because Unity only removes the
    /// object at the end of the frame. Detaching takes it out of the layout at once.
    /// </summary>
    void ClearHeadInfoList() {
        for (int i = 0; i < list_Obj_HeadInfo.Count; i++) {
            list_Obj_HeadInfo[i].transform.parent = null;
            Destroy(list_Obj_HeadInfo[i]); 
            list_Obj_HeadInfo[i] = null;
        }
        list_Obj_HeadInfo.Clear();
    }

    /// <summary>
    /// Confirmation callback for buying stamina. Purchases already made must be under the VIP
    /// limit, and the player's diamonds must cover the price for the current purchase count; then
    /// ChatService.Ins.E() is called.
    /// </summary>
    public void BuyStaConfirm(bool b) {
        if (b) {
            if (ChatService.Ins.buyStaTimes < VipService.Instance.GetStaTimes()) {
                if (PlayerManager.Ins.theMe.diamond >= VipService.Instance.GetStaPrice(ChatService.Ins.buyStaTimes)) {
                    ChatService.Ins.E();
                } else {
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("DT21", 0);
                }
            } else {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT149", 0);
            }
        }
    }
    

    /// <summary>
    /// Captain selection needs at least two portraits, meaning the player plus one hero. Opening
    /// the mode turns on the pivot marker and collider of every portrait except the current
    /// captain, so the captain cannot be chosen again. A second call closes the mode and turns all
    /// portrait colliders off.
    /// </summary>
    void OpenSetCaptionUI() {
        if (list_Obj_HeadInfo.Count >= 2)
        {
            if (!mdf_Caption) {
                mdf_Caption = true;
                BigBox.SetActive(true);
                SetcaptionButton.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.cancelCaption;
                for (int i = 0; i < pivots.Length; i++) {
                    pivots[i].enabled = false;
                }
                for (int i = 0; i < list_Obj_HeadInfo.Count; i++) {
                    pivots[i].enabled = true;
                    list_Obj_HeadInfo[i].GetComponent<BoxCollider>().enabled = true;
                    if (list_Obj_HeadInfo[i].GetComponent<lgHeroCardMag>().BabyInfo.isCaptain) {
                        pivots[i].enabled = false;
                        list_Obj_HeadInfo[i].GetComponent<BoxCollider>().enabled = false;
                    }
                }
            } else {
                mdf_Caption = false;
                BigBox.SetActive(false);
                SetcaptionButton.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.setCaption;
                for (int i = 0; i < pivots.Length; i++) {
                    pivots[i].enabled = false;
                }
                for (int i = 0; i < list_Obj_HeadInfo.Count; i++) {
                    list_Obj_HeadInfo[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        else
        { 
             NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.cantnotSetCaption,0);
        }
    }

    /// <summary>
    /// Leaves the mode and hides the markers without changing the button label or the captain
    /// icons.
    /// </summary>
    void CloseSetCaptionUI() {
        mdf_Caption = false;
        BigBox.SetActive(false);
        for (int i = 0; i < pivots.Length; i++) {
            pivots[i].enabled = false;
        }
    }

    /// <summary>
    /// Called by a portrait card. Outside selection mode, or for a null hero, it does nothing;
    /// otherwise it registers SetCaptionUpdateUI with TeamManager and sends the new captain.
    /// </summary>
    void SetThisCaption(HeroData hr) {
        if (mdf_Caption && hr != null) {
            TeamManager.Instance.CB_obj = this.gameObject;
            TeamManager.Instance.CB_fun = "SetCaptionUpdateUI";
            TeamManager.Instance.SetCaptainAndSend(hr);
        }
    }

    /// <summary>
    /// Reply once the captain change is done. It closes selection mode, clears the TeamManager
    /// registration, and reshows CaptionIconS by position in list_Obj_HeadInfo, so the icon order
    /// must match the portrait order built in UpdataShowInfo.
    /// </summary>
    void SetCaptionUpdateUI() {
        mdf_Caption = false;
        BigBox.SetActive(false);
        SetcaptionButton.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.setCaption;
        NoticeMsg.Ins.CallNoticeMsg1Prefab("DT106", 0);
        TeamManager.Instance.CB_obj = null;
        TeamManager.Instance.CB_fun = string.Empty;
        for (int i = 0; i < pivots.Length; i++) {
            pivots[i].enabled = false;
        }
        for (int i = 0; i < list_Obj_HeadInfo.Count; i++) {
            CaptionIconS[i].gameObject.SetActive(false);
            if (list_Obj_HeadInfo[i].GetComponent<lgHeroCardMag>().BabyInfo.isCaptain) {
                CaptionIconS[i].gameObject.SetActive(true);
            }
        }
    }
}
