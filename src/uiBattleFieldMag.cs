/*
 * Runs the battle-field screen from BattleManager events, which are subscribed in Awake and
 * removed in OnDestroy. tryOpenUI clears m_curData, arms m_showWindowFlag and can call
 * EnterBattle. On BATTLE_INIT, dataDoneOpenUI fills the labels, builds one button per level range
 * and selects the range that holds the player's level. Selecting a range through
 * setDengjiBtnActive requests its rank list, and dataDoneShowRank rebuilds ten rank rows on
 * BATTLE_RANK_REFLAH. jinruzhanchang requests the next battle; on BATTLE_SO_NEXT this screen hides
 * and uiBattleFieldPipeiMag opens, while Update counts shengyuTimeSec down in real time.
 */
using UnityEngine;
using System.Collections.Generic;

using App.GameFlags;
using BattleModel;
using App.Inventory;
using Battle;

public class uiBattleFieldMag : MonoBehaviour
{
	public GameObject dengjiPreb;
	public GameObject paihangPreb;
	public GameObject pipeiPreb;

	/// <summary>
	/// Same object as BattleManager.Instance.battleInfo. It is null while closed or before data
	/// arrives, and Update does nothing while it is null.
	/// </summary>
	BattleInfo2 m_curData;
	UIAtlas m_JTachusi = null;
	UIAtlas m_LTachusi = null;
		
	/// <summary>
	/// Cached pipei screen root. It is found by name or instantiated from pipeiPreb on the first
	/// handover, then reused.
	/// </summary>
	GameObject m_2DBeforPipei;
	public GameObject logPanel;
	public UITweener logTween;
	public UILabel loglabel;
	public UIButtonMessage logCloseButton;

	/// <summary>
	/// Clearing onFinished stops a pending CloseLogPanelCallback from hiding the panel when this
	/// forward tween ends.
	/// </summary>
	private void ShowLog ()
	{
		logPanel.SetActive (true);
		logTween.onFinished = null;
		logTween.Play (true);
		logTween.Reset ();
	}

	/// <summary>
	/// Plays the tween backward and hides the panel only once it finishes. Awake wires this by name
	/// to clicks on the close button and on the panel.
	/// </summary>
	private void CloseLogPanel ()
	{
		logTween.onFinished = CloseLogPanelCallback;
		logTween.Play (false);
		logTween.Reset ();
	}

	private void CloseLogPanelCallback (UITweener go)
	{
		logPanel.SetActive (false);
	}

	private void PopShop ()
	{
		if (UIIndexPanelLogic.Ins != null)
			UIIndexPanelLogic.Ins.OpenSomeShop (MallKind.ReputeMall);
	}


	/// <summary>
	/// addInDengjiBaba sets each button's activeIdx to that button's index in this list.
	/// </summary>
	List<GameObject> m_dengjiBabyList = new List<GameObject> (0);
	List<GameObject> m_paihangBabyList = new List<GameObject> (0);
	public UILabel lianshengDayLbl;
	public UILabel lianshengHistLbl;
	public GameObject lianshengshuNowLbl;
	public GameObject PicPrefeb;
	public GameObject lianshengNoPaiMing;
	public UILabel shengyucishuLbl;
	public UILabel shengyuTimeLbl;
	public UILabel wanjiaMingziLbl;
	public UILabel lingpaishu;
	public UILabel quyuxianshi;
	public UILabel huafeishu;
	public UILabel battleDescrip;
	public GameObject mianfeiHuafei;
	public GameObject huafei;
	public GameObject shengyuTimeLblBaba;
	public GameObject jinruzhanchangBtn;
	public GameObject jixuzhanchangBtn;
	public UISprite jinruzhanchangBtnImg;
	public UIPanel dengjiLiebiaoJiantouT;
	public UIPanel dengjiLiebiaoJiantouB;
	public GameObject dengjiBaba;
	public GameObject paihangBaba;
	public string dengjiBtnJihuoSpriteName;
	public string dengjiBtnyibanSpriteName;

