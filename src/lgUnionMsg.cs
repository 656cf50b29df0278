/*
 * Drives the union window for a player who has not joined a union, with three tabs: browse
 * joinable unions, create one, or look one up by id. InitUnion loads the config and asks
 * UnionManager for the player's union state, and a player already in a union is handed to the
 * HaveUnionMsg window instead. Buttons and list items call back into this component by method name
 * through UIButtonMessage or SetFun, so renaming any callback method silently breaks its button.
 * UType picks the tab, and OpenTip shows and initialises the matching panel; uInfo must be loaded
 * by InitUnion before the join and create tabs read its level and cost limits. Opening and closing
 * use the TweenScale on this object, and the window is deactivated only when the reverse tween
 * finishes.
 */
using BattleModel;
using System.Collections.Generic;
using UnityEngine;
using Game.Core;
using App.GameFlags;
using Callbacks;
using System.Text;
using App.Inventory;
using Battle;
using System;
using App.ServerConfig;
using App.Babies;

public class lgUnionMsg : MonoBehaviour {

	/// <summary>
	/// Set in Start and cleared in OnDestroy, so it is null before the first Start and after the
	/// object is destroyed.
	/// </summary>
	public static lgUnionMsg Ins;

	/// <summary>
	/// Tells OpenTip which of the three tabs to show; InitUnion sets it to JoinU and each tab
	/// button handler sets its own value.
	/// </summary>
	public UnionAction UType;

	public GameObject CloseButton;

	//button
	public GameObject JoinUnionButton;
	public GameObject CreateUnionButton;
	public GameObject SearchUnionButton;

	//panel
	public GameObject JoinUnionPanel;
	public GameObject CreateUnionPanel;
	public GameObject SearchUnionPanel;

	/// <summary>
	/// Wires the close and tab buttons by method name. Each call adds a new UIButtonMessage, so
	/// this relies on Start running once per object. Labels are localised only the first time.
	/// </summary>
	void Start(){
		Ins=this;
		CloseButton.AddComponent<UIButtonMessage>().target=base.gameObject;
		CloseButton.GetComponent<UIButtonMessage>().functionName="ClosePanel";
		CloseButton.GetComponent<UIButtonMessage>().trigger=UIButtonMessage.Trigger.OnClick;

		JoinUnionButton.AddComponent<UIButtonMessage>().target=base.gameObject;
		JoinUnionButton.GetComponent<UIButtonMessage>().functionName="OpenJoinPanel";
		JoinUnionButton.GetComponent<UIButtonMessage>().trigger=UIButtonMessage.Trigger.OnClick;

		CreateUnionButton.AddComponent<UIButtonMessage>().target=base.gameObject;
		CreateUnionButton.GetComponent<UIButtonMessage>().functionName="OpenCreatePanel";
		CreateUnionButton.GetComponent<UIButtonMessage>().trigger=UIButtonMessage.Trigger.OnClick;

		SearchUnionButton.AddComponent<UIButtonMessage>().target=base.gameObject;
		SearchUnionButton.GetComponent<UIButtonMessage>().functionName="OpenSearchPanel";
		SearchUnionButton.GetComponent<UIButtonMessage>().trigger=UIButtonMessage.Trigger.OnClick;

		if (  !  this.Bool_init_language) {
			this.InitLanguage();
		}

	}

