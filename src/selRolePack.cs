/*
 * Drives the role-selection screen as a scene singleton. Awake parses three idle animation sets,
 * and Start caches the job buttons' label texts. doSelRole looks up the job's RoleCreateConfig,
 * fills the description labels, highlights the chosen button and swaps the preview model.
 * createModel returns any previous model to the asset pool before loading the new one, so one
 * preview exists at a time. destroySel tears it down, and re_login_game clears curJob so the next
 * selection rebuilds.
 */
using UnityEngine;

public class selRolePack : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; selRoleEvent checks it before use.
	/// </summary>
	public static selRolePack Ins = null;

	//选人界面
	public GameObject role_fighter;
	/// <summary>
	/// The preview instance currently shown. Its pooled resource name is kept in curResor for
	/// recycling.
	/// </summary>
	public GameObject obj_curObj;
	
	
	public UIInput avatar_name;
	public GameObject label_role_type;
	public GameObject label_role_detail_1;
	public GameObject label_role_detail_2;
	public GameObject bt_fighter;
	public GameObject bt_wizard;
	public GameObject bt_shooter;
	

	public UISprite sprite_role_type;   //玩家职业标志图片
	public Attributes.JobKind curJob;

	/// <summary>
	/// //初始化模型改变脚本
	/// </summary>
	public GameObject[] active_fighter;


	/// <summary>
	/// 待机初始化动画
	/// </summary>
	public Game.Core.AnimPlayData satQun = null;
	/// <summary>
	/// Each array is parsed in Awake into its matching satQun set. createModel picks the set by the
	/// model's path.
	/// </summary>
	public string[] playInfo = new string[20];
	public Game.Core.AnimPlayData satQun2 = null;
	public string[] playInfo2 = new string[20];
	public Game.Core.AnimPlayData satQun3 = null;
	public string[] playInfo3 = new string[20];

	/// <summary>
	/// Original button texts, restored before the selected button is recoloured.
	/// </summary>
	string baseText1 = string.Empty;
	string baseText2 = string.Empty;
	string baseText3 = string.Empty;
	string curResor = string.Empty;
	UILabel label11 = null;
	UILabel label22 = null;
	UILabel label33 = null;
	/// <summary>
	/// 玩家职业标志图片索引
	/// </summary>
	public static string[] hero_type_spirite = new string[]{ "", "UI_Icon_Character_Str", 
		"UI_Icon_Character_Int", 
		"UI_Icon_Character_Arc", 
		"UI_Icon_Character_Ass", 
		"UI_Icon_Character_Def",
		"UI_Icon_Character_Sup"
	};

	/// <summary>
	/// 初始化待机动画数据
	/// </summary>
	void Awake()
	{	
		Ins = this;
		satQun = Game.Core.AnimPlayData.Parse(playInfo);
		satQun.minTime = satQun.maxTime = 4.0f;

		satQun2 = Game.Core.AnimPlayData.Parse(playInfo2);
		satQun2.minTime = satQun2.maxTime = 4.0f;

		satQun3 = Game.Core.AnimPlayData.Parse(playInfo3);
		satQun3.minTime = satQun3.maxTime = 4.0f;

	}
	/// <summary>
	/// 缓存职业按钮的文字
	/// </summary>
	void Start()
	{
		// Labels are cached only if all three buttons have a Label child. Otherwise highlighting
		// in doSelRole is skipped.
		if (bt_fighter.transform.FindChild("Label") != null
			&& bt_wizard.transform.FindChild("Label") != null
			&& bt_shooter.transform.FindChild("Label") != null)
		{

			label11 = bt_fighter.transform.FindChild("Label").GetComponent<UILabel>();
			label22 = bt_wizard.transform.FindChild("Label").GetComponent<UILabel>();
			label33 = bt_shooter.transform.FindChild("Label").GetComponent<UILabel>();
		
			baseText1 = label11.text;
			baseText2 = label22.text;
			baseText3 = label33.text;

		}

	}

	/// <summary>
	/// 销毁实例
	/// </summary>
	void OnDestroy()
	{
		Ins = null;
	}

	/// <summary>
	/// 重新登录时重置当前职业
	/// </summary>
	public void re_login_game()
	{ 
		// JI_none differs from every real job, so the next doSelRole call is not short-circuited.
		curJob = Attributes.JobKind.JI_none;
	}

	//切换标记
	private void _doRoleType(Attributes.JobKind RoleType)
	{
		// The job's enum value indexes both hero_type_spirite and active_fighter, so both must
		// follow job order. Index 0 is an empty sprite name.
		int i = (int)RoleType;
		//切换对应模型
		string SpriteName = hero_type_spirite[i];
		sprite_role_type.spriteName = SpriteName;

		for (int j = 0; j < active_fighter.Length; j++)
		{
			if (active_fighter[j] != null) active_fighter[j].SetActive(false);
		}
		active_fighter[i].SetActive(true);

	}
	public void initSel()
	{
		role_fighter.SetActive(true);
	}
	GameObject createModel(string roleFbx,string WeaponFbx, GameObject parentGameObject)
	{
		//判断是否存在前一个角色，若存在前一角色摧毁，加载本身
		if (obj_curObj != null)
		{
			// The previous preview is reactivated, told to destroy its logic, and returned to the
			// pool under its resource name.
			obj_curObj.SetActive(true);
			obj_curObj.transform.Find("lbi").SendMessage("DestroySelf");
			App.Inventory.AssetPool.myInst.Recycle(curResor, obj_curObj);
			obj_curObj = null;
			curResor = null;
		}

		//返回加载完成后角色模型的tranform

		GameObject srcObj = App.Inventory.AssetPool.myInst.LoadAsset("/ResourcesBundles/Role/", roleFbx, false);

		if (srcObj == null)
		{
			return null;
		}

		// The explorer flag is raised only around instantiation and initialisation. It is cleared
		// before returning, also when no logic component is found.
		Game.Core.ExplorerFlags.g_Explorer = true;
		
		
		obj_curObj = Instantiate(srcObj) as GameObject;
		App.Inventory.AssetPool.myInst.AddReference(roleFbx);
		curResor = roleFbx;
		// Initialisation data sent to the model's logic: an empty weapon name, parented under
		// parentGameObject.
		fennoTo.exmodeInputTyp temp;
		temp.weaponName = string.Empty;		
		temp.objParent = parentGameObject;
					
		temp.yangShi = 0;
		temp.zeroPos = false;

		GameObject logicObj = obj_curObj.transform.Find("lbi").gameObject;
		if (logicObj.GetComponent("xdBaseRoleLogic"))
		{	
			// Chooses the idle set by exact model name. Any other name sends no animation set.
			switch(roleFbx)
			{
			case "Hero0_M_t4":

				logicObj.SendMessage("explorerModeSetAct", satQun);

				break;
			case "Hero1_M_t4":
				logicObj.SendMessage("explorerModeSetAct", satQun2);

				break;
			case "Hero2_F_t4":
				logicObj.SendMessage("explorerModeSetAct", satQun3);

				break;
			default:
				break;
			}

			logicObj.SendMessage("initForExplorer", temp);
			logicObj.SendMessage("explorerModeSetActive");
		}
		else
		{
			// Without an xdBaseRoleLogic component, the instance goes back to the pool and null is
			// returned.
			App.Inventory.AssetPool.myInst.Recycle(curResor, obj_curObj);
			obj_curObj = null;
			curResor = null;
		}

		Game.Core.ExplorerFlags.g_Explorer = false;

		
		return obj_curObj;
	}

	public void destroySel()
	{
		if (obj_curObj)
		{
			obj_curObj.transform.Find("lbi").
				SendMessage("DestroySelf");
			App.Inventory.AssetPool.myInst.Recycle(curResor, obj_curObj);
			
			obj_curObj = null;
			curResor = null;
		}
		role_fighter.SetActive(false);
	}

	public void doSelRole(Attributes.JobKind _job)
	{
		// Choosing the job already shown rebuilds nothing.
		if (_job == curJob)
		{
			return;
		}
		Interface.RoleCreateConfig sample = Interface.RoleConfigRepository.Ins.GetConfig((int)_job);
		if (sample == null)
		{	
			Debug.LogError("创建不合法玩家职业");
			return;
		}

		string roleFbx = sample.ModelPath;
		string weaponFbx = sample.WeaponModelPath;

		//更新职业说明
		label_role_type.GetComponent<UILabel>().text = sample.name;
		label_role_detail_1.GetComponent<UILabel>().text = sample.detail1;
		label_role_detail_2.GetComponent<UILabel>().text = sample.detail2;

		if (label11 != null && label22 != null && label33 != null)
		{
			label11.text = baseText1;
			label22.text = baseText2;
			label33.text = baseText3;
		}

		if (_job == Attributes.JobKind.JI_fighter)
		{
			if (label11 != null)
			{
				// The highlight wraps the cached text between LabelColor and UI_ColorEnd.
				label11.text = UIIndexPanelLogic.Ins.LabelColor + baseText1 + App.Inventory.LocalizedStrings.Instance.UI_ColorEnd;
			}

			createModel(roleFbx, weaponFbx, role_fighter);
		}
		else if (_job == Attributes.JobKind.JI_shooter)
		{
			if (label33 != null)
			{
				label33.text = UIIndexPanelLogic.Ins.LabelColor + baseText3 + App.Inventory.LocalizedStrings.Instance.UI_ColorEnd;
			}

			createModel(roleFbx, weaponFbx, role_fighter);	
		}
		else if (_job == Attributes.JobKind.JI_wizard)
		{
			if (label22 != null)
			{
                label22.text = UIIndexPanelLogic.Ins.LabelColor + baseText2 + App.Inventory.LocalizedStrings.Instance.UI_ColorEnd;
			}

			createModel(roleFbx, weaponFbx, role_fighter);

		}

		// curJob and the role-type sprite are updated even for a job outside the three branches.
		// Such a job gets no new model.
		curJob = _job;
		_doRoleType(curJob);
	}

	public void initSelUI(Attributes.JobKind _job)
	{
		if (_job == Attributes.JobKind.JI_fighter)
		{
			// Simulates a click on the matching button, so its sounds and RoleCreator.SelectRole
			// run as for a user click.
			bt_fighter.SendMessage("OnClick");
		}
		else if (_job == Attributes.JobKind.JI_shooter)
		{
			bt_shooter.SendMessage("OnClick");
		}
		else if (_job == Attributes.JobKind.JI_wizard)
		{
			bt_wizard.SendMessage("OnClick");
		}
	}
}
