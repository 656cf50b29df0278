/*
 * Main in-game state. Entering it shows the index UI, sends the initial data requests and starts
 * the looping background track. The first update after each entry makes a one-time player call.
 * LoadInitialData sends a server request only for each manager not yet initialised, each with its
 * own callback, so re-entering the state does not repeat requests that already completed.
 */
using UnityEngine;
using Game.Core;
using App.GameFlags;
using App.Inventory;
using App.Babies;
using AiOrders;
using BattleModel;
using Battle;
using Events;

namespace Attributes
{
	//游戏主状态（正常游戏状态）
	public class MainMenuState : State
	{
		/// <summary>
		/// Reset on every OnEnter, so the one-time call in OnUpdate runs once per entry rather than
		/// once per object.
		/// </summary>
		bool have_enter_b ;
		public MainMenuState (string name) : base()
		{
			this.stateName = name;
		}
		public override void OnEnter ()
		{
			base.OnEnter ();

			have_enter_b = false;
			UIMgr.Ins.onIndex();
			LoadInitialData ();
			SoundMag.Ins.Play( "BG2", true, PlayTrackKind.PT_BG );
		}
		public override void OnUpdate ()
		{
			if( !have_enter_b )
			{
				have_enter_b = true;
				PlayerManager.Ins.theMe.d();
			}

			base.OnUpdate ();
		}
		//从该状态退出
		public override void OnExit() 
		{
			base.OnExit();
		}
		// 请求服务器数据
		public void LoadInitialData() 
		{

			if( !FreeTicketManager.Ins.is_init)
			{
				if( Application.platform == RuntimePlatform.Android)
				{
					// Falls back to server id 0 and an empty name when no server info is returned.
					int serverID = 0;
					ServerInfo _config = ServerManager.Ins.B();
					if( _config != null )
					{
						serverID = _config.id;
					}
					ChatSender.SDKEnterGame( serverID.ToString(), _config != null ? _config.name : string.Empty );
				}
	
				if( GameConfig.Ins.A() == SdkChannel.cs_ralvilor )
				{
					ChatSender.B( ServerManager.Ins.curServerID.ToString(), PlayerManager.Ins.theMe.NickName, PlayerManager.Ins.theMe.lvl.ToString(), PlayerManager.Ins.theMe.world_id.ToString(), string.Empty, string.Empty );
				}
	
				// The module name goes in M and the action in aji, with a fresh id from the
				// network manager; the friend and package requests below follow the same pattern.
				ServerRequest request = new ServerRequest();
				request.id = NetworkManager.Ins.a();
				request.M = "shop";
				request.aji = "init";
				request.A( new DataCallback( FreeTicketManager.c ) );
				NetworkManager.Ins.a( request );
			}
			
			if( !FriendManager.Ins.is_init )
			{
				ServerRequest request = new ServerRequest();
				request.id = NetworkManager.Ins.a();
				request.M = "friend";
				request.aji = "init";
				request.A( new DataCallback( FriendManager.a ) );
				NetworkManager.Ins.a( request );
			}

			if( !BackpackManager.Instance.is_init )
			{
				ServerRequest request = new ServerRequest();
				request.id = NetworkManager.Ins.a();
				request.M = "package";
				request.aji = "init";
				request.A( new DataCallback( BackpackManager.OnInitResult ) );
				NetworkManager.Ins.a( request );
			}
			
			if( !PlayerManager.Ins.theMe.isNetEquipInit )
			{
				RequestApi.RequestEquipInfo( string.Empty, 0 );
			}

			// Both branches call DataLoader.Ins.a(); the preloader call runs first only when the
			// loader is already initialised.
			if( DataLoader.Ins.is_init )
			{
				DataPreloader.Ins.B();
				DataLoader.Ins.a();
			}
			else
			{
				DataLoader.Ins.a();
			}

		}
	}
}