	//refresh
	public void InitUnion(){
		// uInfo is later read by the join level check and the create panel, so this must run
		// before those tabs open.
		this.uInfo=(ConfigHub.Ins.a(19) as UnionConfig);
		UnionManager.Instance.Fun_JobInit=this.gameObject;
		UnionManager.Instance.Fun_strInit="AfterAsk_InitUpdateUI";
		// A return of 1 clears the registration and refreshes the UI at once, in the same steps as
		// AfterAsk_InitUpdateUI. For any other return the registration is left in place so that
		// callback can run the refresh.
		if(UnionManager.Instance.RequestInit(0)==1){
			UnionManager.Instance.Fun_JobInit=null;
			UnionManager.Instance.Fun_strInit=string.Empty;
			//no in union
			if(!UnionManager.Instance.theUinion.is_join){
				this.gameObject.SetActive(true);
				// Clearing onFinished drops a close callback left by ClosePanel, which would
				// otherwise deactivate the window as soon as this forward tween ends.
				this.gameObject.GetComponent<TweenScale>().onFinished=null;
				this.gameObject.GetComponent<TweenScale>().Play(true);
				this.gameObject.GetComponent<TweenScale>().Reset();
				
				if(PopInformationWindow.ins.HaveUnionMsg != null){
					PopInformationWindow.ins.HaveUnionMsg.SetActive(false);
				}
				UType = UnionAction.JoinU;
				this.OpenTip();
				//union have
			}else{
				PopInformationWindow.ins.UnionJoinMsg.SetActive(false);
				PopInformationWindow.ins.HaveUnionMsg.SetActive(true);
				PopInformationWindow.ins.HaveUnionMsg.GetComponent<lgHaveUnionMsg>().InitNow_Union();
			}
		}
	}

	/// <summary>
	/// Runs the same branch as InitUnion when UnionManager calls back by the name registered there.
	/// It clears the registration first, as InitUnion does on its immediate path.
	/// </summary>
	public void AfterAsk_InitUpdateUI(){
		UnionManager.Instance.Fun_JobInit=null;
		UnionManager.Instance.Fun_strInit=string.Empty;
		//no in union
		if(!UnionManager.Instance.theUinion.is_join){
			this.gameObject.SetActive(true);
			this.gameObject.GetComponent<TweenScale>().onFinished=null;
			this.gameObject.GetComponent<TweenScale>().Play(true);
			this.gameObject.GetComponent<TweenScale>().Reset();
			
			if(PopInformationWindow.ins.HaveUnionMsg != null){
				PopInformationWindow.ins.HaveUnionMsg.SetActive(false);
			}
			UType = UnionAction.JoinU;
			this.OpenTip();
			//union have
		}else{
			PopInformationWindow.ins.UnionJoinMsg.SetActive(false);
			PopInformationWindow.ins.HaveUnionMsg.SetActive(true);
			PopInformationWindow.ins.HaveUnionMsg.GetComponent<lgHaveUnionMsg>().InitNow_Union();
		}
	}

	/// <summary>
	/// Plays the click sound, shows only the panel matching UType, lights only that tab's BG_Active
	/// child and initialises the panel. Each tab button needs a child named BG_Active, or Find
	/// returns null. Any other UType value changes nothing beyond the sound.
	/// </summary>
	void OpenTip(){
		//sound effect
		SoundMag.Ins.Play("BUI1", false, PlayTrackKind.PT_Effect);

		if(this.UType == UnionAction.JoinU){
			//show join panel and hidden other panels
			this.JoinUnionPanel.SetActive(true);
			this.CreateUnionPanel.SetActive(false);
			this.SearchUnionPanel.SetActive(false);
			//set button select mode
			this.JoinUnionButton.transform.Find("BG_Active").gameObject.SetActive(true);
			this.CreateUnionButton.transform.Find("BG_Active").gameObject.SetActive(false);
			this.SearchUnionButton.transform.Find("BG_Active").gameObject.SetActive(false);

			this.InitJoinUnionPanel();
		}else if(this.UType == UnionAction.CreateU){
			//show Create panel and hidden other panels
			this.JoinUnionPanel.SetActive(false);
			this.CreateUnionPanel.SetActive(true);
			this.SearchUnionPanel.SetActive(false);
			//set button select mode
			this.JoinUnionButton.transform.Find("BG_Active").gameObject.SetActive(false);
			this.CreateUnionButton.transform.Find("BG_Active").gameObject.SetActive(true);
			this.SearchUnionButton.transform.Find("BG_Active").gameObject.SetActive(false);

			this.InitCreateUnionPanel();
		}else if(this.UType == UnionAction.SearchU){
			//show Search panel and hidden other panels
			this.JoinUnionPanel.SetActive(false);
			this.CreateUnionPanel.SetActive(false);
			this.SearchUnionPanel.SetActive(true);
			//set button select mode
			this.JoinUnionButton.transform.Find("BG_Active").gameObject.SetActive(false);
			this.CreateUnionButton.transform.Find("BG_Active").gameObject.SetActive(false);
			this.SearchUnionButton.transform.Find("BG_Active").gameObject.SetActive(true);

			this.InitSearchUnionPanel();
		}
	}

