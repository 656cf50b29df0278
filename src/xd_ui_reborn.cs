/*
 * Shows a revive prompt with a countdown, a cost label and a try-again button whose look and
 * collider follow whether the player can pay. Awake finds the child widgets by name and links the
 * two answer buttons back to this component. showResult must run after Awake: it fills the cost
 * labels, enables or grays the button, stores the callback and starts the countdown. Update then
 * counts down each frame. When time runs out it hides the object and calls the callback with 0.
 */
using UnityEngine;
using App.GameFlags;
using App.Inventory;

public class xd_ui_reborn : MonoBehaviour
{
    public delegate void RebornCallback(int result);
    /// <summary>
    /// Set by showResult; Update calls it with 0 when the countdown expires.
    /// </summary>
    public RebornCallback funcNotifyRs;

    public float autoChooseTime = 10;
    /// <summary>
    /// Seconds left in the countdown; showResult resets it to autoChooseTime and Update subtracts
    /// frame time from it.
    /// </summary>
    public float autoChooseAge;
    public UILabel labNeedZuan;
    public UILabel labTimeCount;
    public UILabel labMeZuan;
    public UISprite zuanshiIcon;
    UILabel Label_Minutes;
    UILabel Label_Seconds;
    UILabel labGJ;
    UISprite backSp;
    UIAtlas normalAtlas;
    BoxCollider tryBtn;
    /// <summary>
    /// Gates the countdown in Update; showResult sets it and expiry clears it, so the callback
    /// fires at most once per showResult.
    /// </summary>
    bool btnEnable = false;
    /// <summary>
    /// Last whole second written to labTimeCount, so the label is rewritten only when the floored
    /// value changes.
    /// </summary>
    int lastShowInt;
    UIAtlas grayAtlas;


    public static xd_ui_reborn getLogic(GameObject o)
    {
        return o.GetComponent<xd_ui_reborn>();
    }
    void Awake()
    {
        GameObject go = gameObject;
        GameObject temp;
        // GetComponentsInChildren also returns this object's own transform, and by default skips
        // inactive children, so widgets under inactive parents are not found.
        foreach (Transform var in go.transform.GetComponentsInChildren<Transform>())
        {
            temp = var.gameObject;
            switch (temp.name)
            {
                case "1BT_RebornY":
                    xd_ui_aswRebornBtn aswBtn1 = temp.GetComponent<xd_ui_aswRebornBtn>();
                    aswBtn1.lg_asw = this;
                    tryBtn = temp.GetComponent<BoxCollider>();
                    tryBtn.gameObject.SetActive(true);
                    Transform back = temp.transform.FindChild("BG_OK");
                    backSp = back.gameObject.GetComponent<UISprite>();
                    // The atlas recorded here is what enableTryAgainBtn restores when the button
                    // is re-enabled.
                    normalAtlas = backSp.atlas;
                    zuanshiIcon = temp.transform.FindChild("Cost/IMG_Gem").GetComponent<UISprite>();
                    break;
                case "2BT_Cancel":
                    xd_ui_aswRebornBtn aswBtn2 = temp.GetComponent<xd_ui_aswRebornBtn>();
                    aswBtn2.lg_asw = this;
                    break;
                case "LeftTime":
                    Transform tttf = temp.transform.FindChild("Panel_Time");
                    Label_Minutes = tttf.FindChild("Label_Minutes").GetComponent<UILabel>();
                    Label_Seconds = tttf.FindChild("Label_Seconds").GetComponent<UILabel>();
                    break;
                case "BG_DarklayerPanel":
                    break;
            }
        }
    }
    void Start()
    {

    }
    void Update()
    {
        if (!btnEnable) return;

        autoChooseAge -= Time.deltaTime;
        if (autoChooseAge <= 0f)
        {
            btnEnable = false;
            gameObject.SetActive(false);
            if (funcNotifyRs != null)
            {
                funcNotifyRs(0);
            }
        }
        else
        {
            // With autoChooseTime 10, the first frame leaves about 9.98, which floors to 9 and
            // matches the 9 set by showResult, so the label is not rewritten until 8.
            int leftTime = Mathf.FloorToInt(autoChooseAge);
            if (leftTime != lastShowInt)
            {
                lastShowInt = leftTime;
                labTimeCount.text = string.Empty + lastShowInt;

            }
        }
    }
    public void enableTryAgainBtn(bool tf)
    {
        // Disabling the BoxCollider stops the button from receiving clicks; the atlas swap only
        // changes how it looks.
        tryBtn.enabled = tf;
        if (!tf)
        {
            if (grayAtlas == null)
            {
                // Built once from the atlas current at the first disable and then reused.
                grayAtlas = lgAtlasMag.transGrayAtlas(backSp.atlas);
            }
            backSp.atlas = grayAtlas;
        }
        else
        {
            backSp.atlas = normalAtlas;
        }

    }
    public void showResult(RebornCallback notifyRs, string tip, string gj)
    {

        int zuanNeed = ChatService.Ins.GetRebornCost();

        labNeedZuan.text = string.Empty + zuanNeed;
        int itemCount = BackpackManager.Instance.CountSpecialItems();
        int need = BackpackManager.Instance.GetDefaultPageNumber();
        bool useItem = false;
        // The button can also be enabled by having enough special items. For example, 30 against a
        // cost of 50 still passes when itemCount 2 meets need 1.
        if (itemCount >= need)
        {
            useItem = true;
        }
        if (PlayerManager.Ins.theMe.diamond >= zuanNeed || useItem)
        {
            enableTryAgainBtn(true);
        }
        else
        {
            enableTryAgainBtn(false);
        }

        funcNotifyRs = notifyRs;
        autoChooseAge = autoChooseTime;
        btnEnable = true;
        lastShowInt = 9;
        labTimeCount.text = string.Empty + lastShowInt;

        // Shows the item count when items can pay, otherwise the diamond total; the icon below
        // switches between entries 6 and 2 in the same way.
        labMeZuan.text = string.Empty + (useItem ? itemCount : PlayerManager.Ins.theMe.diamond);
        zuanshiIcon.spriteName = Equipment.QualityConfig.CurrencyItem_Icon[useItem ? 6 : 2];






    }

}
