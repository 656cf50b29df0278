/*
 * Fills a character information panel from a HeroData. It shows name, stars and soul progress,
 * race, combat value, level and experience, a short stat block and a detailed stat sheet. Start
 * wires four buttons through added UIButtonMessage components and calls updateInfo unless a
 * SetShow method already did, then registers the panel with PlayerInfoManager. The SetShow methods
 * store the role to show and redraw. The detail panel opens and closes by tween, and is hidden
 * only when the closing tween finishes.
 */
using UnityEngine;

public class theMeInfo : MonoBehaviour
{
    #region define

    public UILabel theMe_name;                          //玩家名字
    public UILabel simple_lvl;                          //玩家等级
    public UISlider simple_exp_slider;  				//玩家经验条

    public UILabel simple_attack;       				//玩家攻击力
    public UILabel simple_life;         				//玩家生命值
    public UILabel simple_magic_defanse;				//玩家魔防
    public UILabel simple_phy_defanse;  				//玩家物防
    public UILabel simple_magic_value;  				//玩家魔力
    public UILabel simple_magic_attack; 				//玩家魔攻

    public UISlicedSprite sim_role_type_bk;

    //详细属性信息描述
    public UILabel det_attack_speed;   				    //玩家攻速
    public UILabel det_life_regain;    				    //玩家生命回复
    public UILabel det_move_speed;                      //玩家移动速度
    public UILabel det_phy_defanse_strike; 			    //玩家物防穿透
    public UILabel det_magic_defanse_strike;			//玩家魔防穿透
    public UILabel det_critical_per;					//玩家暴击率
    public UILabel det_void_per;						//玩家闪避率
    public UILabel det_critical_hurt;					//玩家暴击伤害
    public UILabel det_life_get;						//玩家攻击回血
    public UILabel det_Toughness_level;				    //玩家韧性
    public UILabel det_strength,
        det_agile,
        det_wit,
        det_Stamina;					//玩家力量、敏捷、智力、耐力
    public UILabel det_CDReduce;						//技能冷却缩减
    public UILabel det_realDefanse;


    public UILabel exp_cur;							    //当前玩家经验情况

    //详细属性介绍
    public UISprite sprite_role_type;					//职业
    public UILabel role_race;							//种族
    public UILabel role_Job;
    public UILabel role_job_Descripe;						//职业解说
    public UILabel role_Bg_Descripe;						//背景解说
    public UILabel role_Star_modify;

    public UIScrollBar JudegeBar;

    //控制详细属性的伸展状态
    public GameObject DetialFather;
    public GameObject DetialPanel;
    public GameObject DetialButton;

    public GameObject DetialQuit;
    public UITweener DetialTween;

    /// <summary>
    /// Extra vertical gap used in updateInfo when stacking the detail block and background text
    /// under the job description.
    /// </summary>
    public float MidDistence;




    /// <summary>
    /// These button components are created in Start when absent. Each sends a method name to this
    /// object on click.
    /// </summary>
    UIButtonMessage Btn_DetialPanel;				//唤出类属性描述Button

    UIButtonMessage Btn_QuitDetialPanel;			//退出类属性描述Button
    UIButtonMessage Btn_QuitDetialPanel2;			//类属性描述Panel，整块区域

    //神将界面
    public GameObject[] Stars;						//星级表示记号
    public UILabel SoulNum;							//魂数量
    public UILabel Race;							//种族
    public UILabel CombatValue;						//战斗力
    public UISprite Character;						//性格
    public GameObject SoulLevel;						//魂Level				
    public UISlider SoulBar;							//魂槽
    public GameObject Up_StartButton;					//升星按键
    public GameObject Go_Dungeon;

    UIButtonMessage Btn_Go_DunGeon;				       //获取魂按键

    /// <summary>
    /// Recorded by the SetShow methods along with ShowInfoBase.
    /// </summary>
    public Interface.RoleSide ShowType = Interface.RoleSide.RolePlayer;				        //自己的属性

    /// <summary>
    /// The role to display; while it is null, updateInfo draws nothing.
    /// </summary>
    public App.Babies.HeroData ShowInfoBase = null;
    #endregion

    /// <summary>
    /// Set by either SetShow method, so Start does not redraw a panel that was already filled
    /// before it ran.
    /// </summary>
    private bool isInited = false;

    //玩家职业标志图片索引
    public static string[] hero_type_spirite = { "", "UI_Icon_Character_Str",
                                                "UI_Icon_Character_Int", 
                                                "UI_Icon_Character_Arc",
                                                "UI_Icon_Character_Ass",
                                                "UI_Icon_Character_Def" ,
                                                "UI_Icon_Character_Sup" };

