/*
 * Runs an in-game chat panel with a world channel and a union channel, a trumpet mode that depends
 * on a backpack item count, a send cooldown and a fixed pool of message rows. Start binds the
 * buttons to methods by name, and InitChatMag opens or closes the panel; opening builds the row
 * pool once, selects the world channel and refreshes the tabs and the trumpet count. ChangeType,
 * ChoseXiaolaba, SendMesg and Update all rewrite the same group of send widgets (countdown,
 * free-count label, diamond marker, union marker and send-button atlas and collider) from three
 * shared flags: CurrentType, ShowDanTong and SendAble. Update counts the cooldown down. About once
 * per DisplayInter seconds it also drains Game.Core.ChatService's incoming queue into
 * MessageCenter under the service's lock. SetMessageItems then draws the selected channel's list
 * newest first into the pooled rows.
 */
using App.Inventory;
using App.Babies;
using Game.Core;
using Callbacks;
using App.GameFlags;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chat panel component; the send widgets' visible state is never stored separately, so each method
/// that changes CurrentType, ShowDanTong or SendAble must also rewrite those widgets itself.
/// </summary>
public class UIChatMag : MonoBehaviour
{
    /// <summary>
    /// Set in Start only when no instance is registered yet and cleared in OnDestroy, so it stays
    /// null until this component's Start has run.
    /// </summary>
    public static UIChatMag Ins;
    /// <summary>
    /// Selected channel; ChangeType and SetMessageItems only act on World and Union, and do nothing
    /// for any other value.
    /// </summary>
    private ChatChannel CurrentType;
    public GameObject MsgPrefab;
    public GameObject MsgGrid;
    public GameObject DraggablePanel;
    public GameObject MsgHeadPrefab;
    public GameObject WorldTip;
    public GameObject UnionTip;
    /// <summary>
    /// Seconds accumulated toward DisplayInter; reset to 0 only after a queue drain, so once it
    /// reaches the interval the have_speak flag is checked on every frame until it is set.
    /// </summary>
    private float TimeElapse;
    public GameObject IMG_Collapse;
    public GameObject IMG_Expand;
    public GameObject Check;
    public GameObject IMG_Check;
    public GameObject BT_Trumpet;
    public GameObject SendMessageButton;
    public GameObject BT_ChatRoom;
    public UILabel XiaolabaNum;
    public UIInput editInputText;
    public UILabel editInput;
    public UITweener Tween;
    /// <summary>
    /// True while the panel is open or closing; InitChatMag uses it to choose between opening and
    /// closing, and Update uses it to choose between redrawing rows and showing the unread badge.
    /// </summary>
    private bool ShowSelf;
    /// <summary>
    /// Trumpet mode: while true, SendMesg takes only the trumpet path because the world and union
    /// paths both require it to be false; UpdateLabaNum forces it false when the item count is
    /// zero.
    /// </summary>
    private bool ShowDanTong;
    /// <summary>
    /// Atlas pairs: each normal atlas is swapped with its gray partner on a control's BG sprite to
    /// show it as enabled or disabled.
    /// </summary>
    private UIAtlas m_sendButtonAtlas;
    private UIAtlas m_grayButtonAtlas;
    private UIAtlas m_trumpetAtlas;
    private UIAtlas m_trumpetGrayAtlas;
    public GameObject WorldSendDiamond;
    public GameObject Union_Seconds;
    public UILabel CD_Num;
    public UILabel World_XiaolabaSendText;
    public GameObject NoticeFather;
    GameObject NoticeNumberObj;
    private UIAtlas m_unionAtlas;
    private UIAtlas m_unionGrayAtlas;
    /// <summary>
    /// Seconds between checks of the chat service's incoming message queue.
    /// </summary>
    private float DisplayInter = 1f;
    public float SendMidTimeLimit = 10f;
    /// <summary>
    /// Remaining cooldown in seconds; reloaded from FeatureFlags.Ins.ChatTime after an accepted
    /// world or trumpet send and decremented by Update while SendAble is false.
    /// </summary>
    private float CDTime = 10f;
    /// <summary>
    /// False while the cooldown runs; only SendMesg sets it false and only Update sets it back to
    /// true.
    /// </summary>
    private bool SendAble = true;
    /// <summary>
    /// Number of pooled rows built by CreateMegItems, and so the most messages shown for a channel
    /// at once.
    /// </summary>
    private int showCount = 20;
    /// <summary>
    /// Row pool, filled once by CreateMegItems; row 0 always shows the newest message.
    /// </summary>
    private List<GameObject> MsgItems = new List<GameObject>();
   

