using UnityEngine;
using System.Collections.Generic;
using App.Effects;
using Equipment;
using App.Inventory;
using AiOrders;
using App.Babies;
using Game.Core;
using Battle;

/// <summary>
/// Single component that owns the battle HUD; most of its fields are bound only in Awake, so any
/// method called before Awake has run sees them unset.
/// </summary>
public class xdBattleUIMgr : MonoBehaviour {

	public delegate void TrainColliderHandler(ControlAction idx);
	/// <summary>
	/// Signature that callbackUiOp forwards to funcUiOp, with the operation kind and a position.
	/// </summary>
	public delegate void UiOpHandler(UiOpKind op, Vector3 pos);
	/// <summary>
	/// Called with no arguments once the juqing sequence reaches step 4.
	/// </summary>
	public delegate void JuqingFinishedHandler();

	public enum UiOpKind {
		noOp = 0,
		walkBoard = 1,
		clickRole = 2,
		skill = 3,
	}

	/// <summary>
	/// Cached instance; null until the inst getter fills it, and set back to null by destroySelf.
	/// </summary>
	public static xdBattleUIMgr Inst;
	
	/// <summary>
	/// Effect players shown on the GUI. Awake clears the list, and so does the end of the
	/// bGAmeAlphaOut pass. setJuqingBegin calls Close on each entry before a juqing sequence
	/// starts.
	/// </summary>
	public List<EffectPlayer> fxOnGuiList = new List<EffectPlayer>(0);
	
	/// <summary>
	/// Lazy lookup: on first use it looks for "MainGameLogic" and takes the xdBattleUIMgr already
	/// on it, or adds one. The xdBattleEventMessageMgr.inst read is discarded, so its only effect
	/// is to run that getter before this component is bound.
	/// </summary>
	public static xdBattleUIMgr inst{
		get{
			if(!Inst){
				GameObject gmObj = GameObject.Find("MainGameLogic");
				xdBattleEventMessageMgr tmpObj = xdBattleEventMessageMgr.inst;				
				if(gmObj){
					Inst = gmObj.GetComponent<xdBattleUIMgr>();
				}
				if(!Inst){
					Inst = gmObj.gameObject.AddComponent<xdBattleUIMgr>();
				}
			}
			return Inst;
		}
	}
	
	public UI_ATMTEvt atmt;
	public GameObject ShiftTargetBtn;
	public GameObject atmtParent;
	public GameObject JihuoBtn;

	GameObject gObjgui;//UIbatle
	GameObject gObjselfBigHead; //外框
	GameObject dialogForFullScreenKildownObj;
	
	GameObject gObjdialogForFullScreenKildown;//弹出框
	GameObject gObjQuargletiaozhanUI;//全力挑战
	GameObject gObjReadyUI;//挑战倒计时
	GameObject gObjgameWinUI;//成功面板
	GameObject gObjgameFailUI;//失败面板
	GameObject gObjRebornUI;//复活面板
	GameObject gObjFightStart;
	
	GameObject gObjNPCHeroHead;
	/// <summary>
	/// The five "PHero0".."PHero4" panels. Slot 4 is also used by addSetZhiyuanHeroHeadPic.
	/// </summary>
	GameObject[] heroSet = new GameObject[5];
	/// <summary>
	/// Seven eye markers: index 0 belongs to the own avatar ("1Panel_Status"), 1 to 5 to
	/// PHero0..PHero4, and 6 to the ExamNpc head. setRoleEyeIcon leaves at most one of them active.
	/// </summary>
	GameObject[] heroAssistantSet = new GameObject[7];
	/// <summary>
	/// Ten position markers under "Training", indexed by ControlAction cast to int, in the same
	/// order as TrainingCollider.
	/// </summary>
	GameObject[] TrainingRectGameObjSet = new GameObject[10];
	/// <summary>
	/// The four "BT_Skill0".."BT_Skill3" buttons. addSetSkillHeadPic fills them from index 3
	/// downward.
	/// </summary>
	public GameObject[] jiNengList = new GameObject[4];
	/// <summary>
	/// Ten boxes under "Training". Awake sets each box's collIdx to its own slot number.
	/// </summary>
	BoxCollider[] TrainingCollider = new BoxCollider[10];
	BoxCollider gobjCam_full;
	/// <summary>
	/// Index 0 is always the root roleInfoGui panel, which openPauseDialog reads as the HUD alpha.
	/// The remaining entries are opaque child panels collected in Awake; the fade code sets all of
	/// them together.
	/// </summary>
	List<UIPanel> uiPanelRoleInfoGui = new List<UIPanel>(0);
	
	/// <summary>
	/// Per button slot, the caller's skill index, which playSkill hands to setActionSkill.
	/// </summary>
	int[] NormalSkillTable = {0,0,0,0};
	/// <summary>
	/// Next free skill slot. It starts at 3 and is decremented after each accepted skill, so slots
	/// above it are the filled ones.
	/// </summary>
	int normalSkillTableIdx = 3;
	xdSkillBase[] NormalTargetSkillTable = new xdSkillBase[4];
	
	public xd_ui_JiQunXingweiCDBtn jiqunSkillBtnLg;
	
	xd_ui_reborn my_xd_ui_reborn;
	
	UI_Com_emptyEvt dialogForFullScreenKildownLg;//全屏点击函数的挂载
	
	UIPanel gObjLoading;
	UIPanel gObjDialog;
	GameObject gObjDialogBody;
	UILabel gObjDialogName;
	UILabel gObjDialogContent;
	TweenAlpha gObjBigGrayBroadTweenAlpha;
	
	UISprite TubiaoOfChheadPictrue;
	UISprite timeColorOfChheadPictrue;
	UISlider hpSlider;
	UILabel Roleattack;
	UILabel roleDEF;
	UILabel MDF;
	UILabel LVofChheadPictrue;
	UILabel hpValue;
	UILabel hpMaxValue;
	UILabel timeMinutes;
	UILabel timeSencounds;
	UILabel currenciesbattle;
	
	/// <summary>
	/// Set from bdialogText by setJuqingDialogAlphaOut/In. While it is true, the juqing fade-up
	/// reactivates the dialog panel if that panel is inactive.
	/// </summary>
	bool juqinNeedRelaxClose = false;
	/// <summary>
	/// Records whether Panel_Block was active when setJuqingBegin ran; step 4 restores that state.
	/// </summary>
	public bool juqingSaveDialogBlock = false;
	/// <summary>
	/// Click flag. onJuqingNextPage sets it during step 2, and processJuqing clears it when it
	/// accepts the click.
	/// </summary>
	public bool juqingUserPutin = false;
	/// <summary>
	/// Durations in seconds of the dialog fade-up and fade-down. Values below 0.0001 make the fade
	/// finish on its first frame.
	/// </summary>
	float juqingAlphaOut;
	float juqingAlphaIn;
	public UiOpHandler funcUiOp;
	/// <summary>
	/// Forwards to funcUiOp and does nothing when no handler is set.
	/// </summary>
	public void callbackUiOp(UiOpKind op, Vector3 pos){
		if(funcUiOp!=null)funcUiOp(op, pos);
	}
	
	public TrainColliderHandler trainColliderEvent;
	
	/// <summary>
	/// Replaces any previous handler rather than adding to it.
	/// </summary>
	public void setTrainColliderEventFunc(TrainColliderHandler msg){
		trainColliderEvent = msg;
	}
	
	/// <summary>
	/// Only activates objects. Each entry of posIdx must cast to 0..9. closeTrainColliderObject is
	/// what turns the full-screen box and all ten colliders off again.
	/// </summary>
	public void openTrainColliderObject(bool enableFullScreen, List<ControlAction> posIdx){
		if(enableFullScreen){
			gobjCam_full.gameObject.SetActive(true);
		}
		for(int ix=0;ix<posIdx.Count;ix++){
			TrainingCollider[ (int)posIdx[ix] ].gameObject.SetActive(true);
		}
	}
	public void closeTrainColliderObject(){
		gobjCam_full.gameObject.SetActive(false);
		for(int ix=0;ix<10;ix++){
			TrainingCollider[ix].gameObject.SetActive(false);
		}
	}
	public void showBattleLoading(bool showit){
		gObjLoading.gameObject.SetActive(showit);
	}
	/// <summary>
	/// Returns the marker stored at the slot equal to the enum's int value.
	/// </summary>
	public GameObject getTraining9RectGameObject(ControlAction posKey){
		return TrainingRectGameObjSet[ (int)posKey ];
	}
	
	UIPanel gObjWaveInfo;//面板中间波数显示
	UIPanel popWaveInfo;
	UIPanel waveInfoAbout;
	UIPanel waveInfoItem;
	
	GameObject gobjCameraParForTraining;//训练对话
	