	/// <summary>
	/// These tab handlers are called by name from the buttons wired in Start.
	/// </summary>
	void OpenJoinPanel(){
		this.UType = UnionAction.JoinU;
		this.OpenTip();
	}

	void OpenCreatePanel(){
		this.UType = UnionAction.CreateU;
		this.OpenTip();
	}

	void OpenSearchPanel(){
		this.UType = UnionAction.SearchU;
		this.OpenTip();
	}

	//join panel
	public UIPanel UnionDraPanel;
	public GameObject UnionItemPrefab;
	public GameObject UnionItemsGrid;

	//data
	List<GameObject> list_unionJoinItems = new List<GameObject>();
	//limit number
	int unionNum = 20;

	void InitJoinUnionPanel(){
		// Resets the scroll panel's offset and clip centre to fixed values every time the join tab
		// opens.
		this.UnionDraPanel.transform.localPosition=new Vector3(this.UnionDraPanel.transform.localPosition.x,-100f,this.UnionDraPanel.transform.localPosition.z);
		//union draw panel cleamRang changed
		this.UnionDraPanel.GetComponent<UIPanel>().clipRange=new Vector4(this.UnionDraPanel.GetComponent<UIPanel>().clipRange.x,31,this.UnionDraPanel.GetComponent<UIPanel>().clipRange.z,this.UnionDraPanel.GetComponent<UIPanel>().clipRange.w);

		// ucs_sort is the same list object as list_can_join, so this sort reorders UnionManager's
		// list in place before it is passed on. The comparer orders by member count, largest
		// first: for counts 3 and 7 it returns 70 - 30 = 40, which puts the 7 first.
		List<UnionInfo> ucs_sort = UnionManager.Instance.list_can_join;
		ucs_sort.Sort((i,j)=>(j.curCount*10)-(i.curCount*10));

		this.AfterInionJoinUnion(UnionManager.Instance.list_can_join);
	}
	
	/// <summary>
	/// Builds the pool of unionNum rows under the grid on the first call only. It then fills row i
	/// from ucs[i] and hides the rest, so with 5 unions rows 0-4 are shown and rows 5-19 hidden.
	/// Each row calls JoinUnionBtnEvent by name with its union id.
	/// </summary>
	public void AfterInionJoinUnion(List<UnionInfo> ucs){
		if (  this.list_unionJoinItems.Count == 0) {
			for(int i=0;i<this.unionNum;i++){
				GameObject tem_union = (GameObject)Instantiate(this.UnionItemPrefab);
				tem_union.transform.parent=this.UnionItemsGrid.transform;
				tem_union.transform.localPosition=Vector3.zero;
				tem_union.transform.localScale = Vector3.one;
				this.list_unionJoinItems.Add(tem_union);
			}
		}
		
		//refresh union items
		if(ucs.Count<=0){
			// An empty list still runs the loops below, so all rows end up hidden after the
			// notice.
			NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.UnionIsEmpty, 0);
		}
		
