/*
 * Runs the quantity dialog used to sell or use part of a stack. SetSellMaxCount opens the panel
 * with the stack size, unit price and mode. The slider and the add and reduce buttons then keep
 * the chosen count between 1 and that size and refresh the total. Start attaches a
 * btSellInventoryEvent to each button, and clicks reach CallFunc by id: 0 close, 1 confirm, 2 add,
 * 3 reduce. Close and confirm play the shrink tween and pass (confirmed, count) to the handler
 * from SetSellCallback, so that handler has to be registered before either click.
 */
using System;
using App.Inventory;
using Battle;
using Callbacks;
using UnityEngine;

public class UISellInventoryMag : MonoBehaviour
{
    public bool IsGrayPanel = true;

    public GameObject SellPanel;
    public GameObject CloseButton;
    public GameObject AddButton;
    public GameObject ReduceButton;
    public GameObject SellButton;
    public GameObject PanelGrayer;
    public GameObject SelNum;
    public GameObject Sum;

    public UISlider SellCount;
    public UILabel ShowSellCount;
    public UILabel ShowSellTotalPrice;
    public UILabel Title;

    /// <summary>
    /// Set in Awake and again in Start, and cleared in OnDestroy, so Instance is null before the
    /// component wakes and after it is destroyed.
    /// </summary>
    private static UISellInventoryMag m_instance;

    private int NowSellCount = 1;

    private float NowSellMaxCount = 0;
    private StateChangeHandler SellCallback;
    private int dwSingleSellPrice;

    private int dwTotalSellPrice;

    private bool bIsSell;

    public static UISellInventoryMag Instance
    {
        get { return m_instance; }
    }

    public void OnDestroy()
    {
        m_instance = null;
    }

    void Awake()
    {
        m_instance = this;
    }

    private void Start()
    {
        m_instance = this;

        var btBack = CloseButton.AddComponent<btSellInventoryEvent>();
        btBack.nClickId = 0;
        btBack.SellLogic = this;

        // The panel's own GameObject also gets id 0, so clicking it closes the dialog like the
        // close button.
        var btSelf = gameObject.AddComponent<btSellInventoryEvent>();
        btSelf.nClickId = 0;
        btSelf.SellLogic = this;

        var btConfirm = SellButton.AddComponent<btSellInventoryEvent>();
        btConfirm.nClickId = 1;
        btConfirm.SellLogic = this;

        var btAdd = AddButton.AddComponent<btSellInventoryEvent>();
        btAdd.nClickId = 2;
        btAdd.SellLogic = this;

        var btReduce = ReduceButton.AddComponent<btSellInventoryEvent>();
        btReduce.nClickId = 3;
        btReduce.SellLogic = this;

        SellCount.sliderValue = 1.0f;
        NowSellCount = 0;
        SellCount.onValueChange = OnValueChange;
        SellPanel.SetActive(false);
    }