    /// <summary>
    /// Registers the instance, binds button clicks, captures the normal and gray atlases and sets
    /// the closed visual state. The clicks are bound through UIButtonMessage by method name, so
    /// renaming ChoseXiaolaba, SendMesg, InitChatMag, WorldType or UnionType leaves the buttons
    /// calling nothing.
    /// </summary>
    void Start()
    {
        if (Ins == null)
            Ins = this;
        // AddComponent sets the target, but the trigger and function name are set through
        // GetComponent, which returns the first UIButtonMessage on the object; the button must not
        // already carry one or the new component keeps only its target.
        BT_Trumpet.AddComponent<UIButtonMessage>().target = gameObject;
        BT_Trumpet.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        BT_Trumpet.GetComponent<UIButtonMessage>().functionName = "ChoseXiaolaba";

        SendMessageButton.AddComponent<UIButtonMessage>().target = gameObject;
        SendMessageButton.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        SendMessageButton.GetComponent<UIButtonMessage>().functionName = "SendMesg";


        BT_ChatRoom.AddComponent<UIButtonMessage>().target = gameObject;
        BT_ChatRoom.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        BT_ChatRoom.GetComponent<UIButtonMessage>().functionName = "InitChatMag";

        WorldTip.AddComponent<UIButtonMessage>().target = gameObject;
        WorldTip.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        WorldTip.GetComponent<UIButtonMessage>().functionName = "WorldType";

        UnionTip.AddComponent<UIButtonMessage>().target = gameObject;
        UnionTip.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        UnionTip.GetComponent<UIButtonMessage>().functionName = "UnionType";
        // Needs a child named BG with a UISprite on SendMessageButton, BT_Trumpet and UnionTip;
        // each gray partner comes from lgAtlasMag.transGrayAtlas applied to that same sprite's
        // atlas.
        m_sendButtonAtlas = SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas;
        m_grayButtonAtlas = lgAtlasMag.transGrayAtlas(SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas);

        m_trumpetAtlas = BT_Trumpet.transform.FindChild("BG").GetComponent<UISprite>().atlas;
        m_trumpetGrayAtlas = lgAtlasMag.transGrayAtlas(BT_Trumpet.transform.FindChild("BG").GetComponent<UISprite>().atlas);

        m_unionAtlas = UnionTip.transform.FindChild("BG").GetComponent<UISprite>().atlas;
        m_unionGrayAtlas = lgAtlasMag.transGrayAtlas(UnionTip.transform.FindChild("BG").GetComponent<UISprite>().atlas);

        // Starts in the same state ClosePanelCallback leaves: not shown, panel collider off,
        // expand icon visible.
        ShowSelf = false;
        transform.GetComponent<BoxCollider>().enabled = false;
        IMG_Collapse.SetActive(false);
        IMG_Expand.SetActive(true);


        // The unread badge is built from UIIndexPanelLogic's prefab, so UIIndexPanelLogic.Ins must
        // exist before this Start runs; it is placed under NoticeFather with the value 15 and
        // hidden until Update sees new messages while the panel is closed.
        NoticeNumberObj = Instantiate(UIIndexPanelLogic.Ins.NoticeNumberPreb) as GameObject;
        NoticeNumberObj.GetComponent<NoticeNumber>().SetNoticePos(NoticeFather, 15);
        NoticeNumberObj.SetActive(false);
    }

    /// <summary>
    /// Clears the static reference whichever instance registered it.
    /// </summary>
    void OnDestroy()
    {
        Ins = null;
    }

    /// <summary>
    /// Goes through the animated close, so the flags reset only when the closing tween finishes.
    /// </summary>
    public void re_login_game()
    {
        ClosePanel();
    }

    /// <summary>
    /// Toggle. When closed it calls TryAskGate on the chat service, shows the panel, resets the
    /// scroll view and animation, turns trumpet mode off and selects the world channel; when open
    /// it starts the closing tween. CreateMegItems must run before ChangeType, because ChangeType
    /// calls SetMessageItems, which indexes MsgItems. The union tab setup comes after ChangeType so
    /// its label replaces the one ChangeType writes, and UpdateLabaNum runs last to refresh the
    /// trumpet count.
    /// </summary>
    public void InitChatMag()
    {
        if (ShowSelf == false)
        {
            Game.Core.ChatService.Ins.TryAskGate();

            ShowSelf = true;
            if (NoticeNumberObj)
                NoticeNumberObj.gameObject.SetActive(false);
            gameObject.SetActive(true);
            transform.GetComponent<BoxCollider>().enabled = true;

            // The MOMO button stops taking clicks while chat is open; ClosePanelCallback and
            // QuitUI turn it back on.
            UIMOMOMag.Ins.MomoButton.GetComponent<BoxCollider>().enabled = false;

            // Moves the scroll view to y = -80 and sets the clip offset to (0, 0) while keeping
            // the clip size (z, w), putting the list back at a fixed start position; ChangeType
            // repeats this step.
            DraggablePanel.transform.localPosition = new Vector3(DraggablePanel.transform.localPosition.x, -80f, DraggablePanel.transform.localPosition.z);
            DraggablePanel.GetComponent<UIPanel>().clipRange = new Vector4(0f, 0f, DraggablePanel.GetComponent<UIPanel>().clipRange.z, DraggablePanel.GetComponent<UIPanel>().clipRange.w);
            IMG_Collapse.SetActive(true);
            IMG_Expand.SetActive(false);
            // Clears the ClosePanelCallback left by an earlier close so that it does not run when
            // the opening tween ends.
            Tween.onFinished = null;
            Tween.Play(true);
            Tween.Reset();
            // Trumpet mode and its checkmark are switched off on every open, whatever state they
            // had when the panel last closed.
            ShowDanTong = false;
            IMG_Check.SetActive(false);
            CurrentType = ChatChannel.World;
            CreateMegItems();
            ChangeType(CurrentType);
            SetMessageItems();
            // The union tab is usable only when UnionManager reports is_join true. When the player
            // has not joined, or there is no union data, the two remaining branches give the same
            // result: gray atlas, collider off and the UI_GrayColor prefix on the label.
            if (UnionManager.Instance != null && UnionManager.Instance.theUinion != null && UnionManager.Instance.theUinion.is_join == true)
            {
                UnionTip.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_unionAtlas;
                UnionTip.transform.GetComponent<BoxCollider>().enabled = true;
                UnionTip.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.UnionName;
            }
            else if (UnionManager.Instance != null && UnionManager.Instance.theUinion != null && UnionManager.Instance.theUinion.is_join == false)
            {
                UnionTip.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_unionGrayAtlas;
                UnionTip.transform.GetComponent<BoxCollider>().enabled = false;
                UnionTip.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.UI_GrayColor + LocalizedStrings.Instance.UnionName;
            }
            else if (UnionManager.Instance == null || UnionManager.Instance.theUinion == null)
            {
                UnionTip.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_unionGrayAtlas;
                UnionTip.transform.GetComponent<BoxCollider>().enabled = false;
                UnionTip.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.UI_GrayColor + LocalizedStrings.Instance.UnionName;
            }
            UpdateLabaNum();
        }
        else
            ClosePanel();
    }

