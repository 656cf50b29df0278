/*
 * Drives an NGUI friends screen with two tabs, the friend list and incoming friend requests, built
 * from AiOrders.FriendManager data. Clicks arrive through btFriendEvent components that Start
 * attaches with ids 4 to 7. CallFunc or OpenUI set CurrentPanelType, and the next Update destroys
 * all rows, rebuilds the chosen tab, then sets the type to -1 so the rebuild runs once. Row
 * GameObjects are kept in two lists shared by the rebuild, delete and clear methods. Two badge
 * counters over the tab buttons are recounted on enable and decremented as rows are used.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFriendMag : MonoBehaviour {
	/// <summary>
	/// Set at the end of Start and cleared in OnDestroy, so it is null before the first Start has
	/// run.
	/// </summary>
	public static UIFriendMag Instance;
	//NGUI管理的物件
	public GameObject FriendPanel;
	public GameObject FriendListPrefb;
	public UIGrid FriendListGurid;
	
	public GameObject AddFriendPanel;
	public GameObject AddFriendListPrefb;
	public GameObject HeadInfoPrefb;
	public UIGrid AddFriendListGurid;
	

	public GameObject ButtonFriendList;
	public GameObject ButtonAddFriendList;
	public GameObject ButtonAddFriendSpace;
	public GameObject ButtonAddFriend;
	
	public UILabel FriendCount;
	public UILabel MyID;
	
	public GameObject FriendListActive;
	public GameObject AddFriendListActive;
	
	/// <summary>
	/// Friend rows in layout order; each row's FriendListEvent carries the world UUID that
	/// DeleteFriendListItem and UpdateItems match on.
	/// </summary>
	private List<GameObject> FriendListItem= new List<GameObject>();
	/// <summary>
	/// Request rows; DeleteAddFriendList, run every frame from Update, removes those whose click id
	/// has become 0 or more.
	/// </summary>
	private List<GameObject> AddFriendListItem= new List<GameObject>();
	
	/// <summary>
	/// -1 means the requested tab is already built; any other value except 0 makes the next Update
	/// build the request tab.
	/// </summary>
	private int CurrentPanelType=0;//當前頁面 0:好友列表;1:添加列表
	/// <summary>
	/// Extend button atlas captured in Start before any graying, so update_info can restore it when
	/// the limit is not reached.
	/// </summary>
	private UIAtlas origianlAtlas;
	//右侧好友（我的好友）有可拉取体力的通知
	int cur_friend_send_power_count = 0;
	//请求添加好友通知
	int cur_friend_request_count = 0;
	
	public GameObject NoticePreb;
	public GameObject FriendListButton;
	public GameObject FriendRequestButton;
	
	/// <summary>
	/// Badges are created lazily from NoticePreb on the first check and only updated afterwards.
	/// </summary>
	GameObject m_friend_send_power_num;
	GameObject m_friend_request_num;
	
	
	/// <summary>
	/// Plain tab label texts captured once by OpenUI; highlighting always wraps these, so colour
	/// tags never stack on the shown text.
	/// </summary>
	string current_label1;
	string current_label2;
	
	
	UILabel currentLabel1;
	UILabel currentLabel2;
	
	/// <summary>
	/// Set once the labels are captured, so later OpenUI calls keep the first plain texts.
	/// </summary>
	bool labelOn=false;
	
	/// <summary>
	/// Write-only; setting 0 or 1 from outside requests a rebuild of that tab on the next Update.
	/// </summary>
	public int CurrentPanel
	{
		set
		{
			CurrentPanelType = value;
		}
	}
	
	public void OnDestroy()
	{
		// Removes the count callback Start registered, so the manager no longer calls into this
		// destroyed object.
		AiOrders.FriendManager.Ins.fnUpdateUI = null;
		Instance = null;
	}
	
	void OnEnable()
	{
		// Passing false makes both checks recount from manager data instead of decrementing.
		Check_Friend_Send_Power(false);
		Check_Friend_Request(false);
    }
	
	// Use this for initialization
	void Start () 
	{
		// The ids 4, 5, 6 and 7 set here are exactly the cases CallFunc handles.
		btFriendEvent fl_bt_i = ButtonFriendList.AddComponent<btFriendEvent>();
		fl_bt_i.nClickId = 4;
		fl_bt_i.FriendMagLogic = this;
		
		btFriendEvent afl_bt_i = ButtonAddFriendList.AddComponent<btFriendEvent>();
		afl_bt_i.nClickId = 5;
		afl_bt_i.FriendMagLogic = this;
		
		btFriendEvent afs_bt_i = ButtonAddFriendSpace.AddComponent<btFriendEvent>();
		afs_bt_i.nClickId = 6;
		afs_bt_i.FriendMagLogic = this;
		
		btFriendEvent af_bt_i = ButtonAddFriend.AddComponent<btFriendEvent>();
		af_bt_i.nClickId = 7;
		af_bt_i.FriendMagLogic = this;
		
		// Read before SetFreindCount or update_info can swap in a gray atlas.
		origianlAtlas = ButtonAddFriendSpace.GetComponentInChildren<UISlicedSprite>().atlas;
		
		//初始化时注册发生变化时调用的回调函数
		AiOrders.FriendManager.Ins.fnUpdateUI = SetFreindCount;
		
		//默认打开好友列表
		FriendListActive.SetActive(true);
		AddFriendListActive.SetActive(false);
		
		Instance = this;
	}
	
	/// <summary>
	/// Manager callback; for counts 3 and 20 the label reads the localized prefix followed by "：3 /
	/// 20". This method only disables the extend button; re-enabling happens in update_info.
	/// </summary>
	public void SetFreindCount(int current_count, int total_count)
	{
		FriendCount.text = App.Inventory.LocalizedStrings.Instance.Good_Friend + "："+ current_count.ToString() + " / "+total_count.ToString();
		//refresh btn to up
		if(AiOrders.FriendManager.Ins.thisExtendTimes >= AiOrders.FriendManager.Ins.extendTimesMax)
		{
			// At the extend maximum the button gets the atlas from lgAtlasMag.transGrayAtlas, a
			// colour-tagged label and a disabled collider so it takes no clicks; the current atlas
			// stays if the conversion returns null.
			UIAtlas DisableAtlas = lgAtlasMag.transGrayAtlas(ButtonAddFriendSpace.GetComponentInChildren<UISlicedSprite>().atlas);
			ButtonAddFriendSpace.transform.FindChild("Label").GetComponent<UILabel>().text = "[9c9c9c]"+App.Inventory.LocalizedStrings.Instance.KuoChong_Friend;
			if(DisableAtlas != null)
			{
				ButtonAddFriendSpace.GetComponentInChildren<UISlicedSprite>().atlas = DisableAtlas;
			}
			
			BoxCollider thisBoxCollider;
			thisBoxCollider = ButtonAddFriendSpace.GetComponent<BoxCollider>();
			if(thisBoxCollider != null)
			{
				thisBoxCollider.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Destroys the row whose FriendListEvent holds this world UUID and re-stacks the remaining
	/// rows.
	/// </summary>
	public void DeleteFriendListItem( int uuid )
	{
		for(int i=0; i<FriendListItem.Count; i++)
		{
			if(FriendListItem[i].GetComponent<FriendListEvent>().GetWorldUUID() ==uuid)
			{
				FriendListItem[i].SetActive(false);
				// Unity destroys objects at the end of the frame, so the row is detached first to
				// stop the grid treating it as a child meanwhile.
				FriendListItem[i].transform.parent=null;
				GameObject.Destroy(FriendListItem[i], 0);
				FriendListItem.RemoveAt(i);
			}
		}
		
		//再初始化 避免重叠
		for(int j=0;j<FriendListItem.Count;j++)
		{
			// Rows are 150 units apart here, so the second row sits at y = -150, while
			// InitFriendList uses 125.
			FriendListItem[j].transform.localPosition=new Vector3(0,-j*150,0);
		}
	}
	
	/// <summary>
	/// Builds the display order: friends with pulls left today, then friends who can still be sent
	/// stamina, then the rest, each group sorted by ascending player level.
	/// </summary>
	void UpdateFriendList()
	{
		List<AiOrders.FriendInfo> list_showed_friends=new List<AiOrders.FriendInfo>();	// 展示用的好友列表，按不同规则排序好了的
		List<AiOrders.FriendInfo> list_attackable_friends=new List<AiOrders.FriendInfo>();	// 可赠送体力的好友列表
		List<AiOrders.FriendInfo> list_send_power=new List<AiOrders.FriendInfo>();	// 剩余的好友列表
		// 读取数据
		AiOrders.FriendManager.Ins.RefreshFriendData();
		
		//刷新界面元素 如 好友列表 好友数量等等
		update_info();
		
		//有可拉取体力的好友
		foreach( KeyValuePair<int, AiOrders.FriendInfo> _friend in AiOrders.FriendManager.Ins.dic_friends )
		{
			if(_friend.Value.thisDayLeftPullStaTimes >0)
				list_showed_friends.Add(_friend.Value);
		}
		
		//按等级排序
		list_showed_friends.Sort((i,j)=>i.player.lvl.CompareTo(j.player.lvl));
		
		//无可拉取体力但可赠送体力的
		foreach( KeyValuePair<int, AiOrders.FriendInfo> _friend in AiOrders.FriendManager.Ins.dic_friends )
		{
			// The three tests split dic_friends so each friend lands in exactly one group. With
			// maxFriendSentStaTimes 3: pulls left 1 goes first; pulls 0 and sent 1 goes second (3
			// - 1 = 2 > 0); pulls 0 and sent 3 goes last.
			if(_friend.Value.thisDayLeftPullStaTimes <=0 && AiOrders.FriendManager.Ins.maxFriendSentStaTimes - _friend.Value.thisDaySendStaCount > 0)
				list_attackable_friends.Add(_friend.Value);
		}
		//按等级排序
		list_attackable_friends.Sort((i,j)=>i.player.lvl.CompareTo(j.player.lvl));
		
		// 剩余的
		foreach( KeyValuePair<int, AiOrders.FriendInfo> _friend in AiOrders.FriendManager.Ins.dic_friends )
		{
			if(_friend.Value.thisDayLeftPullStaTimes <=0 && AiOrders.FriendManager.Ins.maxFriendSentStaTimes - _friend.Value.thisDaySendStaCount <= 0)
				list_send_power.Add(_friend.Value);
		}
		//按等级排序
		list_send_power.Sort((i,j)=>i.player.lvl.CompareTo(j.player.lvl));
		
		// Appending keeps the group order; List.Sort is not stable, so friends of equal level may
		// appear in any order within a group.
		list_showed_friends.AddRange(list_attackable_friends);
		list_showed_friends.AddRange(list_send_power);
		
		//根据玩家数据初始化好友列表
		InitFriendList(list_showed_friends);
		
		//释放索引列表
		list_showed_friends.Clear();
		list_showed_friends=null;
		list_attackable_friends.Clear();
		list_attackable_friends=null;
		list_send_power.Clear();
		list_send_power=null;
	}
	
	/// <summary>
	/// Instantiates one row per friend in list order under the friend grid, fills it through
	/// FriendListEvent and appends it to FriendListItem.
	/// </summary>
	void InitFriendList( List<AiOrders.FriendInfo> list_friends )
	{
		for(int i=0;i < list_friends.Count;i++)
		{
			GameObject m_friendList = Instantiate(FriendListPrefb) as GameObject;
			m_friendList.transform.parent = FriendListGurid.transform;
			
			GameObject m_HeadInfo = Instantiate(HeadInfoPrefb) as GameObject;
			// The head picture goes under the row's child named "Headpic"; local position and
			// scale are reset because reparenting keeps world values.
			m_HeadInfo.transform.parent = m_friendList.transform.FindChild("Headpic");
			
			m_HeadInfo.transform.localPosition = Vector3.zero;
			m_HeadInfo.transform.localScale = Vector3.one;
			
			// With its collider off, the head picture receives no NGUI clicks.
			if(m_HeadInfo.GetComponent<BoxCollider>()!=null)
				m_HeadInfo.GetComponent<BoxCollider>().enabled = false;

			m_HeadInfo.GetComponent<lgHeroCardMag>().InitTouxiang(list_friends[i].player,false,true);
			
			FriendListItem.Add(m_friendList);
			
			m_friendList.GetComponent<FriendListEvent>().SetName(list_friends[i].player.prop.quality,list_friends[i].player.qualityLvl,list_friends[i].player.nickName);
			m_friendList.GetComponent<FriendListEvent>().SetLevel(list_friends[i].player.lvl);
			m_friendList.GetComponent<FriendListEvent>().SetFightPower(list_friends[i].GetFightPower());
			m_friendList.GetComponent<FriendListEvent>().SetQuality(list_friends[i].player.prop.quality);
			m_friendList.GetComponent<FriendListEvent>().SetPhoto(list_friends[i].player.prop.icon_atlas,list_friends[i].player.prop.icon_spriteName);
			m_friendList.GetComponent<FriendListEvent>().SetWorldUUID(list_friends[i].world_uuid);
			
			// Further down, the button state follows the same tests as the grouping in
			// UpdateFriendList: 0 with pulls left, 1 while sends remain, -1 otherwise.
			m_friendList.GetComponent<FriendListEvent>().SetUIFriendMag(this);
			
			//每一条显示项都保存好友信息
			m_friendList.GetComponent<FriendListEvent>().SetFriendInfo(list_friends[i]);			
			// 发送的好友体力
			m_friendList.GetComponent<FriendListEvent>().SetSendCount(AiOrders.FriendManager.Ins.maxFriendSentStaTimes,list_friends[i].thisDaySendStaCount);
			
			//是否有可拉取的好友体力
			if(list_friends[i].thisDayLeftPullStaTimes > 0)
				m_friendList.GetComponent<FriendListEvent>().SetButton(0);
			else if(AiOrders.FriendManager.Ins.maxFriendSentStaTimes - list_friends[i].thisDaySendStaCount > 0)
				m_friendList.GetComponent<FriendListEvent>().SetButton(1);		
			else
				m_friendList.GetComponent<FriendListEvent>().SetButton(-1);
		}
		// Covers every row in FriendListItem, not only new ones; at 125 units apart the third row
		// sits at y = -250.
		for(int index =0;index<FriendListItem.Count;index++)
		{
			FriendListItem[index].transform.localPosition=new Vector3(0,-index*125,0);//相对于父物体的坐标
			FriendListItem[index].transform.localScale=Vector3.one;
		}
		// NGUI's UIGrid lays out its children again on its next update when this flag is set.
		FriendListGurid.repositionNow = true;
	}
	
	/// <summary>
	/// Builds one request row per entry of dic_request_friend, in dictionary enumeration order
	/// without sorting, with the same prefab steps as InitFriendList.
	/// </summary>
	void UpdateAddFriendList()
	{
		foreach( KeyValuePair<int, AiOrders.EmployData> _friend in AiOrders.FriendManager.Ins.dic_request_friend )
		{			
			GameObject m_AddfriendList = Instantiate(AddFriendListPrefb) as GameObject;
			m_AddfriendList.transform.parent = AddFriendListGurid.transform;
			
			GameObject m_HeadInfo = Instantiate(HeadInfoPrefb) as GameObject;
			m_HeadInfo.transform.parent = m_AddfriendList.transform.FindChild("Headpic");
			
			m_HeadInfo.transform.localPosition = Vector3.zero;
			m_HeadInfo.transform.localScale = Vector3.one;
			
			if(m_HeadInfo.GetComponent<BoxCollider>()!=null)
				m_HeadInfo.GetComponent<BoxCollider>().enabled = false;
			
			m_HeadInfo.GetComponent<lgHeroCardMag>().InitTouxiang(_friend.Value.player,false,true);
			
			AddFriendListItem.Add(m_AddfriendList);
			
			m_AddfriendList.GetComponent<AddFriendListEvent>().SetName(_friend.Value.player.prop.quality,_friend.Value.player.qualityLvl,_friend.Value.player.nickName);
			m_AddfriendList.GetComponent<AddFriendListEvent>().SetLevel(_friend.Value.player.lvl);
			m_AddfriendList.GetComponent<AddFriendListEvent>().SetFightPower(_friend.Value.GetFightPower());
			m_AddfriendList.GetComponent<AddFriendListEvent>().SetQuality(_friend.Value.player.prop.quality);
			m_AddfriendList.GetComponent<AddFriendListEvent>().SetPhoto(_friend.Value.player.prop.icon_atlas,_friend.Value.player.prop.icon_spriteName);
			m_AddfriendList.GetComponent<AddFriendListEvent>().SetWroldUUID(_friend.Value.world_uuid);
			
			m_AddfriendList.GetComponent<AddFriendListEvent>().SetUIFriendMag(this);
			
			m_AddfriendList.GetComponent<AddFriendListEvent>().SetFriendInfo(_friend.Value);
			m_AddfriendList.GetComponent<AddFriendListEvent>().SetButton();
		}
		for(int index =0;index<AddFriendListItem.Count;index++)
		{
			AddFriendListItem[index].transform.localPosition=new Vector3(0,-index*125,0);
			AddFriendListItem[index].transform.localScale=Vector3.one;
		}
		FriendListGurid.repositionNow = true;
	}
	
	/// <summary>
	/// Refreshes the ID and count labels and sets the extend button's look and collider from the
	/// manager's extend counts.
	/// </summary>
	void update_info()
	{
		MyID.text = "ID:" + App.GameFlags.PlayerManager.Ins.theMe.world_id.ToString();
		// With 12 friends and a maximum of 30 the label reads "好友：12 / 30".
		FriendCount.text = "好友："+ AiOrders.FriendManager.Ins.dic_friends.Count.ToString()+ " / "+ AiOrders.FriendManager.Ins.GetMaxFriendCount().ToString();
		
		if(AiOrders.FriendManager.Ins.thisExtendTimes >= AiOrders.FriendManager.Ins.extendTimesMax)
		{
			UIAtlas DisableAtlas = lgAtlasMag.transGrayAtlas(ButtonAddFriendSpace.GetComponentInChildren<UISlicedSprite>().atlas);
			ButtonAddFriendSpace.transform.FindChild("Label").GetComponent<UILabel>().text = "[9c9c9c]"+App.Inventory.LocalizedStrings.Instance.KuoChong_Friend;
			if(DisableAtlas != null)
			{
				ButtonAddFriendSpace.GetComponentInChildren<UISlicedSprite>().atlas = DisableAtlas;
			}
			
			BoxCollider thisBoxCollider;
			thisBoxCollider = ButtonAddFriendSpace.GetComponent<BoxCollider>();
			if(thisBoxCollider != null)
			{
				thisBoxCollider.enabled = false;
			}
		}else
		{
			// Below the limit the plain label, the original atlas and the collider are restored,
			// undoing the disabled state.
			ButtonAddFriendSpace.transform.FindChild("Label").GetComponent<UILabel>().text = App.Inventory.LocalizedStrings.Instance.KuoChong_Friend;
			ButtonAddFriendSpace.GetComponentInChildren<UISlicedSprite>().atlas = origianlAtlas;
			
			BoxCollider thisBoxCollider;
			thisBoxCollider = ButtonAddFriendSpace.GetComponent<BoxCollider>();
			if(thisBoxCollider != null)
			{
				thisBoxCollider.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Removes request rows whose GetCurrentClickId() is 0 or more, and re-stacks the rest 150
	/// units apart only when something was removed.
	/// </summary>
	void DeleteAddFriendList()
	{
		bool isFindClick = false;
		for( int i=0;i<AddFriendListItem.Count ; i++)
		{
			if(AddFriendListItem[i].GetComponent<AddFriendListEvent>().GetCurrentClickId() >=0)
			{
				AddFriendListItem[i].SetActive(false);
				AddFriendListItem[i].transform.parent=null;
				GameObject.Destroy(AddFriendListItem[i], 0);
				
				AddFriendListItem.RemoveAt(i);
				isFindClick = true;
			}
		}
		
		
		if(isFindClick)
		{
			for(int i=0;i<AddFriendListItem.Count;i++)
			{
				AddFriendListItem[i].transform.localPosition=new Vector3(0,-i*150,0);
			}
			isFindClick = false;
		}
		
	}
	
	/// <summary>
	/// Destroys every friend row the same way as DeleteFriendListItem and empties the list.
	/// </summary>
	void ClearFriendListItem()
	{
		for( int i=0;i<FriendListItem.Count ; i++)
		{
			FriendListItem[i].SetActive(false);
			FriendListItem[i].transform.parent=null;
			GameObject.Destroy(FriendListItem[i], 0);
		}
		
		FriendListItem.Clear();
	}
	
	/// <summary>
	/// Destroys every request row and empties the list.
	/// </summary>
	void ClearAddFriendListItem()
	{
		for( int i=0;i<AddFriendListItem.Count ; i++)
		{
			AddFriendListItem[i].SetActive(false);
			AddFriendListItem[i].transform.parent=null;
			GameObject.Destroy(AddFriendListItem[i], 0);
		}
		
		AddFriendListItem.Clear();
	}
	
	/// <summary>
	/// Add-friend input handler; does nothing on cancel or empty input. Checks in order: at least 5
	/// characters, not the player's own world_id, at most 10 characters and parseable as int, each
	/// failure showing its own notice. Example: "1234" fails the length check, "12345678901" is too
	/// long, "123456" is sent.
	/// </summary>
	public void NoticeInputCallback( bool bFlag, string szInput )
	{
		if(bFlag && szInput!= string.Empty)
		{
			if(szInput.Length >= 5)
			{
				if(App.GameFlags.PlayerManager.Ins.theMe.world_id.ToString ()!= szInput)
				{
					int nInputId;
					if(szInput.Length > 10 || !int.TryParse(szInput, out nInputId))
					{//ID长度不会大于10
						NoticeMsg.Ins.CallNoticeMsg1Prefab("EF8",0);
						return;
					}
					AiOrders.FriendManager.Ins.RequestAddFriend(nInputId);
					Loading.Ins.StartLoading();
				}else
				{
					NoticeMsg.Ins.CallNoticeMsg1Prefab("DT65",0);
				}
			}else
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT66",0);
			}
		}
	}
	
	/// <summary>
	/// Answer to the extend dialog opened by CallFunc(6); only a confirmation sends the request.
	/// </summary>
	public void NoticeCallback(bool bFlag)
	{
		if(bFlag==true)
		{
			AiOrders.FriendManager.Ins.RequestExtendFriendLimit();
			Loading.Ins.StartLoading();
		}
	}
	
	/// <summary>
	/// Dispatches the ids from Start: 4 and 5 switch tabs, 6 offers a friend-limit extension, 7
	/// opens the add-friend input.
	/// </summary>
	public void CallFunc( int i )
	{
		Debug.Log("The Button Id:" + i);
	
		if(i==4)
		{
			// Labels exist only after OpenUI captured them; the selected tab's label is wrapped in
			// LabelColor and UI_ColorEnd.
			if(currentLabel1!=null  && currentLabel2!=null)
			{
				currentLabel1.text = UIIndexPanelLogic.Ins.LabelColor + current_label1+App.Inventory.LocalizedStrings.Instance.UI_ColorEnd;
				currentLabel2.text = current_label2;
			}
			FriendListActive.SetActive(true);
			AddFriendListActive.SetActive(false);
			SoundMag.Ins.Play("DUI9", false, Battle.PlayTrackKind.PT_Effect);
			// Setting 0 here, or 1 below, makes the next Update clear both lists and rebuild this
			// tab.
			CurrentPanelType=0;
		}
		
		if(i==5)
		{
			if(currentLabel1!=null  && currentLabel2!=null)
			{
				currentLabel1.text = current_label1;
				currentLabel2.text = UIIndexPanelLogic.Ins.LabelColor + current_label2+App.Inventory.LocalizedStrings.Instance.UI_ColorEnd;
			}
			FriendListActive.SetActive(false);
			AddFriendListActive.SetActive(true);
			SoundMag.Ins.Play("DUI9", false, Battle.PlayTrackKind.PT_Effect);
			CurrentPanelType=1;
		}
		
		if(i==6)//好友扩充
		{
			if(AiOrders.FriendManager.Ins.thisExtendTimes < AiOrders.FriendManager.Ins.extendTimesMax)
			{
				SoundMag.Ins.Play("DUI9", false, Battle.PlayTrackKind.PT_Effect);
				// Confirmation dialog showing GetExtendCost(), answered through NoticeCallback.
				NoticeMsg.Ins.CallNoticeMsg("CF2",1,AiOrders.FriendManager.Ins.GetExtendCost(),string.Empty,string.Empty,string.Empty,new Callbacks.ActivationHandler(NoticeCallback));
			}else
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT46",0);
			}
		}
		
		if(i==7)//添加好友
		{
			SoundMag.Ins.Play("DUI9", false, Battle.PlayTrackKind.PT_Effect);
			// Input dialog answered through NoticeInputCallback.
			NoticeMsg.Ins.CallNoticeMsg("CF3",true, new Callbacks.MessageFlagHandler(NoticeInputCallback));
		}
	}
	
	/// <summary>
	/// Captures the tab labels, registers this object as the manager's UIMag, highlights the friend
	/// tab and requests a friend-list rebuild on the next Update.
	/// </summary>
	public void OpenUI()
	{
		if(!labelOn)
		{
			// Capture needs a "Label" child on both buttons; otherwise labelOn stays false and
			// later calls try again.
			if(FriendListButton.transform.FindChild("Label")!=null && FriendRequestButton.transform.FindChild("Label")!=null)
			{
				currentLabel1 = FriendListButton.transform.FindChild("Label").GetComponent<UILabel>();
				currentLabel2 = FriendRequestButton.transform.FindChild("Label").GetComponent<UILabel>();
				
				current_label1 = currentLabel1.text;
				current_label2 = currentLabel2.text;
				
				labelOn=true;
			}
			
		}
		
		CurrentPanelType = 0;
		
		AiOrders.FriendManager.Ins.UIMag = this;
		
		if(currentLabel1!=null  && currentLabel2!=null)
		{
			currentLabel1.text = UIIndexPanelLogic.Ins.LabelColor + current_label1 + App.Inventory.LocalizedStrings.Instance.UI_ColorEnd;
			currentLabel2.text = current_label2;
		}
		
		// Turning the object off and on makes Unity run OnDisable and OnEnable on its components
		// even if it was already active.
		FriendListActive.SetActive(false);
		FriendListActive.SetActive(true);
		AddFriendListActive.SetActive(false);
	}
	
	/// <summary>
	/// Hides both panels, destroys all rows and unregisters from the manager; CurrentPanelType is
	/// not changed here.
	/// </summary>
	public void CloseUI()
	{
		FriendPanel.SetActive(false);
		AddFriendPanel.SetActive(false);
		
		ClearAddFriendListItem();
		ClearFriendListItem();
		
		AiOrders.FriendManager.Ins.UIMag = null;
	}
	
	public void ReturnOnClick( GameObject Obj )
	{
		// Sends UIReturnBack to the given object before this screen closes.
		Obj.SendMessage("UIReturnBack");
		CloseUI();
	}
	
	public void QuitUI()
	{
		CloseUI();
	}
	// Update is called once per frame
	void Update () 
	{
		// Each request is built once: both lists are cleared first so rows of the other tab never
		// linger, then the type becomes -1.
		if(CurrentPanelType==0)
		{
			ClearAddFriendListItem();
			ClearFriendListItem();
			
			AddFriendPanel.SetActive(false);
			FriendPanel.SetActive(true);
			
			UpdateFriendList();
			
               CurrentPanelType = -1;
		}else if(CurrentPanelType!=-1)
		{
			
			ClearFriendListItem();
			ClearAddFriendListItem();
			
			FriendPanel.SetActive(false);
			AddFriendPanel.SetActive(true);
			
			UpdateAddFriendList();
			
                CurrentPanelType = -1;
		}
		
		//刷新界面不再依赖 UI 删除元素仅依赖列表 加新元素会依赖刷新
		
		DeleteAddFriendList();
	}
	
	/// <summary>
	/// With false, counts friends with pulls left today, skipping null entries; with true,
	/// subtracts one from the last count. Example: 3 friends with pulls, then one true call, shows
	/// 2.
	/// </summary>
	public void Check_Friend_Send_Power(bool UI_active)//重新统计可拉取体力的好友数量，UI点击后数量减一
	{
		if(!UI_active)
		{
			cur_friend_send_power_count = 0;
			foreach(KeyValuePair<int,AiOrders.FriendInfo> _friend in AiOrders.FriendManager.Ins.dic_friends)
			{
				if(_friend.Value!=null)
				{
					if(_friend.Value.thisDayLeftPullStaTimes >0)
						++cur_friend_send_power_count;
				}
			}
		}
		else
			--cur_friend_send_power_count;
		
		// Created on the first call and anchored to FriendListButton; later calls only update the
		// number.
		if(m_friend_send_power_num == null)
		{
			m_friend_send_power_num = (GameObject)Instantiate(NoticePreb);
			m_friend_send_power_num.GetComponent<NoticeNumber>().SetNoticePos(FriendListButton,7);
			m_friend_send_power_num.GetComponent<NoticeNumber>().SetNoticeCount(cur_friend_send_power_count);
		}
		else
			m_friend_send_power_num.GetComponent<NoticeNumber>().SetNoticeCount(cur_friend_send_power_count);

		// Hidden whenever the count is 0 or below.
		m_friend_send_power_num.SetActive(cur_friend_send_power_count > 0);
	}

	/// <summary>
	/// Same pattern for the request badge: false takes dic_request_friend.Count, true subtracts
	/// one.
	/// </summary>
	public void Check_Friend_Request(bool UI_active)
	{
		//统计好友请求数量
		if(!UI_active)//得到有好友请求消息
		{
			cur_friend_request_count = 0;
			if(AiOrders.FriendManager.Ins.dic_request_friend.Count > 0)
				cur_friend_request_count = AiOrders.FriendManager.Ins.dic_request_friend.Count;
		}else
			--cur_friend_request_count;
		
		if(m_friend_request_num == null)
		{
			m_friend_request_num = (GameObject)Instantiate(NoticePreb);
			m_friend_request_num.GetComponent<NoticeNumber>().SetNoticePos(FriendRequestButton,7);
			m_friend_request_num.GetComponent<NoticeNumber>().SetNoticeCount(cur_friend_request_count);
		}else
			m_friend_request_num.GetComponent<NoticeNumber>().SetNoticeCount(cur_friend_request_count);
		
		m_friend_request_num.SetActive(cur_friend_request_count > 0);
	}
	
	/// <summary>
	/// Detaching and re-attaching each row with this UUID makes it the last child of the grid
	/// transform, then the grid is asked to lay out again.
	/// </summary>
	public void UpdateItems( int uuid )
	{
		for(int i=0;i<FriendListItem.Count;i++)
		{
			if(FriendListItem[i].GetComponent<FriendListEvent>().GetWorldUUID() == uuid)
			{
				FriendListItem[i].transform.parent = null;
				FriendListItem[i].transform.parent = FriendListGurid.transform;
			}
		}
		
		FriendListGurid.repositionNow = true;
	}
}