	int m_curShowDengjiIdx;
	/// <summary>
	/// Set to 1 by tryOpenUI and to 0 on handover to the pipei screen. While it is 0,
	/// dataDoneOpenUI ignores BATTLE_INIT.
	/// </summary>
	int m_showWindowFlag;
	List<GameObject> m_lianshengjiangeArray = new List<GameObject> ();

	public int getCurDengji ()
	{
		return m_curShowDengjiIdx;
	}


	/// <summary>
	/// Opens the reward window for the selected range's id, so m_curData must be loaded and
	/// m_curShowDengjiIdx must be a valid index.
	/// </summary>
	void openReward ()
	{
        SoundMag.Ins.Play("EUI31", false, PlayTrackKind.PT_Effect);
		uiBattleFieldRewardMag.inst.openBattleFieldReward (BattleFieldData.Ins.GetRewardById (m_curData.dengjiList [m_curShowDengjiIdx].id), BattleFieldData.Ins.GetRewardListById (m_curData.dengjiList [m_curShowDengjiIdx].id), 0);
	}

	/// <summary>
	/// With doIt false it only arms the flag, so the screen opens on the next successful
	/// BATTLE_INIT raised elsewhere.
	/// </summary>
	public void tryOpenUI (bool doIt)
	{
		m_curData = null;
		m_showWindowFlag = 1;
		if (doIt) {
			BattleManager.Instance.EnterBattle ();
		}
	}

