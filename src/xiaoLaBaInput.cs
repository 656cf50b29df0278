/*
 * Drives the input box for sending a player message, with a cost display and a send cooldown.
 * showBox opens the box, loads the cooldown length and cost, and works out how much of the
 * cooldown has passed from the two timestamps on TrumpetManager.Instance. Update keeps advancing
 * that elapsed time while the box is active and swaps the countdown for the cost when it runs out.
 * OnOk checks and sends the text, restarting the cooldown on a zero result. closeBox hides the box
 * after the scale tween, and Awake wires the gray layer and the ID button by method name.
 */
using UnityEngine;

public class xiaoLaBaInput : MonoBehaviour
{
    public GameObject okBtn;
    public GameObject sendmyidBtn;
    public UILabel zuanNumber; //消耗的钻石数量
    public UILabel timeNumber; //倒计时
    public UILabel emptyMsgLbl; //消息为空警告框
    public UILabel editInput;  //消息输入框
    public UISprite zuanIcon;  //消耗的钻石图标
    public UISprite okBtnSprite;
    public UIPanel grayLayer;  //暗灰蒙版
    public xiaoLaBaInputEvent inputEvent; //输入框点击事件

    /// <summary>
    /// Cooldown length in seconds, replaced from FeatureFlags.Ins.XiaolabaTime on every showBox.
    /// </summary>
    public float stopMsgJiangeTime = 10;
    /// <summary>
    /// Seconds elapsed since the last successful send; Update caps it at stopMsgJiangeTime once the
    /// cooldown is over.
    /// </summary>
    public float stopMsgJiangeAge = 0;

    /// <summary>
    /// Remaining seconds the empty-message warning stays visible.
    /// </summary>
    private float emptyMsgSecond = 1.0f;

    private UIAtlas normalAtlas;
    private UIAtlas semitransparentAtlas;

    public void showBox()
    {
        stopMsgJiangeTime = App.GameFlags.FeatureFlags.Ins.XiaolabaTime;
        // The gray atlas is derived once from the OK sprite's atlas and reused to show the button
        // as disabled.
        if (normalAtlas == null)
        {
            normalAtlas = okBtnSprite.atlas;
            semitransparentAtlas = lgAtlasMag.transGrayAtlas(normalAtlas);
        }

        gameObject.SetActive(true);
        TweenScale ts = transform.FindChild("Panel").GetComponent<TweenScale>();
        // Clearing onFinished stops a pending CloseBoxCallBack from hiding the box when the
        // opening tween ends.
        ts.onFinished = null;
        ts.Play(true);
        ts.Reset();

        grayLayer.gameObject.SetActive(true);

        emptyMsgLbl.gameObject.SetActive(false);
        emptyMsgSecond = 0.0f;

        int zuanshiNum = App.GameFlags.PlayerManager.Ins.theMe.B(4);
        Game.Core.MessageTemplate it = Game.Core.HornConfigManager.Instance.GetHornConfig(99001);
        // required on config 99001 is the cost that is shown and compared with theMe.B(4) to
        // enable OK.
        int ratio = it.required;

        zuanIcon.gameObject.SetActive(true);
        zuanNumber.gameObject.SetActive(true);
        timeNumber.gameObject.SetActive(false);

        editInput.text = "请输入消息(30字以内)";
        editInput.color = Color.gray;
        // Resetting firstInput lets xiaoLaBaInputEvent clear this placeholder on the first press.
        inputEvent.firstInput = false;

        if (zuanshiNum < ratio)
        {
            okBtnSprite.atlas = semitransparentAtlas;
            BoxCollider boxCollider = okBtn.gameObject.GetComponent<BoxCollider>();
            boxCollider.enabled = false;
        }
        else
        {
            okBtnSprite.atlas = normalAtlas;
            BoxCollider boxCollider = okBtn.gameObject.GetComponent<BoxCollider>();
            boxCollider.enabled = true;
        }
        // A zero timestamp means no timing has started yet. Both stamps are then set to now and
        // the elapsed time to the full cooldown, so the first open is ready at once. Otherwise the
        // time since the last stamp is added below, including time while the box was closed.
        if (Game.Core.TrumpetManager.Instance.uiUserInputMsgSysTime == 0)
        {
            Game.Core.TrumpetManager.Instance.uiUserInputMsgSysPrevTime = Time.realtimeSinceStartup;
            Game.Core.TrumpetManager.Instance.uiUserInputMsgSysTime = Time.realtimeSinceStartup;
            stopMsgJiangeAge = stopMsgJiangeTime;

        }
        else
        {
            Game.Core.TrumpetManager.Instance.uiUserInputMsgSysPrevTime = Game.Core.TrumpetManager.Instance.uiUserInputMsgSysTime;
            Game.Core.TrumpetManager.Instance.uiUserInputMsgSysTime = Time.realtimeSinceStartup;

        }
        stopMsgJiangeAge += (Game.Core.TrumpetManager.Instance.uiUserInputMsgSysTime - Game.Core.TrumpetManager.Instance.uiUserInputMsgSysPrevTime);

        // Ready state: the cost shows as "x 1" when CountXlbItem() is positive, and as required
        // otherwise.
        if (stopMsgJiangeAge >= stopMsgJiangeTime)
        {
            zuanIcon.gameObject.SetActive(true);
            zuanNumber.gameObject.SetActive(true);
            timeNumber.gameObject.SetActive(false);
            okBtnSprite.atlas = normalAtlas;
            BoxCollider boxCollider = okBtn.gameObject.GetComponent<BoxCollider>();
            boxCollider.enabled = true;

            if ((App.Inventory.BackpackManager.Instance.CountXlbItem()) > 0)
            {
                zuanIcon.GetComponent<UISprite>().spriteName = "UI_Icon_Currency_LotOfTrumpet_Alpha";
                zuanNumber.text = "x 1";
            }
            else
            {
                zuanIcon.GetComponent<UISprite>().spriteName = "UI_Icon_Currency_Gem";
                zuanNumber.text = "" + ratio;
            }
        }
        else
        {

            okBtnSprite.atlas = semitransparentAtlas;
            BoxCollider boxCollider = okBtn.gameObject.GetComponent<BoxCollider>();
            zuanIcon.gameObject.SetActive(false);
            zuanNumber.gameObject.SetActive(false);
            timeNumber.gameObject.SetActive(true);
            boxCollider.enabled = false;

            // Remaining time rounds up; for example, a cooldown of 10 and elapsed 3.2 give 7,
            // shown as "00:07".
            setTimeText(Mathf.Max(Mathf.CeilToInt(stopMsgJiangeTime - stopMsgJiangeAge), 0));

        }

    }
    /// <summary>
    /// Formats whole seconds as mm:ss, so 75 gives "01:15"; negative input shows "00:00".
    /// </summary>
    private void setTimeText(int v)
    {
        if (v < 0) { v = 0; }
        int m = v / 60;
        int s = v % 60;
        timeNumber.text = m.ToString("00") + ":" + s.ToString("00");
    }

