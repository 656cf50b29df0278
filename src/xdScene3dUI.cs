/*
 * Owns the in-scene battle indicators: the move-target particle, the eye particle on a seen enemy,
 * the green and red selection rings, and the skill range and AOE circles. Each static property
 * instantiates its prefab on first access, sets its layer and parent and hides it. The show
 * methods toggle and place an indicator and remember the role it belongs to. Update then keeps the
 * rings and circles on those roles and hides the move mark once its particle finishes. destroySelf
 * drops the static references so that the next access builds fresh objects.
 */
using UnityEngine;


//增加的所有3d的2d需要用3dui管理的部分
public class xdScene3dUI : MonoBehaviour {
	/// <summary>
	/// Backing field for inst, which adds this component to the mainMap object on first access.
	/// </summary>
	public static xdScene3dUI Inst;
	
	/// <summary>
	/// Added to the y of every selection ring position.
	/// </summary>
	public static readonly float SELECTCTRL_OFFSET_Y = 0.1f;
	public static xdScene3dUI inst
	{
		get
		{
			// Uses Unity's null check, so a destroyed instance is also replaced.
			if(!Inst){
				GameObject mainmapGo = GameObject.Find("mainMap");
				Inst = mainmapGo.AddComponent<xdScene3dUI>();
			}
			return Inst;
		}
	}
	private static ParticleSystem markEyePar = null;
	public static ParticleSystem eyeMarkPar
	{
		get
		{
			// Created at the origin, unparented and hidden; setEyeMark later parents it to a role.
			if(!markEyePar){
				GameObject markEyeRes = (GameObject)Resources.Load("Par/Eye_A", typeof(GameObject));
				markEyePar = ((GameObject)GameObject.Instantiate(markEyeRes, Vector3.zero, Quaternion.identity)).GetComponent<ParticleSystem>();
				markEyePar.gameObject.layer = LayerMask.NameToLayer("scene3dUI");
				markEyePar.gameObject.transform.parent = null;
				markEyePar.gameObject.name = "eyeConfigMark";
				markEyePar.gameObject.SetActive(false);
			}
			return markEyePar;
		}
	}
	private static GameObject markWalkConfig = null;
	private static ParticleSystem markWalkParticle = null;
	//宝库授权走的粒子
	public static GameObject walkConfigMark
	{
		get
		{
			if(!markWalkConfig){
				sceneZoneManager szm = sceneZoneManager.inst;
				// Without terrain nothing is created, the property returns null and
				// markWalkParticle stays unset.
				if(szm.terrain != null)
				{
					GameObject markWaRes = (GameObject)Resources.Load("Par/Bat_Move_A", typeof(GameObject));
					markWalkConfig = (GameObject)GameObject.Instantiate(markWaRes);
					markWalkConfig.layer = LayerMask.NameToLayer("scene3dUI");
					markWalkConfig.transform.parent = szm.terrain.transform;
					markWalkConfig.name = "walkConfigMark";
					markWalkParticle = markWalkConfig.particleSystem;
					
					// Includes the root and gives every child the same layer, since setting a
					// parent's layer does not change its children's.
					Transform[] allTransform = markWalkConfig.GetComponentsInChildren<Transform>();
					for(int i=0;i<allTransform.Length;++i)
					{
						allTransform[i].gameObject.layer = markWalkConfig.layer;
					}
					
					markWalkConfig.SetActive(false);
				}
			}
			return markWalkConfig;
		}
	}
	
	private static GameObject specialShowGreen = null;	//选中的特协ui
	public static GameObject selectShowGreen
	{
		get
		{
			if(!specialShowGreen){
				// This property and the three below it have no terrain check, so terrain must
				// exist on first access.
				sceneZoneManager szm = sceneZoneManager.inst;
				GameObject selectGreenRes = (GameObject)Resources.Load("Other/UI_Select_Green", typeof(GameObject));
				specialShowGreen = (GameObject)GameObject.Instantiate(selectGreenRes);
				specialShowGreen.layer = LayerMask.NameToLayer("TransparentFX");
				specialShowGreen.transform.parent = szm.terrain.transform;
				specialShowGreen.name = "selectShowGreen";
				specialShowGreen.SetActive(false);
			}
			return specialShowGreen;
		}
	}
	
	private static GameObject specialShowRed = null;	//选中的特殊ui
	public static GameObject selectShowRed
	{
		get
		{
			if(!specialShowRed){
				sceneZoneManager szm = sceneZoneManager.inst;
				GameObject selectRedRes = (GameObject)Resources.Load("Other/UI_Select_Red", typeof(GameObject));
				specialShowRed = (GameObject)GameObject.Instantiate(selectRedRes);
				specialShowRed.layer = LayerMask.NameToLayer("TransparentFX");
				specialShowRed.transform.parent = szm.terrain.transform;
				specialShowRed.name = "selectShowRed";
				specialShowRed.SetActive(false);
			}
			return specialShowRed;
		}
	}
	