	/// <summary>
	/// 初始化显示我的信息
	/// </summary>
	void Start ()
    {
        //属性描述管理
        if (Btn_DetialPanel == null)
        {
            // A component is added only when none is held. Trigger, method name and target are
            // reapplied each time.
            Btn_DetialPanel = DetialButton.AddComponent<UIButtonMessage>();
        }
        Btn_DetialPanel.trigger = UIButtonMessage.Trigger.OnClick;
        Btn_DetialPanel.functionName = "PopDetialPanel";
        Btn_DetialPanel.target = this.gameObject;


        if (Btn_QuitDetialPanel == null)
        {
            Btn_QuitDetialPanel = DetialQuit.AddComponent<UIButtonMessage>();
        }
        Btn_QuitDetialPanel.trigger = UIButtonMessage.Trigger.OnClick;
        Btn_QuitDetialPanel.functionName = "CloseDetialPanel";
        Btn_QuitDetialPanel.target = this.gameObject;


        if (Btn_QuitDetialPanel2 == null)
        {
            // Clicking anywhere on the detail panel also closes it, alongside the dedicated quit
            // button.
            Btn_QuitDetialPanel2 = DetialPanel.AddComponent<UIButtonMessage>();
        }
        Btn_QuitDetialPanel2.trigger = UIButtonMessage.Trigger.OnClick;
        Btn_QuitDetialPanel2.functionName = "CloseDetialPanel";
        Btn_QuitDetialPanel2.target = this.gameObject;

        //神将界面获取魂管理

        if (Btn_Go_DunGeon == null)
        {
            // The dungeon button sends Go_DunGeon to this object on click.
            Btn_Go_DunGeon = Go_Dungeon.AddComponent<UIButtonMessage>();
        }
        Btn_Go_DunGeon.trigger = UIButtonMessage.Trigger.OnClick;
        Btn_Go_DunGeon.functionName = "Go_DunGeon";
        Btn_Go_DunGeon.target = this.gameObject;


        if (!isInited)
        {                     
            updateInfo();
        }
        // Registers this panel with PlayerInfoManager after the first draw attempt.
        Interface.PlayerInfoManager.Instance.SetInfo(this);
    }

    public void SetShowPlayerInfo()
    {
        ShowType = Interface.RoleSide.RolePlayer;
        // Shows the local player; updateInfo then reads PlayerManager.theMe directly.
        ShowInfoBase = App.GameFlags.PlayerManager.Ins.theMe;
        isInited = true;
        updateInfo();
    }
    public void SetShowThisRoleInfo(Interface.RoleSide type, App.Babies.HeroData roleInfo)
    {
        ShowType = type;
        ShowInfoBase = roleInfo;
        isInited = true;
        updateInfo();
    }
    /// <summary>
    /// 处理玩家职业标志图片
    /// </summary>
    /// <param name="getInfo"></param>
    private void _doRoleType(App.Babies.HeroData getInfo)
    {       string SpriteName = hero_type_spirite[getInfo.prop.hero_career];
            // hero_career indexes hero_type_spirite. 0 maps to an empty name and 1 to 6 map to
            // icons in the UI_Icon_Character atlas.
            UIAtlas targetAtlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Character");
            sprite_role_type.atlas = targetAtlas;
            sprite_role_type.spriteName = SpriteName;
    }

    /// <summary>
    /// 把面板信息交给UI处理
    /// </summary>
    private void updatePropToUI(App.Babies.HeroData info)
    {
    }

