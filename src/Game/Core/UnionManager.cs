/*
 * Client side of union features, kept as a lazily created singleton module. Most features pair a
 * Request method, which shows the loading indicator and calls a RequestApi method, with an
 * On...Response handler reached through a static Handle... forwarder. Every handler stops the
 * indicator and, depending on the integer result code, refreshes a union panel or shows a notice.
 * Server-pushed dictionaries come in through ApplyUnionInfo, ApplyBossInfo and ApplyJoinList,
 * which fill theUinion and list_can_join. ApplyUnionId turns id changes into a join or a leave,
 * which also joins or leaves union chat and clears is_init.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using App.GameFlags;
using App.ServerConfig;
using App.Inventory;
using App.Babies;
using BattleModel;
using Equipment;

namespace Game.Core{
	public class UnionManager : GameModule
	{
		// 公会事物特定UI需要初始化完成后执行方法
		public GameObject Fun_JobInit;
		public string Fun_strInit = string.Empty;
		
		// 家族BOSSID
		public int FunbeBossId = 10004;

		// 家族数据
		public UnionData theUinion = new UnionData();
		/// <summary>
		/// False until the init request succeeds. RequestInit contacts the server only while it is
		/// false, and Reset and ResetUnionState clear it so the next RequestInit queries again.
		/// </summary>
		public bool is_init = false;
		
		/// <summary>
		/// Filled only by ApplyJoinList; OnJoinUnionResponse hands it to the join panel.
		/// </summary>
		public List<UnionInfo> list_can_join = new List<UnionInfo>();

		private static UnionManager _ins;
		public static UnionManager Instance{
			get{
				if(_ins == null){
					_ins = new UnionManager();
				}
				return _ins;
			}
		}

		public override void Reset ()
		{
			// Unlike ResetUnionState, this leaves union chat untouched.
			theUinion.Reset();
			
			is_init = false;
		}
		
		public override void Initialize ()
		{
		}
		
		
		public bool HasJoinedUnion ()
		{
			return theUinion.is_join;
		}
		
		// 初始化
		public int RequestInit (int who)
		{
			// Returns 0 when a request was sent and the result will arrive in OnInitResponse, and
			// 1 when already initialized, in which case nothing is sent.
			if (!is_init)
			{
				Loading.Ins.StartLoading();
				RequestApi.InitUnion(); 
				return 0;
			} 
			else
			{
				return 1;	
			}
		}

		public void OnInitResponse (int r, IDictionary d, ServerRequest l)
		{
			Loading.Ins.StopLoading();

			if(r == 0){
				// is_join arrives as a number and is stored as an int in the global flags, not in
				// theUinion.
				FeatureFlags.Ins.is_join_union = Convert.ToInt32( d["is_join"] );
				is_init = true;
				
				// Runs the deferred UI call named in Fun_strInit. Both fields must be set, and
				// because they are not cleared here, each later successful init sends the call
				// again.
				if(Fun_JobInit != null && Fun_strInit != string.Empty){
					Fun_JobInit.SendMessage(Fun_strInit);
				}
			}
		}

		public static void HandleInitResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnInitResponse(r, d, l);
		}


		// 家族搜索
		public void RequestUnionInfo (int index)
		{
			Loading.Ins.StartLoading();
			RequestApi.FindUnion(index);
		}

		public void OnSearchResponse (int r, IDictionary d, ServerRequest l)
		{
			if(r == 0){
				if(lgUnionMsg.Ins != null){
					// Only the first parsed match reaches the panel, and an empty result passes
					// null.
					List<object> l_list = d["unions"] as List<object>;
					int count = l_list.Count;
					
					List<UnionInfo> list_search = ParseUnionList (l_list);
					if(list_search.Count > 0)
					{
						lgUnionMsg.Ins.UpdateAfterSearchUI(list_search[0]);
					}
					else
					{
						lgUnionMsg.Ins.UpdateAfterSearchUI(null);
					}
				}
			}
			
			// Also runs when the search failed or the panel is closed.
			Loading.Ins.StopLoading();
		}
		
		public static void HandleSearchResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnSearchResponse(r, d, l);
		}

		// 家族的申请加入家族列表
		public void RequestCanJoinList () 
		{
			Loading.Ins.StartLoading();
			RequestApi.RandomUnions();
		}

		public void OnJoinUnionResponse (int r, IDictionary d, ServerRequest l)
		{
			Loading.Ins.StopLoading();

			if(r == 0){
				if(lgUnionMsg.Ins != null){
					// The response is not read here. The panel gets list_can_join as ApplyJoinList
					// last stored it, so that push must arrive first for the list to be current.
					lgUnionMsg.Ins.AfterInionJoinUnion(list_can_join);
				}
			}
		}

		public static void HandleJoinUnionResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnJoinUnionResponse(r, d, l);
		}

		// 创建家族
		public void RequestJoinUnion (UnionInfo data)
		{
			Loading.Ins.StartLoading();
			RequestApi.CreateUnion(data);
		}

		public void OnCreateUnionResponse (int r, IDictionary d, ServerRequest l)
		{
			if(r == 0){
				if(lgUnionMsg.Ins != null){
					lgUnionMsg.Ins.PopCreate_SuccessPanel();
				}
			}else if(r == 1){
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT162", 0);
			}else if(r == 2){
				NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.UnionNameIsUesd, 0);
			}
			
			Loading.Ins.StopLoading();
		}

		public static void HandleCreateUnionResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnCreateUnionResponse(r, d, l);
		}

		// 更换家族的icon
		public void RequestUnionSettings (int icon_id, UnionCondition set)
		{
			Loading.Ins.StartLoading();
			RequestApi.ModifyUnionCondition(icon_id, set);
		}

		public void OnSettingsChangedResponse (int r, IDictionary d, ServerRequest l)
		{
			if(r == 0){
				if(lgHaveUnionMsg.Ins != null){
					lgHaveUnionMsg.Ins.AfterChangeSetUpdateUI();
				}
			}

			Loading.Ins.StopLoading();
		}

		public static void HandleSettingsChangedResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnSettingsChangedResponse(r, d, l);
		}

		// 更换家族宣言
		public void RequestUnionByName (string word) 
		{
			Loading.Ins.StartLoading();
			RequestApi.UpdateUnionNotice(word);
		}
		
		public void OnChangeWordResponse (int r, IDictionary d, ServerRequest l)
		{
			if(r == 0){
				lgHaveUnionMsg.Ins.AfterChangeWordUpdateUI();
			}

			Loading.Ins.StopLoading();
		}

		public static void HandleChangeWordResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnChangeWordResponse(r, d, l);
		}

		//踢出
		public void RequestKickMember (int memberWorldId) 
		{
			Loading.Ins.StartLoading();
			RequestApi.KickUnionMember(memberWorldId);
		}

		
		public void OnKickResponse (int r, IDictionary d, ServerRequest l)
		{
			if(r == 0)
			{
				if(lgHaveUnionMsg.Ins != null){
					lgHaveUnionMsg.Ins.AfterKickSuccessUndateUI();
				}
			}
			
			Loading.Ins.StopLoading();
		}

		public static void HandleKickResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnKickResponse(r, d, l);
		}

		 

		// 设置
		public void RequestSetMemberPosition (int day, int type) 
		{
			Loading.Ins.StartLoading();
			RequestApi.AppointUnionMember(day, type);
		}
		
		public void OnSetResponse (int r, IDictionary d, ServerRequest l)
		{
			if(r == 0){
				if(lgHaveUnionMsg.Ins != null){
					lgHaveUnionMsg.Ins.AfterSetSuccessUpdateUI();
				}
			}else if(r == 5){
				NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.UnionOldMemberLimit, 0);
			}
			
			Loading.Ins.StopLoading();
		}
		
		public static void HandleSetResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnSetResponse(r, d, l);
		}


		public void BeginLoading () 
		{
			Loading.Ins.StartLoading();
		}

		public void OnEmptyResponse (int r, IDictionary d, ServerRequest l)
		{
			Loading.Ins.StopLoading();
		}

		public static void HandleEmptyResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnEmptyResponse(r, d, l);
		}



		public void RequestLikeGod (int unionId) 
		{
			Loading.Ins.StartLoading();
			RequestApi.JoinUnion(unionId);
		}

		public void OnApplyJoinResponse (int r, IDictionary d, ServerRequest l)
		{
			if(r == 0){
				lgUnionMsg.Ins.PopSuccessJoinUnionPanel();
			}else if(r == 1){
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT162", 0);
			}else if(r == 2){
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT163", 0);
			}else if(r == 3){
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT164", 0);
			}else if(r == 4){
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT92", 0);
			}else if(r == 5){
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT165", 0);
			}else if(r == 6)
			{
				// Codes 6 and 7 take the UnionConfig returned by ConfigHub.Ins.a(19) and pass a
				// waiting period as the first format argument: code 6 uses
				// leave_can_join_last_union_time and code 7 uses leave_can_join_time. For example,
				// leave_can_join_time 24 puts 24 into the UnionNextLimitTime text.
				UnionConfig unionData = ConfigHub.Ins.a(19) as UnionConfig;
				string s = string.Format(LocalizedStrings.Instance.UnionNowLimitTime,unionData.leave_can_join_last_union_time);
				NoticeMsg.Ins.CallNoticeMsg1Prefab(s,0);
			}
			else if(r == 7)
			{
				UnionConfig unionData = ConfigHub.Ins.a(19) as UnionConfig;
				string s = string.Format(LocalizedStrings.Instance.UnionNextLimitTime,unionData.leave_can_join_time);
				NoticeMsg.Ins.CallNoticeMsg1Prefab(s,0);
			}
			Loading.Ins.StopLoading();
		}

		public static void HandleApplyJoinResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnApplyJoinResponse(r, d, l);
		}




		
		public void RequestMemberAction (int memeber_world_id) 
		{
			Loading.Ins.StartLoading();
			RequestApi.WorshipUnion(memeber_world_id);
		}
		
		public void OnChoseMemberResponse (int r, IDictionary d, ServerRequest l)
		{
			if(r == 0){
				if(lgHaveUnionMsg.Ins != null){
					lgHaveUnionMsg.Ins.AfterChoseMemberInfoUpdateUI();
				}
			}else if(r == 6){
				// Code 6 shows a fixed notice key and code 3 the UnionLikeGodToMe text; other
				// codes only hide the indicator.
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT158", 0);
			}else if(r == 3){
				NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.UnionLikeGodToMe, 0);
			}
			
			
			Loading.Ins.StopLoading();
		}
		
		public static void HandleChoseMemberResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnChoseMemberResponse(r, d, l);
		}




		// 副本战斗开始
		public void RequestMemberInfo (int boss_id) 
		{
			Loading.Ins.StartLoading();
			RequestApi.StartUnionBattle(boss_id);
		}

		public void OnEnterBossFightResponse (int r, IDictionary d, ServerRequest l)
		{
			Loading.Ins.StopLoading();
			if(r == 0)
			{
				PlayerManager.Ins.ComeFrom = 1;
				PlayerManager.Ins.mainState.TryChangeState("fightState");
				GameObject logic = GameObject.Find("MainGameLogic");
				
				// The stage comes from the dungeon map_id held in theUinion, so the Dungeon data
				// must already hold the intended map when this response arrives.
				BattleInfo stage = BattleMapDb.Ins.A(theUinion.Dungeon.map_id);
 
		 		if (logic != null) 
 				{ 
					// SendMessage calls the receiver immediately, so battle mode and boss level
					// are set before loadBattleScene runs. DontRequireReceiver stops a missing
					// handler from logging an error, and if MainGameLogic is not found nothing is
					// sent.
					logic.SendMessage("SetDuType", (int)Battle2.BattleModeKind.GuildDu, SendMessageOptions.DontRequireReceiver);
					logic.SendMessage("SetBossLav", theUinion.Dungeon.boss_lvl, SendMessageOptions.DontRequireReceiver);
					logic.SendMessage("loadBattleScene", stage, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		public static void HandleEnterBossFightResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnEnterBossFightResponse(r, d, l);
		} 


		// 副本战斗结束
		public void RequestBossBattle (int thp, int tring, int crit) 
		{
			Loading.Ins.StartLoading();
			// The three battle totals go to the server as given; the reward comes back in
			// OnRewardResponse.
			RequestApi.FinishUnionBattle(thp, tring, crit);
		}

		/// <summary>
		/// Receiver and method name for the finished-battle result built in OnRewardResponse.
		/// </summary>
		public GameObject CB_EndObj;
		public string CB_EndFun;
		public void OnRewardResponse (int r, IDictionary d, ServerRequest l)
		{
			Loading.Ins.StopLoading();
			
			if(r == 0){
				object rwd = d["rwd"];
				js_map_over rwd_;
				rwd_ = new js_map_over();
				rwd_.r = r;
				
				// The raw rwd value is parsed into a RewardBundle and then copied by ref into
				// rwd_, whose r stays the result code, 0 here.
				RewardBundle rwd_over_car = ServerSyncHandlers.ParseBattleResult(rwd);
				ServerSyncHandlers.FillMapOverFromPlayer( ref rwd_,  rwd_over_car, r);
				
 
			
				// The result is delivered only when both the receiver and the method name are set;
				// otherwise it is built and discarded.
				if(CB_EndObj != null && CB_EndFun != string.Empty){
					CB_EndObj.SendMessage(CB_EndFun, rwd_);
				}
			}
		}
		
		public static void HandleRewardResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnRewardResponse(r, d, l);
		}



		public void RequestDisband () 
		{
			Loading.Ins.StartLoading();
			RequestApi.ClaimUnionWorshipReward();
		}

		public void OnGetLikeResponse (int r, IDictionary d, ServerRequest l)
		{
			if(r == 0){
				lgHaveUnionMsg.Ins.AfterGetLike_Big_Gold();
			}
			
			Loading.Ins.StopLoading();
		}

		public static void HandleGetLikeResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnGetLikeResponse(r, d, l);
		}





		// 离开家族
		public void RequestQuitUnion () 
		{
			Loading.Ins.StartLoading();
			RequestApi.QuitUnion();
		}

		public void OnQuitResponse (int r, IDictionary d, ServerRequest l)
		{
			if(r == 0)
			{
				// Local state is reset before the panels are told. This also clears is_init and
				// leaves union chat.
				this.ResetUnionState();

				if(lgHaveUnionMsg.Ins != null){
					lgHaveUnionMsg.Ins.AfterQuitUnion();
				}

				// The avatar info window is updated only when it exists; its union name and id are
				// both set to the empty-union text.
				if(PopInformationWindow.ins.AvatarInfo != null)
				{
					PopInformationWindow.ins.AvatarInfo.QuitUnionButton.SetActive(false);
					PopInformationWindow.ins.AvatarInfo.UnionName.text = LocalizedStrings.Instance.UnionEmpty;
					PopInformationWindow.ins.AvatarInfo.UnionID.text = LocalizedStrings.Instance.UnionEmpty;
				}
			}
			
			Loading.Ins.StopLoading();
		}

		public static void HandleQuitResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnQuitResponse(r, d, l);
		}



		// 工会时间增加
		public void RequestAddFubenTime () 
		{
			Loading.Ins.StartLoading();
			RequestApi.AddUnionBattleCount();
		}

		public void OnAddFubenTimeResponse (int r, IDictionary d, ServerRequest l)
		{
			if(r == 0)
			{
				if(lgHaveUnionMsg.Ins != null){
					lgHaveUnionMsg.Ins.AfterAddTimeUpdateUI();
				}
			}else if(r == 3){
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT21", 0);
			}else if(r == 4){
				NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.UNionAddFubenTimeIsEmpty, 0);
			}
			
			Loading.Ins.StopLoading();
		}

		public static void HandleAddFubenTimeResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnAddFubenTimeResponse(r, d, l);
		}



		// 任命管理员 踢出 任命族长
		public void RequestUnionList () 
		{
			Loading.Ins.StartLoading();
			RequestApi.RequestUnionMembers();
		}
		
		public void OnManageMemberResponse (int r, IDictionary d, ServerRequest l)
		{
			if(r == 0){
				// Members are parsed into theUinion before the panel refresh, so the refresh sees
				// the new list.
				theUinion.ParseMembersWithLogin(d["members"]);
				if(lgHaveUnionMsg.Ins != null){
					lgHaveUnionMsg.Ins.AfterManageMember();
				}
			}

			Loading.Ins.StopLoading();
		}

		public static void HandleManageMemberResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnManageMemberResponse(r, d, l);
		}

		
		// 来自服务器的call 城地自己所在的工会
		//创建工会或者加入成功;
		private void OnUnionJoined ()
		{
			// Called only from ApplyUnionId, when a positive id arrives while not joined.
			theUinion.is_join = true;
			
			ChatService.Ins.JoinUnionChat();
		} 
		
		// 离开时重置 或者被踢出
		private void ResetUnionState ()
		{
			// Shared by the quit response and the id-0 path of ApplyUnionId; clearing is_init
			// makes the next RequestInit ask the server again.
			theUinion.Reset();
			
			is_init = false;
			
			ChatService.Ins.LeaveUnionChat();
		} 
		
		private void ApplyUnionId(int id)
		{
			// A positive id while not joined means a new membership, so chat is joined once. A
			// positive id while already joined changes nothing except the stored id.
			if(id > 0)
			{
				if(theUinion.is_join)
				{
					
				}
				else
				{
					theUinion.union.Id = id;
					this.OnUnionJoined();
				}
			}
			else if(id == 0)
			{
				// 移除
				if(theUinion.is_join)
				{
					// Id 0 while joined means the player left or was removed: state and chat are
					// reset, the panel is closed and a notice is shown. Id 0 while not joined only
					// stores 0.
					this.ResetUnionState();
					
					if(lgHaveUnionMsg.Ins != null){
						lgHaveUnionMsg.Ins.ClosePanel();
					}

					NoticeMsg.Ins.CallNoticeMsg1Prefab(LocalizedStrings.Instance.UnionQuitSuccess,0);
				}
			}
			
			// Stored on every call, including negative ids, which match neither branch.
			theUinion.union.Id = id;
		}

		// 获取当前工会的console
		public void ApplyBossInfo (object v)
		{
			IDictionary console = v as IDictionary;
			
			// Boss level and refresh count go to Dungeon, and worship totals go to theUinion.
			// union_coin is stored only when the local player object exists.
			theUinion.Dungeon.boss_lvl = Convert.ToInt32(console["battle_level"]);
			theUinion.Dungeon.boss_refresh_times = Convert.ToInt32(console["battle_count"]);
			theUinion.total_mb = Convert.ToInt32(console["worship_coin"]);
			theUinion.mb_times = Convert.ToInt32(console["worship_count"]);
			
			if(PlayerManager.Ins.theMe != null){
				PlayerManager.Ins.theMe.unionCoin = Convert.ToInt32(console["union_coin"]);

			}
		}

		public void ApplyUnionInfo (object v)
		{
			IDictionary union = v as IDictionary;
			
			int id = Convert.ToInt32(union["id"]);
			
			// The id is applied first, so join or leave transitions, including a reset, happen
			// before the fields below are filled.
			ApplyUnionId(id);
			
			theUinion.SetUnionName(Convert.ToString(union["name"]));
			theUinion.SetUnionIcon(Convert.ToInt32(union["icon"]));
			theUinion.SetUnionLevel(Convert.ToInt32(union["level"]));
			theUinion.SetConditionType(Convert.ToInt32(union["type"]));
			theUinion.SetConditionParam(Convert.ToInt32(union["minLv"]));
			theUinion.SetMaxCount(Convert.ToInt32(union["maxCount"]));
			theUinion.SetCurCount(Convert.ToInt32(union["currentCount"]));
			theUinion.SetBossRefreshName(Convert.ToString( union["refreshPlayerName"]));

			// The notice arrives as Base64 of UTF-8 text; for example, "aGk=" decodes to "hi".
			byte[] notice_data = System.Convert.FromBase64String(Convert.ToString(union["notice"]));
			string notice = System.Text.Encoding.UTF8.GetString(notice_data);
			theUinion.SetDeclaration(notice);

			theUinion.SetUnionId(id);
			

			
			theUinion.ParseMembers(union["members"]);
			
			// The open panel is refreshed only after all fields and members are in place.
			if(lgHaveUnionMsg.Ins != null && lgHaveUnionMsg.Ins.IsOpen)
			{
				lgHaveUnionMsg.Ins.ComeInfoUnion();
			}
		}

		// 搜索家族数据
		private List<UnionInfo> ParseUnionList (List<object> array) {
			
			List<UnionInfo> list = new List<UnionInfo>();
			
			int count = array.Count;
			
			for (int i = 0; i < count; i++) {
				// Each element is read as a dictionary with the keys below; an empty array gives
				// an empty list.
				IDictionary t = array[i] as IDictionary;
				
				UnionInfo data = new UnionInfo();
				
				data.Id = Convert.ToInt32(t["id"]);
				data.name = Convert.ToString(t["name"]);
				data.icon_id = Convert.ToInt32(t["icon"]);
				data.lvl = Convert.ToInt32(t["level"]);
				data.condition.condition = Convert.ToInt32(t["type"]);
				data.condition.param = Convert.ToInt32(t["minLv"]);
				data.maxCount = Convert.ToInt32(t["maxCount"]);
				data.curCount = Convert.ToInt32(t["currentCount"]);

				byte[] notice_data = System.Convert.FromBase64String(Convert.ToString(t["notice"]));
				string notice = System.Text.Encoding.UTF8.GetString(notice_data);
				data.declaration = notice;
				// SetIcon runs after icon_id has been assigned and uses that id.
				data.SetIcon(data.icon_id);
				
				list.Add(data);
			}
			
			return list;
		}
		
		public void ApplyJoinList (object v)
		{
			IDictionary query = v as IDictionary;
			
			// Clear empties the old list object, which a panel given it earlier still holds,
			// before the field is pointed at the freshly parsed list.
			list_can_join.Clear();
			
			List<object> array = query["canJoin"] as List<object>;
			
			list_can_join = ParseUnionList(array);
		}
		
	}

}
