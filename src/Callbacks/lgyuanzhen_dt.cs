 /*
  * Holds the client-side state of the expedition mode. A lazily created singleton keeps the
  * summary counters and one opponent entry per stage, both parsed from server dictionaries. The
  * request methods remember a GameObject and a method name, clear the update flags and send a
  * request through other services. The response handlers later forward the result code to that
  * object by SendMessage and then clear it. Stage data has to be parsed before tiaozhan or
  * CB_tiaozhan runs, because both read the opponent stored under the current progress.
  */
 using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Callbacks
{
	public class YuanzhenManager
	{
		static YuanzhenManager _instance;
		public SyzInfo MySYZInfo=new SyzInfo();
		/// <summary>
		/// Maps a stage progress id to a chest sprite index; ParseProgressList copies it into each
		/// stage's reward info.
		/// </summary>
		public Dictionary<int,int> yuanzhenbaoxiang = new Dictionary<int, int>();
	    /// <summary>
	    /// ParseSyzInfo sets this true when it finishes and RequestSyzInfo resets it to false;
	    /// b_UpdataJindu works the same way for ParseProgressList and both request methods.
	    /// </summary>
	    public bool b_UpdataMySYZInfo;
		public bool b_UpdataJindu;
		/// <summary>
		/// Target object and method name for the pending callback. Both request methods share them,
		/// so a later request replaces the earlier target.
		/// </summary>
		private GameObject dorange;
		private string dofuntion;
		public Vector3 uirolelistplanpos;
		public bool HasIniYz;
		public YuanzhenManager()
		{

		}
		public static YuanzhenManager Ins
		{
			get {
				if (_instance == null)
				{
					_instance = new YuanzhenManager();	
				}
				return _instance;			
			}
		}
		/// <summary>
		/// The first sprite for a progress id is kept; a duplicate id is only logged and never
		/// overwrites it.
		/// </summary>
		public void AddBoxId(int ins,int sprite)
		{
			if(!yuanzhenbaoxiang.ContainsKey(ins))
			{
				yuanzhenbaoxiang.Add(ins,sprite);
			}
			else
			{
				Debug.LogError("Addyuanzhenbaoxiang  has jindu = "+ins);
			}
		}
		/// <summary>
		/// Returns -1 when no chest is registered for the progress id.
		/// </summary>
		public int GetBoxId(int ins)
		{
			int index=0;
			if(yuanzhenbaoxiang.TryGetValue(ins,out index))
			{
				return index;
			}
			return -1;
		}
		public void ParseSyzInfo(object resp)
		{
			// Reads the keys total_prog, cur_prog, can_refresh_times and opp_blood_add. PkJiacheng
			// is a percentage that ParseProgressList applies to opponent life.
			IDictionary data_ = resp as IDictionary; 
	
				 MySYZInfo.Progress=Convert.ToInt32(data_["total_prog"]);
				 MySYZInfo.NowProgress=Convert.ToInt32(data_["cur_prog"]);
				 MySYZInfo.CanRefresh=Convert.ToInt32(data_["can_refresh_times"]);
				 MySYZInfo.PkJiacheng=Convert.ToDouble(data_["opp_blood_add"]);
				 
				b_UpdataMySYZInfo=true;
		}
		public void ParseProgressList(object resp)
		{
					IDictionary data_ = resp as IDictionary; 
			List<object> list = data_["list"] as List<object>;
			for (int i = 0,max=list.Count; i < max; i++) 
			{
				IDictionary item= list[i] as IDictionary; 
				int progress_id=Convert.ToInt32(item["progressid"]);
				// Dictionary.Add throws on an existing key, so an old entry for the same stage is
				// removed first and the fresh data replaces it.
				if(MySYZInfo.pkPlayerInfoList.ContainsKey(progress_id))
				{
					MySYZInfo.pkPlayerInfoList.Remove(progress_id);
				}
					PkOpponent myHB= new PkOpponent();
					myHB.addition = Convert.ToInt32(item["addition"]);
					myHB.thispkPlayer=Equipment.ServerSyncHandlers.ParseWorldPlayer(item["worldinfo"]);
					// Stats are scaled by addition read as a percent, and life is also scaled by
					// PkJiacheng. Example: addition 150 and PkJiacheng 200 give life ×1.5×2 =
					// ×3.0, while attack and defense get ×1.5.
					myHB.thispkPlayer.player.prop.life*=(myHB.addition/100f)*((float)MySYZInfo.PkJiacheng/100f);
					myHB.thispkPlayer.player.prop.normalAttack*=(myHB.addition/100f);
					myHB.thispkPlayer.player.prop.skillAttack*=(myHB.addition/100f);
					myHB.thispkPlayer.player.prop.phyDefense*=(myHB.addition/100f);
					myHB.thispkPlayer.player.prop.magicDefense*=(myHB.addition/100f);
					IDictionary hero_idic=item["worldinfo"] as IDictionary;
					List<object> ob_home_=hero_idic["hero"] as List<object>;
					// Heroes are loaded from the raw worldinfo hero list after the player's own
					// stats were scaled, and each non-null entry in list_baby then gets the same
					// scaling.
					myHB.thispkPlayer.LoadHeroes(ob_home_);
					for(int jj=0;jj<myHB.thispkPlayer.list_baby.Count;jj++)
					{
						if(myHB.thispkPlayer.list_baby[jj]!=null)
						{
							myHB.thispkPlayer.list_baby[jj].prop.life*=(myHB.addition/100f)*((float)MySYZInfo.PkJiacheng/100f);
							myHB.thispkPlayer.list_baby[jj].prop.normalAttack*=(myHB.addition/100f);
							myHB.thispkPlayer.list_baby[jj].prop.skillAttack*=(myHB.addition/100f);
							myHB.thispkPlayer.list_baby[jj].prop.phyDefense*=(myHB.addition/100f);
							myHB.thispkPlayer.list_baby[jj].prop.magicDefense*=(myHB.addition/100f);
						}
					}
					myHB.PassReward = new PassRewardInfo();
					IDictionary rewards=item["reward"] as IDictionary;
					myHB.PassReward.Progress_id=progress_id;
					myHB.PassReward.HasReceive=Convert.ToInt32(rewards["has_receive"]);
					myHB.PassReward.baoxiangid=GetBoxId(progress_id);
					string rewardstr=Convert.ToString(rewards["str"]);
					myHB.PassReward.ThisReward=new App.Babies.RewardBundle();
					myHB.PassReward.ThisReward.init(rewardstr);
					List<object> list_trpy = item["troop"] as List<object>;
					// pkPlayerHpList is rebuilt from the troop list, with one realid and hp pair
					// per unit.
					myHB.pkPlayerHpList.Clear();
					for (int ii = 0; ii < list_trpy.Count; ii++) 
					{
						IDictionary item_trpy=list_trpy[ii] as IDictionary;
						PkTroopUnit mypk=new PkTroopUnit();
						mypk.Realid=Convert.ToInt32(item_trpy["realid"]);
						mypk.Hp=Convert.ToInt32(item_trpy["hp"]);
						myHB.pkPlayerHpList.Add(mypk);
					}
				MySYZInfo.pkPlayerInfoList.Add(progress_id,myHB);
			}
			// Set only after every stage in the list has been parsed.
			b_UpdataJindu=true;
		}
		public void tiaozhan()
		{
			tiaozhan(MySYZInfo.NowProgress);
		}
		/// <summary>
		/// Sends the stage number together with the world_uuid of the opponent stored for that
		/// stage.
		/// </summary>
		public void tiaozhan(int NowProgress_in)
		{
			PkOpponent hb= GetPkOpponent(NowProgress_in);
			Battle.ArenaCallbacks.Ins.ChallengeYuanzhen(NowProgress_in,hb.thispkPlayer.world_uuid);
		}
		public void StartBattle(List<PkTroopUnit> My_Hps,List<PkTroopUnit> Pk_Hps,int My_PowerOne,int My_PowerTwo)
		{
			Battle.ArenaCallbacks.Ins.SendBattleHps(MySYZInfo.NowProgress,My_Hps,Pk_Hps,My_PowerOne,My_PowerTwo);
		}
		/// <summary>
		/// On result 0 it marks the fight as coming from the expedition menu and switches to
		/// fightState. If MainGameLogic exists, it then sends the battle mode, the opponent and
		/// finally the battle map, so mode and opponent are set before the scene load message.
		/// </summary>
		public void CB_tiaozhan(int r,IDictionary resp,BattleModel.ServerRequest req)
		{
			if(r==0)
			{
				App.GameFlags.PlayerManager.Ins.ComeFrom = 2;
				App.GameFlags.PlayerManager.Ins.From2Menu = (int)App.Inventory.DungeonCategory.Yuanzheng;
                App.GameFlags.PlayerManager.Ins.mainState.TryChangeState("fightState");
				BattleModel.BattleInfo thistable= BattleModel.BattleMapDb.Ins.GetBattleInfo(Battle.ArenaCallbacks.Ins.YzmapID);
				GameObject mgobj=GameObject.Find("MainGameLogic");
				if(mgobj)
				{
					PkOpponent thishb= GetPkOpponent(MySYZInfo.NowProgress);
					mgobj.SendMessage("SetDuType", (int)Battle2.BattleModeKind.Yuanzheng, SendMessageOptions.DontRequireReceiver);
					mgobj.SendMessage("SetPKRole", thishb.thispkPlayer, SendMessageOptions.DontRequireReceiver);
					mgobj.SendMessage("loadBattleScene", thistable,SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		public void CB_SendHps(int r,IDictionary resp,BattleModel.ServerRequest req){}
		/// <summary>
		/// Stores the callback target, then asks for a refresh of one stage; NotifyCallback later
		/// delivers the result code.
		/// </summary>
		public void RequestProgressWithCallback(int NowProgress_in,GameObject backfuntiongo,string backfuntion)
		{
			dorange=backfuntiongo;
			dofuntion=backfuntion;
			b_UpdataJindu=false;
			Battle.ArenaCallbacks.Ins.RefreshYuanzhenProgress(NowProgress_in);
		}
		public void NotifyCallback(int r,IDictionary resp,BattleModel.ServerRequest req)
		{
			// Forwards only while the main scene is the current state and a target is stored. The
			// target is cleared after one delivery; a response that arrives outside the main scene
			// leaves it stored for a later response.
			if(App.GameFlags.PlayerManager.Ins.mainState.GetCurrentState().stateName=="mainScene"&&dorange!=null&&dofuntion!=string.Empty)
			{
				dorange.SendMessage(dofuntion, r, SendMessageOptions.DontRequireReceiver);
				dorange=null;
				dofuntion=string.Empty;
			}
		}
		
		/// <summary>
		/// Both flags are reset before the request, so they read false until the next parse sets
		/// them.
		/// </summary>
		public void RequestSyzInfo(GameObject waitForUpdata,string doMothedAfterFinish)
		{
			dorange=waitForUpdata;
			dofuntion=doMothedAfterFinish;
			b_UpdataMySYZInfo=false;
			b_UpdataJindu=false;
			BattleModel.RequestApi.RefreshExpedition();
		}
		/// <summary>
		/// Uses the same delivery rule as NotifyCallback, for the expedition refresh response.
		/// </summary>
		public void CB_s_shuaxin(int r,IDictionary resp,BattleModel.ServerRequest req)
		{		
			if(App.GameFlags.PlayerManager.Ins.mainState.GetCurrentState().stateName=="mainScene"&&dorange!=null&&dofuntion!=string.Empty)
			{

				dorange.SendMessage(dofuntion, r, SendMessageOptions.DontRequireReceiver);
				dorange=null;
				dofuntion=string.Empty;
			}
		}
		public PkOpponent GetPkOpponent(int index)
		{
			PkOpponent thisdate;

			if(MySYZInfo.pkPlayerInfoList.TryGetValue(index,out thisdate))
			{
				return thisdate;
			}
			return null;
		}
		/// <summary>
		/// HasIniYz is set as soon as the request is sent, not when a response arrives.
		/// </summary>
		public void Initialize()
		{
			HasIniYz=true;
			BattleModel.RequestApi.InitExpedition();
		}

		public static YuanzhenManager Instance { get { return Ins; } }
		// 远征结束(上报血量)的回调
		public void A(int r,IDictionary resp,BattleModel.ServerRequest req)
		{
			CB_SendHps(r,resp,req);
		}
	}
	public class SyzInfo
	{
		public int Progress;
		public int NowProgress;
		public Dictionary<int,PkOpponent> pkPlayerInfoList;
		public int CanRefresh;
		public double PkJiacheng;
		public SyzInfo()
		{
			pkPlayerInfoList=new Dictionary<int, PkOpponent>();
		}
	}
	public class PkOpponent
	{
		public Battle.WorldPlayer thispkPlayer;
		public List<PkTroopUnit> pkPlayerHpList;
		public PassRewardInfo PassReward;
		public int addition;
		public PkOpponent()
		{
			thispkPlayer=new Battle.WorldPlayer();
			pkPlayerHpList=new List<PkTroopUnit>();
			PassReward=new PassRewardInfo();
		}
	}
	public class PassRewardInfo
	{
		public int Progress_id;
		public int HasReceive;
		public int baoxiangid;
		public App.Babies.RewardBundle ThisReward;
		public PassRewardInfo()
		{
		}
	}
	public class PkTroopUnit
	{
		public int Realid;
		public double Hp;
		public PkTroopUnit()
		{
		}
	}
}