	private static GameObject rangeShowCtrl = null;	//技能范围指示圈
	public static GameObject rangeShowControl
	{
		get
		{
			if(!rangeShowCtrl){
				sceneZoneManager szm = sceneZoneManager.inst;
				GameObject rangeRedRes = (GameObject)Resources.Load("Other/UI_Spell_Range01", typeof(GameObject));
				rangeShowCtrl = (GameObject)GameObject.Instantiate(rangeRedRes);
				rangeShowCtrl.layer = LayerMask.NameToLayer("scene3dUI");
				rangeShowCtrl.transform.parent = szm.terrain.transform;
				rangeShowCtrl.name = "rangeShowControl";
				rangeShowCtrl.SetActive(false);
			}
			return rangeShowCtrl;
		}
	}
	private static GameObject aimShowControl = null;	//技能aoe指示圈
	public static GameObject aoeShowControl
	{
		get
		{
			if(!aimShowControl){
				sceneZoneManager szm = sceneZoneManager.inst;
				GameObject aimRedRes = (GameObject)Resources.Load("Other/UI_Spell_AOE01", typeof(GameObject));
				aimShowControl = (GameObject)GameObject.Instantiate(aimRedRes);
				aimShowControl.layer = LayerMask.NameToLayer("scene3dUI");
				aimShowControl.transform.parent = szm.terrain.transform;
				aimShowControl.name = "aoeShowControl";
				aimShowControl.SetActive(false);
			}
			return aimShowControl;
		}
	}
	//***********************************************游戏特殊战斗指示
	//走路标记
	public void setWalkMark(Vector3 pos) {
		walkConfigMark.transform.position = pos;
		walkConfigMark.SetActive(true);
		// Stopping and clearing before Play restarts the effect even while an earlier one is still
		// playing.
		markWalkParticle.Stop();
		markWalkParticle.Clear();
		markWalkParticle.Play();
	}
	//看见敌方士兵的指示
	public void setEyeMark(GameObject ownerGo) {
		if(ownerGo == null)
		{
			// With no owner, the eye mark is moved under the GUI group and hidden.
			eyeMarkPar.transform.parent = xdBattleSceneLeader.Inst.guiGroup.transform;
			eyeMarkPar.gameObject.SetActive(false);
			eyeMarkPar.Stop();
			eyeMarkPar.Clear();
		}else{
			xdBaseRoleLogic roleLogic = ownerGo.transform.FindChild("lbi").GetComponent<xdBaseRoleLogic>();
			GameObject footMan = roleLogic.getFootManMount(0);	//为了让指示符的层级排在最底
			eyeMarkPar.transform.parent = footMan.transform;
			// Resets the local transform so that the particle sits exactly on the foot mount.
			eyeMarkPar.transform.localPosition = Vector3.zero;
			eyeMarkPar.transform.localRotation = Quaternion.identity;
			eyeMarkPar.transform.localScale = Vector3.one;
			eyeMarkPar.gameObject.SetActive(true);
			eyeMarkPar.Stop();
			eyeMarkPar.Clear();
			eyeMarkPar.Play();
		}
	}
	
	void Start () {
		
	}
	
	/// <summary>
	/// Clears references only and destroys nothing; the next property access instantiates new
	/// objects.
	/// </summary>
	public void destroySelf() {
		Inst = null;
		markEyePar = null;
		markWalkParticle = null;
		
		markWalkConfig = null;
		specialShowGreen = null;
		specialShowRed = null;
		rangeShowCtrl = null;
		aimShowControl = null;
		
		specialShowRedLogic = null;
		specialShowGreenLogic = null;
		skillShowRedLogic = null;
		
	}
	//***********************************************被选中UI的控制
	private xdBaseRoleLogic specialShowGreenLogic = null;
	private xdBaseRoleLogic specialShowRedLogic = null;
	private xdBaseRoleLogic skillShowRedLogic = null;	//选中角色的UI
	
	public void showSelectGreenUI(xdBaseRoleLogic roleLogic, bool canShow,
	                              bool show, float sizeScale, Vector3 targetPos) {
		// When canShow is false nothing changes, including the remembered role.
		if (!canShow) {
			return;
		}
		selectShowGreen.SetActive(show);
		if (show) {
			selectShowGreen.transform.localScale = new Vector3(sizeScale, 1, sizeScale);
			Vector3 ctrlVec = Vector3.zero;
			// A role in a special state is marked at spcParamV[0] instead of targetPos.
			if(roleLogic.roleSpclState != xdBaseRoleLogic.ROLE_SPCL_STATE.pss_NONE)
			{
				ctrlVec = roleLogic.spcParamV[0];
			}else{
				ctrlVec = targetPos;
			}
			ctrlVec.y += SELECTCTRL_OFFSET_Y;
			selectShowGreen.transform.position = ctrlVec;
			
			// Remembered so that selectUiUpdate keeps the ring on this role.
			specialShowGreenLogic = roleLogic;
		}else {
			specialShowGreenLogic = null;
		}
	}
	
