/*
 * Opens and closes the team-setup panel and fills its two slot grids. InitCombatBaby stores a
 * callback target and two method names and sets the title. It then rebuilds the player head, the
 * combat grid and the friend grid, in that order. Each rebuild destroys the old slot objects,
 * creates every slot as locked, turns the first unlocked ones empty, then places heroes in them.
 * Combat slots report clicks to the first method name and friend slots to the second. Closing
 * plays the tween backwards and deactivates the panel when it ends.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Babies;
using App.Inventory;
using App.GameFlags;
using App.ServerConfig;
using Attributes;
using Battle;

public class lgCombatBabyMag : MonoBehaviour {
	public UISprite TheMehead;
	public UITweener tween;
	public GameObject CombatbabyPrefeb;
	public GameObject CombatbabysGrid;
	public GameObject FriendBabyPrefeb;
	public GameObject FriendBabysGrid;
	public GameObject CloseButton;
	public UILabel TheMeFriendNum;
	public UILabel TitleLabel;//title
	
	private List<GameObject> CombatbabysList = new List<GameObject>();
	private List<GameObject> FriendBabysList = new List<GameObject>();
	
	private int LastMaxBasN;
	private int LastLv;
	private GameObject theCallBackGob;
	private string TheCallBackFun = string.Empty;
	private string TheCallBackFun0 = string.Empty;
	private bool CombatType;
	
	// Use this for initialization
	void Start () {
		CloseButton.GetComponent<UIButtonMessage>().functionName = "ClosePanel";//这里写方法名字
		CloseButton.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;//消息触发点
		CloseButton.GetComponent<UIButtonMessage>().target = this.gameObject;//游戏对象
	}
	
	/// <summary>
	/// b picks the title and is handed to every slot's SetEmpty to switch the empty label's fade.
	/// </summary>
	public void InitCombatBaby(GameObject cb, string onBC, string offBC, bool b) {//type is combat;otherwise is not.
		SoundMag.Ins.Play("DUI1", false, PlayTrackKind.PT_Effect);

		this.gameObject.SetActive(true);
		// Clears the close callback left by an earlier ClosePanel; otherwise the finished opening
		// tween would deactivate the panel again.
		tween.onFinished = null;
		tween.Play(true);
		tween.Reset();
		
		theCallBackGob = cb;
		TheCallBackFun = onBC;
		TheCallBackFun0 = offBC;
		CombatType = b;
		if(b == true) {
			TitleLabel.text = LocalizedStrings.Instance.Fightzhengrong;
		}
		else {
			TitleLabel.text = LocalizedStrings.Instance.goFight;
		}
		
		SetTheMehead();
		SetCombatBaby();
		SetFriendBaby();
	}
	
	void ClosePanel() {
		//屏蔽队伍编辑面板上历史动态
		if(lgHeroListPlanMag.Ins.TeamBigBox) {
			lgHeroListPlanMag.Ins.TeamBigBox.SetActive(false);
		}

		SoundMag.Ins.Play("BUI1", false, PlayTrackKind.PT_Effect);
		// Deactivation waits until the reverse tween finishes and calls ClosePanelCallback.
		tween.onFinished = this.ClosePanelCallback;
		tween.Play(false);
		tween.Reset();
	}
	
	void ClosePanelCallback(UITweener _tween) {
		this.gameObject.SetActive(false);
	}
	
	private void SetTheMehead() {

		// A job kind other than these three leaves the sprite unchanged.
		if(PlayerManager.Ins.theMe.thisJob == JobKind.JI_fighter) {
			TheMehead.spriteName = LocalizedStrings.Instance.FighterBig;
		}
		else if(PlayerManager.Ins.theMe.thisJob == JobKind.JI_shooter) {
			TheMehead.spriteName = LocalizedStrings.Instance.ShoterBig;
		}
		else if(PlayerManager.Ins.theMe.thisJob == JobKind.JI_wizard) {
			TheMehead.spriteName = LocalizedStrings.Instance.WizarBig;
		}

		int friendnum = FriendSnum(PlayerManager.Ins.theMe);
		if(friendnum != 0) {
			TheMeFriendNum.text = LocalizedStrings.Instance.UI_GreenColor + friendnum.ToString() + " [-] 伙伴";
		}
		else {TheMeFriendNum.text = "[f2f2f2]" + friendnum.ToString() + " [-] 伙伴";}
	}
	
	private void SetCombatBaby() {
		ClearCombatBaby();//clear

		//init grid 
		List<HeroData> listwork = new List<HeroData>();
		listwork.AddRange(TeamManager.Instance.GetTeamRoles());

		// Slots get position i + 1, so the first slot is numbered 2; that number is what a click
		// sends to the callback.
		for(int i = 1; i <= BabyPackManager.last_max_baby; i++) {
			GameObject cbi = Instantiate(CombatbabyPrefeb) as GameObject;
			cbi.transform.parent = CombatbabysGrid.transform;
			cbi.transform.localPosition = Vector3.zero;
			cbi.transform.localScale = Vector3.one;
			cbi.GetComponent<lgCombatBabyItem>().SetPosid(i + 1);
			// Every combat slot starts locked with the player-side level lookup; the SetEmpty and
			// SetBaby passes below overwrite the opened ones.
			cbi.GetComponent<lgCombatBabyItem>().SetLock(false);
			cbi.GetComponent<lgCombatBabyItem>().SetCallback(theCallBackGob, TheCallBackFun);
			CombatbabysList.Add(cbi);
		}
		// repositionNow makes UIGrid lay out the new children on its next update.
		CombatbabysGrid.GetComponent<UIGrid>().repositionNow = true;
		
		//BACK TO EMPTY
		for(int i = 0; i < TheBabyCanCombat(); i++) {
			CombatbabysList[i].GetComponent<lgCombatBabyItem>().SetEmpty(CombatType);
		}
		
		//baby head, index 0 is the player
		for(int i = 1; i < listwork.Count; i++) {
			if(listwork[i] != null) {
				// Team entry i fills slot i-1; e.g. entry 1 goes into the first slot, with its
				// friend count shown.
				CombatbabysList[i-1].GetComponent<lgCombatBabyItem>().SetBaby(listwork[i], true);
			}
		}
		listwork.Clear();
	}
	
	private void SetFriendBaby() {
		ClearFriendBabyList();

		List<HeroData> listwork = new List<HeroData>();
		listwork.AddRange(DestinyManager.Instance.list_XHB);
		//ini
		for(int i = 0; i < DestinyManager.Instance.GetMaxSlotCount(); i++) {
			GameObject fri = Instantiate(FriendBabyPrefeb) as GameObject;
			fri.transform.parent = FriendBabysGrid.transform;
			fri.transform.localPosition = Vector3.zero;
			fri.transform.localScale = Vector3.one;
			fri.GetComponent<lgCombatBabyItem>().SetPosid(i + 1);
			fri.GetComponent<lgCombatBabyItem>().SetLock(true);
			fri.GetComponent<lgCombatBabyItem>().SetCallback(theCallBackGob, TheCallBackFun0);
			FriendBabysList.Add(fri);
		}
		FriendBabysGrid.GetComponent<UIGrid>().repositionNow = true;
		
		//back to empty
		for(int i = 0; i < DestinyManager.Instance.GetUnlockedSlotCount(); i++) {
			FriendBabysList[i].GetComponent<lgCombatBabyItem>().SetEmpty(CombatType);
		}
		
		for(int i = 0; i < listwork.Count; i++) {
			if(listwork[i] != null) {
				// list_XHB entry i fills friend slot i directly, with no friend count shown.
				FriendBabysList[i].GetComponent<lgCombatBabyItem>().SetBaby(listwork[i], false);
			}
		}
		listwork.Clear();
	}
	
	private void ClearCombatBaby() {
		for(int i = 0; i < CombatbabysList.Count; i++) {
			// Detaching first takes the slot out of the grid at once, since Destroy only takes
			// effect at frame end; this keeps the rebuilt grid from laying out the old slots.
			CombatbabysList[i].transform.parent = null;
			Destroy(CombatbabysList[i]);
		}
		CombatbabysList.Clear();
	}
		
	private void ClearFriendBabyList() {
		for(int i = 0; i < FriendBabysList.Count; i++) {
			FriendBabysList[i].transform.parent = null;
			Destroy(FriendBabysList[i]);
		}
		FriendBabysList.Clear();
	}
	
	private int TheBabyCanCombat() {
		// Returns 0 when the lookup does not yield a SlotConfig.
		SlotConfig tempValue = ConfigHub.Ins.a(11) as SlotConfig;
		if(tempValue != null) {
			return tempValue.GetOpenCount(PlayerManager.Ins.theMe.lvl);
		}
		return 0;
	}
	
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
