/*
 * Singleton chat client over a Pomelo connection. TryAskGate throttles reconnects and runs
 * resetChatConn on a new thread, which connects to the gate server and asks it for a connector.
 * OnQuery then replaces the client with one pointing at the returned host and port and enters the
 * world channel. OnEnter_world subscribes to "onChat" and joins the union channel if a join was
 * queued. Progress is tracked in the integer states speakState, world_state and union_state, which
 * SendMessage checks before sending. Incoming messages are parsed under a lock and kept in a queue
 * of at most max_len entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using SimpleJson;
using App.ServerConfig;
using App.GameFlags;
using BattleModel;
using Equipment;
using Events;

namespace Game.Core
{
	public class ChatService : GameModule
	{
		/// <summary>
		/// Created lazily on first access; the getter takes no lock.
		/// </summary>
		static ChatService _ins = null;

		public static ChatService Ins
		{
			get 
			{
				if( _ins == null )
				{
					 _ins = new  ChatService();
				}
				return _ins;
			}
		}

		/// <summary>
		/// Set to 5 once OnQuery has sent the world enter request and to 0 by ResetStates;
		/// SendMessage and JoinUnionChat need 5.
		/// </summary>
		public volatile int speakState;
		/// <summary>
		/// 1 while entering world chat, 2 after OnEnter_world succeeds, 0 after a reset.
		/// </summary>
		public volatile int world_state;
		/// <summary>
		/// 2 after OnEnter_union, back to 0 in LeaveUnionChat and ResetStates; sending to the union
		/// channel needs 2.
		/// </summary>
		public volatile int union_state;

		public PomeloClient pomelo;
		public Dictionary<int, Queue<string> > dic_records = new Dictionary<int, Queue<string>>();
		/// <summary>
		/// Set each time a message is added to history; in this class only Reset clears it.
		/// </summary>
		public volatile bool have_speak;

		/// <summary>
		/// Oldest messages are dropped so the queue holds at most max_len after each add; with
		/// max_len 20, the 21st message evicts the first.
		/// </summary>
		public Queue<ChatMessage> list_msg = new Queue<ChatMessage>();
		public int max_len = 20;	//消息保存最大数量

		public volatile int talk_id;                //气泡说话id

		public string speakUrl = string.Empty;		//聊天节点地址

		public bool is_init;

		/// <summary>
		/// Guards incoming message handling in onChat.
		/// </summary>
		public object privateObjectLock = new object();

		/// <summary>
		/// Compared with each incoming room id to label the message as world, union or other.
		/// </summary>
		public string world_channel_id  = string.Empty;
		public string union_channel_id  = string.Empty;

		/// <summary>
		/// Set when JoinUnionChat runs before speakState is 5; OnEnter_world then sends the union
		/// join itself.
		/// </summary>
		public bool is_union_wait_speak;

		public volatile int re_login_times;             //重连次数

		/// <summary>
		/// Time of the last gate request, in Time.realtimeSinceStartup seconds, for the ten-second
		/// throttle in TryAskGate.
		/// </summary>
		public float last_ask_gate_time;                //请求服务器地址时间

		/// <summary>
		/// Set once world chat is entered, and while true TryAskGate does nothing; Restart and
		/// Reset clear it.
		/// </summary>
		public volatile bool is_first_enter_world;      //初始进入世界聊天

		public ChatService()
		{

		}

		/// <summary>
		/// The finalizer zeroes the states and closes any open client.
		/// </summary>
		~ChatService() 
		{
			ResetStates();
		}

		/// <summary>
		/// Clears the flags, the message history and the records, then drops the connection through
		/// ResetStates.
		/// </summary>
		public override void Reset() 
		{
			is_first_enter_world = false;

			is_init = false;
			have_speak = false;
			is_union_wait_speak = false;
			talk_id = 0;
			dic_records.Clear();
			list_msg.Clear();
			ResetStates();
		}

		public override void Initialize()
		{
		}
			
		/// <summary>
		/// Zeroes all three states and closes the client, so every send is refused until a new
		/// connection reaches state 5.
		/// </summary>
		public void ResetStates()
		{
			SetSpeakState( 0 );
			SetWorldState( 0 );
			SetUnionState( 0 );
			closePomelo();
		}

		public void SetSpeakState(int _state)
		{
			speakState = _state;
		}

		public void SetWorldState(int _state)
		{
			world_state = _state;
		}
		public void SetUnionState( int state )
		{
			union_state = state;
		}
		private void closePomelo()
		{
			if( pomelo != null )
			{
				pomelo.A();
				pomelo = null;
			}
		}
		
		//连接聊天服务器
		public void OnQuery( JsonObject result )
		{
			// Only a 200 code goes on; any other reply leaves the gate client and the states as
			// they are.
			if( System.Convert.ToInt32(result["code"]) == 200 )
			{
				Debug.LogError( "OnQuery" + result );
				//重置聊天服务器
				// **************************  清理与聊天服务器的连接 *********************
				pomelo.a( SocketOpened_gate, SocketConnectionClosed_gate, SocketError_gate );
				// The gate client is closed before the connector client replaces it, so only the
				// connector stays referenced.
				pomelo.A();
				string _host = (string)result["host"];
				int _port = System.Convert.ToInt32(result["port"]);
				// The connector address is host and port joined by a colon; host "h" with port
				// 3010 gives "h:3010".
				string _speakUrl = _host + ":" + _port.ToString();
				speakUrl = _speakUrl;
				pomelo = new PomeloClient(_speakUrl);
				pomelo.init();
				//登录世界聊天
				pomelo.A( SocketOpened_world, SocketConnectionClosed_world, SocketError_world );
				JsonObject _request = new JsonObject();
				_request[ "username" ] = PlayerManager.Ins.theMe.world_id.ToString();
				_request[ "rid" ] = ServerManager.Ins.B().id.ToString();
				_request[ "token" ] = PlayerManager.Ins.AccInfo.token;
				// Enters with the player's world id, the current server id and the account token;
				// OnEnter_world handles the reply.
				pomelo.A("connector.entryHandler.enter", _request, OnEnter_world);

				// Set right after the request is sent, before any reply; world sends still need
				// world_state 2.
				SetSpeakState( 5 );
				SetWorldState( 1 );
			}
		}
		
		public void OnEnter_world( JsonObject result )
		{
			if( System.Convert.ToInt32(result["code"]) == 200 )
			{
				// Stops further TryAskGate reconnects.
				is_first_enter_world = true;
				SetWorldState( 2 );

				Debug.LogError( "OnEnter_world" + result );

				pomelo.A( "onChat", onChat );

				// World messages carry the server id as their room id.
				world_channel_id = ServerManager.Ins.B().id.ToString();		//区分玩家环境

				// A union join queued by JoinUnionChat before the connection was ready is sent
				// here.
				if( is_union_wait_speak == true )
				{
					JsonObject _request = new JsonObject();
					_request[ "username" ] = PlayerManager.Ins.theMe.world_id.ToString();
					_request[ "rid" ] = ServerManager.Ins.B().id.ToString();
					_request[ "unionId" ] = UnionManager.Instance.theUinion.union.Id.ToString();
					pomelo.A( "connector.entryHandler.enterUnion", _request, OnEnter_union );
					Debug.LogError( "请求加入工会聊天" );
				}
			}
			else
			{
				Debug.LogError( "登陆世界聊天失败" );
			}
		}
		
		public void OnEnter_union( JsonObject result )
		{
			SetUnionState( 2 );
			// Union room ids are server id, underscore and union id, the same form SendMessage
			// uses; server 7 with union 42 gives "7_42".
			union_channel_id = ServerManager.Ins.B().id.ToString() + "_" + UnionManager.Instance.theUinion.union.Id.ToString();
			
			Debug.LogError( "OnEnter_union" + result );
		}
		
		public void onChat(JsonObject _event)
		{
			// Runs on the client's callback. Parsing is locked and any exception is caught and
			// ignored; because add_history is the last step, a malformed message never reaches the
			// history.
			lock(privateObjectLock)
			{
				try
				{
					HandleChatMessage( _event );
				}catch{}
			}
		}

		private void resetChatConn()
		{
			// Runs on the worker thread from TryAskGate. It closes any client, connects to the
			// gate address from ServerConfig2, waits one second, then queries the gate for a
			// connector, whose reply goes to OnQuery.
			closePomelo();
			//连接
			pomelo = new PomeloClient( ServerConfig2.pomelo );

			pomelo.init ();
			pomelo.A ( SocketOpened_gate, SocketConnectionClosed_gate, SocketError_gate );
			// Blocks only the worker thread, for one second between connecting and sending the
			// gate query.
			Thread.Sleep (1000);
				
			JsonObject _params = new JsonObject ();
			_params [ "uid" ] = "1";
			pomelo.A( "gate.gateHandler.queryEntry",  _params, OnQuery );
			Debug.LogError( "gate.gateHandler.queryEntry" );

			Debug.LogError( "正在登陆聊天服务器：  " + ServerConfig2.pomelo );
		}

		public void Restart()
		{
			// Called when the world socket closes; clearing is_first_enter_world lets the next
			// TryAskGate reconnect.
			is_first_enter_world = false;
			ResetStates();
		}

		public void TryAskGate()
		{
			if( is_first_enter_world == true )
				return;
			
			// At most one reconnect per ten seconds: with the last request at 100.0 s, a call at
			// 105.0 s is ignored and one at 110.0 s starts it. The timestamp starts at 0, so no
			// reconnect starts in the first ten seconds after startup.
			float _now = Time.realtimeSinceStartup;
			if( _now - last_ask_gate_time >= 10 )
			{
				last_ask_gate_time = _now;

				// States are reset on the calling thread before the worker starts, so sends fail
				// while the reconnect runs.
				ResetStates();
				Thread _webReq = new Thread(resetChatConn);
				_webReq.Start();
			}
		}

		public void JoinUnionChat()
		{
			//已经加入工会,或者世界聊天尚未加入
			if( speakState == 5 )
			{
				this.union_channel_id = ServerManager.Ins.B().id.ToString() + "_" + UnionManager.Instance.theUinion.union.Id.ToString();
				JsonObject _request = new JsonObject();
				_request[ "username" ] = PlayerManager.Ins.theMe.world_id.ToString();
				_request[ "rid" ] = ServerManager.Ins.B().id.ToString();
				_request[ "unionId" ] = UnionManager.Instance.theUinion.union.Id.ToString();
				pomelo.A( "connector.entryHandler.enterUnion", _request, OnEnter_union );
				Debug.LogError( "请求加入工会聊天" );
			}
			else
			{
				this.is_union_wait_speak = true;
			}
		}

		//离开（退出)工会
		public void LeaveUnionChat()
		{
			// Only leaves when the union channel was entered; the leave request has no callback,
			// and the state drops to 0 at once.
			if( this.union_state == 2 )
			{
				JsonObject _request = new JsonObject();
				_request[ "username" ] = PlayerManager.Ins.theMe.world_id.ToString();
				_request[ "rid" ] = ServerManager.Ins.B().id.ToString();
				_request[ "unionId" ] = UnionManager.Instance.theUinion.union.Id.ToString();
				pomelo.A( "connector.entryHandler.leaveUnion", _request, null );

				this.union_state = 0;
				Debug.LogError( "请求退出工会聊天" );
			}
		}

		
		//发送聊天请求///////////////////
		public int SendMessage(LeaderboardScope pd, string msg)
		{
			// Returns 0 after sending, -1 when the connector is not ready, -2 when world chat is
			// not entered and -3 when union chat is not entered; any other channel is sent with an
			// empty room id.
			string room_id = string.Empty;
			if( speakState != 5 )
				return -1;
			if (pd == LeaderboardScope.pd_world )
			{
				room_id = ServerManager.Ins.B().id.ToString();
				if( world_state != 2 )
					return -2;
			}
			else if (pd == LeaderboardScope.pd_gonghui )
			{
				room_id = ServerManager.Ins.B().id.ToString() + "_" + UnionManager.Instance.theUinion.union.Id.ToString();
				if( union_state != 2 )
					return -3;
			}
			
			//发送请求数据
			JsonObject _request = new JsonObject();
			_request[ "rid" ]  		= room_id;
			_request[ "content" ]  = msg;
			_request[ "nickName" ]  = PlayerManager.Ins.theMe.NickName;
			_request[ "target" ] 	= "*";
			_request[ "lvl" ]		= PlayerManager.Ins.theMe.lvl.ToString();
			_request[ "job" ]		= PlayerManager.Ins.theMe.prop.real_id.ToString();
			
			pomelo.A ( "chat.chatHandler.send", _request );

			// World messages also send a separate mail request to the game server.
			if( pd == LeaderboardScope.pd_world )
			{
				SendMailNotice();
			}

			return 0;
		}

		public void SendMailNotice()
		{
			// Sends module "mail" with action "chat" under a fresh request id; OnMailSent only
			// returns, whatever the result.
			int fcid = NetworkManager.Ins.a();
			ServerRequest fces2 = new ServerRequest();
			
			fces2.id = fcid;
			fces2.aji = "chat";
			fces2.M = "mail";
			
			fces2.A( new DataCallback( OnMailSent ) );
			NetworkManager.Ins.A (fces2);
		}
		
		public static void OnMailSent( int _result, System.Collections.IDictionary _backData, ServerRequest _request )
		{
			if( _result != 0 )
			{
				return;
			}
		}

		////////////请求聊天
		public void OnChannelMessage(LeaderboardScope _pd, string _msg, long _channelType)
		{

		}

		/// <summary>
		/// Reads nickName, msg, id, lvl and job from the event's "body" object, and the room id
		/// decides the channel. A missing body or a non-numeric level throws, which onChat catches.
		/// </summary>
		public void HandleChatMessage( JsonObject body )
		{
			ChatMessage _msgObj = new ChatMessage ();

			JsonObject _val = body [ "body" ] as JsonObject;
			_msgObj.speak_host = System.Convert.ToString( _val[ "nickName" ] );
			_msgObj.msg = System.Convert.ToString( _val [ "msg" ] );

			string room_id = System.Convert.ToString( _val [ "id" ]  );

			_msgObj.host_lvl = System.Convert.ToInt32(_val ["lvl"]) ;
			_msgObj.host_job = System.Convert.ToInt32( _val [ "job" ]  );
			
			_msgObj.Channel = getSpeakPDByRid( room_id );
			add_history( _msgObj );
		}

		/// <summary>
		/// Room ids that match neither the world nor the union channel are labelled pd_lb_normal.
		/// </summary>
		private LeaderboardScope  getSpeakPDByRid( string _room_id )
		{
			if( _room_id == world_channel_id )
			{
				return LeaderboardScope.pd_world;
			}
			else if( _room_id == union_channel_id )
			{
				return LeaderboardScope.pd_gonghui;
			}

			return LeaderboardScope.pd_lb_normal;
		}

		private void add_history( ChatMessage msg )
		{
			setMsgDataByQuene ();

			list_msg.Enqueue ( msg );
			have_speak = true;
			
			Debug.Log (msg.msg);
		}

		private void setMsgDataByQuene()
		{
			// Trims before each enqueue, so the count after adding is at most max_len.
			int _len1 = list_msg.Count;
			while ( list_msg.Count >= max_len )
			{
				list_msg.Dequeue();
			}
		}

		#region  for pomelo
		private void SocketOpened_gate(object sender, EventArgs e) {			
			Debug.LogError("================SocketOpened_gate===================");
		}
		
		private void SocketConnectionClosed_gate(object sender, EventArgs e) {			
			Debug.LogError("=================SocketConnectionClosed_gate=================");
		}
		
		private void SocketError_gate(object sender, SocketIOClient.ErrorEventArgs e) {			
			Debug.LogError("=================SocketError_gate=================");
		}
		private void SocketOpened_world(object sender, EventArgs e) {			
			Debug.LogError("================SocketOpened_world===================");
		}

		private void SocketConnectionClosed_world(object sender, EventArgs e) {			
			Debug.LogError("=================SocketConnectionClosed_world=================");
			Ins.Restart();
		}

		private void SocketError_world(object sender, SocketIOClient.ErrorEventArgs e) {			
			Debug.LogError("=================SocketError_world=================");
		}

		private void SocketOpened_union(object sender, EventArgs e) {			
			Debug.LogError("================SocketOpened_union===================");
		}
		
		private void SocketConnectionClosed_union(object sender, EventArgs e) {			
			Debug.LogError("=================SocketConnectionClosed_union=================");
		}

		private void SocketError_union(object sender, SocketIOClient.ErrorEventArgs e) {			
			Debug.LogError("=================SocketError_union=================");
		}

		#endregion
	}
}