	public void showSelectRedUI(xdBaseRoleLogic roleLogic, bool canShow,
	                            bool show, float sizeScale, Vector3 targetPos) {
		if (!canShow) {
			return;
		}
		selectShowRed.SetActive(show);
		if (show) {
			selectShowRed.transform.localScale = new Vector3(sizeScale, 1, sizeScale);
			Vector3 ctrlVec = Vector3.zero;
			if(roleLogic.roleSpclState != xdBaseRoleLogic.ROLE_SPCL_STATE.pss_NONE)
			{
				ctrlVec = roleLogic.spcParamV[0];
			}else{
				ctrlVec = targetPos;
			}
			ctrlVec.y += SELECTCTRL_OFFSET_Y;
			selectShowRed.transform.position = ctrlVec;
			specialShowRedLogic = roleLogic;
		} else {
			specialShowRedLogic = null;
		}
	}
	
	
	//技能范围指示
	public void showSkillRangeUi(xdBaseRoleLogic roleLogic, bool canShow,
	                             bool show, float sizeScale, Vector3 targetPos) {
		if (!canShow) {
			return;
		}
		rangeShowControl.SetActive(show);
		if (show) {
			rangeShowControl.transform.localScale = new Vector3(sizeScale, 1, sizeScale);
			// Placed at targetPos at first; showSkillUiUpdate then keeps it on the role's foot.
			rangeShowControl.transform.position = targetPos;
			skillShowRedLogic = roleLogic;
		} else {
			skillShowRedLogic = null;
		}
	}
	//技能aoe指示
	public void showSkillAoeUi(xdBaseRoleLogic roleLogic, bool canShow,
	                           bool show, float sizeScale, Vector3 targetPos) {
		if (!canShow) {
			return;
		}
		aoeShowControl.SetActive(show);
		if (show) {
			aoeShowControl.transform.localScale = new Vector3(sizeScale, 1, sizeScale);
			aoeShowControl.transform.position = targetPos;
			// Shares its field with the range circle, so hiding either one stops both from
			// following the role.
			skillShowRedLogic = roleLogic;
		} else {
			skillShowRedLogic = null;
		}
	}
	

	void selectUiUpdate() {
		// Follows the role only while the ring is active; without a special state it tracks
		// footMan rather than the original targetPos.
		if (specialShowGreenLogic && selectShowGreen.activeSelf) {
			Vector3 ctrlVec = Vector3.zero;
			if(specialShowGreenLogic.roleSpclState != xdBaseRoleLogic.ROLE_SPCL_STATE.pss_NONE)
			{
				ctrlVec = specialShowGreenLogic.spcParamV[0];
			}else{
				ctrlVec = specialShowGreenLogic.footMan.transform.position;
			}
			ctrlVec.y += SELECTCTRL_OFFSET_Y;
			selectShowGreen.transform.position = ctrlVec;
		}
		if (specialShowRedLogic && selectShowRed.activeSelf) {
			Vector3 ctrlVec = Vector3.zero;
			if(specialShowRedLogic.roleSpclState != xdBaseRoleLogic.ROLE_SPCL_STATE.pss_NONE)
			{
				ctrlVec = specialShowRedLogic.spcParamV[0];
			}else{
				ctrlVec = specialShowRedLogic.footMan.transform.position;
			}
			ctrlVec.y += SELECTCTRL_OFFSET_Y;
			selectShowRed.transform.position = ctrlVec;
		}
	}
	//技能Ui的预览控制
	void showSkillUiUpdate() {
		if (!skillShowRedLogic) {
			return;
		}
		if (aoeShowControl.activeSelf) {	//aoe显示控制ui
			Vector3 boomC;
			// The AOE circle tracks the point getCursorSelect finds under the mouse each frame.
			skillShowRedLogic.getCursorSelect(Input.mousePosition, out boomC, false);
			aoeShowControl.transform.position = boomC;
		}
		if (rangeShowControl.activeSelf) {	//range显示控制ui
			rangeShowControl.transform.position = skillShowRedLogic.footMan.transform.position;
		}
	}
	void Update () {
		// Hides the move mark once its particle is no longer alive.
		if(walkConfigMark && walkConfigMark.activeSelf && !markWalkParticle.IsAlive()){
			walkConfigMark.SetActive(false);
		}
		selectUiUpdate();
		showSkillUiUpdate();
	}
}