    public void closeBox()
    {
        TweenScale ts = transform.FindChild("Panel").GetComponent<TweenScale>();
        // The box is hidden only when the closing tween finishes, through CloseBoxCallBack.
        ts.onFinished = CloseBoxCallBack;
        ts.Play(false);
        ts.Reset();
    }

    private void CloseBoxCallBack(UITweener iTween)
    {
        gameObject.SetActive(false);
        grayLayer.gameObject.SetActive(false);
    }

    public void OnOk()
    {
        // The placeholder text counts as empty, and the warning then shows for one second, timed
        // by Update.
        if (editInput.text == string.Empty || editInput.text == "请输入消息(30字以内)")
        {
            emptyMsgLbl.gameObject.SetActive(true);
            emptyMsgSecond = 1.0f;
        }
        else
        {
            editInput.text = App.Babies.TextFilter.a(editInput.text);

            // ChatService.Ins.A is called with 1 when CountXlbItem() is positive and with 2
            // otherwise. Only a zero result restarts the cooldown, by stamping both times with now
            // and zeroing the elapsed time.
            if ((App.Inventory.BackpackManager.Instance.CountXlbItem()) > 0)
            {
                int i = App.GameFlags.ChatService.Ins.A(1, editInput.text);
                if (i == 0)
                {
                    Game.Core.TrumpetManager.Instance.uiUserInputMsgSysPrevTime = Time.realtimeSinceStartup;
                    Game.Core.TrumpetManager.Instance.uiUserInputMsgSysTime = Time.realtimeSinceStartup;
                    stopMsgJiangeAge = 0;
                }
            }
            else
            {
                int i = App.GameFlags.ChatService.Ins.A(2, editInput.text);
                if (i == 0)
                {
                    Game.Core.TrumpetManager.Instance.uiUserInputMsgSysPrevTime = Time.realtimeSinceStartup;
                    Game.Core.TrumpetManager.Instance.uiUserInputMsgSysTime = Time.realtimeSinceStartup;
                    stopMsgJiangeAge = 0;
                }
            }

            // The box closes straight away, without the tween, whatever the send result was.
            gameObject.SetActive(false);
            grayLayer.gameObject.SetActive(false);
        }
    }