    /// <summary>
    /// Builds the pool only when it is empty, so later opens reuse the same rows. Each row gets a
    /// head prefab under its HeroHeadPic child, renamed HeadPic to match the path SetMessageItems
    /// looks up.
    /// </summary>
    void CreateMegItems()
    {
        if (MsgItems.Count == 0)
        {
            for (int i = 0; i < showCount; i++)
            {
                GameObject Item = Instantiate(MsgPrefab) as GameObject;
                Item.transform.parent = MsgGrid.transform;
                Item.transform.localPosition = Vector3.zero;
                Item.transform.localScale = Vector3.one;

                GameObject SubItem = Instantiate(MsgHeadPrefab) as GameObject;
                SubItem.transform.parent = Item.transform.FindChild("HeroHeadPic");
                SubItem.name = "HeadPic";
                SubItem.transform.localPosition = Vector3.zero;
                SubItem.transform.localScale = Vector3.one;
                // Replaces the zero position set above, spacing rows 100 units apart (row 3 at y =
                // -300) until SetMessageItems lays them out by line count.
                Item.transform.localPosition = new Vector3(0, -100 * i, 0);
                MsgItems.Add(Item);
            }
        }
    }

    /// <summary>
    /// Trumpet toggle. With no trumpet items it only shows the str_Laba prompt, and confirming it
    /// (true) switches the index panel to the SHOP state. Otherwise it flips ShowDanTong and
    /// redraws the send widgets. Entering trumpet mode shows the send label, or the countdown while
    /// SendAble is false. Leaving it restores the channel's normal look: the free-count label or
    /// diamond marker for world, or Union_Seconds for union.
    /// </summary>
    void ChoseXiaolaba()
    {
        if (BackpackManager.Instance.CountXlbItem() != 0)
        {
            if (ShowDanTong == false)
            {
                editInputText.label.text = LocalizedStrings.Instance.ChatLimitXiaolaba;
                editInputText.defaultText = LocalizedStrings.Instance.ChatLimitXiaolaba;
                editInputText.selected = false;
                editInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);

                ShowDanTong = true;
                IMG_Check.SetActive(true);
                // Trumpet mode shares the cooldown, so the button stays gray and disabled while
                // SendAble is false.
                if (SendAble)
                {
                    World_XiaolabaSendText.gameObject.SetActive(true);
                    World_XiaolabaSendText.text = LocalizedStrings.Instance.ChatSend;
                    CD_Num.gameObject.SetActive(false);
                    WorldSendDiamond.SetActive(false);
                    Union_Seconds.SetActive(false);
                    //本消灭状态变为可发送状态
                    SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_sendButtonAtlas;
                    SendMessageButton.GetComponent<BoxCollider>().enabled = true;


                }
                else
                {
                    World_XiaolabaSendText.gameObject.SetActive(false);
                    CD_Num.gameObject.SetActive(true);
                    WorldSendDiamond.SetActive(false);
                    Union_Seconds.SetActive(false);
                    //本消灭状态变为不可发送状态
                    SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_grayButtonAtlas;
                    SendMessageButton.GetComponent<BoxCollider>().enabled = false;
                   
                }

            }
            else
            {
                editInputText.label.text = LocalizedStrings.Instance.ChatLimit;
                editInputText.defaultText = LocalizedStrings.Instance.ChatLimit;
                editInputText.selected = false;
                editInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);

                ShowDanTong = false;
                IMG_Check.SetActive(false);
                if (CurrentType == ChatChannel.World)
                {

                    if (SendAble)
                    {
                        CD_Num.gameObject.SetActive(false);
                        Union_Seconds.SetActive(false);


                        //今日免费发送次数
                        if (FeatureFlags.Ins.today_speak_times <= 0)
                        {
                            // With no free sends left the diamond marker replaces the free-count
                            // label; SendMesg then asks for at least 5 diamonds for a world
                            // message.
                            WorldSendDiamond.SetActive(true);
                            World_XiaolabaSendText.gameObject.SetActive(false);
                        }
                        else
                        {
                            WorldSendDiamond.SetActive(false);
                            World_XiaolabaSendText.gameObject.SetActive(true);
                            // Example: with today_speak_times at 3 the label reads ChatFree
                            // followed by "（3）" in full-width parentheses.
                            World_XiaolabaSendText.text = LocalizedStrings.Instance.ChatFree + "（" + FeatureFlags.Ins.today_speak_times.ToString() + "）";
                        }

                        //本消灭状态变为可发送状态
                        SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_sendButtonAtlas;
                        SendMessageButton.GetComponent<BoxCollider>().enabled = true;
                        
                    }
                    else
                    {
                        CD_Num.gameObject.SetActive(true);
                        World_XiaolabaSendText.gameObject.SetActive(false);
                        WorldSendDiamond.SetActive(false);
                        Union_Seconds.SetActive(false);
                        //本消灭状态变为不可发送状态
                        SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_grayButtonAtlas;
                        SendMessageButton.GetComponent<BoxCollider>().enabled = false;
                        
                    }
                }
                else
                {
                    // Union outside trumpet mode enables the button without checking SendAble,
                    // because union sends in SendMesg never start the cooldown.
                    CD_Num.gameObject.SetActive(false);
                    World_XiaolabaSendText.gameObject.SetActive(false);
                    WorldSendDiamond.SetActive(false);
                    Union_Seconds.SetActive(true);
                    //本消灭状态变为可发送状态
                    SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_sendButtonAtlas;
                    SendMessageButton.GetComponent<BoxCollider>().enabled = true;
                    
                }
            }
        }
        else
        {
            // The callback's flag is true only when the prompt is confirmed; any other answer
            // leaves the panel as it is.
            NoticeMsg.Ins.CallNoticeMsg(LocalizedStrings.Instance.str_Laba, delegate(bool i)
            {
                if (i == true)
                {
                    UIIndexPanelLogic.Ins.SetCurState(eSTATE.SHOP);
                }
            });
        }
    }

    /// <summary>
    /// Redraws everything that depends on the channel: the tab highlight and labels, the scroll
    /// position, the input placeholder, the send widgets and finally the rows through
    /// SetMessageItems. The placeholder is first set to ChatLimit and then replaced with
    /// ChatLimitXiaolaba in trumpet mode. Any value other than World or Union changes nothing.
    /// </summary>
    void ChangeType(ChatChannel type)
    {
        if (type == ChatChannel.World)
        {
            editInputText.label.text = LocalizedStrings.Instance.ChatLimit;
            editInputText.defaultText = LocalizedStrings.Instance.ChatLimit;
            editInputText.selected = false;
            editInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);

            WorldTip.transform.FindChild("Panel").FindChild("BG_Active").gameObject.SetActive(true);
            UnionTip.transform.FindChild("Panel").FindChild("BG_Active").gameObject.SetActive(false);
            // The world label gets the "[f2f2f2]" NGUI color tag in both branches; the union label
            // is plain when joined and tagged "[9c9c9c]" otherwise. When this runs from
            // InitChatMag, InitChatMag rewrites the union label right after.
            if (UnionManager.Instance != null && UnionManager.Instance.theUinion != null && UnionManager.Instance.theUinion.is_join == true)
            {
                WorldTip.transform.FindChild("Label").GetComponent<UILabel>().text = "[f2f2f2]" + LocalizedStrings.Instance.World;
                UnionTip.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.UnionName;
            }
            else
            {
                WorldTip.transform.FindChild("Label").GetComponent<UILabel>().text = "[f2f2f2]" + LocalizedStrings.Instance.World;
                UnionTip.transform.FindChild("Label").GetComponent<UILabel>().text = "[9c9c9c]" + LocalizedStrings.Instance.UnionName;
            }

            DraggablePanel.transform.localPosition = new Vector3(DraggablePanel.transform.localPosition.x, -80f, DraggablePanel.transform.localPosition.z);
            DraggablePanel.GetComponent<UIPanel>().clipRange = new Vector4(0f, 0f, DraggablePanel.GetComponent<UIPanel>().clipRange.z, DraggablePanel.GetComponent<UIPanel>().clipRange.w);

            // While the cooldown runs the world channel shows only the countdown and a disabled
            // button, in either mode.
            if (SendAble == false)
            {
                Union_Seconds.gameObject.SetActive(false);
                CD_Num.gameObject.SetActive(true);
                World_XiaolabaSendText.gameObject.SetActive(false);
                WorldSendDiamond.SetActive(false);
                //本消灭状态变为不可发送状态
                SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_grayButtonAtlas;
                SendMessageButton.GetComponent<BoxCollider>().enabled = false;
                
            }
            else
            {
                Union_Seconds.gameObject.SetActive(false);
                CD_Num.gameObject.SetActive(false);
                // Cooldown over: trumpet mode shows the send label, while normal mode shows the
                // free-count label or the diamond marker, as in ChoseXiaolaba.
                if (ShowDanTong == true)
                {
                    editInputText.label.text = LocalizedStrings.Instance.ChatLimitXiaolaba;
                    editInputText.defaultText = LocalizedStrings.Instance.ChatLimitXiaolaba;
                    editInputText.selected = false;
                    editInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);

                    World_XiaolabaSendText.text = LocalizedStrings.Instance.ChatSend;
                    //本消灭状态变为可发送状态
                    SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_sendButtonAtlas;
                    SendMessageButton.GetComponent<BoxCollider>().enabled = true;
                    
                }
                else
                {
                    editInputText.label.text = LocalizedStrings.Instance.ChatLimit;
                    editInputText.defaultText = LocalizedStrings.Instance.ChatLimit;
                    editInputText.selected = false;
                    editInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);
                    //今日免费发送次数
                    if (FeatureFlags.Ins.today_speak_times <= 0)
                    {
                        World_XiaolabaSendText.gameObject.SetActive(false);
                        WorldSendDiamond.SetActive(true);
                    }
                    else
                    {
                        WorldSendDiamond.SetActive(false);
                        World_XiaolabaSendText.gameObject.SetActive(true);
                        World_XiaolabaSendText.text = LocalizedStrings.Instance.ChatFree + "（" + FeatureFlags.Ins.today_speak_times.ToString() + "）";
                    }
                    //本消灭状态变为可发送状态
                    SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_sendButtonAtlas;
                    SendMessageButton.GetComponent<BoxCollider>().enabled = true;
                    
                }
            }
            SetMessageItems();
        }
        else if (type == ChatChannel.Union)
        {
            editInputText.label.text = LocalizedStrings.Instance.ChatLimit;
            editInputText.defaultText = LocalizedStrings.Instance.ChatLimit;
            editInputText.selected = false;
            editInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);

            // Highlight and label colors swap to the union tab; the world label loses its color
            // tag.
            WorldTip.transform.FindChild("Panel").FindChild("BG_Active").gameObject.SetActive(false);
            UnionTip.transform.FindChild("Panel").FindChild("BG_Active").gameObject.SetActive(true);
            WorldTip.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizedStrings.Instance.World;
            UnionTip.transform.FindChild("Label").GetComponent<UILabel>().text = "[f2f2f2]" + LocalizedStrings.Instance.UnionName;

            DraggablePanel.transform.localPosition = new Vector3(DraggablePanel.transform.localPosition.x, -80f, DraggablePanel.transform.localPosition.z);
            DraggablePanel.GetComponent<UIPanel>().clipRange = new Vector4(0f, 0f, DraggablePanel.GetComponent<UIPanel>().clipRange.z, DraggablePanel.GetComponent<UIPanel>().clipRange.w);

            // Union in trumpet mode follows the same SendAble rules as world in trumpet mode.
            if (ShowDanTong == true)
            {
                editInputText.label.text = LocalizedStrings.Instance.ChatLimitXiaolaba;
                editInputText.defaultText = LocalizedStrings.Instance.ChatLimitXiaolaba;
                editInputText.selected = false;
                editInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);
                if (SendAble)
                {
                    CD_Num.gameObject.SetActive(false);
                    World_XiaolabaSendText.gameObject.SetActive(true);
                    World_XiaolabaSendText.text = LocalizedStrings.Instance.ChatSend;
                    Union_Seconds.gameObject.SetActive(false);
                    WorldSendDiamond.SetActive(false);
                    //本消灭状态变为可发送状态
                    SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_sendButtonAtlas;
                    SendMessageButton.GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    CD_Num.gameObject.SetActive(true);
                    World_XiaolabaSendText.gameObject.SetActive(false);
                    Union_Seconds.gameObject.SetActive(false);
                    WorldSendDiamond.SetActive(false);
                    //本消灭状态变为不可发送状态
                    SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_grayButtonAtlas;
                    SendMessageButton.GetComponent<BoxCollider>().enabled = false;
                }
            }
            else
            {
                // Union in normal mode always ends with Union_Seconds shown and the button
                // enabled, even during a world cooldown.
                editInputText.label.text = LocalizedStrings.Instance.ChatLimit;
                editInputText.defaultText = LocalizedStrings.Instance.ChatLimit;
                editInputText.selected = false;
                editInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);
                World_XiaolabaSendText.gameObject.SetActive(false);
                Union_Seconds.gameObject.SetActive(true);
                CD_Num.gameObject.SetActive(false);
                WorldSendDiamond.SetActive(false);
                //本消灭状态变为可发送状态
                SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_sendButtonAtlas;
                SendMessageButton.GetComponent<BoxCollider>().enabled = true;
               
            }
            SetMessageItems();
        }
    }

    /// <summary>
    /// Click target bound in Start; stores the channel before ChangeType reads it. UnionType is
    /// only reached by a click while UnionTip's collider is on, which InitChatMag allows only when
    /// the player has joined a union.
    /// </summary>
    void WorldType()
    {
        CurrentType = ChatChannel.World;
        ChangeType(CurrentType);
    }
    void UnionType()
    {
        CurrentType = ChatChannel.Union;
        ChangeType(CurrentType);
    }

    /// <summary>
    /// Runs three separate checks in order rather than one choice: the trumpet path, the world path
    /// with its level-limit else branch, then the union path. The level notice is the else of the
    /// whole world condition, so it appears whenever the player's level is below ChatLvlLimit, in
    /// any channel or mode. The union path has no level test of its own and still runs after that
    /// notice.
    /// </summary>
    void SendMesg()
    {
        // The trumpet path does nothing while the cooldown runs.
        if (ShowDanTong && SendAble)
        {
            // Text equal to the trumpet placeholder counts as empty.
            if (editInput.text == string.Empty || editInput.text == LocalizedStrings.Instance.ChatLimitXiaolaba)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT171", 0); //消息内容不能为空
            }
            else
            {
                // The filtered text is written back into the label before sending, so the label
                // shows the filtered form.
                editInput.text = TextFilter.a(editInput.text);
                //小喇叭数量充足
                if (BackpackManager.Instance.CountXlbItem() > 0)
                {
                    // Only a return of 0 from App.GameFlags.ChatService.Ins.A resets the
                    // placeholder and starts the cooldown; any other value leaves the panel
                    // unchanged and shows no notice. The trumpet count is checked here but this
                    // method never changes it.
                    int testObj = App.GameFlags.ChatService.Ins.A(1, editInput.text);
                    if (testObj == 0)
                    {
                        editInputText.label.text = LocalizedStrings.Instance.ChatLimitXiaolaba;
                        editInputText.defaultText = LocalizedStrings.Instance.ChatLimitXiaolaba;
                        editInputText.selected = false;
                        editInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);

                        //本消灭状态变为不可发送状态
                        SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_grayButtonAtlas;
                        SendMessageButton.GetComponent<BoxCollider>().enabled = false;
                        CDTime = FeatureFlags.Ins.ChatTime;
                        CD_Num.gameObject.SetActive(true);
                        World_XiaolabaSendText.gameObject.SetActive(false);
                        Union_Seconds.gameObject.SetActive(false);
                        WorldSendDiamond.SetActive(false);

                        SendAble = false;
                    }
                }
                else
                {
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("DT172", 0);//喇叭数量为0
                }
            }
        }
        // World path: requires the world channel, normal mode and a level of at least
        // ChatLvlLimit.
        if (CurrentType == ChatChannel.World && ShowDanTong == false && PlayerManager.Ins.theMe.lvl >= PlayerManager.Ins.ChatLvlLimit) //世界频道，聊天
        {
            // Text equal to the normal placeholder counts as empty; the early return also skips
            // the union check.
            if (editInput.text == string.Empty || editInput.text == LocalizedStrings.Instance.ChatLimit)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.SendEmptyContent, 0);
                return;
            }
            else
            {
                //今日剩余次数不足，扣元宝
                if (FeatureFlags.Ins.today_speak_times <= 0 && PlayerManager.Ins.theMe.diamond < 5)
                {
                    // Blocked only when there are no free sends left and diamonds are below 5: 0
                    // free sends with 4 diamonds stops here, 0 free sends with 5 diamonds goes on,
                    // and 1 free send goes on with any diamonds. Neither value is changed in this
                    // method.
                    NoticeMsg.Ins.CallNoticeMsg1Prefab("DT21", 0); //元宝不足
                    return;
                }

                editInput.text = TextFilter.a(editInput.text);   //发送数组过滤
                int testObj = Game.Core.ChatService.Ins.SendMessage(LeaderboardScope.pd_world, editInput.text);
                // Returns of -1 and -2 both mean no chat server connection; every other value,
                // including other negatives, is treated as sent.
                if (testObj == -1 || testObj == -2)  //无连接聊天服务器
                {
                    NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.LinkChatServer, 0);
                    return;
                }

                // Decrements PlayerManager.Ins.SendTimeLimit, not today_speak_times; the
                // free-count label is rebuilt from today_speak_times only when Update ends the
                // cooldown.
                PlayerManager.Ins.SendTimeLimit -= 1;
                World_XiaolabaSendText.gameObject.SetActive(false);
                Union_Seconds.gameObject.SetActive(false);
                WorldSendDiamond.SetActive(false);
                CD_Num.gameObject.SetActive(true);

                editInputText.label.text = LocalizedStrings.Instance.ChatLimit;
                editInputText.defaultText = LocalizedStrings.Instance.ChatLimit;
                editInputText.selected = false;
                editInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);
                //本消灭状态变为不可发送状态
                SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_grayButtonAtlas;
                SendMessageButton.GetComponent<BoxCollider>().enabled = false;

                // Starts the cooldown that Update counts down and that ChangeType and
                // ChoseXiaolaba read through SendAble.
                CDTime = FeatureFlags.Ins.ChatTime;
                SendAble = false;
            }
        }
        else if (PlayerManager.Ins.theMe.lvl < PlayerManager.Ins.ChatLvlLimit)
        {
            // The limit is put into the localized format string, so a limit of 10 shows 10 in the
            // message.
            string noticeMsg = string.Format(LocalizedStrings.Instance.ChatLvlLimit, PlayerManager.Ins.ChatLvlLimit);
            NoticeMsg.Ins.CallNoticeMsg1Prefab(noticeMsg, 0);
        }

        // Union path: handles -1 (no connection) and -3 (not in a union) and treats every other
        // return as sent. It sets neither CDTime nor SendAble, so union messages have no cooldown,
        // and the send button keeps its current state.
        if (CurrentType == ChatChannel.Union && ShowDanTong == false) //当前公会频道
        {
            if (editInput.text == string.Empty || editInput.text == LocalizedStrings.Instance.ChatLimit)
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.SendEmptyContent, 0);
                return;
            }
            editInput.text = TextFilter.a(editInput.text);   //发送数组过滤
            int testObj = Game.Core.ChatService.Ins.SendMessage(LeaderboardScope.pd_gonghui, editInput.text);

            if (testObj == -1)  //无连接聊天服务器
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.LinkChatServer, 0);
                return;
            }

            if (testObj == -3) //未加入公会
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.LinkUnionChat, 0);
                return;
            }
            editInputText.label.text = LocalizedStrings.Instance.ChatLimit;
            editInputText.defaultText = LocalizedStrings.Instance.ChatLimit;
            editInputText.selected = false;
            editInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);

            // After a union send only the union marker stays visible, even if a world cooldown
            // left the countdown showing.
            Union_Seconds.gameObject.SetActive(true);
            World_XiaolabaSendText.gameObject.SetActive(false);
            WorldSendDiamond.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes the trumpet button from the backpack count. A count of 0 gives the gray atlas, the
    /// text "[9c9c9c]0", a hidden Check and trumpet mode cleared, while IMG_Check and the send
    /// widgets stay as they were. Any other count gives the normal atlas, the plain number and a
    /// visible Check. CountXlbItem is called again for each use rather than stored.
    /// </summary>
    public void UpdateLabaNum()
    {
        if (BackpackManager.Instance.CountXlbItem() == 0)
        {
            //小喇叭没足够数量
            BT_Trumpet.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_trumpetGrayAtlas;
            XiaolabaNum.text = "[9c9c9c]" + BackpackManager.Instance.CountXlbItem().ToString();
            Check.SetActive(false);
            ShowDanTong = false;
        }
        else
        {
            //用大喇叭
            BT_Trumpet.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_trumpetAtlas;
            XiaolabaNum.text = BackpackManager.Instance.CountXlbItem().ToString();
            Check.SetActive(true);
        }
    }
    /// <summary>
    /// Fills the pool from the current channel's list, newest first. i starts at the last list
    /// index and j at row 0, and the loop stops when either runs out; for example, 25 messages fill
    /// rows 0 to 19 with messages 24 down to 5, and 3 messages fill rows 0 to 2 with messages 2, 1
    /// and 0. Lists other than World and Union leave the rows as they are.
    /// </summary>
    private void SetMessageItems()
    {
        if (CurrentType == ChatChannel.World)
        {
            int i = MessageCenter.Instance.PublicMessageList.Count - 1; int j = 0;
            for (; i >= 0 && j < MsgItems.Count; i--, j++)
            {
                MsgItems[j].SetActive(true);
                MsgItems[j].GetComponent<lgChatListItem>().SetName(MessageCenter.Instance.PublicMessageList[i].Msg.speak_host);
                MsgItems[j].GetComponent<lgChatListItem>().SetContent(MessageCenter.Instance.PublicMessageList[i].Msg.msg);
                MsgItems[j].GetComponent<lgChatListItem>().SetTime(MessageCenter.Instance.PublicMessageList[i].SendTime);
                string spName = string.Empty;
                // host_job 1, 3 and 2 pick the Fighter, Shoter and Wizar strings as the head
                // sprite name; any other value leaves the sprite name empty.
                if (MessageCenter.Instance.PublicMessageList[i].Msg.host_job == 1)
                    spName = LocalizedStrings.Instance.Fighter;
                else if (MessageCenter.Instance.PublicMessageList[i].Msg.host_job == 3)
                    spName = LocalizedStrings.Instance.Shoter;
                else if (MessageCenter.Instance.PublicMessageList[i].Msg.host_job == 2)
                    spName = LocalizedStrings.Instance.Wizar;

                // Every row gets the same frame sprites, the UI_Icon_Headpic atlas, a "Lv." level
                // label and zero stars, all through the HeroHeadPic/HeadPic path made in
                // CreateMegItems.
                MsgItems[j].transform.FindChild("HeroHeadPic").FindChild("HeadPic").GetComponent<lgHeroCardMag>().HeroQualityFG.spriteName = "UI_Icon_ItemsFrame_NQ";
                MsgItems[j].transform.FindChild("HeroHeadPic").FindChild("HeadPic").GetComponent<lgHeroCardMag>().HeroQualityBG.spriteName = "UI_Icon_HeropicFrame_BG_NQ";
                MsgItems[j].transform.FindChild("HeroHeadPic").FindChild("HeadPic").GetComponent<lgHeroCardMag>().HeroBg.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Headpic");
                MsgItems[j].transform.FindChild("HeroHeadPic").FindChild("HeadPic").GetComponent<lgHeroCardMag>().HeroBg.spriteName = spName;
                MsgItems[j].transform.FindChild("HeroHeadPic").FindChild("HeadPic").GetComponent<lgHeroCardMag>().Hero_Lv.text = "Lv." + MessageCenter.Instance.PublicMessageList[i].Msg.host_lvl;
                MsgItems[j].transform.FindChild("HeroHeadPic").FindChild("HeadPic").GetComponent<lgHeroCardMag>().SetStars(0);

                // Each row after the first is placed below the previous one by 100, 128 or 156
                // units when that row's LineNum is 1, 2 or 3. Example: row 0 at y 0 with 2 lines
                // puts row 1 at -128, and if row 1 has 1 line, row 2 goes to -228. Any other
                // LineNum leaves the row where it was, and row 0 keeps its position.
                if (j > 0)
                {
                    if (MsgItems[j - 1].GetComponent<lgChatListItem>().LineNum == 1)
                        MsgItems[j].transform.localPosition = new Vector3(MsgItems[j].transform.localPosition.x, MsgItems[j - 1].transform.localPosition.y - 100, MsgItems[j].transform.localPosition.z);
                    else if (MsgItems[j - 1].GetComponent<lgChatListItem>().LineNum == 2)
                        MsgItems[j].transform.localPosition = new Vector3(MsgItems[j].transform.localPosition.x, MsgItems[j - 1].transform.localPosition.y - 128, MsgItems[j].transform.localPosition.z);
                    else if (MsgItems[j - 1].GetComponent<lgChatListItem>().LineNum == 3)
                        MsgItems[j].transform.localPosition = new Vector3(MsgItems[j].transform.localPosition.x, MsgItems[j - 1].transform.localPosition.y - 156, MsgItems[j].transform.localPosition.z);
                }
            }
            // Hides the rows past the message count; with 20 or more messages the loop does not
            // run and every row stays visible.
            for (int k = MessageCenter.Instance.PublicMessageList.Count; k < MsgItems.Count; k++)
            {
                MsgItems[k].SetActive(false);
            }

        }
        else if (CurrentType == ChatChannel.Union)
        {
            // Same fill and layout as the world list, read from UnionMessageList.
            int i = MessageCenter.Instance.UnionMessageList.Count - 1; int j = 0;
            for (; i >= 0 && j < MsgItems.Count; i--, j++)
            {
                MsgItems[j].SetActive(true);
                MsgItems[j].GetComponent<lgChatListItem>().SetName(MessageCenter.Instance.UnionMessageList[i].Msg.speak_host);
                MsgItems[j].GetComponent<lgChatListItem>().SetContent(MessageCenter.Instance.UnionMessageList[i].Msg.msg);
                MsgItems[j].GetComponent<lgChatListItem>().SetTime(MessageCenter.Instance.UnionMessageList[i].SendTime);
                string spName = string.Empty;
                if (MessageCenter.Instance.UnionMessageList[i].Msg.host_job == 1)
                    spName = LocalizedStrings.Instance.Fighter;
                else if (MessageCenter.Instance.UnionMessageList[i].Msg.host_job == 3)
                    spName = LocalizedStrings.Instance.Shoter;
                else if (MessageCenter.Instance.UnionMessageList[i].Msg.host_job == 2)
                    spName = LocalizedStrings.Instance.Wizar;

                MsgItems[j].transform.FindChild("HeroHeadPic").FindChild("HeadPic").GetComponent<lgHeroCardMag>().HeroQualityFG.spriteName = "UI_Icon_ItemsFrame_NQ";
                MsgItems[j].transform.FindChild("HeroHeadPic").FindChild("HeadPic").GetComponent<lgHeroCardMag>().HeroQualityBG.spriteName = "UI_Icon_HeropicFrame_BG_NQ";
                MsgItems[j].transform.FindChild("HeroHeadPic").FindChild("HeadPic").GetComponent<lgHeroCardMag>().HeroBg.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Headpic");
                MsgItems[j].transform.FindChild("HeroHeadPic").FindChild("HeadPic").GetComponent<lgHeroCardMag>().HeroBg.spriteName = spName;
                MsgItems[j].transform.FindChild("HeroHeadPic").FindChild("HeadPic").GetComponent<lgHeroCardMag>().Hero_Lv.text = "Lv." + MessageCenter.Instance.UnionMessageList[i].Msg.host_lvl;
                MsgItems[j].transform.FindChild("HeroHeadPic").FindChild("HeadPic").GetComponent<lgHeroCardMag>().SetStars(0);

                if (j > 0)
                {
                    if (MsgItems[j - 1].GetComponent<lgChatListItem>().LineNum == 1)
                        MsgItems[j].transform.localPosition = new Vector3(MsgItems[j].transform.localPosition.x, MsgItems[j - 1].transform.localPosition.y - 100, MsgItems[j].transform.localPosition.z);
                    else if (MsgItems[j - 1].GetComponent<lgChatListItem>().LineNum == 2)
                        MsgItems[j].transform.localPosition = new Vector3(MsgItems[j].transform.localPosition.x, MsgItems[j - 1].transform.localPosition.y - 128, MsgItems[j].transform.localPosition.z);
                    else if (MsgItems[j - 1].GetComponent<lgChatListItem>().LineNum == 3)
                        MsgItems[j].transform.localPosition = new Vector3(MsgItems[j].transform.localPosition.x, MsgItems[j - 1].transform.localPosition.y - 156, MsgItems[j].transform.localPosition.z);
                }
            }
            // Hides the unused rows as in the world branch.
            for (int k = MessageCenter.Instance.UnionMessageList.Count; k < MsgItems.Count; k++)
            {
                MsgItems[k].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the callback before playing in reverse so the cleanup runs once the closing tween ends.
    /// Until then ShowSelf stays true, so Update keeps redrawing rows, and a click on the chat
    /// button calls ClosePanel again.
    /// </summary>
    private void ClosePanel()
    {
        Tween.onFinished = ClosePanelCallback;
        Tween.Play(false);
        Tween.Reset();
    }
    /// <summary>
    /// Cleanup at the end of the closing tween; the game object stays active and the rows keep
    /// their content.
    /// </summary>
    private void ClosePanelCallback(UITweener Tr)
    {
        ShowSelf = false;
        if (NoticeNumberObj)
            NoticeNumberObj.SetActive(false);
        transform.GetComponent<BoxCollider>().enabled = false;
        UIMOMOMag.Ins.MomoButton.GetComponent<BoxCollider>().enabled = true;
        IMG_Collapse.SetActive(false);
        IMG_Expand.SetActive(true);
    }
    /// <summary>
    /// Same cleanup as ClosePanelCallback but with no animation: the tween's transform is set
    /// straight to (-451, 0, 0), and Tween.onFinished is left as it was.
    /// </summary>
    public void QuitUI()
    {
        ShowSelf = false;
        if (NoticeNumberObj)
            NoticeNumberObj.SetActive(false);
        Tween.transform.localPosition = new Vector3(-451f, 0, 0);
        transform.GetComponent<BoxCollider>().enabled = false;
        UIMOMOMag.Ins.MomoButton.GetComponent<BoxCollider>().enabled = true;
        IMG_Collapse.SetActive(false);
        IMG_Expand.SetActive(true);
    }

    string SpriteName(int position)
    {
        string sName = string.Empty;

        return sName;
    }

    /// <summary>
    /// Does two separate jobs each frame: the send cooldown and the polling of the incoming message
    /// queue.
    /// </summary>
    private void Update()
    {
        if (!SendAble)
        {
            // The label is written before the decrement and truncated, so a CDTime of 9.7 shows
            // "9". The send controls come back on the first frame that CDTime drops below 0.
            CD_Num.text = "[9c9c9c]" + ((int)CDTime).ToString();
            CDTime -= Time.deltaTime;
            if (CDTime < 0)
            {
                SendAble = true;
                // On expiry the send widgets are restored for the current channel and mode,
                // matching what ChangeType shows when SendAble is true. The free-count text here
                // puts spaces inside the parentheses.
                if (ShowDanTong == false)
                {
                    if (CurrentType == ChatChannel.World)
                    {
                        //发言字数重置
                        if (FeatureFlags.Ins.today_speak_times <= 0)
                        {
                            WorldSendDiamond.SetActive(true);
                            World_XiaolabaSendText.gameObject.SetActive(false);
                        }
                        else
                        {
                            WorldSendDiamond.SetActive(false);
                            World_XiaolabaSendText.gameObject.SetActive(true);
                            World_XiaolabaSendText.text = LocalizedStrings.Instance.ChatFree + "（ " + FeatureFlags.Ins.today_speak_times.ToString() + " ）";
                        }
                        CD_Num.gameObject.SetActive(false);

                        Union_Seconds.SetActive(false);
                        //本消灭状态变为可发送状态
                        SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_sendButtonAtlas;
                        SendMessageButton.GetComponent<BoxCollider>().enabled = true;
                        
                    }
                    else
                    {
                        World_XiaolabaSendText.gameObject.SetActive(false);
                        WorldSendDiamond.SetActive(false);
                        CD_Num.gameObject.SetActive(false);

                        Union_Seconds.SetActive(true);
                        //本消灭状态变为可发送状态
                        SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_sendButtonAtlas;
                        SendMessageButton.GetComponent<BoxCollider>().enabled = true;
                      
                    }
                }
                else
                {
                    //小喇叭数量直接发送
                    World_XiaolabaSendText.gameObject.SetActive(true);
                    World_XiaolabaSendText.text = LocalizedStrings.Instance.ChatSend;
                    CD_Num.gameObject.SetActive(false);
                    WorldSendDiamond.SetActive(false);
                    Union_Seconds.SetActive(false);
                    //本消灭状态变为可发送状态
                    SendMessageButton.transform.FindChild("BG").GetComponent<UISprite>().atlas = m_sendButtonAtlas;
                    SendMessageButton.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
        // The queue is read only when at least DisplayInter seconds have built up and the chat
        // service has set have_speak.
        if (TimeElapse < DisplayInter)
            TimeElapse += Time.deltaTime;
        else
        {
            if (Game.Core.ChatService.Ins.have_speak)
            {
                // privateObjectLock is held for the whole drain and the redraw. Each dequeued
                // message goes to MessageCenter.AddMessage, the badge is shown while the panel is
                // closed, and the rows are redrawn once after the drain while it is open. Any
                // exception inside is caught and discarded, and have_speak and the timer are reset
                // after the lock either way.
                lock (Game.Core.ChatService.Ins.privateObjectLock)
                {
                    try
                    {
                        while (Game.Core.ChatService.Ins.list_msg.Count > 0)
                        {
                            MessageCenter.Instance.AddMessage(Game.Core.ChatService.Ins.list_msg.Dequeue());
                            if (ShowSelf == false && NoticeNumberObj)
                                NoticeNumberObj.SetActive(true);
                        }
                        if (ShowSelf == true)
                            SetMessageItems();
                    }
                    catch
                    {
                    }
                }
                Game.Core.ChatService.Ins.have_speak = false;
                TimeElapse = 0;
            }
        }
    }
}
