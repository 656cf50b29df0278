/*
 * Drives the cooldown display of one skill button. A press or goSkillUI starts a cooldown: it
 * resets the button's and the skill's ages, calls funcOnStart, then either shows the mask and
 * countdown label or finishes at once. While cooling, Update counts down, or mirrors the skill's
 * age when a skill is set, refreshing the label and mask progress. At zero it hides both and plays
 * the finish particle. Press and release also shrink and restore the parent.
 */
using UnityEngine;

public class xd_ui_CDBtn : MonoBehaviour {

	public delegate void SkillStartHandler();
	/// <summary>
	/// 获取技能按钮的脚本
	/// </summary>
	/// <returns>The logic.</returns>
	/// <param name="sbName">Skill button object.</param>
	public static xd_ui_CDBtn getLogic(GameObject sbName) {
		// The given object is the button root; the component lives on its Box_Skill0 child.
		return sbName.transform.FindChild("Box_Skill0").GetComponent<xd_ui_CDBtn>();
	}

	//********************************************************
	public float scaleDown;

	/// <summary>
	/// Parent x scale at Awake, restored on release.
	/// </summary>
	private float sizeBack;
	
	private UISprite icon;					//技能按钮的图标
	private UILabel label;					//技能按钮上的数字lable
	private RectMaskEffect rectMaskEffect;	//技能按钮的遮罩
	private GameObject FX;					//技能按钮的冷却好了的序列帧
	private ParticleSystem particleSystem;	//技能冷却完成的特效
	private ParticleSystem particleSystemRd;//技能按钮下的规则波纹
	
	/// <summary>
	/// coolingDown drives Update; skillState blocks new presses until onSkillOver clears it.
	/// </summary>
	private bool coolingDown;				//冷却计时中
	private bool skillState;				//技能被点击后的冷却状态
	/// <summary>
	/// Pairs each press with a release so that holding the button starts only one cooldown.
	/// </summary>
	private bool couldBtnPress = true;		//是否有效点击
	public float mCoolDownAge;				//有时候真正的技冷却时间
	/// <summary>
	/// 冷却时间（外部设置）
	/// </summary>
	public float coolDownTime = 1.0f;		//技能冷却时间
	public xdSkillBase skill;

	public SkillStartHandler funcOnStart;
	//********************************************************
	void Awake() {
		sizeBack = this.transform.parent.localScale.x;
		Transform leaTrans = this.transform.parent;
		this.rectMaskEffect = leaTrans.FindChild("myCDRectMaskEffect").
			gameObject.GetComponent<RectMaskEffect>();
		this.icon = leaTrans.Find("Panel_IMG/IMG_Skill0").gameObject.GetComponent<UISprite>();
		
		this.label = leaTrans.Find("Panel_Label/Label").gameObject.GetComponent<UILabel>();
		this.particleSystem = leaTrans.FindChild("CD_Finish_FX").gameObject.
			GetComponent<ParticleSystem>();
		
		this.particleSystemRd = particleSystem.transform.FindChild("CD_Finish_a")
			.GetComponent<ParticleSystem>();
		
		this.rectMaskEffect.gameObject.SetActive(false);
		this.label.gameObject.SetActive(false);
		
		Color bloomColor4 = new Color(0, 0, 0, 0.46f); //使用bloom插件 0000 with A117
		this.rectMaskEffect.gameObject.renderer.material.SetColor("_Color", bloomColor4);
	}

	public void setFxAlpha(float alpha) {
		if (this.rectMaskEffect.gameObject.activeInHierarchy) { //防止关叉报错，readyForDestroy后还会有updateSceneui
			Color rectColor = new Color(0, 0, 0, 0.46f);
			// The alpha scales the base 0.46, so an alpha of 0.5 gives 0.23.
			rectColor.a *= alpha;
			this.rectMaskEffect.gameObject.renderer.material.SetColor("_Color", rectColor);
		}
		Color ringColor = new Color(0.5f, 0.5f, 
		                            0.5f, 100.0f / 255.0f);
		ringColor.a *= alpha;
		this.particleSystemRd.gameObject.renderer.material.SetColor("_TintColor", ringColor);
	}
	//********************************************************
	public virtual void Start() {
	}
		