	/// <summary>
	/// Binds every HUD reference. Requires an active "roleInfoGui" object, and requires each child
	/// path looked up below to exist.
	/// </summary>
	void Awake(){
		gObjgui = GameObject.Find("roleInfoGui");//UIbatle
		uiPanelRoleInfoGui.Add(gObjgui.GetComponent<UIPanel>());
		
		fxOnGuiList.Clear();
		
		// GetComponentsInChildren returns the root and all active descendants by default, so
		// objects that are inactive when Awake runs are never bound. The array is built before the
		// loop, so the SetActive(false) calls below do not skip later children.
		foreach(Transform t in gObjgui.transform.GetComponentsInChildren<Transform>()){
			GameObject gObj = t.gameObject;
			UIPanel pels = gObj.GetComponent<UIPanel>();
			AnimatedAlpha anmA = gObj.GetComponent<AnimatedAlpha>();
			// Only fully opaque panels without AnimatedAlpha join the fade group. Panel_System,
			// Panel_Block, panels whose parent or grandparent is Panel_System, and panels whose
			// grandparent is Panel_Dialog are left out.
			if(pels!=null && !anmA && pels.alpha>=1f && gObj.name!="Panel_System" && gObj.name!="Panel_Block"){
				if(!gObj.transform.parent || (
												gObj.transform.parent.name!="Panel_System" &&
												gObj.transform.parent.parent.name!="Panel_System"
												&& gObj.transform.parent.parent.name!="Panel_Dialog"
												)){
					uiPanelRoleInfoGui.Add(pels);
				}
			}
			
			string gObjName = gObj.name;
			if(gObjName!=null){
				// Binding is by exact object name. A renamed scene object leaves its field unset,
				// and later calls that use it fail.
				switch(gObjName){
					case "Panel_Dialog":
					gObjDialog = gObj.GetComponent<UIPanel>();
					gObjDialogBody = gObj.transform.FindChild("Anchor_ButtomLeft").gameObject;
					gObjDialogName = gObj.transform.FindChild("Anchor_ButtomLeft/Panel/Content/Label_Name").gameObject.GetComponent<UILabel>();
					gObjDialogContent = gObj.transform.FindChild("Anchor_ButtomLeft/Panel/Content/Label_TXT").gameObject.GetComponent<UILabel>();
					// Dialog line width depends on the screen aspect. 16:9 (about 1.778) gets
					// 1205. 4:3 (1.333) gets 865. Everything else, for example 3:2 (1.5) or 16:10
					// (1.6), gets 985.
					if(Camera.main.aspect>1.77f){
						gObjDialogContent.lineWidth = 1205;
					}else if(Camera.main.aspect>1.3f && Camera.main.aspect<1.49f){
						gObjDialogContent.lineWidth = 865;
					}else{
						gObjDialogContent.lineWidth = 985;
					}
					gObjDialog.gameObject.SetActive(false);
					break;
					case "IMG_Disable":
					gObjFightStart = gObj;
					gObjFightStart.SetActive(false);
					break;
					case "Panel_Block":
					dialogForFullScreenKildownObj = gObj;
					// Clicking Panel_Block now sends onJuqingNextPage to this object. The method
					// is looked up by its name string, so renaming the method silently breaks the
					// link.
					UIButtonMessage gObjEventDispaat = dialogForFullScreenKildownObj.AddComponent<UIButtonMessage>();
					gObjEventDispaat.functionName = "onJuqingNextPage";
					gObjEventDispaat.target = this.gameObject;
					break;
					case "UI_Com_empty":
					dialogForFullScreenKildownLg = gObj.transform.FindChild("Sprite (UI_Com_empty)").gameObject.GetComponent<UI_Com_emptyEvt>();
					break;
					case "BT_Reborn":
					gObjRebornUI = gObj;
					gObjRebornUI.SetActive(false);
					break;
					case "1BT_Heal":
					jiqunSkillBtnLg = gObj.transform.FindChild("Box_Skill0").GetComponent<xd_ui_JiQunXingweiCDBtn>();
					break;
					case "3BT_Focus":
					JihuoBtn = gObj;
					break;
					case "Panel_Count":
					gObjReadyUI = gObj;
					break;
					case "Panel_GemFight":
					gObjQuargletiaozhanUI = gObj;
					break;
					case "Panel_GameOver":
					break;
					case "Panel_GameResult":
					gObjgameWinUI = gObj;
					gObjgameWinUI.SetActive(false);
					break;
					case "Panel_Reborn_New":
					my_xd_ui_reborn = gObj.GetComponent<xd_ui_reborn>();
					gObjgameFailUI = gObj;
					gObjgameFailUI.SetActive(false);
					break;
					case "Panel_System":
					gObjdialogForFullScreenKildown = gObj;
					gObjdialogForFullScreenKildown.SetActive(false);					
					break;
					case "IMG_AvatarPic":
					TubiaoOfChheadPictrue = gObj.GetComponent<UISprite>();
					gObjselfBigHead = gObj.transform.parent.gameObject;
					break;
					case "BG_Avatar":
					timeColorOfChheadPictrue = gObj.GetComponent<UISprite>();
					break;
					case "1Panel_Status":
					heroAssistantSet[0] = gObj.transform.FindChild("Panel/IMG_Eyes").gameObject;
					break;
					case "HPLine_wanglaoshi":
					hpSlider = gObj.GetComponent<UISlider>();
					// The bar stays empty until the first setMeHealthValue call.
					hpSlider.sliderValue = 0f;
					break;
					case "Label_ATK": 
					Roleattack = gObj.GetComponent<UILabel>();
					
					break;
					case "Label_DEF": 
					roleDEF = gObj.GetComponent<UILabel>(); 
					
					break;
					case "Label_ADF":
					MDF = gObj.GetComponent<UILabel>();
					
					break;
					case "Panel_CountTime":
					Transform pelTm = gObj.transform.FindChild("Panel_Time");
					timeMinutes = pelTm.FindChild("Label_Minutes").GetComponent<UILabel>();
					timeSencounds = pelTm.FindChild("Label_Seconds").GetComponent<UILabel>();
					break;
					case "Panel_LeftWave":
					gObjWaveInfo = gObj.GetComponent<UIPanel>();
					break;
					case "WaveRewards":
					popWaveInfo = gObj.GetComponent<UIPanel>();
					waveInfoAbout = gObj.transform.FindChild("Rewards_Currency").GetComponent<UIPanel>();
					waveInfoItem = gObj.transform.FindChild("Rewards_Item").GetComponent<UIPanel>();
					// The flicker particle system may be missing; every later use checks it for
					// null.
					waveInfoAboutPast = gObj.transform.FindChild("Animation/Reward_Flicker").GetComponent<ParticleSystem>();
					waveInfoAboutWhiteBg = gObj.transform.FindChild("BG_white_panel/BG_white").GetComponent<UISprite>();
					break;
					case "Label_Lv": 
					LVofChheadPictrue = gObj.GetComponent<UILabel>();
					break;
					case "Label_AmountHP":
					hpValue = gObj.GetComponent<UILabel>();
					break;
					case "Panel_ATMT":
					atmt = gObj.transform.FindChild("Panel_1").gameObject.GetComponent<UI_ATMTEvt>();
					break;
					case "Panel_SkillATMT":
					atmtParent = gObj;
					break;
					case "ShiftTarget":
					ShiftTargetBtn = gObj;
					break;
					case "ManualDisableTips":
					gObjBigGrayBroadTweenAlpha = gObj.GetComponent<TweenAlpha>();
					break;
					case "Label_CurrentHP":
					hpMaxValue = gObj.GetComponent<UILabel>();
					break;
					case "Label_Dungeon":
					currenciesbattle = gObj.GetComponent<UILabel>();
					break;
					case "PHero0":
					heroSet[0] = gObj;
					heroSet[0].SetActive(false);
					heroAssistantSet[1] = gObj.transform.FindChild("Panel_Eyes/IMG_Eyes").gameObject;
					break;
					case "PHero1":
					heroSet[1] = gObj;
					heroSet[1].SetActive(false);
					heroAssistantSet[2] = gObj.transform.FindChild("Panel_Eyes/IMG_Eyes").gameObject;
					break;
					case "PHero2":
					heroSet[2] = gObj;
					heroSet[2].SetActive(false);
					heroAssistantSet[3] = gObj.transform.FindChild("Panel_Eyes/IMG_Eyes").gameObject;
					break;
					case "PHero3":
					heroSet[3] = gObj;
					heroSet[3].SetActive(false);
					heroAssistantSet[4] = gObj.transform.FindChild("Panel_Eyes/IMG_Eyes").gameObject;
					break;
					case "PHero4":
					heroSet[4] = gObj;
					heroSet[4].SetActive(false);
					heroAssistantSet[5] = gObj.transform.FindChild("Panel_Eyes/IMG_Eyes").gameObject;
					break;
					case "ExamNpc":
					gObjNPCHeroHead = gObj;
					gObjNPCHeroHead.SetActive(false);
					heroAssistantSet[6] = gObj.transform.FindChild("Panel_Eyes/IMG_Eyes").gameObject;
					break;
					case "BT_Skill0": jiNengList[0] = gObj; jiNengList[0].SetActive(false); break;
					case "BT_Skill1": jiNengList[1] = gObj; jiNengList[1].SetActive(false); break;
					case "BT_Skill2": jiNengList[2] = gObj; jiNengList[2].SetActive(false); break;
					case "BT_Skill3": jiNengList[3] = gObj; jiNengList[3].SetActive(false); break;
					case "Loading":
					gObjLoading = gObj.GetComponent<UIPanel>();
					gObjLoading.gameObject.SetActive(false);
					break;
					// The order of the ten entries below must match both ControlAction and
					// TrainingRectGameObjSet, because all three are indexed by the same number.
					case "Training":

					gobjCam_full = gObj.transform.parent.FindChild("FullScreenBox").GetComponent<BoxCollider>();

					TrainingCollider[0] = gObj.transform.FindChild("Anchor_Top_Left/MyAvatar").GetComponent<BoxCollider>();
					TrainingCollider[1] = gObj.transform.FindChild("Anchor_Left/Hero0").GetComponent<BoxCollider>();
					TrainingCollider[2] = gObj.transform.FindChild("Anchor_Left/Hero1").GetComponent<BoxCollider>();
					TrainingCollider[3] = gObj.transform.FindChild("Anchor_Left/Hero2").GetComponent<BoxCollider>();
					TrainingCollider[4] = gObj.transform.FindChild("Anchor_Center/Move").GetComponent<BoxCollider>();
					TrainingCollider[5] = gObj.transform.FindChild("Anchor_Right/Skill2").GetComponent<BoxCollider>();
					TrainingCollider[6] = gObj.transform.FindChild("Anchor_Bottom_Right/ShiftRarget").GetComponent<BoxCollider>();
					TrainingCollider[7] = gObj.transform.FindChild("Anchor_Bottom_Left/AutoBattle").GetComponent<BoxCollider>();
					TrainingCollider[8] = gObj.transform.FindChild("Anchor_Bottom_Right/Focus").GetComponent<BoxCollider>();
					TrainingCollider[9] = gObj.transform.FindChild("Anchor_Bottom_Right/Emblem").GetComponent<BoxCollider>();

					gobjCam_full.gameObject.SetActive(false);
					// Each box learns its slot number and starts hidden.
					for(int ix=0;ix<10;ix++){
						TrainingCollider[ix].GetComponent<xd_ui_training_boxColliderEvt>().collIdx = ix;
						TrainingCollider[ix].gameObject.SetActive(false);
					}

					TrainingRectGameObjSet[0] = gObj.transform.FindChild("Anchor_Top_Left/PosMyAvatar").gameObject;
					TrainingRectGameObjSet[1] = gObj.transform.FindChild("Anchor_Left/PosHead_0").gameObject;
					TrainingRectGameObjSet[2] = gObj.transform.FindChild("Anchor_Left/PosHead_1").gameObject;
					TrainingRectGameObjSet[3] = gObj.transform.FindChild("Anchor_Left/PosHead_2").gameObject;
					TrainingRectGameObjSet[4] = gObj.transform.FindChild("Anchor_Center/PosMovepos").gameObject;
					TrainingRectGameObjSet[5] = gObj.transform.FindChild("Anchor_Right/PosUseSkill1").gameObject;
					TrainingRectGameObjSet[6] = gObj.transform.FindChild("Anchor_Bottom_Right/PosChangeTarget").gameObject;
					TrainingRectGameObjSet[7] = gObj.transform.FindChild("Anchor_Bottom_Left/PosAutoFight").gameObject;
					TrainingRectGameObjSet[8] = gObj.transform.FindChild("Anchor_Bottom_Right/PosKillThisOne").gameObject;
					TrainingRectGameObjSet[9] = gObj.transform.FindChild("Anchor_Bottom_Right/PosUseWenzhangSkill").gameObject;
					break;
				}
			}
		}
		// Sets every collected panel except Panel_Training, and the mini map, to alpha 0, so the
		// HUD starts invisible until a fade raises it.
		setDialogAlphaIn();
		// Skill buttons that have a CD mask effect get their effect alpha forced to 0 to match the
		// hidden HUD.
		for(int ix=0;ix<4;ix++){
			xd_ui_skillBtn tmp_skillBtnLg = xd_ui_skillBtn.getLogic(jiNengList[ix]);
			RectMaskEffect magCdRect_tmp = tmp_skillBtnLg.getMyCDRectMaskEffect();
			if(magCdRect_tmp!=null){
				tmp_skillBtnLg.setFxAlphaBeSure(0f);
			}
		}
		showWaveCount(false, 0, 0);
		// Reward pop-up positions, all based on its rest position P: it enters from P.x+1400,
		// rests at P, and leaves toward P.x-1400. For P.x=0 that is 1400, then 0, then -1400. The
		// white background sweeps from its own position to 700 further left.
		gPosClose_reward_inxyz = gPosShow_reward_inxyz = gPosClose_reward_outxyz = popWaveInfo.transform.localPosition;
		gPosShow_reward_inxyz.x += 1400;
		gPosClose_reward_outxyz.x -= 1400;
		gPosShow_waveInfo_inxyz = gPosClose_waveInfo_outxyz = waveInfoAboutWhiteBg.transform.localPosition;
		gPosClose_waveInfo_outxyz.x -= 700;

		UIAtlas sshaderGray;
		Shader sshaderNotAlpha;
		// Gives the white background a gray atlas from lgAtlasMag and switches that atlas's
		// material to the named additive shader.
		sshaderGray = lgAtlasMag.transGrayAtlas(waveInfoAboutWhiteBg.atlas);
		sshaderNotAlpha = Shader.Find("Unlit/TransparentGrayAdd (AlphaClip)");
		Material mtlIcon = sshaderGray.spriteMaterial;
		mtlIcon.shader = sshaderNotAlpha;	
		waveInfoAboutWhiteBg.atlas = sshaderGray;

		// Every part of the pop-up stays hidden until Update takes the first queued reward.
		popWaveInfo.gameObject.SetActive(false);
		waveInfoAbout.gameObject.SetActive(false);
		waveInfoItem.gameObject.SetActive(false);
		waveInfoAboutWhiteBg.gameObject.SetActive(false);
		if(waveInfoAboutPast!=null){
			waveInfoAboutPast.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// On the first call, loads the Battle1 prefab and parents it under Panel_Training. The
	/// prefab's local scale is saved before reparenting and restored after, because assigning
	/// transform.parent keeps the world transform. Every call then shows or hides the prefab and
	/// pauses or resumes game logic with the same flag.
	/// </summary>
	public void openTrainingDialog(bool show){
		if(gobjCameraParForTraining==null){
			Transform trainingParent = gObjgui.transform.Find("Camera/Anchor/Panel_Training");
			GameObject trainingPrefab = (GameObject)Resources.Load("UI/Training/Button/Battle/Battle1");
			gobjCameraParForTraining = Instantiate(trainingPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			gobjCameraParForTraining.name = "Battle1";
			Vector3 trainingScale = gobjCameraParForTraining.transform.localScale;
			gobjCameraParForTraining.transform.parent = trainingParent.transform;
			gobjCameraParForTraining.transform.localPosition = Vector3.zero;
			gobjCameraParForTraining.transform.localRotation = Quaternion.identity;
			gobjCameraParForTraining.transform.localScale = trainingScale;
		}
		gobjCameraParForTraining.SetActive(show);
		pauseGameMgr.pauseGameLogic(show);
	}
	
	/// <summary>
	/// Refuses and returns false while the root HUD panel's alpha is below 0.19, that is, while the
	/// HUD is mostly faded. Otherwise it shows Panel_System and sets the full-screen click sprite
	/// to the opposite state.
	/// </summary>
	public bool openPauseDialog(bool show){
		if(uiPanelRoleInfoGui[0].alpha<0.19f){
			return false;
		}
		gObjdialogForFullScreenKildown.SetActive(show);
		dialogForFullScreenKildownLg.gameObject.SetActive(!show);
		return true;
	}
	
	/// <summary>
	/// Exactly one of the two stays active: true hides Panel_Block and shows the UI_Com_empty
	/// sprite, and false does the reverse. A click on Panel_Block is what advances juqing text.
	/// </summary>
	public void enableDialog(bool enable){
		dialogForFullScreenKildownObj.SetActive(!enable);
		dialogForFullScreenKildownLg.gameObject.SetActive(enable);
	}
	
	/// <summary>
	/// Plays the named clip on the object's legacy Animation component.
	/// </summary>
	public void playQuanlitiaozhanUI(){
		gObjQuargletiaozhanUI.animation.Play("GemFight");
	}
	
	public void playReadyUI(){
		gObjReadyUI.animation.Play("Count");
	}
	
	/// <summary>
	/// Mode 1 is view mode. It hides the four skill buttons, the parent of the heal-group button,
	/// the shift-target button, the focus button and the ATMT panel; shows and replays the
	/// ManualDisableTips tween; and sets the static viewMode. Any other mode hides the tip and
	/// clears viewMode. Only mode 3 keeps the NPC head visible.
	/// </summary>
	public void setBattleUIMode(int mode){
		if(mode==1){
			atmt.setATMTMode(true);
			for(int ix=0;ix<4;ix++){
				jiNengList[ix].SetActive(false);
			}
			jiqunSkillBtnLg.transform.parent.gameObject.SetActive(false);
			ShiftTargetBtn.SetActive(false);
			JihuoBtn.SetActive(false);
			atmt.GetComponent<BoxCollider>().enabled = false;
			atmt.gameObject.SetActive(false);
			gObjBigGrayBroadTweenAlpha.gameObject.SetActive(true);
			gObjBigGrayBroadTweenAlpha.Reset();
			gObjBigGrayBroadTweenAlpha.Play(true);
			xdBaseRoleLogic.viewMode = true;
		}else{
			gObjBigGrayBroadTweenAlpha.gameObject.SetActive(false);
			// Reactivates only the slots already filled. For example, after two accepted skills
			// normalSkillTableIdx is 1, so slots 3 and 2 are turned on.
			for(int ix=3;ix>normalSkillTableIdx;ix--){
				jiNengList[ix].SetActive(true);
			}
			xdBaseRoleLogic.viewMode = false;
		}
		if(mode!=3){
			gObjNPCHeroHead.SetActive(false);
		}
	}
	
	/// <summary>
	/// An empty name hides the button's parent and returns null. Otherwise the button rebuilds its
	/// skill, hides its parent if no skill came out of the rebuild, and returns whatever skill it
	/// now holds.
	/// </summary>
	public xdSkillBase setWenzhangSkillUI(string skillName, int param1, int param2, int param3){
		if(skillName == string.Empty){
			jiqunSkillBtnLg.transform.parent.gameObject.SetActive(false);
			return null;
		}
		if(jiqunSkillBtnLg!=null){
			jiqunSkillBtnLg.rebuildSkill(skillName, param1, param2, param3);
			if(jiqunSkillBtnLg.skill==null){
				jiqunSkillBtnLg.transform.parent.gameObject.SetActive(false);
			}
			return jiqunSkillBtnLg.skill;
		}
		return null;
	}
	
	public void startWenzhangSkillUI(){
		if(jiqunSkillBtnLg!=null){
			jiqunSkillBtnLg.onCDStartSy();
		}
	}
	
	/// <summary>
	/// Turns a RewardBundle into RewardEntry rows appended to rewardsList; Update then shows the
	/// rows one at a time in arrival order. A null bundle adds nothing. Currencies come first and
	/// only when positive, then rune items, items, souls, equipment and baby. Example: coin 50,
	/// diamand 0 and one item give two rows, the coin row first.
	/// </summary>
	public void showAddWaveReward(RewardBundle gainXz){
		if(gainXz==null)
			return;
		RewardEntry wlist;
		if(gainXz.coin>0){
			wlist = new RewardEntry();
			wlist.ziyuanSort = 0;
			wlist.name = "金币";
			// Concatenating with an empty string turns the count into text, for example 50 becomes
			// "50".
			wlist.number = string.Empty + gainXz.coin;
			// Every currency row uses atlas entry 0 of CurrencyItem_Icon with a sprite from
			// entries 1 to 5, in the fixed order coin, diamand, repute, merit, soul.
			wlist.altasName = QualityConfig.CurrencyItem_Icon[0];
			wlist.spriteName = QualityConfig.CurrencyItem_Icon[1];
			rewardsList.Add(wlist);
		}
		if(gainXz.diamand>0){
			wlist = new RewardEntry();
			wlist.ziyuanSort = 0;
			wlist.name = "钻石";
			wlist.number = string.Empty + gainXz.diamand;
			wlist.altasName = QualityConfig.CurrencyItem_Icon[0];
			wlist.spriteName = QualityConfig.CurrencyItem_Icon[2];
			rewardsList.Add(wlist);
		}
		if(gainXz.repute>0){
			wlist = new RewardEntry();
			wlist.ziyuanSort = 0;
			wlist.name = "荣誉";
			wlist.number = string.Empty + gainXz.repute;
			wlist.altasName = QualityConfig.CurrencyItem_Icon[0];
			wlist.spriteName = QualityConfig.CurrencyItem_Icon[3];
			rewardsList.Add(wlist);
		}
		if(gainXz.merit>0){
			wlist = new RewardEntry();
			wlist.ziyuanSort = 0;
			wlist.name = "功勋";
			wlist.number = string.Empty + gainXz.merit;
			wlist.altasName = QualityConfig.CurrencyItem_Icon[0];
			wlist.spriteName = QualityConfig.CurrencyItem_Icon[4];
			rewardsList.Add(wlist);
		}
		if(gainXz.soul>0){
			wlist = new RewardEntry();
			wlist.ziyuanSort = 0;
			wlist.name = "万能战魂";
			wlist.number = string.Empty + gainXz.soul;
			wlist.altasName = QualityConfig.CurrencyItem_Icon[0];
			wlist.spriteName = QualityConfig.CurrencyItem_Icon[5];
			rewardsList.Add(wlist);
		}
		// The three lists are read without null checks, so the bundle must carry them even when
		// they are empty. Each list entry becomes one row with its own count.
		for(int ig=0;ig<gainXz.itemResourceList.Count;ig++){
			ItemSlot<RuneConfig> tmpItem = gainXz.itemResourceList[ig];
			RuneConfig tmpDt = tmpItem.item_data;
			wlist = new RewardEntry();
			wlist.ziyuanSort = 1;
			wlist.name = tmpDt.name;
			wlist.number = string.Empty + tmpItem.count;
			wlist.quality = tmpDt.quality;
			wlist.altasName = tmpDt.icon_atlas;
			wlist.spriteName = tmpDt.icon_spriteName;
			rewardsList.Add(wlist);
		}
		
		for(int ig=0;ig<gainXz.itemList.Count;ig++){
			ItemSlot<ItemEntry> tmpItem = gainXz.itemList[ig];
			ItemEntry tmpDt = tmpItem.item_data;
			wlist = new RewardEntry();
			wlist.ziyuanSort = 1;
			wlist.name = tmpDt.itemRef.name;
			wlist.number = string.Empty + tmpItem.count;
			wlist.quality = tmpDt.itemRef.quality;
			wlist.altasName = tmpDt.itemRef.icon_atlas;
			wlist.spriteName = tmpDt.itemRef.icon_spriteName;
			rewardsList.Add(wlist);
		}
		for(int ig=0;ig<gainXz.list_soul.Count;ig++){
			ItemSlot<RuneConfig> tmpItem = gainXz.list_soul[ig];
			RuneConfig tmpDt = tmpItem.item_data;
			wlist = new RewardEntry();
			wlist.ziyuanSort = 1;
			wlist.name = tmpDt.name;
			wlist.number = string.Empty + tmpItem.count;
			wlist.quality = tmpDt.quality;
			wlist.altasName = tmpDt.icon_atlas;
			wlist.spriteName = tmpDt.icon_spriteName;
			rewardsList.Add(wlist);
		}
		// Equipment and baby rewards always count as "1".
		if(gainXz.thisGodEquip!=null){
			Artifact theEquip = gainXz.thisGodEquip;
			wlist = new RewardEntry();
			wlist.ziyuanSort = 1;
			wlist.name = theEquip.name;
			wlist.number = "1";
			wlist.quality = theEquip.quality;
			wlist.altasName = theEquip.icon_atlas;
			wlist.spriteName = theEquip.icon_spriteName;
			rewardsList.Add(wlist);
		}
		if(gainXz.thisBaby!=null){
			HeroData theBaby = gainXz.thisBaby;
			wlist = new RewardEntry();
			wlist.ziyuanSort = 1;
			wlist.name = theBaby.nickName;
			wlist.number = "1";
			wlist.quality = theBaby.prop.quality;
			wlist.altasName = theBaby.prop.icon_atlas;
			wlist.spriteName = theBaby.prop.icon_spriteName;
			rewardsList.Add(wlist);
		}
	}
	
	/// <summary>
	/// The wave panel in count mode shows "order/total", for example 2 and 5 give "2/5". It hides
	/// the left-time labels and replays the number's scale tween. The background flash replays only
	/// while the panel alpha is at least 0.99, that is, when the HUD is fully up; otherwise the
	/// flash is hidden.
	/// </summary>
	public void showWaveCount(bool show, int waveOrder, int waveTotal){
		gObjWaveInfo.gameObject.SetActive(show);
		Transform trans_len;
		trans_len = gObjWaveInfo.transform.FindChild("BG_Animation");
		TweenScale tlen = trans_len.GetComponent<TweenScale>();
		TweenAlpha talph = tlen.gameObject.GetComponent<TweenAlpha>();
		if(show){
			trans_len = gObjWaveInfo.transform.FindChild("Panel_Num");
			TweenScale tt = trans_len.GetComponent<TweenScale>();
			trans_len = gObjWaveInfo.transform.FindChild("Panel_Num/Label");
			UILabel wvInfo = trans_len.GetComponent<UILabel>();
			trans_len = gObjWaveInfo.transform.FindChild("Panel_Num/Label_Unit");
			UILabel wvInfoTitle = trans_len.GetComponent<UILabel>();
			
			trans_len = gObjWaveInfo.transform.FindChild("Panel_Num/Label_LeftTime");
			UILabel lefttimeInfoTitle = trans_len.GetComponent<UILabel>();
			
			trans_len = gObjWaveInfo.transform.FindChild("Panel_Num/Label_LeftTimeTitle");
			UILabel lefttimeShowInfo = trans_len.GetComponent<UILabel>();
			
			wvInfo.gameObject.SetActive(true);
			wvInfoTitle.gameObject.SetActive(true);
			
			lefttimeInfoTitle.gameObject.SetActive(false);
			lefttimeShowInfo.gameObject.SetActive(false);
			
			wvInfo.text = waveOrder+"/"+waveTotal;
			tt.Reset();
			tt.Play(true);
			
			if(gObjWaveInfo.alpha>=0.99f){
				tlen.gameObject.SetActive(true);
				tlen.Reset();
				tlen.Play(true);
				talph.Reset();
				talph.Play(true);
			}else{
				tlen.gameObject.SetActive(false);
			}
		}else{
			tlen.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The same panel in countdown mode. The label and the seconds are stored in dltimeShow and
	/// dltimeShowLft so Update can count down each frame. The title comes from BattleMessageStore
	/// by group id and keeps its old text if no message is found. Example: lefttime 95.4 first
	/// shows "01:35".
	/// </summary>
	public void showWaveTime(bool show, float lefttime, int wvGroupId){
		gObjWaveInfo.gameObject.SetActive(show);
		Transform trans_len;
		trans_len = gObjWaveInfo.transform.FindChild("BG_Animation");
		TweenScale tlen = trans_len.GetComponent<TweenScale>();
		TweenAlpha talph = tlen.gameObject.GetComponent<TweenAlpha>();
		if(show){
			trans_len = gObjWaveInfo.transform.FindChild("Panel_Num/Label");
			UILabel wvInfo = trans_len.GetComponent<UILabel>();
			trans_len = gObjWaveInfo.transform.FindChild("Panel_Num/Label_Unit");
			UILabel wvInfoTitle = trans_len.GetComponent<UILabel>();
			
			trans_len = gObjWaveInfo.transform.FindChild("Panel_Num/Label_LeftTime");
			UILabel lefttimeInfoTitle = trans_len.GetComponent<UILabel>();
			
			trans_len = gObjWaveInfo.transform.FindChild("Panel_Num/Label_LeftTimeTitle");
			UILabel lefttimeShowInfo = trans_len.GetComponent<UILabel>();
			
			wvInfo.gameObject.SetActive(false);
			wvInfoTitle.gameObject.SetActive(false);
			lefttimeInfoTitle.gameObject.SetActive(true);
			lefttimeShowInfo.gameObject.SetActive(true);
			dltimeShow = lefttimeInfoTitle;
			BattleMessage onetmp = BattleMessageStore.Ins.FindMessage(wvGroupId);
			if(onetmp!=null){
				lefttimeShowInfo.text = onetmp.msg;
			}
			setTimeValueShow((int)lefttime, lefttimeInfoTitle);
			dltimeShowLft = lefttime;
			
			trans_len = gObjWaveInfo.transform.FindChild("Panel_Num");
			TweenScale tt = trans_len.GetComponent<TweenScale>();
			tt.Reset();
			tt.Play(true);
			
			if(gObjWaveInfo.alpha>=0.99f){
				tlen.gameObject.SetActive(true);
				tlen.Reset();
				tlen.Play(true);
				talph.Reset();
				talph.Play(true);
			}else{
				tlen.gameObject.SetActive(false);
			}
		}else{
			tlen.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Unpauses, calls enableDialog(true), and starts raising the HUD group from 0 to 1 over itm
	/// seconds. It cancels a fade running the other way. Both directions share alphaOutTime and
	/// alphaOutTimeInit, so starting either one restarts the timing.
	/// </summary>
	public void setDialogAlphaOut(float itm){
		pauseGameMgr.pauseGame(false);
		enableDialog(true);
		bGAmeAlphaOut = true;
		bGAmeAlphaIn = false;
		alphaOutTime = itm;
		alphaOutTimeInit = 0f;
	}
	
	/// <summary>
	/// The reverse fade, 1 to 0 over itm seconds. It calls enableDialog(false), so Panel_Block is
	/// active and can take juqing clicks.
	/// </summary>
	public void setDialogAlphaSlowIn(float itm){
		pauseGameMgr.pauseGame(false);
		enableDialog(false);
		bGAmeAlphaIn = true;
		bGAmeAlphaOut = false;
		alphaOutTime = itm;
		alphaOutTimeInit = 0f;
	}
	
	public void setJuqingDialogAlphaOut(float itm){
		setJuqingDialogAlphaOut(itm, true);
	}
	/// <summary>
	/// Raises the dialog panel from 0 to 1. When bdialogText is true the alpha is reset to 0 at
	/// once, and the per-frame pass reactivates the panel if it is inactive.
	/// </summary>
	public void setJuqingDialogAlphaOut(float itm, bool bdialogText){
		pauseGameMgr.pauseGame(false);
		enableDialog(false);
		bJuqingAlphaOut = true;
		bJuqingAlphaIn = false;
		juqingAlphaOut = itm;
		juqingAlphaInit = 0f;
		if(bdialogText){
			gObjDialog.alpha = 0f;
		}
		juqinNeedRelaxClose = bdialogText;
	}
	public void setJuqingDialogAlphaIn(float itm){
		setJuqingDialogAlphaIn(itm, true);
	}
	/// <summary>
	/// Lowers the dialog panel from 1 to 0. The per-frame pass deactivates the panel when the fade
	/// ends.
	/// </summary>
	public void setJuqingDialogAlphaIn(float itm, bool bdialogText){
		pauseGameMgr.pauseGame(false);
		enableDialog(true);
		bJuqingAlphaOut = false;
		bJuqingAlphaIn = true;
		juqingAlphaIn = itm;
		juqingAlphaInit = 0f;
		if(bdialogText){
			gObjDialog.alpha = 1f;
		}
		juqinNeedRelaxClose = bdialogText;
	}
	
	/// <summary>
	/// Instant hide: sets the same panels as the fade pass, except Panel_Training, and the mini map
	/// to 0, and stops a running fade-up. bGAmeAlphaIn is left as it is.
	/// </summary>
	public void setDialogAlphaIn(){
		enableDialog(false);
		for(int ix=0;ix<uiPanelRoleInfoGui.Count;ix++){
			if(uiPanelRoleInfoGui[ix].gameObject.name!="Panel_Training"){
				uiPanelRoleInfoGui[ix].alpha = 0f;
			}
		}
		xdMiniMapObject.setMiniMapAlpha(0f);
		bGAmeAlphaOut = false;
	}
	bool bGAmeAlphaOut;
	bool bGAmeAlphaIn;
	bool bJuqingAlphaOut;
	bool bJuqingAlphaIn;
	float alphaOutTimeInit;
	float juqingAlphaInit;
	float alphaOutTime;
	/// <summary>
	/// True while the HUD fade-up from setDialogAlphaOut is still running.
	/// </summary>
	public bool isInAlphaOut(){
		return bGAmeAlphaOut;
	}
	/// <summary>
	/// Advances up to four fades each frame. Each one's progress is elapsed time divided by its
	/// duration, capped at 1, and a duration below 0.0001 counts as done. Example: with a duration
	/// of 0.5, after 0.2 s the progress is 0.4, so the fade-up sets alpha 0.4 and the fade-down
	/// sets 1-0.4=0.6. The HUD passes apply that alpha to the panels, skill effects, hero gray
	/// materials, own head, event messages and mini map.
	/// </summary>
	void setDialogAlphaOutProcess(){
		int ix;
		xd_ui_skillBtn logic_skill;
		if(bGAmeAlphaOut){
			alphaOutTimeInit += Time.deltaTime;
			// On the last frame the elapsed time is clamped, so the final value applied below is
			// exactly 1 for the fade-up (or 0 for the fade-down); then the flag is cleared.
			if(alphaOutTimeInit>=alphaOutTime){
				alphaOutTimeInit = alphaOutTime;
				bGAmeAlphaOut = false;
				fxOnGuiList.Clear();
			}
			float alphaTick0 = alphaOutTime<0.0001f?(1f):(alphaOutTimeInit / alphaOutTime);
			if(alphaTick0>1f){
				alphaTick0 = 1f;
			}

			for(ix=0;ix<uiPanelRoleInfoGui.Count;ix++){
				if(uiPanelRoleInfoGui[ix].gameObject.name!="Panel_Training"){
					uiPanelRoleInfoGui[ix].alpha = alphaTick0;
				}
			}
			for(ix=0; ix<4; ix++){
				logic_skill = xd_ui_skillBtn.getLogic(jiNengList[ix]);
				logic_skill.setFxAlpha(alphaTick0);
			}
			Color fromAllColor = Color.white;
			fromAllColor.a = alphaTick0;
			xd_ui_HeroBtn logic_heroBtn;
			// Only the heads whose grayMtl exists are tinted: the five heroSet heads, then the own
			// big head. The alpha goes in through the material's "_Color".
			for(ix=0;ix<5;ix++){
				logic_heroBtn = xd_ui_HeroBtn.getLogic(heroSet[ix]);
				if(logic_heroBtn.grayMtl!=null){
					logic_heroBtn.grayMtl.SetColor("_Color", fromAllColor);
				}
			}
			logic_heroBtn = gObjselfBigHead.GetComponent<xd_ui_HeroBtn>();
			if(logic_heroBtn.grayMtl!=null){
				logic_heroBtn.grayMtl.SetColor("_Color", fromAllColor);
			}

			xdBattleEventMessageMgr.inst.setExAlpha(alphaTick0);
			xdMiniMapObject.setMiniMapAlpha(alphaTick0);
		}
		if(bGAmeAlphaIn){
			alphaOutTimeInit += Time.deltaTime;
			if(alphaOutTimeInit>=alphaOutTime){
				alphaOutTimeInit = alphaOutTime;
				bGAmeAlphaIn = false;
			}
			
			float alphaTick0 = alphaOutTime<0.0001f?(1f):(alphaOutTimeInit / alphaOutTime);
			if(alphaTick0>1f){
				alphaTick0 = 1f;
			}
			alphaTick0 = 1f-alphaTick0;
			for(ix=0;ix<uiPanelRoleInfoGui.Count;ix++){
				if(uiPanelRoleInfoGui[ix].gameObject.name!="Panel_Training"){
					uiPanelRoleInfoGui[ix].alpha = alphaTick0;
				}
			}
			for(ix=0;ix<4;ix++){
				logic_skill = xd_ui_skillBtn.getLogic(jiNengList[ix]);
				logic_skill.setFxAlpha(alphaTick0);
			}
			Color fromAllColor = Color.white;
			fromAllColor.a = alphaTick0;
			xd_ui_HeroBtn logic_heroBtn;
			for(ix=0;ix<5;ix++){
				logic_heroBtn = xd_ui_HeroBtn.getLogic(heroSet[ix]);
				if(logic_heroBtn.grayMtl!=null){
					logic_heroBtn.grayMtl.SetColor("_Color", fromAllColor);
				}
			}
			logic_heroBtn = gObjselfBigHead.GetComponent<xd_ui_HeroBtn>();
			if(logic_heroBtn.grayMtl!=null){
				logic_heroBtn.grayMtl.SetColor("_Color", fromAllColor);
			}

			xdBattleEventMessageMgr.inst.setExAlpha(alphaTick0);
			xdMiniMapObject.setMiniMapAlpha(alphaTick0);
		}
		// The juqing fade-up reactivates the dialog panel if needed, then raises its alpha toward
		// 1.
		if(bJuqingAlphaOut){
			if(!gObjDialog.gameObject.activeInHierarchy && juqinNeedRelaxClose){
				gObjDialog.gameObject.SetActive(true);
			}
			juqingAlphaInit += Time.deltaTime;
			if(juqingAlphaInit>=juqingAlphaOut){
				juqingAlphaInit = juqingAlphaOut;
				bJuqingAlphaOut = false;
			}
			float alphaTick0 = juqingAlphaOut<0.0001f?(1f):(juqingAlphaInit / juqingAlphaOut);
			if(alphaTick0>1f){
				alphaTick0 = 1f;
			}
			gObjDialog.alpha = alphaTick0;
		}
		// On completion the panel is deactivated before the final alpha of 0 is written in the
		// same frame.
		if(bJuqingAlphaIn){
			juqingAlphaInit += Time.deltaTime;
			if(juqingAlphaInit>=juqingAlphaIn){
				juqingAlphaInit = juqingAlphaIn;
				bJuqingAlphaIn = false;
				gObjDialog.gameObject.SetActive(false);
			}
			
			float alphaTick0 = juqingAlphaIn<0.0001f?(1f):(juqingAlphaInit / juqingAlphaIn);
			if(alphaTick0>1f){
				alphaTick0 = 1f;
			}
			alphaTick0 = 1f-alphaTick0;
			gObjDialog.alpha = alphaTick0;
		}
	}
	
	/// <summary>
	/// Starts with only the own avatar's eye marker shown.
	/// </summary>
	void Start(){
		setRoleEyeIcon(0);
		
	}
	
	/// <summary>
	/// Reached through the UIButtonMessage on Panel_Block. A click is recorded only during step 2
	/// and is ignored in every other step.
	/// </summary>
	void onJuqingNextPage(){
		if(juqingStep == 2){
			juqingUserPutin = true;
		}
	}
	
	List<juqingData_> juqingDataList;
	JuqingFinishedHandler juqingEndCallBack;
	GameObject juqingFootman;
	/// <summary>
	/// A null or empty list is ignored. Otherwise it saves the Panel_Block state, resets the step
	/// counters and the chosen speaker, remembers the callback, the list and the current camera
	/// footman, and closes every GUI effect. Step 1 starts on the next Update.
	/// </summary>
	public void setJuqingBegin(JuqingFinishedHandler funcEnd, List<juqingData_> targetDr){
		if(targetDr==null || targetDr.Count<1){
			return;
		}

		juqingSaveDialogBlock = dialogForFullScreenKildownObj.activeInHierarchy;
		
		juqingStep = 1;
		processwaitTime = 0f;
		processVoidWaitTime = 0f;
		processTextCount = 0;
		beginFootMan = null;
		juqingEndCallBack = funcEnd;
		juqingDataList = targetDr;
		juqingFootman = cameraControl.inst.footman;
		
		for(int ielfx=0;ielfx<fxOnGuiList.Count;ielfx++){
			fxOnGuiList[ielfx].Close();
		}
	}
	/// <summary>
	/// 0 means idle. 1 waits for HUD fades and then fades the HUD down. 2 shows the lines. 3 gives
	/// the camera back. 4 fades the HUD up and calls back.
	/// </summary>
	int juqingStep;
	int processTextCount;
	float processwaitTime;
	float processVoidWaitTime;
	xdBaseRoleLogic beginFootMan;
	void processJuqing(){
		switch(juqingStep){
		case 1:
			// A HUD fade already running delays the sequence; it starts only when neither
			// direction is active.
			if(bGAmeAlphaOut)break;
			if(bGAmeAlphaIn)break;
			setDialogAlphaSlowIn(0.5f);
			juqingUserPutin = false;
			juqingStep = 2;
			break;
		case 2:
			if(processwaitTime>=0f){
				processwaitTime += Time.deltaTime;
			}
			if(processwaitTime > 1f){
				//显示对白
				setJuqingDialogAlphaOut(0.5f);
				setJuqingDuibai(processTextCount);
				processTextCount++;
				processwaitTime = -100f;
			}
			if(processwaitTime>=0f){
				break;
			}
			processVoidWaitTime += Time.deltaTime;
			if(juqingUserPutin && processVoidWaitTime>0.3f){
				processVoidWaitTime = 0f;
				juqingUserPutin = false;
				if(processTextCount < juqingDataList.Count){
					setJuqingDuibai(processTextCount);
					processTextCount ++;
				}else{
					juqingStep = 3;
				}
			}
			break;
		case 3:
			// Leaves the special camera view and animates back to the footman saved at
			// setJuqingBegin over 0.3 s.
			cameraControl.inst.setTexieCameraOnFootMan(null, false, false);
			cameraControl.inst.setAnimFootman(juqingFootman, 0.3f);
			juqingStep = 4;
			break;
		case 4:
			// Over 1 s the HUD fades back up and the dialog fades away. The Panel_Block state
			// saved at the start is restored before the callback runs.
			setDialogAlphaOut(1f);
			setJuqingDialogAlphaIn(1f);
			juqingStep = 0;
			enableDialog(!juqingSaveDialogBlock);
			if(juqingEndCallBack!=null)juqingEndCallBack();
			break;
		}
	}
	/// <summary>
	/// Shows one juqing entry. It is skipped when the message lookup by SayId fails and showRole is
	/// null; a missing message alone gives empty text. The name gets an NGUI color tag, one for
	/// allies and another for everyone else, and the camera focuses on the speaker.
	/// </summary>
	void setJuqingDuibai(int idx){
		juqingData_ ogiJqDt = juqingDataList[idx];
		
		BattleMessage ccsvDt = BattleMessageStore.Ins.FindMessage(ogiJqDt.SayId);
		if(ccsvDt!=null || ogiJqDt.showRole!=null){
			gObjDialogContent.text = ccsvDt!=null ? ccsvDt.msg : string.Empty;
			
			if(xdBaseRoleLogic.mainPlayer.checkTargetRelative(ogiJqDt.showRole) == RelationKind.alliance){
				//是自己／／同盟
				if(beginFootMan==null || beginFootMan!=null && beginFootMan!=ogiJqDt.showRole){
					if(ogiJqDt.showRole.isRoleDead() || ogiJqDt.showRole.mRecycleFlag){
						//找一个非死亡的同盟
						List<SceneObject> rbobj_lix = sceneZoneManager.inst.zoneRBObjList;
						xdBaseRoleLogic ebrbIxm = null;
						for(int ix=0; ix<rbobj_lix.Count; ix++){
							ebrbIxm = (xdBaseRoleLogic)rbobj_lix[ix].footLogic;
							if(ebrbIxm==ogiJqDt.showRole)continue;
							if(ogiJqDt.showRole.checkTargetRelative(ebrbIxm) != RelationKind.alliance)continue;
							if(ebrbIxm.isRoleDead() || ebrbIxm.mRecycleFlag)continue;
							beginFootMan= ebrbIxm;
							break;
						}
					}else{
						beginFootMan = ogiJqDt.showRole;
					}
				}
				gObjDialogName.text = "[f2f2f2]" + (beginFootMan).propIO.propName + ":";
				cameraControl.inst.setTexieCameraOnFootMan(beginFootMan.footMan, true, true);
			}else{
				//敌对
				ogiJqDt.showRole.setActionStop();
				gObjDialogName.text = "[e61717]" + ogiJqDt.showRole.propIO.propName + ":";
				cameraControl.inst.setTexieCameraOnFootMan(ogiJqDt.showRole.footMan, true, true);
			}
		}
	}
	
	//战斗视角切换；
	public void setRoleEyeIcon(int idx){
		// Hides every marker except idx, when idx is already active. It then activates idx if it
		// is 0 to 6. Example: idx 2 leaves only PHero1's eyes visible, and -1 hides all of them.
		for(int ix=0;ix<7;ix++){
			if(heroAssistantSet[ix].activeInHierarchy){
				if(idx==ix)continue;
			}
			heroAssistantSet[ix].SetActive(false);
		}
		if(idx>-1 && idx<7)
			heroAssistantSet[idx].SetActive(true);
	}
	
	/// <summary>
	/// Simulates a press and release. idx 0 or less hits the own big head; 1 to 5 hit the
	/// "Box_hero" of heroSet[idx-1], matching the marker numbering.
	/// </summary>
	public void setRoleEye(int idx){
		if(idx<1){
			gObjselfBigHead.GetComponent<xd_ui_HeroBtn>().OnPress(true);
			gObjselfBigHead.GetComponent<xd_ui_HeroBtn>().OnPress(false);
		}else{
			heroSet[idx-1].transform.FindChild("Box_hero").GetComponent<xd_ui_HeroBtn>().OnPress(true);
			heroSet[idx-1].transform.FindChild("Box_hero").GetComponent<xd_ui_HeroBtn>().OnPress(false);
		}
	}
	
	//获取视角切换值；
	public int getRoleEyeIconIdx(){
		// Returns the first active marker's index, or -1 when none is active.
		for(int ix=0;ix<7;ix++){
			if(heroAssistantSet[ix]!=null && heroAssistantSet[ix].activeInHierarchy){
				return ix;
			}
		}
		return -1;
	}
	
	float tmp_hp;
	float tmp_hpMax;
	//生命值显示
	float showMeHP;
	float showMeHPMax;
	/// <summary>
	/// tmp_hp is taken from B and tmp_hpMax from A of rpHealth. The maximum is raised to at least 1
	/// so the slider division never divides by zero, and values under 1 are shown as 0.
	/// </summary>
	public void setMeHealthValue(AttrSet tWl){
		tmp_hp = tWl.B(RoleProperty.rpHealth);
		tmp_hpMax = tWl.A(RoleProperty.rpHealth);
		if(tmp_hpMax<1){
			tmp_hpMax = 1;
		}
		if(tmp_hp<1f){
			tmp_hp = 0f;
		}
		// Labels are rewritten only on a change of at least 1, or of at least 1000 once the new
		// value is above 9999. Example: if 12000 is shown, 12500 leaves the label as it is and
		// 13000 updates it.
		if(tmp_hp>9999f){
			if(tmp_hp-showMeHP >= 1000 || showMeHP-tmp_hp>=1000){
				showMeHP = tmp_hp;
				hpValue.text = lgAtlasMag.inst.transBigNubmerToWFormat(tmp_hp);
			}
		}else{
			if(tmp_hp-showMeHP >= 1 || showMeHP-tmp_hp>=1){
				showMeHP = tmp_hp;
				hpValue.text = lgAtlasMag.inst.transBigNubmerToWFormat(tmp_hp);
			}
		}
		if(tmp_hpMax>9999f){
			if(tmp_hpMax-showMeHPMax >= 1000 || showMeHPMax-tmp_hpMax>=1000){
				showMeHPMax = tmp_hpMax;
				hpMaxValue.text = lgAtlasMag.inst.transBigNubmerToWFormat(tmp_hpMax);
			}
		}else{
			if(tmp_hpMax-showMeHPMax >= 1 || showMeHPMax-tmp_hpMax>=1){
				showMeHPMax = tmp_hpMax;
				hpMaxValue.text = lgAtlasMag.inst.transBigNubmerToWFormat(tmp_hpMax);
			}
		}
		// Stats are truncated to int. Each label is written only if Awake found it.
		if(Roleattack!=null)Roleattack.text = ((int)tWl.A(RoleProperty.rpAttack)).ToString();
		if(roleDEF!=null)roleDEF.text = ((int)tWl.A(RoleProperty.rpDefense)).ToString();
		if(MDF!=null)MDF.text = ((int)tWl.A(RoleProperty.rpMagicDefense)).ToString();

		if(LVofChheadPictrue)LVofChheadPictrue.text = ((int)tWl.A(RoleProperty.rpLevel)).ToString();
		// Fill ratio, for example 250 of 1000 gives 0.25.
		hpSlider.sliderValue = tmp_hp/tmp_hpMax;
	}
	xdBaseRoleLogic setMeHpPicTarget;
	/// <summary>
	/// Registered by setMeHeadPic and acts only for the tracked role. With bdead true the head uses
	/// spvrAtlasOrigin, the copy whose material has Custom/TransparentGray. With bdead false it
	/// goes back to spvrAtlasGray, the atlas loaded from lgAtlasMag.
	/// </summary>
	void onTrackRoleDead(xdBaseRoleLogic trolg, bool bdead){
		if(!bdead){
			if(setMeHpPicTarget==trolg && spvrAtlasGray){
				TubiaoOfChheadPictrue.atlas = spvrAtlasGray;
			}
		}else{
			if(setMeHpPicTarget==trolg && spvrAtlasOrigin){
				TubiaoOfChheadPictrue.atlas = spvrAtlasOrigin;
			}
		}
	}
	/// <summary>
	/// For the tracked role only, each skill button is grayed when its skill has either forbid flag
	/// set, and ungrayed otherwise.
	/// </summary>
	public void onByForbidSkill(xdBaseRoleLogic polg, bool bforbidSkill){
		if(setMeHpPicTarget==polg){
			for(int ix=0; ix<4; ix++){
				if(jiNengList[ix]){
					xd_ui_skillBtn uiSkillBtn = xd_ui_skillBtn.getLogic(jiNengList[ix]);
					xdSkillBase pSkTpl = uiSkillBtn.getInBtnSkill();
					if(pSkTpl!=null){
						uiSkillBtn.setSkillGrayUI(pSkTpl.forbidStartSkill || pSkTpl.forbidStartSkill2);
					}
				}
			}
		}
	}
		
	Shader yShaderOrigin;//头像灰色
	Shader yShaderGray;
	/// <summary>
	/// yMtlGray and spvrAtlasOrigin are instances this component creates. Each setMeHeadPic call
	/// destroys the previous pair before making new ones.
	/// </summary>
	Material yMtlGray;
	UIAtlas spvrAtlasOrigin;
	UIAtlas spvrAtlasGray;
	/// <summary>
	/// Loads the head icon and falls back to the default icon when the atlas is missing. If the
	/// atlas has a material, it builds a copied atlas whose copied material uses the gray shader.
	/// Every call adds another pair of callbacks to the player's lists, so this must run before
	/// addSetSkillHeadPic, which relies on setMeHpPicTarget.
	/// </summary>
	public void setMeHeadPic(xdBaseRoleLogic player, HeroData2 propTpl){
		spvrAtlasGray = lgAtlasMag.inst.GetThisAtlas(propTpl.icon_atlas);
		TubiaoOfChheadPictrue.atlas = spvrAtlasGray;
		TubiaoOfChheadPictrue.spriteName = propTpl.icon_spriteName;
		
		if(!TubiaoOfChheadPictrue.atlas){
			spvrAtlasGray = lgAtlasMag.inst.GetThisAtlas(lgAtlasMag.anlyDefaultIconAtlasName());
			TubiaoOfChheadPictrue.atlas = spvrAtlasGray;
			TubiaoOfChheadPictrue.spriteName = lgAtlasMag.anlyDefaultIconName();
		}
		
		if(TubiaoOfChheadPictrue.atlas.spriteMaterial){
			if(!yShaderOrigin){
				yShaderOrigin = Shader.Find("Unlit/Transparent Colored");
				yShaderGray = Shader.Find("Custom/TransparentGray");
			}
			if(spvrAtlasOrigin){
				Destroy(spvrAtlasOrigin);
				Destroy(yMtlGray);
			}
			
			spvrAtlasOrigin = Instantiate(TubiaoOfChheadPictrue.atlas) as UIAtlas;
			yMtlGray = Instantiate(TubiaoOfChheadPictrue.atlas.spriteMaterial) as Material;
			yMtlGray.shader = yShaderGray;
			spvrAtlasOrigin.spriteMaterial = yMtlGray;
		}else{
			spvrAtlasOrigin = null;
			yMtlGray = null;
		}
		
		setMeHpPicTarget = player;
		setMeHpPicTarget.nXzFuncByDeadList.Add(new xdBaseRoleLogic.RoleDeadCallback(onTrackRoleDead));
		setMeHpPicTarget.nXzFuncByForbidSkillList.Add(new xdBaseRoleLogic.ForbidSkillCallback(onByForbidSkill));
	}
	int bytSaveTimePickM;
	/// <summary>
	/// Clamps negative input to 0 and splits seconds into two-digit minute and second labels.
	/// Example: 125 gives "02" and "05"; 6000 gives "100" and "00".
	/// </summary>
	public void setBattleTimeValue(int ti){
		if(ti<0){
			ti = 0;
		}
		bytSaveTimePickM = ti/60;
		int decisecond = ti%60;
		timeMinutes.text = bytSaveTimePickM.ToString("00");
		timeSencounds.text = decisecond.ToString("00");
	}
	
	/// <summary>
	/// Same split, written into one label as "mm:ss", for example 95 gives "01:35".
	/// </summary>
	public void setTimeValueShow(int ti, UILabel lab){
		if(ti<0){
			ti = 0;
		}
		int v1 = ti/60;
		int decisecond = ti%60;
		lab.text = v1.ToString("00")+":"+decisecond.ToString("00");
	}
	
	/// <summary>
	/// Adds "(n)" unless dungeon is negative. Example: "X" with 3 gives "X(3)", and "X" with -1
	/// gives "X".
	/// </summary>
	public void setBattleStageName(string name, int dungeon){
		currenciesbattle.text = name + (dungeon < 0 ? "" : "(" + dungeon + ")");
	}
	
	/// <summary>
	/// Count of heroSet slots filled so far. Calls fill slots 0 to 4 in order, and any call after
	/// the fifth does nothing.
	/// </summary>
	int heroCount;
	public void addSetHeroHeadPic(xdBaseRoleLogic sideRole, HeroData hro4otr){
		if(heroCount>4){
			return;
		}
		HeroData2 propTpl = hro4otr.prop;
		heroSet[heroCount].SetActive(true);
		xd_ui_HeroBtn logic = xd_ui_HeroBtn.getLogic(heroSet[heroCount]);
		logic.settingMy(sideRole, propTpl);
		logic.setTubiaoStyleName(propTpl.icon_atlas, propTpl.icon_spriteName);
		heroCount ++;
	}

	/// <summary>
	/// Always writes slot 4, over any hero placed there, without counting. It is skipped once all
	/// five regular slots are filled.
	/// </summary>
	public void addSetZhiyuanHeroHeadPic(xdBaseRoleLogic sideRole, HeroData hro4otr){
		if(heroCount>4){
			return;
		}
		HeroData2 propTpl = hro4otr.prop;
		heroSet[4].SetActive(true);
		xd_ui_HeroBtn logic = xd_ui_HeroBtn.getLogic(heroSet[4]);
		logic.settingMy(sideRole, propTpl);
		logic.setTubiaoStyleName(propTpl.icon_atlas, propTpl.icon_spriteName);
	}

	/// <summary>
	/// Shown every time it is called. setBattleUIMode hides it again unless the mode is 3.
	/// </summary>
	public void addSetNpcHeroHeadPic(xdBaseRoleLogic sideRole, HeroData hro4otr){
		HeroData2 propTpl = hro4otr.prop;
		gObjNPCHeroHead.SetActive(true);
		xd_ui_HeroBtn logic = xd_ui_HeroBtn.getLogic(gObjNPCHeroHead);
		logic.settingMy(sideRole, propTpl);
		logic.setTubiaoStyleName(propTpl.icon_atlas, propTpl.icon_spriteName);
	}
	
	/// <summary>
	/// Reused as the position of the new skill in skilAry, with -1 when it is not found.
	/// </summary>
	public int normalSkillCount = 3;//普通技能个数
	/// <summary>
	/// Static-click skills are ignored. A skill missing from skilAry is accepted only when its
	/// autoClickMode is non-zero. Non-aura skills with autoClickMode 0 bind to the button by index;
	/// the others bind the skill object directly with index -1. The first accepted skill goes to
	/// slot 3, the next to slot 2, and so on.
	/// </summary>
	public void addSetSkillHeadPic(xdSkillBase nwskl, int idx, List<xdSkillBase> skilAry){
		if(nwskl && nwskl.clickMode == SkillCastKind.scStatic){
			return;
		}
		if(normalSkillTableIdx>3 || nwskl==null){
			return;
		}

		normalSkillCount = -1;
		xdSkillBase otrsk;
		for(int ix=0;ix<skilAry.Count; ix++){
			otrsk = skilAry[ix];
			if(nwskl == otrsk){
				normalSkillCount = ix;
				break;
			}
		}
		if(normalSkillCount == -1 && nwskl.autoClickMode == 0){
			return;
		}
		if(!xdBaseRoleLogic.viewMode)
			jiNengList[normalSkillTableIdx].SetActive(true);
		else
			jiNengList[normalSkillTableIdx].SetActive(false);
		xd_ui_skillBtn logic = xd_ui_skillBtn.getLogic(jiNengList[normalSkillTableIdx]);
		if(nwskl.clickMode != SkillCastKind.scAura && nwskl.autoClickMode == 0){
			logic.skillIdx = normalSkillCount;
		}else{
			logic.skillIdx = -1;
			logic.curSkill = nwskl;
		}
		logic.initSkillBtn();
		logic.setSkillTubiaoStyleName(nwskl.skTpl.icon_atlas, nwskl.skTpl.icon_spriteName);
		// The button's onPressSkill joins the tracked player's use-skill list, so setMeHeadPic
		// must have run first.
		setMeHpPicTarget.nXzFuncByUseSkillList.Add(new xdBaseRoleLogic.UseSkillCallback(logic.onPressSkill));

		NormalSkillTable[normalSkillTableIdx] = idx;
		NormalTargetSkillTable[normalSkillTableIdx] = nwskl;
		normalSkillTableIdx--;
	}
	
	public void setBigGrayBoardShow(bool show){
		gObjFightStart.SetActive(show);
	}
	
	/// <summary>
	/// The victory, DKP and failure results all reuse Panel_GameResult and differ only in which
	/// refresh call they make.
	/// </summary>
	public void setVictroyDialog(js_map_gain remindArray){
		gObjgameWinUI.SetActive(true);
		xd_ui_newGameWin.getLogic(gObjgameWinUI).refreshInfo(remindArray);
	}
	public void setFaildDialogDKP(js_map_gain remindArray){
		gObjgameWinUI.SetActive(true);
		xd_ui_newGameWin.getLogic(gObjgameWinUI).refreshInfoDKP(remindArray);
	}
	public void setFaildDialog(int remindArray){
		gObjgameWinUI.SetActive(true);
		xd_ui_newGameWin.getLogic(gObjgameWinUI).refreshInfoFail(remindArray);
	}
	/// <summary>
	/// The reborn panel receives the callback and the current timer label texts.
	/// </summary>
	public void setRebornDialog(xd_ui_reborn.RebornCallback rebornStep){
		gObjgameFailUI.SetActive(true);
		xd_ui_reborn.getLogic(gObjgameFailUI).showResult(rebornStep, timeMinutes.text, timeSencounds.text);
	}
	
	public void setPvPVictroyDialog(PvpResultInfo remindArray, bool showWinDialog){
		gObjgameWinUI.SetActive(true);
		xd_ui_newGameWin.getLogic(gObjgameWinUI).refreshInfoPk(remindArray, showWinDialog);
	}
	/// <summary>
	/// Only the error code reaches the panel.
	/// </summary>
	public void setPvPFaildDialog(PvpResultInfo remindArray, int nErrorCode){
		gObjgameWinUI.SetActive(true);
		xd_ui_newGameWin.getLogic(gObjgameWinUI).refreshInfoFail(nErrorCode);
	}
	
	/// <summary>
	/// idx is a button slot from 0 to 3, mapped to the skill index stored for it. Nothing happens
	/// while there is no main player.
	/// </summary>
	public void playSkill(int idx){
		if(xdBaseRoleLogic.mainPlayer){
			xdBaseRoleLogic.mainPlayer.setActionSkill(NormalSkillTable[idx]);
		}
	}
	public void doShiftTarget(){
		ShiftTargetBtn.GetComponent<UI_AutoChooseEnemy>().OnClick();

	}
	/// <summary>
	/// Simulates a press and release on the focus button's Box_Skill0.
	/// </summary>
	public void doJihuo(){
		xd_ui_JihuoCDBtn jihuoLogic = JihuoBtn.transform.FindChild("Box_Skill0").GetComponent<xd_ui_JihuoCDBtn>();
		jihuoLogic.OnPress(true);
		jihuoLogic.OnPress(false);
	}
	
	/// <summary>
	/// Removes this component and clears Inst, so the next inst read finds or adds a fresh one.
	/// </summary>
	public void destroySelf(){
		Component selfComp = GetComponent<xdBattleUIMgr>();
		if(selfComp){
			Destroy(selfComp);
		}
		Inst = null;
	}
	
	ParticleSystem waveInfoAboutPast;
	/// <summary>
	/// Queue read front-first. Update removes the head entry once its exit slide has finished.
	/// </summary>
	List<RewardEntry> rewardsList = new List<RewardEntry>(0);//更新的资源列表
	UILabel dltimeShow;
	/// <summary>
	/// Seconds left. Update lowers it every frame while the label is active; it may go below 0, and
	/// setTimeValueShow shows that as 00:00.
	/// </summary>
	float dltimeShowLft;
	UISprite waveInfoAboutWhiteBg;
	
	Vector3 gPosShow_reward_inxyz;
	Vector3 gPosClose_reward_outxyz;
	Vector3 gPosClose_reward_inxyz;
	
	/// <summary>
	/// The pop-up slides in or out over 0.4 s and stays for 5 s.
	/// </summary>
	float showRewardProcessTime = 0.4f;
	float showRewardGoOutWateSec = 5f;
	
	float showRewardProcessC = 0;
	float waitSecondC;
	/// <summary>
	/// Random pause of 0.5 to 2 s between white-background sweeps; each sweep takes speedTimeMax,
	/// which is 0.5 s.
	/// </summary>
	float rdmTimeSecC=1f;
	float rdmTimeSecElapseC;
	float speedTimeMax = 0.5f;
	Vector3 gPosShow_waveInfo_inxyz;
	Vector3 gPosClose_waveInfo_outxyz;
	
	/// <summary>
	/// One queued reward row. ziyuanSort 0 uses the currency panel and 1 the item panel with
	/// quality frames. number is already text.
	/// </summary>
	public class RewardEntry{
		public int ziyuanSort;
		public int quality;
		public string name;
		public string number;
		public string altasName;
		public string spriteName;
	}
	
	/// <summary>
	/// Pop-up phase: 1 slides in, 2 holds, 3 slides out. 0 is set at the end, when the pop-up is
	/// inactive again, so the next entry starts from setup.
	/// </summary>
	int index;
	float SpeedTime;
	
	/// <summary>
	/// Fades run first, then the juqing machine, then the countdown and the reward pop-up.
	/// </summary>
	void Update () {
		setDialogAlphaOutProcess();
		processJuqing();

		// Shows the remaining time and then subtracts this frame's time.
		if(dltimeShow!=null && dltimeShow.gameObject.activeInHierarchy){
			setTimeValueShow((int)dltimeShowLft, dltimeShow);
			dltimeShowLft -= Time.deltaTime;
		}
		
		if(rewardsList.Count>0){
			// Setup frame: places the inactive pop-up at its entry point and fills it from the
			// head entry. Movement starts on the next frame.
			if(!popWaveInfo.gameObject.activeInHierarchy){
				popWaveInfo.gameObject.SetActive(true);
				popWaveInfo.transform.localPosition = gPosShow_reward_inxyz;
				showRewardProcessC = 0f;
				waitSecondC = 0f;
				
				index = 1;
				RewardEntry currItem = rewardsList[0];
				if(currItem.ziyuanSort==0){
					waveInfoAbout.gameObject.SetActive(true);
					waveInfoItem.gameObject.SetActive(false);
					UISprite currencyItem_icon = waveInfoAbout.transform.FindChild("Icon/IMG").GetComponent<UISprite>();
					UILabel currencyItem_name = waveInfoAbout.transform.FindChild("Label_Name").GetComponent<UILabel>();
					UILabel currencyItem_value = waveInfoAbout.transform.FindChild("Label_Num").GetComponent<UILabel>();
					currencyItem_icon.atlas = lgAtlasMag.inst.GetThisAtlas(currItem.altasName);
					currencyItem_icon.spriteName = currItem.spriteName;
					// Currency icons are forced to 50 by 50.
					currencyItem_icon.transform.localScale = new Vector3(50f, 50f, 1f);
					currencyItem_name.text = currItem.name;
					currencyItem_value.text = currItem.number;
					
				}else{
					waveInfoAbout.gameObject.SetActive(false);
					waveInfoItem.gameObject.SetActive(true);
					UISprite currencyItem_icon = waveInfoItem.transform.FindChild("Icon/IMG_Item0").GetComponent<UISprite>();
					UISprite currencyItem_iconbg = waveInfoItem.transform.FindChild("Icon/BG_Item0").GetComponent<UISprite>();
					UISprite currencyItem_iconline = waveInfoItem.transform.FindChild("Icon/FG_Item0").GetComponent<UISprite>();
					UILabel currencyItem_name = waveInfoItem.transform.FindChild("Label_ItemName").GetComponent<UILabel>();
					UILabel currencyItem_value = waveInfoItem.transform.FindChild("Label_Num").GetComponent<UILabel>();
					currencyItem_icon.atlas = lgAtlasMag.inst.GetThisAtlas(currItem.altasName);
					currencyItem_icon.spriteName = currItem.spriteName;
					// Quality indexes the frame arrays directly and the color array at quality-1,
					// so items need quality 1 or more; quality 3, for example, uses color entry 2.
					currencyItem_iconline.spriteName = QualityConfig.InventoryQuality_Head_Edge[currItem.quality];
					currencyItem_iconbg.spriteName = QualityConfig.InventoryQuality_Head_Bottom[currItem.quality];
					currencyItem_name.text = LocalizedStrings.Instance.UI_QualityFrontColor[currItem.quality-1] + currItem.name;
					currencyItem_value.text = currItem.number;
				}
			}else{
				switch(index){
				case 1:
					showRewardProcessC += Time.deltaTime;
					// Slides from the entry point toward the rest point over 0.4 s; at 0.2 s it is
					// halfway, x 700 when the rest is 0. On arrival it shows the white background,
					// replays the flicker from its start and picks a random pause.
					float tmpPosiBby = showRewardProcessC/showRewardProcessTime;
					tmpPosiBby = tmpPosiBby>1?(1f):(tmpPosiBby);
					if(showRewardProcessC >= showRewardProcessTime){
						waveInfoAboutWhiteBg.gameObject.SetActive(true);
						waveInfoAboutWhiteBg.transform.localPosition = gPosShow_waveInfo_inxyz;
						rdmTimeSecC = UnityEngine.Random.Range(0.5f, 2f);
						if(waveInfoAboutPast!=null){
							waveInfoAboutPast.gameObject.SetActive(true);
							waveInfoAboutPast.Stop();
							waveInfoAboutPast.Simulate(0f);
							waveInfoAboutPast.Play();
						}
						rdmTimeSecElapseC = 0f;
						waitSecondC = 0f;
						SpeedTime = 0f;
								
						index = 2;
					}
					popWaveInfo.transform.localPosition = Vector3.Lerp(gPosShow_reward_inxyz, gPosClose_reward_inxyz, tmpPosiBby);
					break;
				case 2:
					// After each random pause the white background sweeps 700 to the left over 0.5
					// s and then jumps back. Alongside, a 5 s hold runs; when it ends the pop-up
					// is snapped to rest and the phase moves on.
					rdmTimeSecElapseC += Time.deltaTime;
					if(rdmTimeSecElapseC>=rdmTimeSecC){
						SpeedTime += Time.deltaTime;
						tmpPosiBby = SpeedTime/speedTimeMax;
						tmpPosiBby = tmpPosiBby>1?(1f):(tmpPosiBby);
						if(SpeedTime>=speedTimeMax){
							rdmTimeSecC = UnityEngine.Random.Range(0.5f, 2f);
							rdmTimeSecElapseC = 0f;
							SpeedTime = 0f;
						}
						
						waveInfoAboutWhiteBg.transform.localPosition = Vector3.Lerp(gPosShow_waveInfo_inxyz, gPosClose_waveInfo_outxyz, tmpPosiBby);
					}
					
					waitSecondC += Time.deltaTime;
					if(waitSecondC >= showRewardGoOutWateSec){
						popWaveInfo.transform.localPosition = gPosClose_reward_inxyz;
						showRewardProcessC = 0f;
						index = 3;
					}
					break;
				case 3:
					// The sweep keeps going while the pop-up slides from rest to the exit point
					// over 0.4 s. Then the entry is removed, every part is hidden, and any further
					// queued entry is set up on a later frame.
					rdmTimeSecElapseC += Time.deltaTime;
					if(rdmTimeSecElapseC>=rdmTimeSecC){
						SpeedTime += Time.deltaTime;
						tmpPosiBby = SpeedTime/speedTimeMax;
						tmpPosiBby = tmpPosiBby>1?(1f):(tmpPosiBby);
						if(SpeedTime>=speedTimeMax){
							rdmTimeSecC = UnityEngine.Random.Range(0.5f, 2f);
							rdmTimeSecElapseC = 0f;
							SpeedTime = 0f;
						}
						waveInfoAboutWhiteBg.transform.localPosition = Vector3.Lerp(gPosShow_waveInfo_inxyz, gPosClose_waveInfo_outxyz, tmpPosiBby);
					}
					showRewardProcessC += Time.deltaTime;
					tmpPosiBby = showRewardProcessC/showRewardProcessTime;
					tmpPosiBby = tmpPosiBby>1?(1f):(tmpPosiBby);
					if(showRewardProcessC >= showRewardProcessTime){
						rewardsList.RemoveAt(0);
						popWaveInfo.gameObject.SetActive(false);
						waveInfoAbout.gameObject.SetActive(false);
						waveInfoItem.gameObject.SetActive(false);
						waveInfoAboutWhiteBg.gameObject.SetActive(false);
						if(waveInfoAboutPast!=null){
							waveInfoAboutPast.gameObject.SetActive(false);
						}
						waitSecondC = 0f;
						index = 0;
					}
					popWaveInfo.transform.localPosition = Vector3.Lerp(gPosClose_reward_inxyz, gPosClose_reward_outxyz, tmpPosiBby);
					break;
				}
			}
		}
		
	}
}
