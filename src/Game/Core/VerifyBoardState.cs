/*
 * On entry, asks ServerConfig2 for the server list before base.OnEnter runs; on exit, calls the
 * player manager before base.OnExit.
 */
using UnityEngine;
using App.GameFlags;
using App.ServerConfig;

namespace Game.Core
{
	public class VerifyBoardState : State
	{
		public VerifyBoardState (string name) : base()
		{
			this.stateName = name;
		}

		public override void OnEnter ()
		{
			InitDatabase ();
			base.OnEnter ();
		}
		public override void OnUpdate ()
		{
			//逻辑的更新Tick

			base.OnUpdate ();
		}
		public void InitDatabase()
		{
			ServerConfig2.Ins.RequestServerList();
		}
		public void VerifyDatabase()
		{
			// Finds the MainGameLogic object and adds an lgVerifyDB component if it has none. It
			// then starts a database check with "firstBoardState" as the next state; if the object
			// is missing, nothing happens.
			string url = ServerConfig2.Ins.DB_URL;
			string nextState = "firstBoardState";
			
			GameObject gameObj = GameObject.Find("MainGameLogic");
			if ( gameObj != null )
			{
				lgVerifyDB verifyDB = gameObj.GetComponent<lgVerifyDB>();
				if(verifyDB == null )
				{
					verifyDB = gameObj.AddComponent<lgVerifyDB>();
				}
				verifyDB.StartVerifyDB( url, nextState );
			}
		}
		//从该状态退出
		public override void OnExit ()
		{
			PlayerManager.Ins.B();
			base.OnExit ();
		}
	}
}
