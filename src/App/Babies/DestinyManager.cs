/*
 * Keeps one shared record of destiny configs, per-hero destiny id lists and the partner slot
 * line-up, and syncs that line-up with the server. Slot-count rules come from the SlotConfig
 * returned by ConfigHub. SetPartner and RemovePartner check indexes against the largest open
 * count, but list_XHB itself grows only through AddPartnerSlot, so slots must be added before they
 * are filled. LoadPartnerData fills the slots from server data, and SavePartners sends them back
 * as an underscore-joined id string. The reply reaches OnSetPartnerResult through the static
 * HandleSetPartnerResult, which hides the loading indicator and notifies the waiting GameObject.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Equipment;
using BattleModel;
using App.ServerConfig;
using Attributes;
using Events;

namespace App.Babies
{
	#region 小伙伴管理
	/// <summary>
	/// 小伙伴管理
	/// </summary>
	public class DestinyManager : GameModule
	{
		private static DestinyManager _ins = null;
		public UnityEngine.GameObject Fun_XHB_Job = null;
		/// <summary>
		/// Real_Id and sleep_id hold ids to pass to Fun_XHB_Job after a successful save; -1 means
		/// nothing is pending, and each is reset to -1 once sent.
		/// </summary>
		public int Real_Id; 
		public int sleep_id; // 小伙伴要出征的ID
		public List<DestinyConfig> list_SM = new List<DestinyConfig>(); //所有的宿命
		public Dictionary<int, RoleDestinyConfig> dic_role_sys = new Dictionary<int, RoleDestinyConfig>(); //所有在阵容里面的侠客对应的配置宿命
		public List<HeroData> list_XHB = new List<HeroData>(); //阵容中所有小伙伴
		public string ServerDestinyConfig = string.Empty; //服务器传的sm配置
		/// <summary>
		/// Name of the method on Fun_XHB_Job that OnSetPartnerResult invokes through SendMessage;
		/// an empty string turns the notification off.
		/// </summary>
		public string Fun_XHB_String = string.Empty;

		public static DestinyManager Instance{
			get
            {
                // The instance is created on first access, and the static result callback routes
                // to this same instance.
                if (_ins == null)
                {
					_ins = new DestinyManager();
				}
				return _ins;
			}

		}

		public override void Reset()
		{
			// Empties every slot but keeps the list length, so slot indexes created by
			// AddPartnerSlot stay valid.
			int count = this.list_XHB.Count; 

			for (int i = 0; i < count; i++)
			{
				this.list_XHB[i] = null;
			}
		}
		
		/// <summary>
		/// 增加一个宿命的配置
		/// </summary>
		/// <param name="sm"></param>
		public void AddDestinyConfig(DestinyConfig sm)
		{
			// A duplicate ID is logged and dropped, and the first config is kept; only configs
			// that are kept get parsed.
			if( this.FindDestinyConfig( sm.ID) == null )
			{
				sm.ParseConfig();
				this.list_SM.Add( sm);
			}
			else {
				UnityEngine.Debug.LogError( "增加宿命配置错误: " +  sm.ID);
			}
		}
		
		/// <summary>
		/// 通过sm.id寻找宿命的配置
		/// </summary>
		/// <param name="id">Identifier.</param>
		public DestinyConfig FindDestinyConfig( int id)
		{
			int count = this.list_SM.Count;
			for (int i = 0; i < count; i++)
			{
				
				DestinyConfig cur = this.list_SM[i];
				
				if (cur.ID == id)
				{
					return cur;
				}
			}
			
			return null;
		}
		
		/// <param name="sm">Sm.</param>
		public void AddRoleDestinyConfig( RoleDestinyConfig sm)
		{
			// Same rule keyed by real_id: the first entry wins, and ParseIdList runs before it is
			// stored.
			if( dic_role_sys.ContainsKey( sm.real_id ) == false )
			{
				sm.ParseIdList();
				this.dic_role_sys.Add( sm.real_id,  sm);
			}
			else{
				UnityEngine.Debug.LogError( "增加角色宿命配置错误" +  sm.real_id);
			}
		}
		
		/// <param name="id">Identifier.</param>
		public RoleDestinyConfig GetRoleDestiny( int id)
		{
			RoleDestinyConfig ret_sm = null ;
			// Leaves ret_sm null for an unknown id, so callers get null instead of an exception.
			this.dic_role_sys.TryGetValue( id, out ret_sm );
			return ret_sm;
		}

		// 当前等级小伙伴的上限
		public int GetUnlockedSlotCount()
		{
			int lvl = App.GameFlags.PlayerManager.Ins.theMe.lvl;
			
			SlotConfig data = ConfigHub.Ins.a(11) as SlotConfig;
			
			if (data != null) {
				
				int len = data.list_xhb.Count;
				
				int number = 0;
				
				// Relies on list_xhb being in ascending Level order: it keeps the openCount of the
				// last entry the player has reached and stops at the first entry above that. With
				// entries (level 1, 2 slots), (10, 3), (20, 4) and player level 15, the result is
				// 3; below the first level it is 0.
				for (int i = 0; i < len;i++) {
					
					SlotLevelEntry item = data.list_xhb[i];
					
					if (item.Level <= lvl) {
						
						number = item.openCount;
						
					}else{
						
						break;
						
					}
				}
				
				return number;
			}
			
			return 0;
		}

		public int GetMaxSlotCount()
		{
			SlotConfig data = ConfigHub.Ins.a(11) as SlotConfig;

			if( data != null )
			{
				int len = data.list_xhb.Count;
				
				int max_count = 0;
				
				// Takes the largest openCount in any order; an empty list gives 0, while a missing
				// config falls back to 6 below.
				for( int i = 0; i < len; i++ )
				{
					SlotLevelEntry item = data.list_xhb[i];
					if (item.openCount >= max_count) {
						
						max_count = item.openCount;
					}
				}

				return max_count;
			}

			return 6;
		}

		/// <summary>
		/// 获得开启某个小伙伴位置所需要的等级
		/// </summary>
		/// <param name="place">Place.</param>
		public int GetLevelForSlotCount( int place)
		{
			SlotConfig data = ConfigHub.Ins.a(11) as SlotConfig;

			if (data != null) {

				int len = data.list_xhb.Count;
				
				// Returns the Level of the first entry whose openCount equals place exactly, or
				// 100 when nothing matches or the config is missing.
				for (int i = 0; i < len;i++) {
					
					SlotLevelEntry item = data.list_xhb[i];
					
					if (item.openCount == place) {
						
						return item.Level;
					}
				}
			}

			return 100;
		}

		/// <summary>
		/// 把侠客放入某个站位
		/// </summary>
		/// <param name="place">Place.</param>
		/// <param name="xp">Partner.</param>
		public int SetPartner( int place, HeroData xp)
		{	
			int maxCount = GetMaxSlotCount();

			// Valid places run from 0 to max-1 (0 to 5 when the max is 6); list_XHB must already
			// hold that many slots, or the list indexer throws.
			if( place >= 0 && place <= maxCount - 1 )
			{
				List<HeroData> partners = TeamManager.Instance.GetPresentRoles();

				int partner_len = partners.Count;

				// Returns -2 without changing anything if xp matches any role TeamManager reports
				// as present, compared by e().
				for( int i = 0; i < partner_len; i++ )
				{
					HeroData cur_partner = partners[i];

					if( cur_partner.e() == xp.e() )
					{
						return -2;
					}
				}

				// E() runs on the displaced occupant before the slot is overwritten, and xp gets
				// d() before it is stored.
				if( this.list_XHB[place] != null )
				{
					this.list_XHB[place].E();
				}

				xp.d();

				this.list_XHB[place] = xp;

				return 0;
			}
			else{
				return -1;
			}
		}
		
		public void AddPartnerSlot()
		{
			this.list_XHB.Add( null );
		}

		/// <summary>
		/// 把某个位置置空
		/// </summary>
		/// <param name="place">Place.</param>
		/// <param name="xp">Partner.</param>
		public int RemovePartner( int place, HeroData xp)
		{
			int maxCount = GetMaxSlotCount();
			
			if( place >= 0 && place <= maxCount - 1 )
			{
				// Same range rule as SetPartner; the occupant gets E() before the slot is cleared,
				// and an already empty slot still returns 0.
				if( this.list_XHB[place] != null )
				{
					this.list_XHB[place].E();
				}

				this.list_XHB[place] = null;

				return 0;
			}else{
				return -1;
			}
		}

		private string SerializePartners()
		{
			string ret_str = string.Empty;
			
			int count = this.list_XHB.Count;
			
			// Builds one token per slot, with 0 for an empty slot, joined by underscores: slots
			// [hero with e() 12, empty, hero with e() 7] give "12_0_7".
			for(int i = 0; i < count; i++)
			{
				HeroData cur_partner = this.list_XHB[i];
				int id = 0;
				if( cur_partner != null )
					id = cur_partner.e();
				
				if( i > 0)
					ret_str += "_";
				
				ret_str += id.ToString();
			}
			
			return ret_str;
		}
		
		/// <summary>
		/// 获取一个小伙伴
		/// </summary>
		/// <param name="id">Identifier.</param>
		public HeroData FindCallingPartner( int id)
		{
			HeroData ret = null;

			int count = BabyPackManager.Ins.list_baby_SB.Count;

			// Compares only entries flagged is_call, returns the first whose e() equals id, and
			// returns null otherwise.
			for(int i = 0; i < count; i++)
			{
				if(BabyPackManager.Ins.list_baby_SB[i].is_call == true)
				{
					HeroData cur = BabyPackManager.Ins.list_baby_SB[i];

					if( cur == null  )
					{
						continue;
					}

					if( cur.e() == id)
					{
						ret = cur;

						break;
					}
				}
			}
			
			return ret;
		}
		
		public void LoadPartnerData( object data)
		{	
			IDictionary obj = data as IDictionary;
			
			// Expects data to be a dictionary whose "partner" entry is a list of ids, one per slot
			// in slot order.
			List<object> list_ids = obj["partner"] as List<object>;
			
			int count = list_ids.Count;

			// If the payload has more ids than the largest slot count, the whole payload is
			// rejected before any slot changes.
			if( count > this.GetMaxSlotCount()  )
			{
				UnityEngine.Debug.LogError( "小伙伴服务器数据错误: " +  count);

				return ;
			}

			// Slots past the end of the payload keep their current contents.
			for( int i = 0; i < count; i++ )
			{ 
				int id = Convert.ToInt32( list_ids[i] );

				if( id == 0 )
				{
					this.list_XHB[i] = null;
				}else{
					HeroData xhb = BabyPackManager.Ins.FindBabyByRealId( id );

					// A hero is placed only if BabyPackManager finds it and it is flagged is_call.
					// The result of SetPartner is not checked, so a -2 rejection leaves the slot
					// as it was.
					if( xhb != null && xhb.is_call == true  )
					{
						this.SetPartner( i, xhb);
					}else{
						this.list_XHB[i] = null;
					}
				}
			}
		}
		
		public void SavePartners()
		{
			string str_value = this.SerializePartners();

			// The request carries module "troop", action "setPartner" and the serialized slot
			// string, and the callback is attached before the request is sent.
			ServerRequest jobData = new ServerRequest();
			
			jobData.id= NetworkManager.Ins.a();
			jobData.M = "troop";
			jobData.aji ="setPartner";
			jobData.P = str_value;
			
			jobData.A(new DataCallback( HandleSetPartnerResult));
			NetworkManager.Ins.A( jobData);
			
			// OnSetPartnerResult stops this loading indicator for every result code.
			Loading.Ins.StartLoading();
		}
		
		
		/// <param name="code">Result code, 0 on success.</param>
		/// <param name="data">Data.</param>
		public void OnSetPartnerResult( int code, IDictionary data, ServerRequest jobData)
		{
			Loading.Ins.StopLoading();
			
			switch (code) 
			{
				case 0:
				{
					// On success, each pending id is sent to the named method on Fun_XHB_Job,
					// Real_Id first and then sleep_id. Each is then reset to -1 so a later save
					// does not send it again.
					if( this.Fun_XHB_Job != null && this.Fun_XHB_String != string.Empty && this.Real_Id != -1 )
					{
						this.Fun_XHB_Job.SendMessage( this.Fun_XHB_String, this.Real_Id);

						this.Real_Id = -1;
					}

					if( this.Fun_XHB_Job != null && this.Fun_XHB_String != string.Empty && this.sleep_id != -1 )
					{
						this.Fun_XHB_Job.SendMessage( this.Fun_XHB_String, this.sleep_id);
						
						this.sleep_id = -1;
					}
				}
					break;
				// A nonzero code is only logged, and the slot state is not rolled back.
				default:
				{
					UnityEngine.Debug.LogError( "设置小伙伴错误：   " + code);
				}
					break;
			}
		}

		/// <param name="code">Result code, 0 on success.</param>
		/// <param name="data">Data.</param>
		public static void HandleSetPartnerResult( int code, IDictionary data, ServerRequest jobData)
		{
			// Static entry point used as the DataCallback in SavePartners; it forwards to the
			// singleton.
			DestinyManager.Instance.OnSetPartnerResult( code, data, jobData);
		}
	}
	#endregion
}