    public void updateInfo()
    {
        // With no local player nothing is drawn, even when another role was supplied.
        if (App.GameFlags.PlayerManager.Ins.theMe == null) return;

        App.Babies.HeroData theData;
        if (ShowInfoBase != null)
        {
            // A target with the local player's real_id is replaced by PlayerManager's own object
            // for display.
            if (ShowInfoBase.prop.real_id == App.GameFlags.PlayerManager.Ins.theMe.prop.real_id)
            {
                theData = App.GameFlags.PlayerManager.Ins.theMe;
            }
            else
            {
                if (ShowInfoBase == null)
                {
                    Debug.Log("updateInfo() ERROR ShowInfoBase==null");
                    return;
                }
                theData = ShowInfoBase;
            }
        }
        else return;

        if (theMe_name)
		{
            // The colour comes from UI_QualityFrontColor at quality minus one, so quality must be
            // at least 1. A positive qualityLvl adds a suffix: quality 2 with qualityLvl 3 gives
            // the second colour, the nickname and +3.
            if (theData.qualityLvl > 0)
            {
                theMe_name.text = App.Inventory.LocalizedStrings.Instance.UI_QualityFrontColor[theData.prop.quality - 1] + theData.nickName + (theData.qualityLvl > 0 ? ("+" + theData.qualityLvl.ToString()) : "");
            }
            else
            {
                theMe_name.text = App.Inventory.LocalizedStrings.Instance.UI_QualityFrontColor[theData.prop.quality - 1] + theData.nickName;
            }
        }
			
		updatePropToUI(theData);

        //神将界面
        //星级
        SetStar(theData.star);
        //魂经验名字
        if (!theData.IsStarUpToMax())
        {
            // Below max star, the bar shows soul over the amount needed: 30 of 120 gives 0.25 and
            // the text 30/120. At max, the bar is full and StarMax is shown.
            SetSoulBar_StarUpButton(theData.soul, theData.GetNeedSoulNumToUp(), theData.IsStarUpToMax());
            SoulNum.text = theData.soul.ToString() + "/" + theData.GetNeedSoulNumToUp().ToString();
        }
        else
        {
            SetSoulBar_StarUpButton(theData.soul, 0, theData.IsStarUpToMax());
            SoulNum.text = App.Inventory.LocalizedStrings.Instance.StarMax;
        }
        
        //种族
        Race.text = "(" + App.Inventory.LocalizedStrings.Instance.UI_RoleRace_to_des[theData.prop.race] + ")";
        //性格映射
        Character.spriteName = Equipment.QualityConfig.hero_type_spirite[theData.prop.hero_career];

        //战斗力
        if (theData == App.GameFlags.PlayerManager.Ins.theMe)
        {
            // Here theData is the same object as PlayerManager's theMe, so both branches compute
            // from the same data.
            CombatValue.text = App.GameFlags.PlayerManager.Ins.theMe.GetCombatValue().ToString();
        }
        else
        {
            CombatValue.text = theData.GetCombatValue().ToString();
        }
        
        //简明属性显示（标题上的）
        int needExpNum = Attributes.RoleConfigStore.Instance.GetLevelExp(theData.lvl);
        int curExpNum = theData.exp;
        // Experience fraction for the level bar, e.g. 250 of 1000 needed gives 0.25.
        float lastInput = (float)curExpNum / (float)needExpNum;

        simple_lvl.text = "Lv." + theData.lvl.ToString();
        // Casting truncates stats to whole numbers, e.g. 123.9 shows as 123.
        simple_attack.text = ((int)theData.prop.normalAttack).ToString();
        simple_life.text = ((int)theData.prop.life).ToString();
        simple_magic_defanse.text = ((int)theData.prop.magicDefense).ToString();
        simple_phy_defanse.text = ((int)theData.prop.phyDefense).ToString();
        simple_magic_value.text = ((int)theData.prop.magic).ToString();
        simple_magic_attack.text = ((int)theData.prop.skillAttack).ToString();
        simple_exp_slider.sliderValue = lastInput;

        //////////////////
        //详细属性描述，
        det_attack_speed.text = ((int)theData.prop.attackSpeed).ToString();
        // Format f0 rounds to a whole number instead of truncating like the casts above.
        det_life_regain.text = theData.prop.lifeRec.ToString("f0");
        det_move_speed.text = theData.prop.moveSpeed.ToString();
        det_phy_defanse_strike.text = theData.prop.phyDefense_strike.ToString("f0");
        det_magic_defanse_strike.text = theData.prop.magicDefense_strike.ToString("f0");

        // A negative critical chance is clamped to zero on the data itself, so the stored value
        // changes. Dodge below is clamped only in a local copy.
        if (theData.prop.critProb < 0) theData.prop.critProb = 0f;
        det_critical_per.text = theData.prop.critProb.ToString("F0");

        float Void = theData.prop.dodgeProb;
        if (Void < 0) Void = 0;
        det_void_per.text = Void.ToString("f0");

        det_critical_hurt.text = theData.prop.critValue.ToString();
        
        //力量、耐力、敏捷、智力
        det_strength.text = theData.prop.fStrength.ToString("f0");
        det_agile.text = theData.prop.fAgile.ToString("f0");
        det_wit.text = theData.prop.fWit.ToString("f0");
        det_Stamina.text = theData.prop.fStamina.ToString("f0");

        //攻击吸血
        det_life_get.text = theData.prop.lifeGet.ToString("f0") + "/" + App.Inventory.LocalizedStrings.Instance.UI_Skill_miao;

        det_Toughness_level.text = theData.prop.teancity.ToString("f0");

        int needExpNum1 = Attributes.RoleConfigStore.Instance.GetLevelExp(theData.lvl);
        exp_cur.text = theData.exp.ToString() + "/" + needExpNum1.ToString();

        // Like critProb, CDReduce is clamped on the data itself.
        if (theData.prop.CDReduce < 0) theData.prop.CDReduce = 0f;
        det_CDReduce.text = theData.prop.CDReduce.ToString("f0");

        det_realDefanse.text = theData.prop.attackRange.ToString();

        //////////////////
        //属性基本状态
        _doRoleType(theData);
        int temp = theData.prop.race;
        role_race.text = App.Inventory.LocalizedStrings.Instance.UI_RoleRace_to_des[temp];
        int jobTemp = theData.prop.hero_career;
        role_Job.text = App.Inventory.LocalizedStrings.Instance.UI_RoleJob_to_des[jobTemp];
        role_job_Descripe.text = theData.prop.describe;
        // Drawn height of the job description is its relative height times its y scale. The detail
        // block goes that far plus MidDistence plus 100 below it: description at y 0, height 80
        // and MidDistence 20 give -200.
        float height1 = role_job_Descripe.relativeSize.y * role_job_Descripe.transform.localScale.y;
        DetialFather.transform.localPosition = new Vector3(DetialFather.transform.localPosition.x, role_job_Descripe.transform.localPosition.y - height1 - MidDistence - 100.0f, DetialFather.transform.localPosition.z);

        role_Bg_Descripe.text = theData.prop.BGdescribe;
        // Background text sits 210 plus MidDistence below the detail block, e.g. -200 and 20 give
        // -430.
        role_Bg_Descripe.transform.localPosition = new Vector3(role_Bg_Descripe.transform.localPosition.x,
            DetialFather.transform.localPosition.y - 210.0f - MidDistence,
            role_Bg_Descripe.transform.localPosition.z);

        // The star modifier from the star table entry is shown as a whole-number percentage.
        App.Babies.StarLevel sampleStar = App.Babies.StarUpgradeTable.Instance.FindStarLevel(theData.star);
        role_Star_modify.text = sampleStar.modfiy.ToString("f0") + "%";
        // Resets the scroll bar to 0 on every redraw.
        JudegeBar.scrollValue = 0f;
    }