	public void dataDoneOpenUI (int code)
	{
		if (code != 0) {
			return;
		}
		if (m_showWindowFlag == 0) {
			return;//在要求数据的这个时间段内，外部取消打开窗口，则不执行任何的操作。
		}
		// Same object as BattleManager's, so the shengyuTimeSec written below lands in it too.
		m_curData = BattleManager.Instance.battleInfo;
		
		// Seconds until reopening. For example, reOpenTime 3600 and curTime 3000 give a 600-second
		// countdown.
		m_curData.shengyuTimeSec = BattleManager.Instance.timeInfo.reOpenTime - BattleManager.Instance.timeInfo.curTime;
		
		if (m_LTachusi == null) {
			m_LTachusi = jinruzhanchangBtnImg.atlas;
			m_JTachusi = lgAtlasMag.transGrayAtlas (m_LTachusi);
		}
		
		// Old buttons and rows are destroyed first so that reopening does not stack duplicates.
		clearDengjiBaba ();
		clearPaihangBaba ();
		gameObject.SetActive (true);
		gameObject.GetComponent<TweenPosition>().Reset();
		gameObject.GetComponent<TweenPosition>().Play(true);
		lianshengDayLbl.text = "" + m_curData.lianshengshuDay;
		lianshengHistLbl.text = "" + m_curData.lianshengshuHist;
		// Only ranks 1 to 500 are drawn as number sprites. A rank of -1, 0 or 501 shows the
		// no-rank object instead.
		if (m_curData.dangqianpaiming > 500 || m_curData.dangqianpaiming < 1) {
			lianshengNoPaiMing.SetActive (true);
			lianshengshuNowLbl.SetActive (false);
		} else {
			lianshengNoPaiMing.SetActive (false);
			lianshengshuNowLbl.SetActive (true);
			LocalizedStrings.Instance.BuildNumberSprites (m_curData.dangqianpaiming, 
				m_lianshengjiangeArray, 
				lianshengshuNowLbl, 
				PicPrefeb, 
				102, 
				true);
		}
		lingpaishu.text = "" + BackpackManager.Instance.CountFightCoreItems ();
		// With no free tries left, the one_times_need_cor cost and the countdown are shown.
		// Otherwise the label shows remaining over maximum, for example 2/5.
		if (m_curData.shengyucishu < 1) {
			mianfeiHuafei.SetActive (false);
			huafei.SetActive (true);
			huafeishu.text = "X" + BattleManager.Instance.one_times_need_cor;
			shengyuTimeLbl.gameObject.SetActive (true);
			shengyuTimeLblBaba.gameObject.SetActive (true);
			shengyucishuLbl.gameObject.SetActive (false);
			lgDefine.defineFormatTime (Mathf.CeilToInt (m_curData.shengyuTimeSec), shengyuTimeLbl);		
		} else {
			mianfeiHuafei.SetActive (true);
			huafei.SetActive (false);
			shengyuTimeLbl.gameObject.SetActive (false);
			shengyuTimeLblBaba.gameObject.SetActive (false);
			shengyucishuLbl.gameObject.SetActive (true);
			shengyucishuLbl.text = m_curData.shengyucishu + "/" + m_curData.zuidacishu;
		}
		autoxunzhao1 = false;
		if (m_curData.jixuzhanchang) {
			jinruzhanchangBtn.gameObject.SetActive (false);
			jixuzhanchangBtn.gameObject.SetActive (true);
			autoxunzhao1 = true;
		} else {
			jinruzhanchangBtn.gameObject.SetActive (true);
			jixuzhanchangBtn.gameObject.SetActive (false);
			autoxunzhao1 = false;
		}
		
		// Both buttons get the same event script, which is added when missing. Sort 0 marks the
		// jinru button and sort 1 the jixu button.
		uiBattleFieldzhanchangEvt jinruBtn = jinruzhanchangBtn.GetComponent<uiBattleFieldzhanchangEvt> ();
		if (jinruBtn == null) {
			jinruBtn = jinruzhanchangBtn.AddComponent<uiBattleFieldzhanchangEvt> ();
		}
		uiBattleFieldzhanchangEvt jixuBtn = jixuzhanchangBtn.GetComponent<uiBattleFieldzhanchangEvt> ();
		if (jixuBtn == null) {
			jixuBtn = jixuzhanchangBtn.AddComponent<uiBattleFieldzhanchangEvt> ();
		}
		jinruBtn.sort = 0;
		jinruBtn.mainMag = this;
		jixuBtn.sort = 1;
		jixuBtn.mainMag = this;

		// UI_QualityFrontColor is indexed by wanjiaPingzhi - 1, so wanjiaPingzhi must be 1 or
		// more; a value of 1 uses entry 0.
		wanjiaMingziLbl.text = LocalizedStrings.Instance.UI_QualityFrontColor [m_curData.wanjiaPingzhi - 1] + m_curData.wanjiaMingzi;
		List<LevelRange> dengji = m_curData.dengjiList;
		LevelRange tmpDJ;
		// The default is the last range whose inclusive startLv..endLv holds the player's level,
		// or 0 if none does. For example, lvl 30 against ranges 1~20 and 21~40 gives index 1.
		float lvl = PlayerManager.Ins.theMe.lvl;
		int defaultDengji = 0;
		for (int idx = 0; idx < dengji.Count; idx ++) {
			tmpDJ = dengji [idx];
			if (tmpDJ != null) {
				addInDengjiBaba (tmpDJ);
			}
			if (lvl >= tmpDJ.startLv && lvl <=tmpDJ.endLv) {
				defaultDengji = idx;//第一次进入时，显示户主的等级级。
			}
		}
		
		UIGrid dengjiObj = dengjiBaba.GetComponent < UIGrid> ();
		dengjiObj.Reposition ();
		
		bool needUporDown = dengji.Count > 9 ? true : false;
		dengjiLiebiaoJiantouT.gameObject.SetActive (needUporDown);
		dengjiLiebiaoJiantouB.gameObject.SetActive (needUporDown);

		// Setting -1 makes the default pick count as a new selection, so setDengjiBtnActive
		// highlights it and requests its rank list.
		m_curShowDengjiIdx = -1;
		setDengjiBtnActive (defaultDengji);
		// setDengjiBtnActive has just stored defaultDengji, so this reads the default range in
		// order to print its bounds.
		tmpDJ = dengji [m_curShowDengjiIdx];
		quyuxianshi.text = "（" + tmpDJ.startLv + "~" + tmpDJ.endLv + LocalizedStrings.Instance.Level + "）";
		// Both times are set to now so the first Update delta is near zero, rather than the time
		// since the screen last ran.
		prevCheckTime = curCheckTime = Time.realtimeSinceStartup;
	}

	void applicationRankData (LevelRange dengji)
	{
		BattleManager.Instance.GetRankList (dengji.id);
	}