    /// <summary>
    /// Maps the slider's 0–1 value to a count by multiplying by the maximum and rounding; for
    /// example, a max of 5 and a value of 0.5 give 2.5, which rounds to 2. A result below 1 is
    /// raised to 1, and the slider moves to 1/max, its position for a single item.
    /// </summary>
    public void OnValueChange(float value)
    {
        NowSellCount = Convert.ToInt32((value)*NowSellMaxCount);
        if (NowSellCount < 1)
        {
            NowSellCount = 1;
            SellCount.sliderValue = (NowSellMaxCount - (NowSellMaxCount - 1))/NowSellMaxCount;
        }
        ShowSellCount.text = NowSellCount.ToString();
        dwTotalSellPrice = NowSellCount*dwSingleSellPrice;
        ShowSellTotalPrice.text = dwTotalSellPrice.ToString();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Opens with the whole stack preselected: the slider is at 1.0, the count and maximum equal
    /// count, and the total is count times sellValue, so 8 items at 25 give 200. bIsSell picks the
    /// sell or use title and shows the total only when selling.
    /// </summary>
    public void SetSellMaxCount(int count, int sellValue,bool bIsSell)
    {
        this.bIsSell = bIsSell;
        SellPanel.SetActive(true);
        var scale = SellPanel
             .transform.FindChild("Panel_Scale")
             .GetComponent<TweenScale>();
        scale.Play(true);
        scale.Reset();
        scale.onFinished = null;

        if (bIsSell)
        {
            Title.text = LocalizedStrings.Instance.Bag_Sell;
            Sum.SetActive(true);
            SelNum.transform.localPosition = new Vector3(-218.3823f, 75.57715f, 0);
        }
        else
        {
            Title.text = LocalizedStrings.Instance.Bag_Use;
            Sum.SetActive(false);
            SelNum.transform.localPosition = new Vector3(-63.64962f, 75.57715f, 0);
        }
        

        SellCount.sliderValue = 1.0f;
        NowSellCount = count;

        NowSellMaxCount = count;
        ShowSellCount.text = NowSellCount.ToString();

        dwSingleSellPrice = sellValue;
        dwTotalSellPrice = count*dwSingleSellPrice;
        ShowSellTotalPrice.text = dwTotalSellPrice.ToString();

        // The gray backdrop appears only when IsGrayPanel is set; ClosePanelCallback hides it
        // either way.
        if (IsGrayPanel)
        {
            PanelGrayer.SetActive(true);
        }
    }

    public void SetSellCallback(StateChangeHandler callback)
    {
        SellCallback = callback;
    }

    /// <summary>
    /// Any id other than 0 to 3 does nothing.
    /// </summary>
    public void CallFunc(int funcType)
    {
        if (funcType == 0)
        {
            SoundMag.Ins.Play("DUI19", false, PlayTrackKind.PT_Effect);
            var scale = SellPanel.transform.FindChild("Panel_Scale")
                 .GetComponent<TweenScale>();
            scale.Play(false);
            scale.Reset();
            scale.onFinished = ClosePanelCallback;
            // Reports the current count even on cancel; the handler tells the cases apart by the
            // false flag.
            SellCallback(false, NowSellCount);
        }

        if (funcType == 1)
        {
            SoundMag.Ins.Play("DUI4",false,PlayTrackKind.PT_Effect);
            var scale = SellPanel.transform.FindChild("Panel_Scale")
                 .GetComponent<TweenScale>();
            scale.Play(false);
            scale.Reset();
            scale.onFinished = ClosePanelCallback;
            SellCallback(true, NowSellCount);
        }

        if (funcType == 2)
        {
            SoundMag.Ins.Play("DUI19", false, PlayTrackKind.PT_Effect);
            // Stops at the maximum. The slider becomes count over maximum as a float division, so
            // 3 of 5 gives 0.6.
            if (NowSellCount < NowSellMaxCount)
            {
                NowSellCount += 1;

                SellCount.sliderValue = NowSellCount/NowSellMaxCount;
                ShowSellCount.text = NowSellCount.ToString();

                dwTotalSellPrice = NowSellCount*dwSingleSellPrice;
                ShowSellTotalPrice.text = dwTotalSellPrice.ToString();
            }
        }

        if (funcType == 3)
        {
            SoundMag.Ins.Play("DUI19", false, PlayTrackKind.PT_Effect);
            // Stops at 1, the same floor that OnValueChange keeps.
            if (NowSellCount > 1)
            {
                NowSellCount -= 1;

                SellCount.sliderValue = NowSellCount/NowSellMaxCount;
                ShowSellCount.text = NowSellCount.ToString();

                dwTotalSellPrice = NowSellCount*dwSingleSellPrice;
                ShowSellTotalPrice.text = dwTotalSellPrice.ToString();
            }
        }
    }

    /// <summary>
    /// Runs when the closing tween ends, so the panel stays visible while it shrinks.
    /// </summary>
    private void ClosePanelCallback(
         UITweener tween)
    {
        SellPanel.SetActive(false);
        PanelGrayer.SetActive(false);
    }
}
