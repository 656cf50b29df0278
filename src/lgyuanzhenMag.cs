/*
 * Drives a stage-progress screen. It lays out one prefab item per stage from a cached info
 * snapshot and shows a per-stage challenge popup with the opponent's cards and remaining HP. It
 * also sends refresh and reward requests to the YuanzhenManager singleton. OpenUI must run first:
 * it wires the button callbacks once, restores the scroll panel position and rebuilds the list,
 * and CloseUI stores that position back. Server callbacks only set flags; Update polls them
 * together with the manager's own update flags before it swaps in the new snapshot and redraws,
 * and it also toggles the scroll arrows from the panel's offset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Callbacks;
using App.Inventory;
using App.Babies;
using Battle;

public class lgyuanzhenMag : MonoBehaviour {

    public UIButtonMessage guize;
    public UIButtonMessage duihuan;
    public UIButtonMessage shuaxin;
    public UILabel jindu;
	public UILabel shaxincishu;
    public GameObject jinduRoot;
    public GameObject jinduprfb;

    /// <summary>
    /// Guards IniSome so the button wiring and grid setup run only on the first OpenUI.
    /// </summary>
    bool isOpenUI = false;
    /// <summary>
    /// Snapshot of the manager's MySYZInfo. It is replaced only in OpenUI and when Update sees a
    /// finished request, so between those points the screen shows the older data.
    /// </summary>
    SyzInfo MySYZI;
    bool isIniRolelistPlan = false;
    /// <summary>
    /// Stage items keyed by their Progress_id. Dictionary.Add throws on a duplicate key, so each
    /// stage id must appear only once per build.
    /// </summary>
    Dictionary<int, lgyuanzhenItem> AllRoles = new Dictionary<int, lgyuanzhenItem>();

    /// <summary>
    /// Horizontal distance between stage items. It is 100 until IniSome replaces it with
    /// YzItemGrid.cellWidth.
    /// </summary>
    float RoleSpacingX = 100;

    public float RolePosY = 0;
    public float RolePosZ = 0;

    public UIGrid YzItemGrid;

    /// <summary>
    /// isWaitRefreshInfo marks an outstanding refresh or reward request, and isFinishRefreshInfo is
    /// set when a server callback reports success. Update redraws only when both are true.
    /// </summary>
    bool isWaitRefreshInfo = false;
    bool isFinishRefreshInfo = false;

    /// <summary>
    /// Hooks each button to a method on this object by name, so renaming any CB_ method breaks its
    /// button without a compile error. Both grids are disabled so they don't reposition the
    /// children placed here by hand. Their cell widths become the spacing for stage items and
    /// challenge cards.
    /// </summary>
    void IniSome() {
        isOpenUI = true;
        if (guize != null) {
            guize.target = gameObject;
            guize.functionName = "CB_Guize";
            guize.trigger = UIButtonMessage.Trigger.OnClick;
        }
        if (duihuan != null) {
            duihuan.target = gameObject;
            duihuan.functionName = "CB_Duihuan";
            duihuan.trigger = UIButtonMessage.Trigger.OnClick;
        }
        if (shuaxin != null) {
            shuaxin.target = gameObject;
            shuaxin.functionName = "CB_Shuaxin";
            shuaxin.trigger = UIButtonMessage.Trigger.OnClick;
        }
        if (GuizeClose1 != null) {
            GuizeClose1.target = gameObject;
            GuizeClose1.functionName = "CB_EndShowGuize";
            GuizeClose1.trigger = UIButtonMessage.Trigger.OnClick;
        }
        if (GuizeClose2 != null) {
            GuizeClose2.target = gameObject;
            GuizeClose2.functionName = "CB_EndShowGuize";
            GuizeClose2.trigger = UIButtonMessage.Trigger.OnClick;
        }
        if (guizelabel != null) {
            guizelabel.text = LocalizedStrings.Instance.yz_tip;
        }
        if (TzClose1 != null) {
            TzClose1.target = gameObject;
            TzClose1.functionName = "CB_EndShowTiaozhanUI";
            TzClose1.trigger = UIButtonMessage.Trigger.OnClick;
        }
        if (TzClose2 != null) {
            TzClose2.target = gameObject;
            TzClose2.functionName = "CB_EndShowTiaozhanUI";
            TzClose2.trigger = UIButtonMessage.Trigger.OnClick;
        }
        if (TiaozhanBT != null) {
            TiaozhanBT.target = gameObject;
            TiaozhanBT.functionName = "CB_TzTiaozhan";
            TiaozhanBT.trigger = UIButtonMessage.Trigger.OnClick;
        }
        if (TzRoleRootGridCS != null) {
            TzRoleRootGridCS.enabled = false;
            RolePosX = TzRoleRootGridCS.cellWidth;
        }
        if (YzItemGrid != null)
        {
            YzItemGrid.enabled = false;
            RoleSpacingX = YzItemGrid.cellWidth;
        }
    }

    public void OpenUI() {

        // Clearing the flags drops any result left over from an earlier session. Setting -1
        // matches no arrow state, so the next Update sets the arrows afresh.
        isWaitRefreshInfo = false;
        isFinishRefreshInfo = false;
        lastRoleListPlanPowState = -1;

        if (!isOpenUI) {
            IniSome();
        }
        if (RoleListPlan != null) {
            RoleListPlan.transform.localPosition = YuanzhenManager.Ins.uirolelistplanpos;
        }
        isIniRolelistPlan = true;
        // Passing false hides both popups at once instead of playing their closing tweens.
        CB_EndShowGuize(false);
        CB_EndShowTiaozhanUI(false);
        MySYZI = YuanzhenManager.Ins.MySYZInfo;
        UpdataUI(true);
    }

    /// <summary>
    /// Saves the scroll position only if OpenUI ran since the last close, so a repeated CloseUI
    /// cannot overwrite the stored position.
    /// </summary>
    public void CloseUI() {
        if (RoleListPlan != null) {
            if (isIniRolelistPlan) {
                YuanzhenManager.Ins.uirolelistplanpos = RoleListPlan.transform.localPosition;
                isIniRolelistPlan = false;
            }
        }
    }

    public void UpdataUI() {
        UpdataUI(false);
    }

    public void UpdataUI(bool i) {
        UpdataLabelS();
        UpdataRoleList(i);
    }

    public void UpdataLabelS() {
        if (MySYZI != null) {
            if (jindu != null) {
                // A NowProgress past Progress means every stage is cleared. With Progress 10,
                // NowProgress 11 shows the cleared text and 4 shows "4/10".
                if (MySYZI.NowProgress > MySYZI.Progress) {
                    jindu.text = LocalizedStrings.Instance.Ui_yitongguan;
                }
                else {
                    jindu.text = MySYZI.NowProgress.ToString() + "/" + MySYZI.Progress.ToString();
                }
            }
			if (shaxincishu != null) {
                shaxincishu.text = MySYZI.CanRefresh.ToString();
            }
        }
    }

    /// <summary>
    /// Old items are released first so AllRoles is empty before the coroutine adds the new ones by
    /// id.
    /// </summary>
    public void UpdataRoleList(bool i) {
        ClearRoleList();
        StartCoroutine(CreateRoleList(i));

    }

    /// <summary>
    /// Builds stages 1 to Progress. With showLoading, each new item stays hidden and the coroutine
    /// yields one frame per stage; it then shows them all together and stops the loading screen.
    /// Without showLoading, every item is built in a single frame.
    /// </summary>
    IEnumerator CreateRoleList(bool showLoading) {
        if (showLoading) {
            Loading.Ins.StartLoading();
        }
        int index = 0;
        List<GameObject> createdObjects = new List<GameObject>();
        for (index = 0; index < MySYZI.Progress; index++) {
            //关卡
            PkOpponent pkInfo = GetOneInfo(index + 1);
            GameObject instance = GameObject.Instantiate(jinduprfb) as GameObject;
            int progressId = pkInfo.PassReward.Progress_id;
            Vector3 startPosition = jinduprfb.transform.localPosition;
            Vector3 startScale = jinduprfb.transform.localScale;
            instance.transform.parent = jinduRoot.transform;
            // The position comes from the stage's Progress_id, not the loop index: with spacing
            // 100, id 3 sits at x = 200.
            instance.transform.localPosition = new Vector3(RoleSpacingX * (progressId -1), RolePosY, RolePosZ);
            instance.transform.localScale = jinduprfb.transform.localScale;
            instance.transform.rotation = Quaternion.identity;
            lgyuanzhenItem progressItem = instance.GetComponent<lgyuanzhenItem>();
            if (progressItem != null) {
                AllRoles.Add(progressId, progressItem);
                progressItem.IniSome(this, pkInfo.thispkPlayer, pkInfo.PassReward, MySYZI.NowProgress);
            }

            if (showLoading) {
                createdObjects.Add(instance);
                instance.SetActive(false);
                yield return 1;
            }
        }
        if (showLoading) {
            yield return 0;
            for (index = 0; index < createdObjects.Count; index++) {
                createdObjects[index].SetActive(true);
            }
            Loading.Ins.StopLoading();
        }
    }

    /// <summary>
    /// Looks up the opponent for stage id i in the current snapshot, returning null when that id is
    /// absent.
    /// </summary>
    public PkOpponent GetOneInfo(int i) {

        int k = 0;
        PkOpponent onehb = new PkOpponent();
        if (MySYZI.pkPlayerInfoList.TryGetValue(i,out onehb)) {
            return onehb;
        }
        return null;
    }

    /// <summary>
    /// Calls Quit on every item before the dictionary forgets them, so each item handles its own
    /// teardown.
    /// </summary>
    private void ClearRoleList() {
        int i = 0;
        foreach (KeyValuePair<int, lgyuanzhenItem> p in AllRoles) {
            p.Value.Quit();
        }
        AllRoles.Clear();
    }

    //////////////////////////刷新界面

    public UIButtonMessage GuizeClose1;
    public UIButtonMessage GuizeClose2;

    /// <summary>
    /// With no refreshes left it shows a notice. A positive count asks for confirmation unless a
    /// request is already pending, and a negative count does nothing.
    /// </summary>
    public void CB_Shuaxin() {
        if (MySYZI.CanRefresh == 0) {
            NoticeMsg.Ins.CallNoticeMsg1Prefab("DT175", 0);
        }
        else if (MySYZI.CanRefresh > 0) {
            if (!isWaitRefreshInfo) {
                NoticeMsg.Ins.CallNoticeMsg(LocalizedStrings.Instance.UI_Shuaxinjindu, new ActivationHandler(CB_Shuaxin_queding));
            }
        }
    }

    /// <summary>
    /// Only a confirmed dialog sends the request. CB_s_shuaxin is passed by name as the reply
    /// handler.
    /// </summary>
    public void CB_Shuaxin_queding(bool i) {
        if (i) {
            Loading.Ins.StartLoading();
            YuanzhenManager.Ins.RequestSyzInfo(gameObject, "CB_s_shuaxin");
            isWaitRefreshInfo = true;
        }
    }

    /// <summary>
    /// Result 0 only marks success and leaves the loading screen up until Update finishes the
    /// redraw. Result 1 reports failure and ends the wait. Any other code changes nothing, so the
    /// wait stays open.
    /// </summary>
    public void CB_s_shuaxin(int i) {
        if (i == 0) {
            //刷新成成功
            isFinishRefreshInfo = true;
        }
        else if (i == 1) {
            NoticeMsg.Ins.CallNoticeMsg1Prefab("DT175", 0);
            Loading.Ins.StopLoading();
            isWaitRefreshInfo = false;
        }
    }

    void Update() {
        if (isWaitGetRewardIng) {
            // Counts down the reward animation time set in GetReward; no redraw can happen until
            // it reaches zero.
            waitGetRewardIngTime -= Time.deltaTime;
            if (waitGetRewardIngTime <= 0) {
                isWaitGetRewardIng = false;
            }
        }
        // Redraws only when all of these hold: a request is pending, its callback reported
        // success, the manager has updated both the info and the progress, and no reward animation
        // is running. After a reward, this means waiting at least PlayGetRewardAnimTime seconds.
        if (isWaitRefreshInfo && 
            isFinishRefreshInfo && 
            YuanzhenManager.Ins.b_UpdataMySYZInfo &&
            YuanzhenManager.Ins.b_UpdataJindu &&
            !isWaitGetRewardIng) {
            Loading.Ins.StopLoading();
            isWaitRefreshInfo = false;
            MySYZI = YuanzhenManager.Ins.MySYZInfo;
            UpdataUI();
            // The notice is shown after the snapshot swap, so it reads the stage's reward from the
            // new data.
            if (isShowRewardNoticeIng) {
                isShowRewardNoticeIng = false;
                ShowRewardNotice();
            }
        }

        // Negating local x gives how far the list has scrolled left from its origin.
        float DisRolePlanPos_x = -RoleListPlan.transform.localPosition.x;
        //最左边
        if (DisRolePlanPos_x < YzItemGrid.cellWidth && lastRoleListPlanPowState != 1) {
            lastRoleListPlanPowState = 1;
            LeftJiantou.SetActive(false);
            RightJiantou.SetActive(true);
        }

        if (DisRolePlanPos_x > YzItemGrid.cellWidth && DisRolePlanPos_x < (MySYZI.Progress - 1) * YzItemGrid.cellWidth && lastRoleListPlanPowState != 2) {
            lastRoleListPlanPowState = 2;
            LeftJiantou.SetActive(true);
            RightJiantou.SetActive(true);
        }

        // Hides the right arrow once the scroll passes Progress - 7 cells; with cell width 100 and
        // Progress 10, that is beyond 300.
        if (DisRolePlanPos_x > (MySYZI.Progress - 7) * YzItemGrid.cellWidth && lastRoleListPlanPowState != 3) {
            lastRoleListPlanPowState = 3;
            LeftJiantou.SetActive(true);
            RightJiantou.SetActive(false);
        }

    }
    //兑换界面

    public void CB_Duihuan() {
        UIIndexPanelLogic.Ins.OpenSomeShop(MallKind.YuanzhengMall);
    }

    /////////////////////////规则界面

    public GameObject Obj_Guize;
    public UILabel guizelabel;
    private bool isShowGuizeIng;
    public UITweener guizescale;

    /// <summary>
    /// Shows the rules panel and restarts its opening tween. The finish callback is cleared so a
    /// close handler left by an earlier closing tween cannot hide the panel when this tween ends.
    /// </summary>
    public void CB_Guize() {
        if (Obj_Guize != null) {
            Obj_Guize.SetActive(true);
            isShowGuizeIng = true;
            if (guizescale != null) {
                guizescale.Play(true);
                guizescale.Reset();
                guizescale.eventReceiver = null;
                guizescale.callWhenFinished = string.Empty;
            }
        }
    }

    public void CB_EndShowGuize() {
        CB_EndShowGuize(true);
    }

    /// <summary>
    /// With animation, the reverse tween plays and GuizeuiCloseFinish deactivates the panel when it
    /// ends. Without animation, the panel is hidden immediately.
    /// </summary>
    public void CB_EndShowGuize(bool isanim) {
        if (Obj_Guize != null) {
            isShowGuizeIng = false;
            if (isanim && guizescale != null) {
                guizescale.Play(false);
                guizescale.Reset();
                guizescale.eventReceiver = gameObject;
                guizescale.callWhenFinished = "GuizeuiCloseFinish";
            }
            else {
                Obj_Guize.SetActive(false);
            }
        }
    }

    public void GuizeuiCloseFinish() {
        Obj_Guize.SetActive(false);
    }

    ///////////////////////////挑战界面
    private int NowShowTzUI_ID;
    public GameObject Tzobj;
    public GameObject TzClearobj;
    public GameObject TiaozhanBTobj;
    public UIButtonMessage TiaozhanBT;

    public UILabel TzName;
    public GameObject TzRoleRoot;
    public GameObject TzRoleItemprab;
    public UILabel Tzzhandouli;
    public UILabel gonghuiname;
    public float RoleHeadInix;
    public float RoleHeadIniy;
    public float RoleHeadIniz;
    public UIGrid TzRoleRootGridCS;
    public UIButtonMessage TzClose1;
    public UIButtonMessage TzClose2;
    public bool ShowTz;
    public UITweener Tzscale;

    /// <summary>
    /// i is the stage id passed to GetOneInfo. j == 1 marks a cleared stage, which hides the
    /// challenge button and shows the cleared marker. Old cards are destroyed before the new ones
    /// are created.
    /// </summary>
    public void showTiaozhanUI(int i, int j) {
        
        Tzobj.SetActive(true);
        ShowTz = true;
        NowShowTzUI_ID = i;
        if (j == 1)
        {//已经通关
            TiaozhanBTobj.SetActive(false);
            if (TzClearobj != null)
            {
                TzClearobj.SetActive(true);
            }
        }
        else {
            TiaozhanBTobj.SetActive(true);
            if (TzClearobj != null)
            {
                TzClearobj.SetActive(false);
            }
        }
        if (Tzscale != null) {
            Tzscale.Play(true);
            Tzscale.Reset();
            Tzscale.eventReceiver = null;
            Tzscale.callWhenFinished = string.Empty;
        }
        PkOpponent OneInfo = GetOneInfo(NowShowTzUI_ID);
        if (TzName != null) {
            // Shows the level prefix text, the opponent's level, a space and the nickname.
            TzName.text = LocalizedStrings.Instance.UI_DU_NeedLv + OneInfo.thispkPlayer.player.lvl.ToString() + " " + OneInfo.thispkPlayer.player.NickName;
        }
        if (gonghuiname != null) {
            gonghuiname.text = OneInfo.thispkPlayer.union_name;
        }
        ClearPkRole();
        CreatePkRole();
    }

    public void CB_EndShowTiaozhanUI() {
        CB_EndShowTiaozhanUI(true);
    }

    public void CB_EndShowTiaozhanUI(bool isanim) {
        if (Tzobj != null) {
            ShowTz = false;
            if (isanim && Tzscale != null)
            {
                Tzscale.Play(false);
                Tzscale.Reset();
                Tzscale.eventReceiver = gameObject;
                Tzscale.callWhenFinished = "TiaozhanuiCloseFinish";
            } else {
                Tzobj.SetActive(false);
            }
        }
    }

    public void TiaozhanuiCloseFinish() {
        Tzobj.SetActive(false);
    }

    /// <summary>
    /// Closes the popup without animation and saves the scroll position before opening the camp
    /// screen, so a later OpenUI can restore it. The camp opens for NowProgress, not for the stage
    /// shown in the popup.
    /// </summary>
    public void CB_TzTiaozhan() {

        CB_EndShowTiaozhanUI(false);
        if (RoleListPlan != null)
        {
            YuanzhenManager.Ins.uirolelistplanpos = RoleListPlan.transform.localPosition;
        }
        CampGrid.Ins.OpenYZCamp(MySYZI.NowProgress);
    }

    /// <summary>
    /// Each card is hidden and unparented before Destroy, because Unity destroys objects only at
    /// the end of the frame; otherwise the card would stay under TzRoleRoot until then.
    /// </summary>
    private void ClearPkRole() {

        int i = 0;
        for (i = 0; i < TzNowShowRoleList.Count; i++)
        {
            TzNowShowRoleList[i].gameObject.SetActive(false);
            TzNowShowRoleList[i].gameObject.transform.parent = null;
            GameObject.Destroy(TzNowShowRoleList[i].gameObject);
        }
        TzNowShowRoleList.Clear();
    }

    List<lgHeroCardMag> TzNowShowRoleList = new List<lgHeroCardMag>();
    float RolePosX = 100;
    /// <summary>
    /// The opponent's own card goes at the RoleHeadIni position. Each non-null list_baby entry goes
    /// j+1 spacings to its right: with RolePosX 100, entry 0 sits at +100 and entry 2 at +300. A
    /// null entry leaves a gap instead of shifting the rest.
    /// </summary>
    private void CreatePkRole()
    {
        PkOpponent OnePkPlayer = GetOneInfo(NowShowTzUI_ID);
        GameObject newroleprf = GameObject.Instantiate(TzRoleItemprab) as GameObject;
        newroleprf.transform.parent = TzRoleRoot.transform;
        newroleprf.transform.localScale = TzRoleItemprab.transform.localScale;
        newroleprf.transform.localPosition = new Vector3(RoleHeadInix, RoleHeadIniy, RoleHeadIniz);
        lgHeroCardMag newrole = newroleprf.GetComponent< lgHeroCardMag >();

        int i = 0;
        if (newrole) {
            newrole.InitTouxiang(OnePkPlayer.thispkPlayer.player, false, true);
            TzNowShowRoleList.Add(newrole);
            i = OnePkPlayer.thispkPlayer.player.prop.real_id;
            // real_id values 1, 2 and 3 are looked up under id 0 in the HP list.
            if (i == 1 || i == 2 || i == 3) {
                i = 0;
            }
            float fhp = GetYzPkHp(OnePkPlayer, i);
            // HP uses a 0–10000 scale. -1 is treated as full. 0, which is also returned when no
            // entry matches, shows the card as dead. A value like 2500 sets the slider to 0.25.
            if (fhp == -1)
            {
                fhp = 10000;
            }
            if (fhp != 0)
            {
                newrole.HpLine.gameObject.SetActive (true);
                newrole.HpLine.sliderValue = fhp / 10000;
            }
            else {
                newrole.SetDead (true);
            }

        }

        int j = 0;        
        for (j = 0; j < OnePkPlayer.thispkPlayer.list_baby.Count; j++)
        {
            if (OnePkPlayer.thispkPlayer.list_baby[j] != null)
            {

                GameObject newroleprf2 = GameObject.Instantiate(TzRoleItemprab) as GameObject;
                newroleprf2.transform.parent = TzRoleRoot.transform;
                newroleprf2.transform.localScale = TzRoleItemprab.transform.localScale;
                newroleprf2.transform.localPosition = new Vector3(RoleHeadInix + ((j + 1) * RolePosX), RoleHeadIniy, RoleHeadIniz);
                lgHeroCardMag newrole2 = newroleprf2.GetComponent<lgHeroCardMag>();

                if (newrole2)
                {
                    newrole2.InitTouxiang(OnePkPlayer.thispkPlayer.list_baby[j], false, true);
                    TzNowShowRoleList.Add(newrole2);

                    int ii = OnePkPlayer.thispkPlayer.list_baby[j].prop.real_id;
                    if (ii == 1 || ii == 2 || ii == 3) {
                        ii = 0;
                    }
                    float fhp = GetYzPkHp(OnePkPlayer, ii);
                    if (fhp == -1)
                    {
                        fhp = 10000;
                    }
                    if (fhp != 0)
                    {
                        newrole2.HpLine.gameObject.SetActive(true);
                        newrole2.HpLine.sliderValue = fhp / 10000;
                    }
                    else {
                        newrole2.SetDead(true);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Returns the Hp of the first entry whose Realid equals ii, or 0 when none does, which callers
    /// treat as dead.
    /// </summary>
    public float GetYzPkHp(PkOpponent OnePkPlayer, int ii) {
        int j = 0;
        for (j = 0; j < OnePkPlayer.pkPlayerHpList.Count; j++)
        {
            if (OnePkPlayer.pkPlayerHpList[j].Realid == ii)
            {
                return (float)OnePkPlayer.pkPlayerHpList[j].Hp;
            }
        }
        return 0;
    }

    /// <summary>
    /// Reuses the refresh flags so Update performs the redraw. It also arms the animation timer and
    /// the pending reward notice for stage i.
    /// </summary>
    public void GetReward(int i) {
        Loading.Ins.StartLoading();
        isWaitGetRewardIng = true;
        isWaitRefreshInfo = true;
        isShowRewardNoticeIng = true;
        ingGetwardID = i;
        waitGetRewardIngTime = PlayGetRewardAnimTime;
        YuanzhenManager.Ins.RequestProgressWithCallback(i, gameObject, "CB_s_GetReward");
    }

    /// <summary>
    /// Success only marks the result as ready. Failure ends the wait and cancels the reward notice,
    /// while the animation timer keeps running.
    /// </summary>
    public void CB_s_GetReward(int i) {
        if (i == 0) {
            isFinishRefreshInfo = true;
        }
        else if (i == 1) {
            Loading.Ins.StopLoading();
            isWaitRefreshInfo = false;
            isShowRewardNoticeIng = false;
        }
    }

    /// <summary>
    /// Shows the first reward entry found, in this order: items, resources, souls, babies, god
    /// equipment. Babies and equipment always count as 1. With no entry, the name and icon stay
    /// empty and count stays 0, while coin and yzCoin are always passed.
    /// </summary>
    public void ShowRewardNotice() {
        PkOpponent rewardInfo = GetOneInfo(ingGetwardID);
        RewardBundle reward = rewardInfo.PassReward.ThisReward;
        string rewardName = string.Empty;
        string atlasName = string.Empty;
        string spriteName = string.Empty;
        int quality = 0;
        int count = 0;
        if (reward.itemList.Count > 0 && reward.itemList[0] != null) {
            rewardName = reward.itemList[0].item_data.itemRef.name;
            atlasName = reward.itemList[0].item_data.itemRef.icon_atlas;
            spriteName = reward.itemList[0].item_data.itemRef.icon_spriteName;
            quality = reward.itemList[0].item_data.itemRef.quality;
            count = reward.itemList[0].count;
        }
        else if (reward.itemResourceList.Count > 0 && reward.itemResourceList[0] != null) {
            rewardName = reward.itemResourceList[0].item_data.name;
            atlasName = reward.itemResourceList[0].item_data.icon_atlas;
            spriteName = reward.itemResourceList[0].item_data.icon_spriteName;
            quality = reward.itemResourceList[0].item_data.quality;
            count = reward.itemResourceList[0].count;
        }
        else if (reward.list_soul.Count > 0 && reward.list_soul[0] != null) {
            rewardName = reward.list_soul[0].item_data.name;
            atlasName = reward.list_soul[0].item_data.icon_atlas;
            spriteName = reward.list_soul[0].item_data.icon_spriteName;
            quality = reward.list_soul[0].item_data.quality;
            count = reward.list_soul[0].count;
        }
        else if (reward.list_thisBaby.Count > 0 && reward.list_thisBaby[0] != null) {
            rewardName = reward.list_thisBaby[0].prop.Name;
            atlasName = reward.list_thisBaby[0].prop.icon_atlas;
            spriteName = reward.list_thisBaby[0].prop.icon_spriteName;
            quality = reward.list_thisBaby[0].prop.quality;
            count = 1;
        }
        else if (reward.list_thisGodEquip.Count > 0 && reward.list_thisGodEquip[0] != null) {
            rewardName = reward.list_thisGodEquip[0].name;
            atlasName = reward.list_thisGodEquip[0].icon_atlas;
            spriteName = reward.list_thisGodEquip[0].icon_spriteName;
            quality = reward.list_thisGodEquip[0].quality;
            count = 1;
        }
        NoticeMsg.Ins.CallYZReward(LocalizedStrings.Instance.UI_huodejiangli, string.Empty, reward.coin, reward.yzCoin, rewardName, atlasName, spriteName, quality, count);
    }

    private bool isWaitGetRewardIng;
    /// <summary>
    /// Stays -1 until GetReward sets the stage whose reward is awaited.
    /// </summary>
    private int ingGetwardID = -1;
    private bool isShowRewardNoticeIng;
    private float waitGetRewardIngTime;
    /// <summary>
    /// Seconds the reward animation holds back the redraw; the field is public, so the inspector
    /// can change it.
    /// </summary>
    public float PlayGetRewardAnimTime = 3;

    /// <summary>
    /// 1 means the left end, 2 the middle, 3 near the right end, and -1 not yet decided.
    /// </summary>
    int lastRoleListPlanPowState = -1;

    public GameObject RoleListPlan;

    public GameObject LeftJiantou;
    public GameObject RightJiantou;

}