    void OnDestroy()
    {
        normalAtlas = null;
        semitransparentAtlas = null;
    }

    void Awake()
    {
        gameObject.SetActive(false);
        editInput.text = string.Empty;
        stopMsgJiangeAge = 0;
        // UIButtonMessage calls closeBox and SendMyId by name, so renaming either method breaks
        // these clicks.
        grayLayer.gameObject.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        grayLayer.gameObject.GetComponent<UIButtonMessage>().functionName = "closeBox";
        grayLayer.gameObject.GetComponent<UIButtonMessage>().target = gameObject;

        sendmyidBtn.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        sendmyidBtn.gameObject.GetComponent<UIButtonMessage>().functionName = "SendMyId";
        sendmyidBtn.gameObject.GetComponent<UIButtonMessage>().target = gameObject;
    }

    void Start()
    {
    }

    public void SendMyId()
    {
        editInput.GetComponent<UILabel>().color = Color.white;
        editInput.text = string.Empty;
        // Replaces the input with a fixed prefix and the player's world_id, shown in white.
        editInput.text = "求好友，ID:" + App.GameFlags.PlayerManager.Ins.theMe.world_id;




    }

    void Update()
    {
        if (emptyMsgLbl.gameObject.activeInHierarchy)
        {
            // Counts down from the second set in OnOk and hides the warning at zero.
            emptyMsgSecond -= Time.deltaTime;

            if (emptyMsgSecond <= 0.0f)
            {
                emptyMsgLbl.gameObject.SetActive(false);
                emptyMsgSecond = 1.0f;
            }
        }
        // While cooling down, the elapsed time advances by the real-time gap between the stamps,
        // so a paused time scale does not stall it.
        if (stopMsgJiangeTime > stopMsgJiangeAge)
        {
            Game.Core.TrumpetManager.Instance.uiUserInputMsgSysPrevTime = Game.Core.TrumpetManager.Instance.uiUserInputMsgSysTime;
            Game.Core.TrumpetManager.Instance.uiUserInputMsgSysTime = Time.realtimeSinceStartup;
            stopMsgJiangeAge += (Game.Core.TrumpetManager.Instance.uiUserInputMsgSysTime - Game.Core.TrumpetManager.Instance.uiUserInputMsgSysPrevTime);
            setTimeText(Mathf.Max(Mathf.CeilToInt(stopMsgJiangeTime - stopMsgJiangeAge), 0));
        }
        else
        {
            stopMsgJiangeAge = stopMsgJiangeTime;
            // A visible countdown label here means the cooldown has just ended. OK is disabled
            // only when theMe.B(4) is below required and CountXlbItem() is not positive, and the
            // cost then replaces the countdown.
            if (timeNumber.gameObject.activeInHierarchy)
            {
                int zuanshiNum = App.GameFlags.PlayerManager.Ins.theMe.B(4);
                Game.Core.MessageTemplate it = Game.Core.HornConfigManager.Instance.GetHornConfig(99001);
                int ratio = it.required;
                if (zuanshiNum < ratio && (App.Inventory.BackpackManager.Instance.CountXlbItem()) <= 0)
                {
                    okBtnSprite.atlas = semitransparentAtlas;
                    BoxCollider boxCollider = okBtn.gameObject.GetComponent<BoxCollider>();
                    boxCollider.enabled = false;
                }
                else
                {
                    okBtnSprite.atlas = normalAtlas;
                    BoxCollider boxCollider = okBtn.gameObject.GetComponent<BoxCollider>();
                    boxCollider.enabled = true;
                }

                zuanIcon.gameObject.SetActive(true);
                zuanNumber.gameObject.SetActive(true);
                timeNumber.gameObject.SetActive(false);

                if ((App.Inventory.BackpackManager.Instance.CountXlbItem()) > 0)
                {
                    zuanIcon.GetComponent<UISprite>().spriteName = "UI_Icon_Currency_LotOfTrumpet_Alpha";
                    zuanNumber.text = "x 1";
                }
                else
                {
                    zuanIcon.GetComponent<UISprite>().spriteName = "UI_Icon_Currency_Gem";
                    zuanNumber.text = "" + ratio;
                }


            }
        }

    }

}