		for(int i=0;i<ucs.Count;i++){
			this.list_unionJoinItems[i].SetActive(true);
			//UI stuff
			this.list_unionJoinItems[i].GetComponent<lgunionItem>().SetUnionId(ucs[i].Id);
			this.list_unionJoinItems[i].GetComponent<lgunionItem>().SetUnionImg(ucs[i].icon_id);
			this.list_unionJoinItems[i].GetComponent<lgunionItem>().SetUnionName(ucs[i].name);
			this.list_unionJoinItems[i].GetComponent<lgunionItem>().SetLimitLevel(ucs[i].condition.condition,ucs[i].condition.param);
			this.list_unionJoinItems[i].GetComponent<lgunionItem>().SetUnionMemberNum(ucs[i].curCount,ucs[i].maxCount);
			this.list_unionJoinItems[i].GetComponent<lgunionItem>().SetUnionWord(ucs[i].declaration);
			this.list_unionJoinItems[i].GetComponent<lgunionItem>().SetFun(this.gameObject,"JoinUnionBtnEvent");
		}
		
		//hidde all items ,not init
		for(int i=ucs.Count;i<this.unionNum;i++){
			this.list_unionJoinItems[i].SetActive(false);
		}
		
		// Makes the UIGrid lay out its children again now that the visible set has changed.
		this.UnionItemsGrid.GetComponent<UIGrid>().repositionNow=true;
	}

	/// <summary>
	/// Called by name from a list or search row with that row's union id. The request is sent only
	/// when the player's level is at least uInfo.join_lvl: level 30 against join_lvl 25 sends it,
	/// while level 20 shows the formatted level notice.
	/// </summary>
	void JoinUnionBtnEvent(int id){
		
		//sound effect
		SoundMag.Ins.Play("BUI1", false, PlayTrackKind.PT_Effect);

		if(PlayerManager.Ins.theMe.lvl >= this.uInfo.join_lvl){
			UnionManager.Instance.RequestLikeGod(id);
		}else{
			//3.16 "你的等级不够,需达 [50EF08]{0}[-]级以上"
			string lvl_tip = string.Format(LocalizedStrings.Instance.UnionJoinLvlLimit,this.uInfo.join_lvl);
			NoticeMsg.Ins.CallNoticeMsg1Prefab(lvl_tip, 0);
		}
	}

	public void PopSuccessJoinUnionPanel(){
		//call for notice msg and begin to open haveUnionMsg
		NoticeMsg.Ins.CallNoticeMsg(LocalizedStrings.Instance.UnionJoinSuccess,UpdateAfterJoinUnionUI);
	}

	/// <summary>
	/// The bool passed by the notice is ignored, and the union window is refreshed either way.
	/// </summary>
	void UpdateAfterJoinUnionUI(bool is_right){
		//init union
		PopInformationWindow.ins.HaveUnionMsg.GetComponent<lgHaveUnionMsg>().InitNow_Union();
	}
	
	//create panel
	
	//变量
	public UILabel UnionDiamond;
	public UILabel UnionName;
	public UILabel UnionWord;
	public UISprite UnionImg;
	public UIInput NameInputText;
	public UIInput WordInputText;
	public GameObject ChangeImgButton;
	
	public GameObject ChangeImgsPanel;
	public UITweener ChangeImgsTween;
	public GameObject CloseImgsPanelButton;
	public GameObject ImgPrefab;
	public GameObject ImgsGrid;
	List<GameObject> list_unionImgItems = new List<GameObject>();
	
	//确定
	public GameObject ConfirmCreateButton;
	
	/// <summary>
	/// Icon id for the union being created. It defaults to the first icon item's id when the create
	/// tab opens and changes when an icon is picked.
	/// </summary>
	int tem_imgs_id;
	UnionConfig uInfo;
	
	/// <summary>
	/// Guards the one-time wiring in InitCreateUnionPanel, since calling AddComponent on every open
	/// would stack extra UIButtonMessage components.
	/// </summary>
	bool Bool_Create_Panel_Init=false;
	
	void InitCreateUnionPanel(){
		
		if(!this.Bool_Create_Panel_Init){

			this.Bool_Create_Panel_Init=true;

			this.ChangeImgButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
			this.ChangeImgButton.GetComponent<UIButtonMessage>().functionName = "OpneImgsPanel";
			this.ChangeImgButton.GetComponent<UIButtonMessage>().target = this.gameObject;

			this.ConfirmCreateButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
			this.ConfirmCreateButton.GetComponent<UIButtonMessage>().functionName = "CreateUnion";
			this.ConfirmCreateButton.GetComponent<UIButtonMessage>().target = this.gameObject;

			this.CloseImgsPanelButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
			this.CloseImgsPanelButton.GetComponent<UIButtonMessage>().functionName = "CloseImgsPanel";
			this.CloseImgsPanelButton.GetComponent<UIButtonMessage>().target = this.gameObject;

			// Clicking the icon panel's background closes it, the same as the close button.
			this.ChangeImgsPanel.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
			this.ChangeImgsPanel.GetComponent<UIButtonMessage>().functionName = "CloseImgsPanel";
			this.ChangeImgsPanel.GetComponent<UIButtonMessage>().target = this.gameObject;

			// Caps the declaration input at the configured length, which requires uInfo to be
			// loaded.
			this.WordInputText.maxChars = this.uInfo.declaration_count;
		}

		//锁住输入
		this.NameInputText.selected = false;
		// Resets both inputs to their hint text in a faded colour each time the tab opens.
		// CreateUnion and CreateUnionSuccess compare against these hint strings to tell an
		// untouched field from user input.
		this.NameInputText.label.text = LocalizedStrings.Instance.UnionNameLimit;
		this.NameInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);

		this.WordInputText.selected = false;
		this.WordInputText.label.text = LocalizedStrings.Instance.UnionWordLimit;
		this.WordInputText.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);

		this.UnionDiamond.text = this.uInfo.create_need.ToString();
		this.InitImgs();
		// Preselects the first icon in dic_icon's enumeration order and shows it in the preview
		// sprite.
		if (  this.list_unionImgItems.Count != 0) {
			this.tem_imgs_id=this.list_unionImgItems[0].GetComponent<lgUnionImgEvent>().UnionImgId;
			//to refresh img
			this.UnionImg.atlas = lgAtlasMag.inst.GetThisAtlas(UnionIconManager.Instance.GetIcon(this.tem_imgs_id).icon_atlas);
			this.UnionImg.spriteName = UnionIconManager.Instance.GetIcon(this.tem_imgs_id).icon_sprite;
		}
	}

	void OpneImgsPanel(){
		//open ImgsPanel
		
		//sound effect
		SoundMag.Ins.Play("BUI1", false, PlayTrackKind.PT_Effect);

		this.ChangeImgsPanel.SetActive(true);
		this.ChangeImgsTween.onFinished=null;
		this.ChangeImgsTween.Play(true);
		this.ChangeImgsTween.Reset();
	}

	/// <summary>
	/// Builds one selectable icon per dic_icon entry on the first call only; later calls just point
	/// each item's callback back at SetUnionImgCallback. The prefab must carry an
	/// InventoryItemEvent, which draws the icon and its frame.
	/// </summary>
	void InitImgs(){


		if (this.list_unionImgItems.Count != 0) {
			//apply for new fun
			for(int i=0;i<this.list_unionImgItems.Count;i++){
				this.list_unionImgItems[i].GetComponent<lgUnionImgEvent>().SetFun(this.gameObject,"SetUnionImgCallback");
			}
		}


		if (  this.list_unionImgItems.Count == 0) {
			foreach(KeyValuePair<int,UnionIcon> kv in UnionIconManager.Instance.dic_icon) {
				GameObject tem_img = (GameObject)Instantiate(this.ImgPrefab);
				tem_img.transform.parent=this.ImgsGrid.transform;
				tem_img.transform.localPosition=Vector3.zero;
				tem_img.transform.localScale = Vector3.one;
				tem_img.AddComponent<lgUnionImgEvent>().SetUnionImgid(kv.Value.icon_id);
				//apply for new fun
				tem_img.GetComponent<lgUnionImgEvent>().SetFun(this.gameObject,"SetUnionImgCallback");
				tem_img.GetComponent<InventoryItemEvent>().SetEqupItem(kv.Value.icon_atlas,kv.Value.icon_sprite);
				tem_img.GetComponent<InventoryItemEvent>().Skin_Quality.spriteName = "UI_Icon_ClanFrame";
				
				this.list_unionImgItems.Add(tem_img);
			}
		}
	}

	/// <summary>
	/// Called by name from an icon item with its id. It updates the preview and tem_imgs_id, then
	/// plays the icon panel's closing tween.
	/// </summary>
	void SetUnionImgCallback(int id){
		//close img panel and set img
		this.UnionImg.atlas = lgAtlasMag.inst.GetThisAtlas(UnionIconManager.Instance.GetIcon(id).icon_atlas);
		this.UnionImg.spriteName = UnionIconManager.Instance.GetIcon(id).icon_sprite;
		this.tem_imgs_id = id;
		//return to createPanel
		this.CloseImgsPanel();
	}

	/// <summary>
	/// Checks run in order, and the first failure shows its notice and stops: name present and not
	/// the hint text, name with no spaces, TextFilter.A false for both texts, level at least
	/// create_lvl, and diamonds at least create_need. Only when all pass is a confirmation shown,
	/// whose confirm callback is CreateUnionSuccess.
	/// </summary>
	void CreateUnion(){
		
		//sound effect
		SoundMag.Ins.Play("BUI1", false, PlayTrackKind.PT_Effect);

		//check name is null
		if(this.UnionName.text != string.Empty && this.UnionName.text != LocalizedStrings.Instance.UnionNameLimit){
			if(CheckEmptyWord(this.UnionName.text)){
				//send sensitive word
				if(!TextFilter.A(this.UnionName.text) &&  ! TextFilter.A(this.UnionWord.text)){
					//level limit
					if(PlayerManager.Ins.theMe.lvl>=this.uInfo.create_lvl){
						//check diamond are enough
						if(PlayerManager.Ins.theMe.diamond >= this.uInfo.create_need){
							NewNoticeMsg.Ins.PopNotice8Panel(LocalizedStrings.Instance.UnionCreate,CreateUnionSuccess);
							
						}else{
							NoticeMsg.Ins.CallNoticeMsg1Prefab("DT21", 0);
						}
					}else{
						//3.16 "你的等级不够,需达 [50EF08]{0}[-]级以上"
						string lvl_tip = string.Format(LocalizedStrings.Instance.UnionCreateLvlLimit,this.uInfo.create_lvl);
						NoticeMsg.Ins.CallNoticeMsg1Prefab(lvl_tip, 0);
					}

				}else{
					//3.26 "屏蔽字或者特殊符号"
					NoticeMsg.Ins.CallNoticeMsg1Prefab("DT154", 0);
				}
			}else{
				NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.UnionCheckEmptyWord, 0);
			}

		}else{
				//if name is empty    "公会名称不能为空"
				NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.UnionNameIsEmpty, 0);
		}
	}

	void CreateUnionSuccess(){
		//send to server ,true can create union
		UnionInfo tem_union = new UnionInfo();

		// An untouched or empty declaration is replaced by str_Null before encoding.
		if (  this.UnionWord.text == LocalizedStrings.Instance.UnionWordLimit || this.UnionWord.text == string.Empty) {
			this.UnionWord.text = LocalizedStrings.Instance.str_Null;
		}
		//force cut the word form left
		this.UnionWord.text = TextFilter.a(this.UnionWord.text);
		// The declaration travels as Base64 of its UTF-8 bytes: "Hi" becomes bytes 0x48 0x69 and
		// then "SGk=". The name is sent as plain text.
		byte[] mess_content = System.Text.Encoding.UTF8.GetBytes(this.UnionWord.text);
		string mess_str = Convert.ToBase64String(mess_content);
		tem_union.declaration = mess_str;

		//force cut the word form left
		this.UnionName.text = TextFilter.a(this.UnionName.text);
		tem_union.name = this.UnionName.text;

		// The icon id is copied only when it maps to a known icon; otherwise the new UnionInfo
		// keeps its own default.
		if(UnionIconManager.Instance.GetIcon(this.tem_imgs_id) != null){
			tem_union.icon_id = this.tem_imgs_id;
		}

		// The joining condition is fixed at 1, with the configured join level as its parameter.
		tem_union.condition.condition=1;
		tem_union.condition.param=this.uInfo.join_lvl;

		UnionManager.Instance.RequestJoinUnion(tem_union);
	}

	/// <summary>
	/// Public entry after a successful creation. The notice callback refreshes the union window and
	/// ignores its bool.
	/// </summary>
	public void PopCreate_SuccessPanel(){
		NoticeMsg.Ins.CallNoticeMsg(LocalizedStrings.Instance.UnionCreateSuccess,UpdateAfterCreateUnion);
	}

	void UpdateAfterCreateUnion(bool is_right){
		//init union
		PopInformationWindow.ins.HaveUnionMsg.GetComponent<lgHaveUnionMsg>().InitNow_Union();
	}

	/// <summary>
	/// Plays the icon panel's tween backwards and leaves deactivation to CloseImgsCallback when it
	/// finishes. It is also reached from SetUnionImgCallback and re_login_game.
	/// </summary>
	void CloseImgsPanel(){
		//close MyPanel
		
		//sound effect
		SoundMag.Ins.Play("BUI1", false, PlayTrackKind.PT_Effect);

		this.ChangeImgsTween.onFinished=this.CloseImgsCallback;
		this.ChangeImgsTween.Play(false);
		this.ChangeImgsTween.Reset();
	}

	void CloseImgsCallback(UITweener i){
		this.ChangeImgsPanel.SetActive(false);
	}

	//bool search panel init
	bool Bool_Search_Panel_Init=false;

	//search panel
	public UILabel UnionId;
	public GameObject SearchButton;
	public GameObject SearchUnionFather;
	public GameObject SearchUnion;
	public GameObject SearchUnionPrefab;
	public UIInput UnionSearchId;

	/// <summary>
	/// Wires the search button once, removes any result row from an earlier search and resets the
	/// id input to its hint text.
	/// </summary>
	void InitSearchUnionPanel(){


		//banding
		if (  !  this.Bool_Search_Panel_Init) {

			this.Bool_Search_Panel_Init=true;
			SearchButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
			SearchButton.GetComponent<UIButtonMessage>().functionName = "Search_Some_Union";
			SearchButton.GetComponent<UIButtonMessage>().target = this.gameObject;
		}
		if (this.SearchUnion != null) {
			Destroy(this.SearchUnion);
			this.SearchUnion = null;
		}
		//锁住输入
		this.UnionSearchId.selected = false;
		this.UnionSearchId.label.text = LocalizedStrings.Instance.UnionSearchLimit;
		this.UnionSearchId.label.color = new Color(0.99f, 0.9f, 0.7f, 0.45f);
	}

	void Search_Some_Union(){
		//search according to union Id
		
		//sound effect
		SoundMag.Ins.Play("BUI1", false, PlayTrackKind.PT_Effect);

		int tem_int;
		// Both checks must pass: "123" searches for union 123, while "12a" or a value too large
		// for int shows the digits-only notice.
		if(NoticeMsg.Ins.CheckNumber(this.UnionId.text) && int.TryParse(this.UnionId.text, out tem_int)){
			UnionManager.Instance.RequestUnionInfo(tem_int);
		}else{
			//3.26 "只能输入数字哦~"
			NoticeMsg.Ins.CallNoticeMsg1Prefab("DT156", 0);
		}
	}

	/// <summary>
	/// Replaces any previous result with one row built from UnionItemPrefab under
	/// SearchUnionFather, while a null result only shows the not-found notice. The row's join
	/// button reuses JoinUnionBtnEvent, so the same level check applies.
	/// </summary>
	public void UpdateAfterSearchUI(UnionInfo search_union){
		//init union item
		if (this.SearchUnion != null) {
			Destroy(this.SearchUnion);
			this.SearchUnion = null;
		}

		if (search_union != null) {
			GameObject tem_union = (GameObject)Instantiate(this.UnionItemPrefab);
			tem_union.transform.parent=this.SearchUnionFather.transform;
			tem_union.transform.localPosition=new Vector3(0f,0f,-600f);
			tem_union.transform.localScale = Vector3.one;
			this.SearchUnion=tem_union;
			
			this.SearchUnion.GetComponent<lgunionItem>().SetUnionId(search_union.Id);
			this.SearchUnion.GetComponent<lgunionItem>().SetUnionImg(search_union.icon_id);
			this.SearchUnion.GetComponent<lgunionItem>().SetUnionName(search_union.name);
			this.SearchUnion.GetComponent<lgunionItem>().SetLimitLevel(search_union.condition.condition,search_union.condition.param);
			this.SearchUnion.GetComponent<lgunionItem>().SetUnionMemberNum(search_union.curCount,search_union.maxCount);
			this.SearchUnion.GetComponent<lgunionItem>().SetUnionWord(search_union.declaration);
			this.SearchUnion.GetComponent<lgunionItem>().SetFun(this.gameObject,"JoinUnionBtnEvent");
		}else{
			//3.16 "没有这个公会哦"
			NoticeMsg.Ins.CallNoticeMsg1Prefab("DT157", 0);
		}

	}

	//to cheak empty word
	bool CheckEmptyWord(string str){
		// Returns false as soon as an ASCII space appears anywhere, so "my union" fails and
		// "myunion" passes. Other whitespace is not checked, and an empty string passes, though
		// CreateUnion rejects empty names before calling this.
		for(int i=0;i<str.Length;i++){
			if(str[i].Equals(' ')){
				return false;
			}
		}
		return true;
	}

	void OnDestroy(){
		Ins = null;
	}

	bool information_init=false;
	
	//label
	public UILabel[] LgUnion;

	/// <summary>
	/// Closes the main window and the icon panel through their reverse tweens, and each plays the
	/// click sound.
	/// </summary>
	public void re_login_game(){
		this.ClosePanel();
		this.CloseImgsPanel();
	}

	void ClosePanel(){

		//sound effect
		SoundMag.Ins.Play("BUI1", false, PlayTrackKind.PT_Effect);

		// ClosePanelCallback is registered before playing backwards, so the window is deactivated
		// only after the shrink tween ends.
		this.gameObject.GetComponent<TweenScale>().onFinished=this.ClosePanelCallback;
		this.gameObject.GetComponent<TweenScale>().Play(false);
		this.gameObject.GetComponent<TweenScale>().Reset();
	}

	void ClosePanelCallback(UITweener i){
		this.information_init=false;
		this.gameObject.SetActive(false);
		// Also hides the parent container held by PopInformationWindow.
		PopInformationWindow.ins.UnionFahter.SetActive(false);
	}

	/// <summary>
	/// Set only by InitLanguage; Start calls InitLanguage while this is false.
	/// </summary>
	bool Bool_init_language=false;

	void InitLanguage(){
		for(int i=0;i<LgUnion.Length;i++){
			// Label i gets the key LgUnion followed by i+1: LgUnion[0] reads LgUnion1 and
			// LgUnion[2] reads LgUnion3, so the array order set in the inspector must match the
			// key numbering.
			LgUnion[i].text=LanguageManager.Ins.A("LgUnion"+(i+1).ToString());
		}

		this.Bool_init_language=true;
	}
}
