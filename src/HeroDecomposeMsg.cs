/*
 * Shows a confirmation dialog for decomposing and reports the player's choice through a callback.
 * ShowDecomposePanel must run first: it stores the decompose kind and the callback, resets the
 * remember toggle and plays the opening tween. Start attaches click forwarders whose ids route
 * into CallFunc. Ids 0 and 1 close the panel and pass false or true to the callback. Ids 2 and 3
 * flip the remember toggle and save 1 or 0 under one of two PlayerPrefs keys, chosen by the stored
 * kind.
 */
using UnityEngine;
using App.GameFlags;
using Battle;
using Callbacks;

public class HeroDecomposeMsg : MonoBehaviour {
    /// <summary>
    /// Assigned in both Awake and Start; Ins exposes it read-only.
    /// </summary>
    private static HeroDecomposeMsg Instance;
    public static HeroDecomposeMsg Ins { get { return Instance; } }

    public GameObject DecomposePanel;

    public GameObject CloseButton;          //关闭按钮
    public GameObject DecomposeButton;      //分解按钮
    public GameObject ButtonOn;
    public GameObject ButtonOff;

    public UILabel Title;
    public UILabel SyText;
    public UILabel ButtonText;

    public UITweener TweenScale;

    /// <summary>
    /// Set on each open; it decides which preference key the remember toggle writes.
    /// </summary>
    DecomposeKind m_DecomposeType;
    /// <summary>
    /// Supplied by the opener and replaced on every open, so only the latest caller receives the
    /// answer.
    /// </summary>
    EnableHandler m_InvokeHero;
	// Use this for initialization
    void Awake()
    {
        Instance = this;
    }
	void Start () {
        Instance = this;
        btHeroDecomposeEvent closeBt = CloseButton.AddComponent<btHeroDecomposeEvent>();
        closeBt.nClickId = 0;
        closeBt.HeroDecomposeMsgLogic = this;

        // The root object also cancels with id 0, so a click on the dialog's own object closes it
        // like the close button.
        btHeroDecomposeEvent backBt = gameObject.AddComponent<btHeroDecomposeEvent>();
        backBt.nClickId = 0;
        backBt.HeroDecomposeMsgLogic = this;

        btHeroDecomposeEvent decomposeBt = DecomposeButton.AddComponent<btHeroDecomposeEvent>();
        decomposeBt.nClickId = 1;
        decomposeBt.HeroDecomposeMsgLogic = this;

        btHeroDecomposeEvent btOn = ButtonOn.AddComponent<btHeroDecomposeEvent>();
        btOn.nClickId = 2;
        btOn.HeroDecomposeMsgLogic = this;

        btHeroDecomposeEvent btOff = ButtonOff.AddComponent<btHeroDecomposeEvent>();
        btOff.nClickId = 3;
        btOff.HeroDecomposeMsgLogic = this;

        ButtonOn.SetActive(true);
        ButtonOff.SetActive(false);

        DecomposePanel.SetActive(false);    //一开始显示状态 可被修改
        // Both remember flags are rewritten to 0 each time the component starts, so a saved choice
        // lasts only until the next start.
        WriteSetup(0);
        WriteEquipSetup(0);
	}
	
	// Update is called once per frame
	void Update () {
	}
    public void CallFunc(int i)
    {
        SoundMag.Ins.Play("BUI4", false, PlayTrackKind.PT_Effect);

        //取消按钮
        if (i == 0)
        {
            HideDecomposePanel();
            // The callback fires at once, while the close tween is still running and the panel is
            // still active.
            m_InvokeHero(false);
        }
        //分解按钮
        else if (i == 1)
        {
            HideDecomposePanel();
            m_InvokeHero(true);
        }
        //记住按钮_点击状态
        else if (i == 2)
        {
            // ButtonOn shown means not remembered; clicking it swaps to ButtonOff and stores 1.
            ButtonOn.SetActive(false);
            ButtonOff.SetActive(true);
            // Any kind other than BabyDecompose writes the equipment key.
            if (m_DecomposeType == DecomposeKind.BabyDecompose)
            {
                WriteSetup(1);
            }
            else WriteEquipSetup(1);
        }
        //非记住按钮_点击状态
        else if (i == 3)
        {
            ButtonOn.SetActive(true);
            ButtonOff.SetActive(false);
            if (m_DecomposeType == DecomposeKind.BabyDecompose)
            {
                WriteSetup(0);
            }
            else WriteEquipSetup(0);
        }
    }
    void WriteSetup(int value)
    {
        PlayerPrefs.SetInt("ShowDecompose", value);
    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so an unset flag reads as not remembered.
    /// </summary>
    public int ReadSetup()
    {
        return PlayerPrefs.GetInt("ShowDecompose");
    }
    void WriteEquipSetup(int value)
    {
        PlayerPrefs.SetInt("ShowEquipDecompose", value);
    }
    public int ReadEquipSetup()
    {
        return PlayerPrefs.GetInt("ShowEquipDecompose");
    }
    public void SetText(string title, string syText, string buttonText)
    {
        Title.text = title;
        SyText.text = syText;
        ButtonText.text = buttonText;
    }
    public void ShowDecomposePanel(EnableHandler h0, DecomposeKind decomposeType)
    {
        // Only the visible toggle is reset here; the saved preference keeps whatever value was
        // last written.
        ButtonOn.SetActive(true);
        ButtonOff.SetActive(false);
        m_DecomposeType = decomposeType;
        DecomposePanel.SetActive(true);
        if (TweenScale != null)
        {
            TweenScale.onFinished = null;
            TweenScale.Play(true); //外框
            TweenScale.Reset();
        }
        m_InvokeHero = h0;
    }
    public void HideDecomposePanel()
    {
        if (TweenScale != null)
        {
            // The panel is deactivated later, in ClosePanelCallBack, once the tween finishes;
            // without a TweenScale it stays active.
            UIIndexPanelLogic.Ins.ClosePanelCallBack(TweenScale, new UITweener.TweenFinishedCallback(ClosePanelCallBack));
        }
    }
    void ClosePanelCallBack(UITweener tween)
    {
        DecomposePanel.SetActive(false);
    }
}