    /// <summary>
    /// 显示星级
    /// </summary>
    /// <param name="starNum"></param>
    private void SetStar(int starNum)
    {
        // All stars are greyed first, then the first starNum turn yellow, e.g. 3 of 5. starNum
        // must not exceed Stars.Length.
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].GetComponent<UISprite>().spriteName = App.Inventory.LocalizedStrings.Instance.StarGray;            
        }
        for (int i = 0; i < starNum; i++)
        {
            Stars[i].GetComponent<UISprite>().spriteName = App.Inventory.LocalizedStrings.Instance.StarYellow;
        }
    }
    /// <summary>
    /// 显示魂level与星级升级按钮的显示
    /// </summary>
	private void SetSoulBar_StarUpButton(int soul,int needsoul,bool isMax)
    {
        // Below max, the bar shows the soul fraction and the level object is activated. At max,
        // the bar is set to 1 and the level object's active state is left unchanged.
        if (!isMax)
        {
            SoulLevel.SetActive(true);
            SoulBar.sliderValue = (float)((float)soul / (float)needsoul);  //改变魂的大小
        }
        else   //如果是满级就是100%值
        {
            SoulBar.sliderValue = 1f;
        }

    }


	/// <summary>
	/// 显示属性描述的主面板
	/// </summary>
    void PopDetialPanel()
    {
        SoundMag.Ins.Play("AUI4", false, Battle.PlayTrackKind.PT_Effect);
        DetialPanel.SetActive(true);
        if (DetialTween)
        {
            // Plays forward and resets. Clearing any close callback left from an earlier close
            // keeps this open from hiding the panel when it finishes.
            DetialTween.Play(true);
            DetialTween.Reset();
            DetialTween.onFinished = null;
        }
    }
	/// <summary>
	/// 不显示属性描述主面板
	/// </summary>
    void CloseDetialPanel()
    {
        // The panel is hidden only through the tween's finish callback, so closing needs
        // DetialTween assigned.
        if (DetialTween)
        {
            DetialTween.Play(false);
            DetialTween.Reset();
            DetialTween.onFinished = ClosePanelCallback;
        }
    }

    /// <summary>
    /// Runs when the reverse tween finishes and hides the detail panel.
    /// </summary>
    void ClosePanelCallback(UITweener obj)
    {
        DetialPanel.SetActive(false);
    }

}