	/// <summary>
	/// Always builds exactly 10 rows: received entries first and blank rows after, with entries
	/// past the tenth dropped. It reads dengjiPaiHangList from m_curData, so dataDoneOpenUI must
	/// have loaded it.
	/// </summary>
	void dataDoneShowRank (int code)
	{
		if (code != 0) {
			return;
		}
		clearPaihangBaba ();
		List<RankEntry> sortedItm = m_curData.dengjiPaiHangList;
		RankEntry tmp;
		if (sortedItm != null) {
			for (int idx = 0; idx < 10; idx ++) {
				//如果接受的数据不足10条，自动补充空白的对象
				if (idx < sortedItm.Count) {
					tmp = sortedItm [idx];
				} else {
					tmp = null;
				}
				addInPaihangBaba (tmp);
			}
		} else {
			for (int idx = 0; idx < 10; idx ++) {
				addInPaihangBaba (null);
			}
		}

		UIGrid paihangObj = paihangBaba.GetComponent < UIGrid> ();
		paihangObj.Reposition ();
	}


	/// <summary>
	/// Adds one range button under dengjiBaba with a zeroed local transform for the grid to place.
	/// It labels the button with startLv~endLv plus the level word and points its
	/// uiBattleFieldDengjiEvt back here. activeIdx is read before the Add, so the first button gets
	/// 0.
	/// </summary>
	void addInDengjiBaba (LevelRange dengji)
	{
		GameObject posObj = (GameObject)Instantiate (dengjiPreb);
		posObj.transform.parent = dengjiBaba.transform;
		posObj.transform.localPosition = Vector3.zero;
		posObj.transform.localScale = Vector3.one;
		posObj.transform.localRotation = Quaternion.identity;
		posObj.transform.FindChild ("Label").GetComponent < UILabel> ().text = 
			dengji.startLv + "~" + dengji.endLv + LocalizedStrings.Instance.Level;

		uiBattleFieldDengjiEvt evtObj = posObj.GetComponent<uiBattleFieldDengjiEvt> ();
		if (evtObj == null) {
			evtObj = posObj.AddComponent<uiBattleFieldDengjiEvt> ();
		}
		evtObj.activeIdx = m_dengjiBabyList.Count;
		evtObj.mainMag = this;
		m_dengjiBabyList.Add (posObj);
	}

	/// <summary>
	/// DestroyImmediate removes the children at once, so the Reposition after rebuilding sees only
	/// the new ones.
	/// </summary>
	void clearDengjiBaba ()
	{
		for (int idx = 0; idx < m_dengjiBabyList.Count; idx ++) {
			DestroyImmediate (m_dengjiBabyList [idx]);
		}
		m_dengjiBabyList.Clear ();
	}
	/// <summary>
	/// A null entry makes a blank row with '--' text and no player-info component to open on click.
	/// </summary>
	void addInPaihangBaba (RankEntry paihang)
	{
		GameObject posObj = (GameObject)Instantiate (paihangPreb);
		posObj.transform.parent = paihangBaba.transform;
		posObj.transform.localPosition = Vector3.zero;
		posObj.transform.localScale = Vector3.one;
		posObj.transform.localRotation = Quaternion.identity;

		if (paihang != null) {
			lgShowPlayerInfoEve pinfo = posObj.AddComponent < lgShowPlayerInfoEve> ();
			pinfo.SetWorldId (paihang.world_uuid);
			pinfo.isShowTeam = true;
			pinfo.isShowAddDelBt = false;
		}

		UILabel name = posObj.transform.FindChild ("Label_Name").GetComponent < UILabel> ();
		UILabel lv = posObj.transform.FindChild ("Label_Lv").GetComponent < UILabel> ();
		UILabel duizhan = posObj.transform.FindChild ("Label_Combo").GetComponent < UILabel> ();
		UILabel paihangNumObj = posObj.transform.FindChild ("Panel/Label_Rank").GetComponent < UILabel> ();
		UISprite paihangSir = posObj.transform.FindChild ("Panel/Sprite").GetComponent < UISprite> ();
		// Blank rows number themselves from their position: after 7 real rows, the first blank row
		// is 8. Ranks 1 to 3 each show a fixed sprite and higher ranks show the number. A rank of
		// 0 or less takes the sprite branch but matches no case, so it keeps the prefab's sprite.
		int pos = paihang == null ? m_paihangBabyList.Count + 1 : paihang.mingci;
		if (pos > 3) {
			paihangNumObj.gameObject.SetActive (true);
			paihangSir.gameObject.SetActive (false);
			paihangNumObj.text = "" + pos;
		} else {
			paihangNumObj.gameObject.SetActive (false);
			paihangSir.gameObject.SetActive (true);
			switch (pos) {
			case 1:
				paihangSir.spriteName = "UI_JM_Index_IMG_PVP_Rank1";
				break;
			case 2:
				paihangSir.spriteName = "UI_JM_Index_IMG_PVP_Rank2";
				break;
			case 3:
				paihangSir.spriteName = "UI_JM_Index_IMG_PVP_Rank3";
				break;
			}
		}
		
		if (paihang != null) {
			name.text = LocalizedStrings.Instance.UI_QualityFrontColor [paihang.pingzhi - 1] + paihang.wanjiaMing;
			lv.text = "Lv." + paihang.dengji;
			duizhan.text = "" + paihang.lianshengcishu + " " + LocalizedStrings.Instance.sheng;
		} else {
			name.text = "[ffffff]--";
			lv.text = "[ffffff]--";
			duizhan.text = "[ffffff]--";
		}
		m_paihangBabyList.Add (posObj);
	}
	void clearPaihangBaba ()
	{
		for (int idx = 0; idx < m_paihangBabyList.Count; idx ++) {
			DestroyImmediate (m_paihangBabyList [idx]);
		}
		m_paihangBabyList.Clear ();
	}

