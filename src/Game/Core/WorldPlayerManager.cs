/*
 * Caches world players by id and fetches missing ones from the server. Each of the three Request
 * methods returns a cached player at once and also pushes it to the CB_Obj/CallbackFun callback.
 * On a cache miss they send a "player" request, show the loading indicator and return null, and
 * the answer arrives later in a response handler. The normal handler caches the parsed player,
 * raises a success event and calls back; the silent handler only calls back. Both raise a failure
 * event and call back with null on error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using App.GameFlags;
using BattleModel;
using Battle;
using Equipment;

namespace Game.Core
{
	//世界玩家包存储机制,Dictionary添加优先级比较低.
	public class WorldPlayerManager : GameModule
	{
		
		private static WorldPlayerManager _ins;
		public static WorldPlayerManager Instance{
			get{
				if(_ins == null){
					_ins = new WorldPlayerManager();
				}
				return _ins;
			}
		}
		/// <summary>
		/// All requests share one callback receiver and method, so a caller that sets them later
		/// redirects answers still pending for an earlier caller.
		/// </summary>
		public GameObject CB_Obj;
		public string CallbackFun = string.Empty;
		
		// 由world_id管理
		public Dictionary<int, WorldPlayer> dic_worldplayer = new Dictionary<int, WorldPlayer>();
		public List<WorldPlayer> list_worldplayer = new List<WorldPlayer>();
		
		public override void Reset ()
		{
			dic_worldplayer.Clear();
			list_worldplayer.Clear();
		}
		public WorldPlayer GetPlayer (int world_id)
		{
			WorldPlayer i = null;
			dic_worldplayer.TryGetValue(world_id, out i);
			return i;
		}
		public void AddOrUpdatePlayer (WorldPlayer m)
		{
			// Players are stored by world_uuid, while GetPlayer looks up the id it is given; a
			// newer player object replaces the older one.
			if(dic_worldplayer.ContainsKey(m.world_uuid)){
				dic_worldplayer[m.world_uuid] = m;
			}else{
				dic_worldplayer.Add(m.world_uuid, m);
			}
		}


		public  WorldPlayer RequestWorldPlayer(int world_id)
		{
			WorldPlayer theO = this.GetPlayer(world_id);
			if(theO != null)
			{
				// A cache hit reaches the callback immediately, before this method returns.
				if(this.CB_Obj != null && this.CallbackFun != string.Empty){
					CB_Obj.SendMessage(CallbackFun, theO, SendMessageOptions.DontRequireReceiver);
				}
				return theO;
			}else{
				int id_ = NetworkManager.Ins.a();
				ServerRequest fs_id_ = new ServerRequest();
				fs_id_.id = id_;
				fs_id_.M = "player";
				fs_id_.aji = "worldInfoWithId";
				fs_id_.P = world_id.ToString();

				// HandleWorldPlayerResponse is registered, so a fetched player is cached and the
				// success event is raised.
				fs_id_.A(HandleWorldPlayerResponse);
				NetworkManager.Ins.A(fs_id_);
				
				Loading.Ins.StartLoading();

				return null;
			}
		}
		public WorldPlayer RequestArenaPlayer(int world_id)
		{
			WorldPlayer theO = GetPlayer(world_id );
			if(theO != null)
			{
				if(CB_Obj != null && CallbackFun != string.Empty){
					CB_Obj.SendMessage(CallbackFun, theO, SendMessageOptions.DontRequireReceiver);
				}
				return theO;
			}else{
				int id_ = NetworkManager.Ins.a();
				ServerRequest fs_id_ = new ServerRequest();
				fs_id_.id = id_;
				fs_id_.M = "player";
				// Uses the arena query but the same handler, so arena answers go into the same
				// cache.
				fs_id_.aji = "arenaWorldInfoWithId";
				fs_id_.P = world_id.ToString();
				fs_id_.A(HandleWorldPlayerResponse);
				NetworkManager.Ins.A(fs_id_);
				
				Loading.Ins.StartLoading();
				
				return null;
			}
		}
		public WorldPlayer RequestWorldPlayerSilent(int world_id)
		{
			WorldPlayer theO = this.GetPlayer(world_id);
			if(theO != null)
			{
				if(this.CB_Obj != null && this.CallbackFun != string.Empty){
					CB_Obj.SendMessage(CallbackFun, theO, SendMessageOptions.DontRequireReceiver);
				}
				return theO;
			}else{
				int id_ = NetworkManager.Ins.a();
				ServerRequest fs_id_ = new ServerRequest();
				fs_id_.id = id_;
				fs_id_.M = "player";
				fs_id_.aji = "worldInfoWithId";
				fs_id_.P = world_id.ToString();
				// The silent handler neither caches nor raises the success event, so repeated
				// calls for the same id fetch again.
				fs_id_.A(HandleWorldPlayerSilentResponse);
				NetworkManager.Ins.A(fs_id_);
				
				Loading.Ins.StartLoading();
				
				return null;
			}
		}

		/// <summary>
		/// 世界聊天玩家信息.
		/// </summary>
		public void OnWorldPlayerResponse (int r, IDictionary d, ServerRequest l)
		{
			Loading.Ins.StopLoading();
			if(r == 0)
			{
				List<object> roles = d["worldInfo"] as List<object>;
				// Only the first entry of worldInfo is used.
				object role = roles[0];
				IDictionary info = role as IDictionary;
 
				WorldPlayer m = ServerSyncHandlers.ParseWorldPlayer (role);
				List<object> heroArr = (List<object>)info["hero"];
				m.A(heroArr);
				
				// Cached before the event and the callback, so listeners that call GetPlayer find
				// it.
				AddOrUpdatePlayer(m);
				EventDispatcher<WorldPlayer>.Dispatch(GameEvents.WORLD_PLAYER_INFO_SUCC, m);

				if(this.CB_Obj != null && this.CallbackFun != string.Empty)
				{
					CB_Obj.SendMessage(CallbackFun, m, SendMessageOptions.DontRequireReceiver);
				}
			} else {
				// On failure the result code goes to listeners, and the callback receives null.
				EventDispatcher<int>.Dispatch(GameEvents.WORLD_PLAYER_INFO_FAIL, r);

				if(this.CB_Obj != null && this.CallbackFun != string.Empty)
				{
					CB_Obj.SendMessage(CallbackFun, null, SendMessageOptions.DontRequireReceiver);
				}
				
				Debug.LogError("查询玩家错误:  " + r);
			}
		}
		/// <summary>
		/// 世界聊天玩家信息.
		/// </summary>
		public void OnWorldPlayerSilentResponse (int r, IDictionary d, ServerRequest l)
		{
			Loading.Ins.StopLoading();
			if(r == 0)
			{
				List<object> roles = d["worldInfo"] as List<object>;
				object role = roles[0];
				IDictionary info = role as IDictionary;

				WorldPlayer m = ServerSyncHandlers.ParseWorldPlayer (role);
				List<object> heroArr = (List<object>)info["hero"];
				m.A(heroArr);

				if(this.CB_Obj != null && this.CallbackFun != string.Empty)
				{
					CB_Obj.SendMessage(CallbackFun, m, SendMessageOptions.DontRequireReceiver);

				}
			} else {
				EventDispatcher<int>.Dispatch(GameEvents.WORLD_PLAYER_INFO_FAIL, r);

				if(this.CB_Obj != null && this.CallbackFun != string.Empty)
				{
					CB_Obj.SendMessage(CallbackFun, null, SendMessageOptions.DontRequireReceiver);
				}
				
				Debug.LogError("查询玩家错误:  " + r);
			}
		}
		public static void HandleWorldPlayerResponse (int r, IDictionary d, ServerRequest l)
		{
			Instance.OnWorldPlayerResponse(r, d, l);
		}

		public static void HandleWorldPlayerSilentResponse(int r, IDictionary d, ServerRequest l)
		{
			Instance.OnWorldPlayerSilentResponse(r, d, l);
		}

	}


}
