/*
 * Drives four modal popups on one component: a money-cost confirm, a diamond-cost confirm, a
 * chat-text entry and a screenshot-share panel. Start wires every button and panel background to a
 * method on this object by name, so clicks arrive as messages. Opening a panel activates it and
 * plays its tween forward; closing plays the tween backward and deactivates the panel from the
 * tween's finish callback. The two cost panels share one pending confirm action. Sharing a
 * screenshot runs PopSharePicPanel, then a flash faded in Update, then a coroutine that captures
 * the screen, saves it and opens the share panel.
 */
using UnityEngine;
using System.Collections;

public class NewNoticeMsg : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Start; later instances leave it unchanged.
    /// </summary>
    public static NewNoticeMsg Ins;

    /// <summary>
    /// With the defaults the flash holds full alpha for 0.15 s and then fades over 0.5 s, so the
    /// capture starts about 0.65 s after PopSharePicPanel.
    /// </summary>
    public float StayTime = 0.15f;
    public float FlashTime = 0.5f;

    /// <summary>
    /// Pending confirm action for whichever of panel 8 or 9 was opened last; it is invoked on
    /// confirm and set to null when either close tween finishes.
    /// </summary>
    Callbacks.ReadyHandler hu;

    void Start()
    {
        if (Ins == null)
        {
            Ins = this;
        }

        // One fixed file in the temporary cache; each screenshot overwrites it, and
        // SharePicConfirm sends from this same path.
        targetFileName = Application.temporaryCachePath + "//_th2d.png";

        // Each button or panel gets a click handler that sends the named message to this object,
        // so these strings must match the method names below; renaming a handler silently unhooks
        // its button. Clicking a panel's background closes it just like its close button.
        Notice8CancelButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        Notice8CancelButton.GetComponent<UIButtonMessage>().target = gameObject;
        Notice8CancelButton.GetComponent<UIButtonMessage>().functionName = "CloseNotice8panel";
        Notice8ConfirmButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        Notice8ConfirmButton.GetComponent<UIButtonMessage>().target = gameObject;
        Notice8ConfirmButton.GetComponent<UIButtonMessage>().functionName = "Notice8Confirm";
        Notice8Panel.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        Notice8Panel.GetComponent<UIButtonMessage>().target = gameObject;
        Notice8Panel.GetComponent<UIButtonMessage>().functionName = "CloseNotice8panel";

        Notice9ConfirmButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        Notice9ConfirmButton.GetComponent<UIButtonMessage>().target = gameObject;
        Notice9ConfirmButton.GetComponent<UIButtonMessage>().functionName = "Notice9Confirm";
        Notice9ClosePanelButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        Notice9ClosePanelButton.GetComponent<UIButtonMessage>().target = gameObject;
        Notice9ClosePanelButton.GetComponent<UIButtonMessage>().functionName = "CloseNotice9panel";

        CustomServerPanel.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        CustomServerPanel.GetComponent<UIButtonMessage>().target = gameObject;
        CustomServerPanel.GetComponent<UIButtonMessage>().functionName = "CloseCustomServerpanel";
        CustomServerConfirmButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        CustomServerConfirmButton.GetComponent<UIButtonMessage>().target = gameObject;
        CustomServerConfirmButton.GetComponent<UIButtonMessage>().functionName = "CustomServerConfirm";
        CustomServerClosePanelButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        CustomServerClosePanelButton.GetComponent<UIButtonMessage>().target = gameObject;
        CustomServerClosePanelButton.GetComponent<UIButtonMessage>().functionName = "CloseCustomServerpanel";

        SharePicPanel.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        SharePicPanel.GetComponent<UIButtonMessage>().target = gameObject;
        SharePicPanel.GetComponent<UIButtonMessage>().functionName = "CloseSharePic";
        SharePicButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        SharePicButton.GetComponent<UIButtonMessage>().target = gameObject;
        SharePicButton.GetComponent<UIButtonMessage>().functionName = "SharePicConfirm";
        ShareClosePicButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
        ShareClosePicButton.GetComponent<UIButtonMessage>().target = gameObject;
        ShareClosePicButton.GetComponent<UIButtonMessage>().functionName = "CloseSharePic";

        // The collider stays off until a screenshot flash begins.
        FlashBox.enabled = false;
    }

    ///////////////////////////////////////////////////////////////////////////
    ////////////////////////  8.   选择扣钱界面 /////////////////////////
    //////////////////////////////////////////////////////////////////////////
    public GameObject Notice8Panel;
    public UITweener Notice8Tween;
    public GameObject Notice8CancelButton;
    public GameObject Notice8ConfirmButton;
    public UILabel Notice8Descrip;

    /// <summary>
    /// Shows the panel with the given text and stores where as the action to run on confirm,
    /// replacing any pending one.
    /// </summary>
    public void PopNotice8Panel(string content, Callbacks.ReadyHandler where)
    {
        Notice8Panel.SetActive(true);

        if (Notice8Tween)
        {
            // Clearing onFinished keeps a callback left from an earlier close from deactivating
            // the panel when this opening tween ends.
            Notice8Tween.onFinished = null;
            Notice8Tween.Play(true);
            Notice8Tween.Reset();
        }

        Notice8Descrip.text = content;

        this.hu = where;
    }

    void Notice8Confirm()
    {
        // Runs the stored action before starting the close, since the close callback later sets it
        // to null.
        this.hu();
        CloseNotice8panel();
    }

    void CloseNotice8panel()
    {
        // Play(false) runs the tween backward; only when it finishes does the callback hide the
        // panel and drop the action.
        Notice8Tween.onFinished = CloseNotice8panelCallback;

        Notice8Tween.Play(false);
        Notice8Tween.Reset();
    }

    void CloseNotice8panelCallback(UITweener tween)
    {
        Notice8Panel.SetActive(false);
        this.hu = null;
    }

    ///////////////////////////////////////////////////////////////////////////
    ////////////////////////  9.   选择扣钻界面 /////////////////////////
    //////////////////////////////////////////////////////////////////////////
    public GameObject Notice9Panel;
    public UITweener Notice9Tween;
    public GameObject Notice9ClosePanelButton;
    public GameObject Notice9ConfirmButton;
    public UILabel Notice9CostDiamondNum;
    public UILabel Notice9Line1Descrip;
    public UILabel Notice9Line2Descrip;

    /// <summary>
    /// Same flow as panel 8, with two text lines and the cost shown as a number, so a count of 30
    /// becomes "30".
    /// </summary>
    public void popNotice9Panel(string Line1, string Line2, int count, Callbacks.ReadyHandler where)
    {
        Notice9Panel.SetActive(true);

        if (Notice9Tween)
        {
            Notice9Tween.onFinished = null;
            Notice9Tween.Play(true);
            Notice9Tween.Reset();
        }

        Notice9Line1Descrip.text = Line1;
        Notice9Line2Descrip.text = Line2;
        Notice9CostDiamondNum.text = count.ToString();

        this.hu = where;
    }

    void Notice9Confirm()
    {
        this.hu();
        CloseNotice9panel();
    }

    void CloseNotice9panel()
    {
        Notice9Tween.onFinished = CloseNotice9panelCallback;

        Notice9Tween.Play(false);
        Notice9Tween.Reset();
    }

    void CloseNotice9panelCallback(UITweener tween)
    {
        Notice9Panel.SetActive(false);
        this.hu = null;
    }

    ///////////////////////////////////////////////////////////////////////////
    ////////////////////////  10.  聊天频道界面 /////////////////////////
    //////////////////////////////////////////////////////////////////////////
    public GameObject CustomServerPanel;
    public UITweener CustomServerTween;
    public GameObject CustomServerClosePanelButton;
    public GameObject CustomServerConfirmButton;
    public UIInput CustomServerInput;

    /// <summary>
    /// Puts the localized hint text into the label, so an untouched field still holds that hint
    /// when confirmed.
    /// </summary>
    public void PopCustomServerPanel()
    {
        CustomServerPanel.SetActive(true);

        if (CustomServerTween)
        {
            CustomServerTween.onFinished = null;
            CustomServerTween.Play(true);
            CustomServerTween.Reset();
        }

        CustomServerInput.selected = false;
        CustomServerInput.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);
        CustomServerInput.label.text = string.Empty;
        CustomServerInput.label.text = App.Inventory.LocalizedStrings.Instance.UnionChangeWordLimit;
    }

    void CustomServerConfirm()
    {
        // Treats the hint text the same as empty input: shows a notice and keeps the panel open
        // instead of sending.
        if (CustomServerInput.label.text == App.Inventory.LocalizedStrings.Instance.UnionChangeWordLimit ||
            CustomServerInput.label.text == string.Empty)
        {
            NoticeMsg.Ins.CallNoticeMsg1Prefab(App.Inventory.LocalizedStrings.Instance.SendEmptyContent, 0);
            return;
        }

        // The close tween starts first; the text is then filtered and written back to the label,
        // so the filtered text is what gets sent.
        CloseCustomServerpanel();

        CustomServerInput.label.text = App.Babies.TextFilter.Filter(CustomServerInput.label.text);

        BattleModel.ChatSender.SendChatMessage(CustomServerInput.label.text);
    }

    void CloseCustomServerpanel()
    {
        CustomServerTween.onFinished = CloseCustomServerCallback;

        CustomServerTween.Play(false);
        CustomServerTween.Reset();
    }

    void CloseCustomServerCallback(UITweener tween)
    {
        // Unlike panels 8 and 9, there is no pending action to clear here.
        CustomServerPanel.SetActive(false);
    }

    ///////////////////////////////////////////////////////////////////////////
    ////////////////////////  11.  聊天截图界面 /////////////////////////
    //////////////////////////////////////////////////////////////////////////
    public GameObject SharePicPanel;
    public UITweener SharePicTween;
    public GameObject SharePicButton;
    public GameObject ShareClosePicButton;
    public UIInput SharePicInput;
    public UITexture SharePicTex;
    public UIPanel FlashPanel;
    public BoxCollider FlashBox;

    private float timer;
    private bool show;
    string targetFileName;

    public void PopSharePicPanel()
    {
        PhotoPic();
    }

    /// <summary>
    /// Starts the flash: the collider turns on, the flash panel goes fully opaque and Update begins
    /// timing; the capture itself waits until the fade ends.
    /// </summary>
    void PhotoPic()
    {
        FlashBox.enabled = true;
        FlashPanel.alpha = 1;
        show = true;
        // Height is fixed at 500 and width follows the screen aspect, so a 1920x1080 screen gives
        // about 888.9 by 500.
        SharePicTex.transform.localScale = new Vector3(500 * Screen.width / (float)Screen.height, 500, SharePicTex.transform.localPosition.z);
    }

    IEnumerator Phototest()
    {
        // ReadPixels must run after the frame is rendered, so the capture waits for end of frame;
        // by then Update has set the flash alpha to 0.
        yield return new WaitForEndOfFrame();

        // Copies the whole screen into a new texture, encodes it as PNG and writes it to
        // targetFileName, then shows the same texture in the preview.
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
        texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);

        Color32[] currentFrame = texture.GetPixels32();

        texture.SetPixels32(currentFrame);

        texture.Apply();

        byte[] imagedata = texture.EncodeToPNG();

        Debug.Log(targetFileName);

        System.IO.File.WriteAllBytes(targetFileName, imagedata);

        SharePicTex.mainTexture = texture;

        texture = null;

        // The share panel opens only after the capture, so it is not part of the picture.
        SharePicPanel.SetActive(true);

        if (SharePicTween)
        {
            SharePicTween.onFinished = null;
            SharePicTween.Play(true);
            SharePicTween.Reset();
        }

        // The flash collider turns off and the caption input resets to the localized share hint.
        FlashBox.enabled = false;
        SharePicInput.selected = false;
        SharePicInput.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);
        SharePicInput.label.text = string.Empty;
        SharePicInput.label.text = App.Inventory.LocalizedStrings.Instance.MomoShare;
    }

    void SharePicConfirm()
    {
        // Only an empty label is rejected; the share hint set when opening passes this check and
        // is sent as the caption.
        if (SharePicInput.label.text == string.Empty)
        {
            NoticeMsg.Ins.CallNoticeMsg1Prefab(App.Inventory.LocalizedStrings.Instance.SendEmptyContent, 0);
            return;
        }

        CloseSharePic();

        // Any exception from filtering or sending shows a fixed notice; the panel is already
        // closing either way.
        try
        {
            SharePicInput.label.text = App.Babies.TextFilter.Filter(SharePicInput.label.text);

            BattleModel.ChatSender.SendPictureMessage(SharePicInput.label.text, string.Empty, targetFileName, string.Empty);
        }
        catch
        {
            NoticeMsg.Ins.CallNoticeMsg1Prefab("无法发送表情", 0);
        }
    }

    void CloseSharePic()
    {
        SharePicTween.onFinished = CloseSharePicCallback;

        SharePicTween.Play(false);
        SharePicTween.Reset();
    }

    void CloseSharePicCallback(UITweener tween)
    {
        StopCoroutine("Phototest");

        SharePicPanel.SetActive(false);
    }

    /// <summary>
    /// Runs the flash after PhotoPic: the timer counts up while show is set, alpha stays 1 until
    /// StayTime passes, then it fades linearly to 0 over FlashTime.
    /// </summary>
    void Update()
    {
        if (show)
        {
            timer += Time.deltaTime;

            if (timer > StayTime)
            {
                if (timer - StayTime <= FlashTime)
                {
                    // With the defaults, at timer 0.4 the ratio is (0.4 - 0.15) / 0.5 = 0.5, so
                    // alpha is 0.5.
                    float _sliderPos = (timer - StayTime) / FlashTime;

                    FlashPanel.alpha = Mathf.Lerp(1, 0, _sliderPos);
                }
                else
                {
                    // Once past StayTime plus FlashTime the flash ends, the timer and flag reset
                    // so the next PhotoPic starts fresh, and the capture coroutine starts.
                    FlashPanel.alpha = 0;
                    timer = 0;
                    show = false;

                    StartCoroutine(Phototest());
                }
            }
        }
    }
}