	/// <summary>
	/// A new idx repaints every button, with the selected sprite on idx and the normal sprite
	/// elsewhere, then requests that range's rank list. Repeating the current idx only repaints
	/// that button and sends no request. An idx at or past the button count changes nothing but is
	/// still stored.
	/// </summary>
	public void setDengjiBtnActive (int idx)//idx 从0开始
	{
		if (idx < m_dengjiBabyList.Count && m_curShowDengjiIdx != idx) {
			for (int tmp_idx = 0; tmp_idx < m_dengjiBabyList.Count; tmp_idx++) {
				UISprite tmpSS = m_dengjiBabyList [tmp_idx].transform.FindChild ("SlicedSprite").GetComponent < UISprite> ();
				if (tmp_idx == idx) {
					tmpSS.spriteName = dengjiBtnJihuoSpriteName;
				} else {
					tmpSS.spriteName = dengjiBtnyibanSpriteName;
				}
			}
			applicationRankData (m_curData.dengjiList [idx]);
		} else if (idx < m_dengjiBabyList.Count) {
			UISprite tmpSS = m_dengjiBabyList [idx].transform.FindChild ("SlicedSprite").GetComponent < UISprite> ();
			tmpSS.spriteName = dengjiBtnJihuoSpriteName;
		}
		
		m_curShowDengjiIdx = idx;
	}

	/// <summary>
	/// The code argument is ignored; jinruzhanchangDataGetIt handles the BATTLE_SO_NEXT event.
	/// </summary>
	public void jinruzhanchang (int code)
	{
		BattleManager.Instance.RequestNextBattle ();
	}

	/// <summary>
	/// Acts only on success and while this screen is active. It hides the screen and clears its
	/// data and flag so a late BATTLE_INIT does nothing, then opens the pipei screen and its data.
	/// </summary>
	void jinruzhanchangDataGetIt (int code)
	{
		if (code != 0) {
			return;
		}
		if (!gameObject.activeInHierarchy) {
			return;
		}
		gameObject.SetActive (false);
		m_curData = null;
		m_showWindowFlag = 0;
		bool isNewPipei = false;
		// Only a freshly instantiated copy gets setEventCenter; an object found by name is used as
		// is. The copy is renamed with _1, so Find would not locate it again, and only the cached
		// reference keeps track of it.
		if (m_2DBeforPipei == null) {
			m_2DBeforPipei = GameObject.Find ("UI_BattleField (2D)");
			if (m_2DBeforPipei == null) {
				m_2DBeforPipei = (GameObject)Instantiate (pipeiPreb);
				m_2DBeforPipei.name = "UI_BattleField (2D)_1";
				isNewPipei = true;
			}
		}
		uiBattleFieldPipeiMag pipeiMag = m_2DBeforPipei.GetComponent<uiBattleFieldPipeiMag> ();
		if (isNewPipei) {
			pipeiMag.setEventCenter ();
		}
		pipeiMag.openPipeiUI (this, false);
		pipeiMag.openPipeiUIData (0);
	}

