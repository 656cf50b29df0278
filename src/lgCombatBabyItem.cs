/*
 * Drives one slot in the team-setup panel. The manager first gives it a position number, then puts
 * it into one of three looks: locked, empty, or showing a hero head. It also registers a callback.
 * Clicks go to BackPosid, which forwards the position to the callback only for empty or filled
 * slots and otherwise shows a notice with the unlock level. The flag stored by SetLock decides
 * which level lookup both SetLock and BackPosid use.
 */
using UnityEngine;
using App.Effects;
using App.Babies;
using App.Inventory;
using App.GameFlags;
using Battle;

public class lgCombatBabyItem : MonoBehaviour {
	
	/// <summary>
	/// Starts as isNull, so a click before any Set call never reaches the callback.
	/// </summary>
	public SlotStatus _Combattype = SlotStatus.isNull;
	public GameObject LockGob;
	public GameObject EmptyGob;
	public GameObject LabelEmpty;
	public GameObject BabyHeadPrefeb;
	public GameObject BabyHeadFather;
	public UILabel FriendNum;
	public UIButtonMessage BT_Exchange1;
	

	public UILabel DengjiLimit;
	
	/// <summary>
	/// Set only by SetLock. True picks the DestinyManager level lookup and false the player-side
	/// one, in both SetLock and BackPosid.
	/// </summary>
	private bool Lock;
	
	public UILabel FreeLabel;
	
	private int TheBasNum;
	
	private GameObject theCallBackGob;
	private string theCallBackFun = string.Empty;


	// Use this for initialization
	void Start () {
		// Wires the button to BackPosid on this object at startup, replacing whatever the button
		// was set to in the inspector.
		BT_Exchange1.functionName = "BackPosid";//这里写方法名字
		BT_Exchange1.target = this.gameObject;//游戏对象，将BT_Exchange1脚本挂在的物体
		BT_Exchange1.trigger = UIButtonMessage.Trigger.OnClick;//消息触发点
		
		FreeLabel.text = LocalizedStrings.Instance.kongxian;
	}
	
	//设置位置
	public void SetPosid(int i) {
		TheBasNum = i;
	}
	//设置空置
	public void SetEmpty(bool i) {
		_Combattype = SlotStatus.isEmpty;
		LockGob.SetActive(false);
		LabelEmpty.SetActive(true);
		// The manager passes its combat flag here; true stops the empty label's fade tween, false
		// lets it play.
		if(i == true) {
			LabelEmpty.GetComponent<TweenAlpha>().enabled = false;
		}
		else {
			LabelEmpty.GetComponent<TweenAlpha>().enabled = true;
		}
		EmptyGob.SetActive(true);
		BabyHeadFather.SetActive(false);
		FriendNum.gameObject.SetActive(false);
		DengjiLimit.gameObject.SetActive(false);
	}
	
	//设置lock
	public void SetLock(bool i) {
		Lock = i;
		_Combattype = SlotStatus.isLock;
		LockGob.SetActive(true);
		LabelEmpty.SetActive(false);
		EmptyGob.SetActive(true);
		BabyHeadFather.SetActive(false);
		FriendNum.gameObject.SetActive(false);
		DengjiLimit.gameObject.SetActive(true);
		
		LockGob.SetActive(false);//关闭当前 
		
		if(i == true) {
			int lv = DestinyManager.Instance.GetLevelForSlotCount(TheBasNum);
			DengjiLimit.text = lv.ToString() + LocalizedStrings.Instance.OpenLvl;
		}
		else {
			int lv = PlayerManager.Ins.theMe.a(TheBasNum - 1);
			DengjiLimit.text = lv.ToString() + LocalizedStrings.Instance.OpenLvl;
		}
	}
	
	//设置babyhead
	public void SetBaby(HeroData i, bool j) {		
		_Combattype = SlotStatus.isBaby;
		LockGob.SetActive(false);
		EmptyGob.SetActive(false);
		LabelEmpty.SetActive(false);
		BabyHeadFather.SetActive(true);
		
		//ini head
		if(j == true) {
			FriendNum.gameObject.SetActive(true);
			// Green markup when any bonds are active, otherwise the grey f2f2f2 colour tag; [-]
			// closes the colour in NGUI labels.
			int friensnum = FriendSnum(i);
			if(friensnum != 0) {
				FriendNum.text = LocalizedStrings.Instance.UI_GreenColor + friensnum.ToString() + "[-] " + LocalizedStrings.Instance.SM;
			}
			else {FriendNum.text = "[f2f2f2]" + friensnum.ToString() + "[-] " + LocalizedStrings.Instance.SM;}
		}
		
		// The head is parented, then reset to local origin and unit scale so that BabyHeadFather
		// alone decides its placement.
		GameObject theBabyHead = Instantiate(BabyHeadPrefeb) as GameObject;
		theBabyHead.transform.parent = BabyHeadFather.transform;
		theBabyHead.transform.localPosition = Vector3.zero;
		theBabyHead.transform.localScale = Vector3.one;
		theBabyHead.transform.GetComponent<lgHeroCardMag>().InitTouxiang(i, false, false);
	}
	
	
	//设置回调
	public void SetCallback(GameObject i, string j) {
		theCallBackGob = i;
		theCallBackFun = j;
	}
	
	public void BackPosid() {
		SoundMag.Ins.Play("BUI1", false, PlayTrackKind.PT_Effect);
		// Only empty or filled slots that have a target and method name send TheBasNum by
		// SendMessage. Locked and never-set slots fall through to the unlock-level notice.
		if(theCallBackGob != null && theCallBackFun != string.Empty && _Combattype != SlotStatus.isNull && _Combattype != SlotStatus.isLock) {
			theCallBackGob.SendMessage(theCallBackFun, TheBasNum);
		}
		else {
			if(Lock == true) {
				int lv = DestinyManager.Instance.GetLevelForSlotCount(TheBasNum);
				string lvmsg = string.Format(LocalizedStrings.Instance.baby_open_me_lvl, lv);
				NoticeMsg.Ins.CallNoticeMsg1Prefab(lvmsg, 0);
			}
			else {
				int lv = PlayerManager.Ins.theMe.a(TheBasNum - 1);
				string lvmsg = string.Format(LocalizedStrings.Instance.baby_open_me_lvl, lv);
				NoticeMsg.Ins.CallNoticeMsg1Prefab(lvmsg, 0);
			}
		}
	}
	
	
	/// <summary>
	/// Counts SMList entries whose is_active is true; an empty list gives 0.
	/// </summary>
	private int FriendSnum(HeroData i) {
		int x = 0;
		for(int j = 0; j < i.SMList.Count; j++) {
			if(i.SMList[j].is_active == true) {
				x += 1;
			}
		}
		return x;
	}
}