	public void setNumber(float currentTime) {
		// 将生成的整数转换为字符串，并赋值给按钮的Lable上
		int se = 0;
		// For example, 0.73 shows "0.7", 12.2 shows "13", exactly 60 shows "60", and 125 shows 125
		// / 60 = "2m".
		if (currentTime <= 1) {
			this.label.text = currentTime.ToString("0.0");
		} else if (currentTime > 60) {
			int memi = Mathf.CeilToInt(currentTime) / 60;
			this.label.text = string.Empty + memi + "m";
		} else {
			se = Mathf.CeilToInt(currentTime);
			this.label.text = string.Empty + se;
		}
	}

	//********************************************************
	void OnClick() {
	}
	
	public void OnPress(bool isPressed) {	//按下的时候添加遮罩，松开的时候就去掉遮罩
        if (isPressed) {	//按下状态
            // Presses during a cooldown are ignored until onSkillOver resets skillState.
            if(skillState)//CD结束判断
            { 
                return;
            }
            if(couldBtnPress)//是否可按判断
            {
                couldBtnPress = false;
                this.skillState = true;
                mCoolDownAge = this.coolDownTime;
                if (skill != null)
                {
                    // Resets the skill's own age, which Update reads while cooling.
                    skill.mCoolDownAge = skill.skillCoolDownTime;
                }
                if (funcOnStart != null)
                {
                    funcOnStart();
                }
                // A cooldown below 0.0001 finishes at once and plays the finish particle without
                // showing the mask.
                if (this.mCoolDownAge < 0.0001f)
                {	//cd结束
                    this.onSkillOver();
                }
                else
                {	//cd开始
                    this.onSkillShoot();
                }
                Vector3 cbScale = this.transform.parent.localScale;
                // Changes only x and y; z keeps its value.
                cbScale.x = this.scaleDown;
                cbScale.y = this.scaleDown;
                this.transform.parent.localScale = cbScale;
            }
            
        } else {
            if (!couldBtnPress)//是否可按判断
            {
                couldBtnPress = true;
                Vector3 cbScale = this.transform.parent.localScale;
                cbScale.x = this.sizeBack;
                cbScale.y = this.sizeBack;
                this.transform.parent.localScale = cbScale;

            }
        }
	}

    /// <summary>
    /// Starts a cooldown like a press does, but without checking skillState or couldBtnPress and
    /// without scaling the button.
    /// </summary>
    public void goSkillUI() {
        this.skillState = true;
        mCoolDownAge = this.coolDownTime;
        if (skill != null)
        {
            skill.mCoolDownAge = skill.skillCoolDownTime;
        }
        if (funcOnStart != null)
        {
            funcOnStart();
        }
        if (this.mCoolDownAge < 0.0001f)
        {	//cd结束
            this.onSkillOver();
        }
        else
        {	//cd开始
            this.onSkillShoot();
        }
    }

	void OnDrag(Vector2 dragMontion) {
	}
	
	void onSkillShoot() {	//开始cd
		if (!this.label.gameObject.activeInHierarchy) {
			this.label.gameObject.SetActive(true);
		}
		if (!this.rectMaskEffect.gameObject.activeInHierarchy) {
			this.rectMaskEffect.gameObject.SetActive(true);
		}
		setNumber(mCoolDownAge);
		
		this.rectMaskEffect.gameObject.SetActive(true); // 遮罩设置为活动状态
		this.rectMaskEffect.StartEffect(mCoolDownAge);
		this.coolingDown = true;
	}

	void onSkillOver() {	//cd结束
		this.rectMaskEffect.clearStart();
		this.rectMaskEffect.gameObject.SetActive(false);
		this.particleSystem.Stop();
		this.particleSystem.Play();
		if (this.label.gameObject.activeInHierarchy) {
			this.label.gameObject.SetActive(false);
		}
		this.coolingDown = false;
		this.skillState = false;
	}
	
	void Update () {
		// 如果冷却状态为true(正在冷却)，那么进入如下程序
		if (this.coolingDown) {
			// With a skill attached, the age comes from the skill rather than this countdown.
			if (this.skill != null){ //用于在选中站今后冷却结束动画的正确表现
				this.mCoolDownAge = skill.mCoolDownAge;
			}else{
				this.mCoolDownAge -= Time.deltaTime;
			}
			setNumber(mCoolDownAge);
			if (this.mCoolDownAge <= 0) {		//cd结束
				onSkillOver();
			} else {	//cd中
				// A cooldown of 10 with 4 left gives 0.6; a cooldown at or below 0.001 gives 0
				// instead of dividing by it.
				float ratio = (1 - this.mCoolDownAge / this.coolDownTime);
				this.rectMaskEffect.setCDPre((this.coolDownTime <= 0.001f) ? 0 : ratio);
			}
		}
	}
}