	/// <summary>
	/// Same handover, but without an event code or success check; it passes true to openPipeiUI and
	/// skips openPipeiUIData.
	/// </summary>
	public void jinruzhanchangDataGetItDirect ()
	{
		if (!gameObject.activeInHierarchy) {
			return;
		}
		gameObject.SetActive (false);
		m_curData = null;
		m_showWindowFlag = 0;
		bool isNewPipei = false;
		if (m_2DBeforPipei == null) {
			m_2DBeforPipei = GameObject.Find ("UI_BattleField (2D)");
			if (m_2DBeforPipei == null) {
				m_2DBeforPipei = (GameObject)Instantiate (pipeiPreb);
				m_2DBeforPipei.name = "UI_BattleField (2D)_1";
				isNewPipei = true;
			}
		}
		uiBattleFieldPipeiMag pipeiMag = m_2DBeforPipei.GetComponent<uiBattleFieldPipeiMag> ();
		if (isNewPipei) {
			pipeiMag.setEventCenter ();
		}
		pipeiMag.openPipeiUI (this, true);
	}

	/// <summary>
	/// Refreshes labels and buttons in place. It does not rebuild the lists, replay the tween,
	/// check m_showWindowFlag or touch the cost objects. A remaining time under 1 second becomes 3,
	/// so after Update's RequestLeave zeroes it, the countdown runs again and requests leaving once
	/// more about 3 seconds later if the time label is still shown.
	/// </summary>
	void refreshFeildDb (int code)
	{
		if (code != 0) {
			return;
		}
		m_curData = BattleManager.Instance.battleInfo;
		m_curData.shengyuTimeSec = BattleManager.Instance.timeInfo.reOpenTime - BattleManager.Instance.timeInfo.curTime;
		if (m_curData.shengyuTimeSec < 1) {
			m_curData.shengyuTimeSec = 3;
		}
		lianshengDayLbl.text = "" + m_curData.lianshengshuDay;
		lianshengHistLbl.text = "" + m_curData.lianshengshuHist;
		if (m_curData.dangqianpaiming > 500 || m_curData.dangqianpaiming < 1) {
			lianshengNoPaiMing.SetActive (true);
			lianshengshuNowLbl.SetActive (false);
		} else {
			lianshengNoPaiMing.SetActive (false);
			lianshengshuNowLbl.SetActive (true);
			LocalizedStrings.Instance.BuildNumberSprites (m_curData.dangqianpaiming, 
				m_lianshengjiangeArray, 
				lianshengshuNowLbl, 
				PicPrefeb, 
				102, 
				true);
		}
		if (m_curData.shengyucishu < 1) {
			shengyuTimeLbl.gameObject.SetActive (true);
			shengyuTimeLblBaba.gameObject.SetActive (true);
			shengyucishuLbl.gameObject.SetActive (false);
			lgDefine.defineFormatTime (Mathf.CeilToInt (m_curData.shengyuTimeSec), shengyuTimeLbl);
		} else {
			shengyuTimeLbl.gameObject.SetActive (false);
			shengyuTimeLblBaba.gameObject.SetActive (false);
			shengyucishuLbl.gameObject.SetActive (true);
			shengyucishuLbl.text = m_curData.shengyucishu + "/" + m_curData.zuidacishu;
		}
		if (m_curData.jixuzhanchang) {
			jinruzhanchangBtn.gameObject.SetActive (false);
			jixuzhanchangBtn.gameObject.SetActive (true);
		} else {
			jinruzhanchangBtn.gameObject.SetActive (true);
			jixuzhanchangBtn.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// The arrow panels are looked up by path, overriding inspector values. The log panel gets its
	/// own UIButtonMessage, so a click on it calls CloseLogPanel by name, like the close button.
	/// </summary>
	void Awake ()
	{
		EventDispatcher<int>.Subscribe (GameEvents.BATTLE_INIT, dataDoneOpenUI);
		EventDispatcher<int>.Subscribe (GameEvents.BATTLE_REFLASH, refreshFeildDb);
		EventDispatcher<int>.Subscribe (GameEvents.BATTLE_SO_NEXT, jinruzhanchangDataGetIt);
		EventDispatcher<int>.Subscribe (GameEvents.BATTLE_RANK_REFLAH, dataDoneShowRank);
		
		dengjiLiebiaoJiantouT = transform.FindChild ("Panel_Arena/Panel_Main/Panel_Left/Panel_TPivot").GetComponent < UIPanel> ();
		dengjiLiebiaoJiantouB = transform.FindChild ("Panel_Arena/Panel_Main/Panel_Left/Panel_BPivot").GetComponent < UIPanel> ();
		
		loglabel.text = LocalizedStrings.Instance.BattleString;
		logCloseButton.target = gameObject;
		logCloseButton.functionName = "CloseLogPanel";
		logCloseButton.trigger = UIButtonMessage.Trigger.OnClick;
		logPanel.AddComponent<UIButtonMessage> ().target = gameObject;
		logPanel.GetComponent<UIButtonMessage> ().functionName = "CloseLogPanel";
		logPanel.GetComponent<UIButtonMessage> ().trigger = UIButtonMessage.Trigger.OnClick;
	}
	void OnDestroy ()
	{
		dengjiPreb = null;
		paihangPreb = null;
		pipeiPreb = null;

		m_JTachusi = null;
		m_LTachusi = null;
		
		EventDispatcher<int>.Unsubscribe (GameEvents.BATTLE_INIT, dataDoneOpenUI);
		EventDispatcher<int>.Unsubscribe (GameEvents.BATTLE_REFLASH, refreshFeildDb);
		EventDispatcher<int>.Unsubscribe (GameEvents.BATTLE_SO_NEXT, jinruzhanchangDataGetIt);
		EventDispatcher<int>.Unsubscribe (GameEvents.BATTLE_RANK_REFLAH, dataDoneShowRank);
	}

	void Start ()
	{

	}

	[HideInInspector]
	public bool autoxunzhao1 = false;
	float prevCheckTime, curCheckTime, nextCheck, triggerTime = 60;
	// Update is called once per frame
	void Update ()
	{
		// Deltas come from Time.realtimeSinceStartup, so the countdown ignores Time.timeScale.
		if (m_curData == null) {
			return;
		}
		// Exactly 0 means the countdown ended after RequestLeave. The label keeps showing 0 and no
		// further request is sent.
		if (m_curData.shengyuTimeSec == 0) {
			lgDefine.defineFormatTime (Mathf.CeilToInt (m_curData.shengyuTimeSec), shengyuTimeLbl);
			return;
		}

		prevCheckTime = curCheckTime;
		curCheckTime = Time.realtimeSinceStartup;
		float updateDelay = curCheckTime - prevCheckTime;
		// Counts down only while the time label is shown (no free tries left) and jixuzhanchang is
		// false. At 60 fps, each frame subtracts about 0.0167 s.
		if (shengyuTimeLbl.gameObject.activeInHierarchy && !m_curData.jixuzhanchang) {
			m_curData.shengyuTimeSec -= updateDelay;
			// Clamping to 0 brings the early return above into effect, so RequestLeave fires only
			// once per countdown.
			if (m_curData.shengyuTimeSec <= 0) {
				BattleManager.Instance.RequestLeave ();
				m_curData.shengyuTimeSec = 0;
				lgDefine.defineFormatTime (Mathf.CeilToInt (m_curData.shengyuTimeSec), shengyuTimeLbl);
				nextCheck = 0;
			} else {
				lgDefine.defineFormatTime (Mathf.CeilToInt (m_curData.shengyuTimeSec), shengyuTimeLbl);
			}
		} 
	}
}
