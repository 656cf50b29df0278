/*
 * Battle-end conditions are lazily created singletons that subscribe to MessageDispatcher messages
 * when activated. On their trigger they report the outcome and id given to Activate through
 * lgByUseBattleScene.inst.ConditionFinishCallBack, then unsubscribe and reset to DrawCondition and
 * id -1. KillCountCondition counts kills of one id down before it reports, and LordDeathCondition
 * watches two ids and calls ZhuchengDie or MosterZhuchengDie instead. AiObjectSpawner clones a
 * prefab loaded from Resources into named objects under one root and finds their lgRoleAIMag by
 * name. MapEventManager turns BattleSceneEvent data into MapEventCheck entries, passes role events
 * on to them, and memoizes string parsing and splitting.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Battle2;
namespace AiOrders
{
	/// <summary>
	/// Singleton that reports as soon as msg_FriendAllDown arrives; the outcome starts as
	/// LoseCondition, but Activate overwrites it.
	/// </summary>
	public class FriendAllDownCondition : ConditionLogic
	{
		/// <summary>
		/// Created on the first read of Instance, not by the static constructor.
		/// </summary>
		private static FriendAllDownCondition instance;
		/// <summary>
		/// Stops a second Activate from subscribing twice; Deactivate clears it, so a later
		/// Activate subscribes again.
		/// </summary>
		public bool HasRegister = false;
		public int ThisId;
		public FailureCondition ThisCondition = FailureCondition.FriendAllDie;
		/// <summary>
		/// Message kinds subscribed and unsubscribed as one set; OnMessage needs a case for each
		/// kind listed here.
		/// </summary>
		public GameMessageKind[] ThisMessage = new GameMessageKind[]{
			GameMessageKind.msg_FriendAllDown
		};
		public OutcomeKind ThisIsWinCondition = OutcomeKind.LoseCondition;
		private FriendAllDownCondition()
		{
			
		}
		static FriendAllDownCondition()
		{
		}
		public static FriendAllDownCondition Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new FriendAllDownCondition();
				}
				return instance;
			}
		}
		
		public override void Initialize()
		{
		}
		
		/// <summary>
		/// Id and outcome are stored on every call, even when already registered, so a second call
		/// retargets the live subscription. Example: Activate(WinCondition, 3) then
		/// Activate(LoseCondition, 5) leaves one subscription that reports LoseCondition with id 5.
		/// </summary>
		public void Activate(OutcomeKind outcome, int id)
		{
			
			ThisId = id;
			ThisIsWinCondition = outcome;
			//注册消息
			if(!HasRegister)
			{
				for(int i=0;i<ThisMessage.Length;i++)
				{
					// Subscribes the static instance, which is the same object as this when it was
					// obtained through Instance.
					MessageDispatcher.Instance.Subscribe(ThisMessage[i], instance);
				}
				HasRegister = true;
			}
		}
		
		/// <summary>
		/// The outcome and id are read before Deactivate resets them; swapping the two calls would
		/// report DrawCondition and -1.
		/// </summary>
		public override void Complete()
		{
			lgByUseBattleScene.inst.ConditionFinishCallBack(this.ThisIsWinCondition, this.ThisId);
			Deactivate();
		}
		
		/// <summary>
		/// Returns the singleton to idle: unsubscribed, id -1 and DrawCondition, ready for the next
		/// Activate.
		/// </summary>
		public override void Deactivate()
		{
			HasRegister = false;
			for(int i=0;i<ThisMessage.Length;i++)
			{
				MessageDispatcher.Instance.Unsubscribe(ThisMessage[i], instance);
			}
			ThisId = -1;
			ThisIsWinCondition = OutcomeKind.DrawCondition;//initial
		}
		
		/// <summary>
		/// Message kinds without a case are ignored.
		/// </summary>
		public override void OnMessage(MessageData_ message)
		{
			switch(message.ThisMessage)
			{
			case(GameMessageKind.msg_FriendAllDown):
				Complete();
				break;
			}
		}
		
		~FriendAllDownCondition()
		{
		}
	}
	/// <summary>
	/// Same lifecycle as FriendAllDownCondition, triggered by msg_HeroDeath and starting as
	/// LoseCondition.
	/// </summary>
	public class HeroDeathCondition : ConditionLogic
	{
		private static HeroDeathCondition instance;
		public bool HasRegister = false;
		public int ThisId;
		public FailureCondition ThisCondition = FailureCondition.HeroDeath;
		public GameMessageKind[] ThisMessage = new GameMessageKind[]{
			GameMessageKind.msg_HeroDeath
		};
		public OutcomeKind ThisIsWinCondition = OutcomeKind.LoseCondition;
		private HeroDeathCondition()
		{
			
		}
		static HeroDeathCondition()
		{
		}
		public static HeroDeathCondition Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new HeroDeathCondition();
				}
				return instance;
			}
		}
		
		public override void Initialize()
		{
		}
		
		public void Activate(OutcomeKind outcome, int id)
		{
			
			ThisId = id;
			ThisIsWinCondition = outcome;
			//注册消息
			if(!HasRegister)
			{
				for(int i=0;i<ThisMessage.Length;i++)
				{
					MessageDispatcher.Instance.Subscribe(ThisMessage[i], instance);
				}
				HasRegister = true;
			}
		}
		
		public override void Complete()
		{
			lgByUseBattleScene.inst.ConditionFinishCallBack(this.ThisIsWinCondition, this.ThisId);
			Deactivate();
		}
		
		public override void Deactivate()
		{
			HasRegister = false;
			for(int i=0;i<ThisMessage.Length;i++)
			{
				MessageDispatcher.Instance.Unsubscribe(ThisMessage[i], instance);
			}
			ThisId = -1;
			ThisIsWinCondition = OutcomeKind.DrawCondition;//initial
		}
		
		public override void OnMessage(MessageData_ message)
		{
			switch(message.ThisMessage)
			{
			case(GameMessageKind.msg_HeroDeath):
				Complete();
				break;
			}
		}
		
		~HeroDeathCondition()
		{
		}
	}
	/// <summary>
	/// Counts kills of one target id and reports only when the remaining count reaches zero; here
	/// CountKill does the reporting and Complete does nothing.
	/// </summary>
	public class KillCountCondition : ConditionLogic
	{
		private static KillCountCondition instance;
		public bool HasRegister = false;
		public int ThisId;
		public BattleEndCondition ThisCondition = BattleEndCondition.KillSomeOne;
		public GameMessageKind[] ThisMessage = new GameMessageKind[]{
			GameMessageKind.msg_SomeOneBeKilled
		};
		public OutcomeKind ThisIsWinCondition = OutcomeKind.WinCondition;
		/// <summary>
		/// Compared against the killed id that the message carries in f_data.
		/// </summary>
		public int thisKillId;
		/// <summary>
		/// Kills still needed, decremented once per matching kill.
		/// </summary>
		public int thisKillNum;
		private KillCountCondition()
		{
			
		}
		static KillCountCondition()
		{
		}
		public static KillCountCondition Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new KillCountCondition();
				}
				return instance;
			}
		}
		
		public override void Initialize()
		{
		}
		
		/// <summary>
		/// Sets the target and the count on every call, so reactivating restarts the count even
		/// while subscribed.
		/// </summary>
		public void Activate(OutcomeKind outcome, int id, int killId, int killNum)
		{			
			ThisId = id;
			thisKillId = killId;
			thisKillNum = killNum;
			ThisIsWinCondition = outcome;
			//注册消息
			if(!HasRegister)
			{
				for(int i=0;i<ThisMessage.Length;i++)
				{
					MessageDispatcher.Instance.Subscribe(ThisMessage[i], instance);
				}
				HasRegister = true;
			}
			
		}
		
		public override void Complete()
		{
		}
		
		/// <summary>
		/// The cast truncates the float id before comparing, so 12.0 matches id 12. Example: with
		/// killNum 3, the third matching kill takes the count to 0 and reports. Because the check
		/// follows the decrement, a killNum of 0 or less still waits for one matching kill.
		/// </summary>
		public void CountKill(float target)
		{

			if(thisKillId == (int)target)
			{
				thisKillNum--;
				if(thisKillNum <= 0)
				{
					lgByUseBattleScene.inst.ConditionFinishCallBack(this.ThisIsWinCondition, this.ThisId);
					Deactivate();
				}
			}
		}
		
		public override void Deactivate()
		{
			HasRegister = false;
			for(int i=0;i<ThisMessage.Length;i++)
			{
				MessageDispatcher.Instance.Unsubscribe(ThisMessage[i], instance);
			}
			ThisId = -1;
			ThisIsWinCondition = OutcomeKind.DrawCondition;//initial
			thisKillId = -1;
			thisKillNum = -1;
		}
		
		public override void OnMessage(MessageData_ message)
		{
			switch(message.ThisMessage)
			{
			case(GameMessageKind.msg_SomeOneBeKilled):
				CountKill(message.f_data);
				break;
			}
		}
		
		~KillCountCondition()
		{
		}
	}
	/// <summary>
	/// Reports on msg_SceneLimTimeOut and starts as LoseCondition.
	/// </summary>
	public class TimeLimitCondition : ConditionLogic
	{
		private static TimeLimitCondition instance;
		public bool HasRegister = false;
		public int ThisId;
		public FailureCondition ThisCondition = FailureCondition.LimitTime;
		public GameMessageKind[] ThisMessage = new GameMessageKind[]{
			GameMessageKind.msg_SceneLimTimeOut
		};
		public OutcomeKind ThisIsWinCondition = OutcomeKind.LoseCondition;
		private TimeLimitCondition()
		{
			
		}
		static TimeLimitCondition()
		{
		}
		public static TimeLimitCondition Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new TimeLimitCondition();
				}
				return instance;
			}
		}
		
		public override void Initialize()
		{
		}
		
		public void Activate(OutcomeKind outcome, int id)
		{
			
			ThisId = id;
			ThisIsWinCondition = outcome;
			//注册消息
			if(!HasRegister)
			{
				for(int i=0;i<ThisMessage.Length;i++)
				{
					MessageDispatcher.Instance.Subscribe(ThisMessage[i], instance);
				}
				HasRegister = true;
			}
		}
		
		/// <summary>
		/// Only as a losing condition does it set TimeEnd to 1, and it does so before the callback,
		/// so the flag is already set while the callback runs; as a win condition TimeEnd is left
		/// as it was.
		/// </summary>
		public override void Complete()
		{
			if(ThisIsWinCondition == OutcomeKind.LoseCondition)
			{
				lgByUseBattleScene.inst.TimeEnd = 1;
			}
			lgByUseBattleScene.inst.ConditionFinishCallBack(this.ThisIsWinCondition, this.ThisId);
			Deactivate();
		}
		
		public override void Deactivate()
		{
			HasRegister = false;
			for(int i=0;i<ThisMessage.Length;i++)
			{
				MessageDispatcher.Instance.Unsubscribe(ThisMessage[i], instance);
			}
			ThisId = -1;
			ThisIsWinCondition = OutcomeKind.DrawCondition;//initial
		}
		
		public override void OnMessage(MessageData_ message)
		{
			switch(message.ThisMessage)
			{
			case(GameMessageKind.msg_SceneLimTimeOut):
				Complete();
				break;
			}
		}
		
		~TimeLimitCondition()
		{
		}
	}
	/// <summary>
	/// Reports on msg_EnemyAllDown and starts as WinCondition.
	/// </summary>
	public class EnemyAllDownCondition : ConditionLogic
	{
		private static EnemyAllDownCondition instance;
		public bool HasRegister = false;
		public int ThisId;
		public BattleEndCondition ThisCondition = BattleEndCondition.NOEnemy;
		public GameMessageKind[] ThisMessage = new GameMessageKind[]{
			GameMessageKind.msg_EnemyAllDown
		};
		public OutcomeKind ThisIsWinCondition = OutcomeKind.WinCondition;
		private EnemyAllDownCondition()
		{
			
		}
		static EnemyAllDownCondition()
		{
		}
		public static EnemyAllDownCondition Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new EnemyAllDownCondition();
				}
				return instance;
			}
		}
		
		public override void Initialize()
		{
		}
		
		public void Activate(OutcomeKind outcome, int id)
		{
			
			ThisId = id;
			ThisIsWinCondition = outcome;
			//注册消息
			if(!HasRegister)
			{
				for(int i=0;i<ThisMessage.Length;i++)
				{
					MessageDispatcher.Instance.Subscribe(ThisMessage[i], instance);
				}
				HasRegister = true;
			}
		}
		
		public override void Complete()
		{
			lgByUseBattleScene.inst.ConditionFinishCallBack(this.ThisIsWinCondition, this.ThisId);
			Deactivate();
		}
		
		public override void Deactivate()
		{
			HasRegister = false;
			for(int i=0;i<ThisMessage.Length;i++)
			{
				MessageDispatcher.Instance.Unsubscribe(ThisMessage[i], instance);
			}
			ThisId = -1;
			ThisIsWinCondition = OutcomeKind.DrawCondition;//initial
		}
		
		public override void OnMessage(MessageData_ message)
		{
			switch(message.ThisMessage)
			{
			case(GameMessageKind.msg_EnemyAllDown):
				Complete();
				break;
			}
		}
		
		~EnemyAllDownCondition()
		{
		}
	}
	/// <summary>
	/// Reports on msg_UntilTimeOut and starts as WinCondition.
	/// </summary>
	public class UntilTimeOutCondition : ConditionLogic
	{
		private static UntilTimeOutCondition instance;
		public bool HasRegister = false;
		public int ThisId;
		public FailureCondition ThisCondition = FailureCondition.LimitTime;
		public GameMessageKind[] ThisMessage = new GameMessageKind[]{
			GameMessageKind.msg_UntilTimeOut
		};
		public OutcomeKind ThisIsWinCondition = OutcomeKind.WinCondition;
		private UntilTimeOutCondition()
		{
			
		}
		static UntilTimeOutCondition()
		{
		}
		public static UntilTimeOutCondition Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new UntilTimeOutCondition();
				}
				return instance;
			}
		}
		
		public override void Initialize()
		{
		}
		
		public void Activate(OutcomeKind outcome, int id)
		{
			
			ThisId = id;
			ThisIsWinCondition = outcome;
			//注册消息
			if(!HasRegister)
			{
				for(int i=0;i<ThisMessage.Length;i++)
				{
					MessageDispatcher.Instance.Subscribe(ThisMessage[i], instance);
				}
				HasRegister = true;
			}
		}
		
		public override void Complete()
		{
			lgByUseBattleScene.inst.ConditionFinishCallBack(this.ThisIsWinCondition, this.ThisId);
			Deactivate();
		}
		
		public override void Deactivate()
		{
			HasRegister = false;
			for(int i=0;i<ThisMessage.Length;i++)
			{
				MessageDispatcher.Instance.Unsubscribe(ThisMessage[i], instance);
			}
			ThisId = -1;
			ThisIsWinCondition = OutcomeKind.DrawCondition;//initial
		}
		
		public override void OnMessage(MessageData_ message)
		{
			switch(message.ThisMessage)
			{
			case(GameMessageKind.msg_UntilTimeOut):
				Complete();
				break;
			}
		}
		
		~UntilTimeOutCondition()
		{
		}
	}
	/// <summary>
	/// Watches two ids at once through msg_SomeOneBeKilled, one stored by a LoseCondition
	/// activation and one by any other outcome. Whichever dies first calls its scene method and
	/// deactivates, which clears both ids.
	/// </summary>
	public class LordDeathCondition : ConditionLogic
	{
		private static LordDeathCondition instance;
		public bool HasRegister = false;
		public GameMessageKind[] ThisMessage = new GameMessageKind[]{
			GameMessageKind.msg_SomeOneBeKilled
		};
		public int ThisZhuchengId = -1;
		public int ThisMosterZhuchengId = -1;
	
		public LordDeathCondition()
		{
			
		}
		static LordDeathCondition()
		{
		}
		public static LordDeathCondition Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new LordDeathCondition();
				}
				return instance;
			}
		}
		
		/// <summary>
		/// The outcome picks the slot: LoseCondition fills ThisZhuchengId, while WinCondition or
		/// DrawCondition fills ThisMosterZhuchengId. Two calls with different outcomes arm both ids
		/// while subscribing only once.
		/// </summary>
		public void Activate(OutcomeKind outcome, int id)
		{
			if(outcome == OutcomeKind.LoseCondition)
			{
				ThisZhuchengId = id;
			}
			else
			{
				ThisMosterZhuchengId = id;
			}

			//注册消息
			if(!HasRegister)
			{
				for(int i=0;i<ThisMessage.Length;i++)
				{
					MessageDispatcher.Instance.Subscribe(ThisMessage[i], instance);
				}
				HasRegister = true;
			}
		}
		
		public override void Complete()
		{
		}
		
		/// <summary>
		/// ThisZhuchengId is checked first, so when both slots hold the same id only ZhuchengDie
		/// runs. Because Deactivate clears both ids, the other id stops being watched once one of
		/// them dies.
		/// </summary>
		public void OnDeath(int target)
		{
			if(this.ThisZhuchengId == target)
			{
				lgByUseBattleScene.inst.ZhuchengDie();
				Deactivate();
			}
			else if(this.ThisMosterZhuchengId == target)
			{
				lgByUseBattleScene.inst.MosterZhuchengDie();
				Deactivate();
			}
		}
		
		public override void Deactivate()
		{
			HasRegister = false;
			for(int i=0;i<ThisMessage.Length;i++)
			{
				MessageDispatcher.Instance.Unsubscribe(ThisMessage[i], instance);
			}
			ThisZhuchengId = -1;
			ThisMosterZhuchengId = -1;
		}
		
		public override void OnMessage(MessageData_ message)
		{
			switch(message.ThisMessage)
			{
			case(GameMessageKind.msg_SomeOneBeKilled):
				// f_data carries the killed id as a float, and the cast truncates it.
				OnDeath( (int)message.f_data);
				break;
			}
		}
	}
	/// <summary>
	/// Creates named clones of a Resources prefab, parents them under one root object, and tracks
	/// them for lookup and cleanup.
	/// </summary>
	public class AiObjectSpawner
	{
		public List<GameObject> AiObjList = new List<GameObject>();
		public GameObject NullObj;
		public GameObject AiObjRoot;
		string resourceFolder = "UI/";
		string nullObjName    = "NullAiObj";
		public AiObjectSpawner()
		{

		}
		/// <summary>
		/// The prefab is loaded once and kept in NullObj, and the root is itself a clone of that
		/// prefab, made on the first successful spawn. If loading fails, null is added to AiObjList
		/// and returned, so callers must check the result.
		/// </summary>
		public GameObject Spawn(string name)
		{
			GameObject aiObj = null;
			if(NullObj == null)
			{
				NullObj = Resources.Load(resourceFolder + nullObjName, typeof(GameObject)) as GameObject;
			}
			if(NullObj != null)
			{
				aiObj = GameObject.Instantiate(NullObj,Vector3.zero, Quaternion.identity) as GameObject;
				if(AiObjRoot == null)
				{
					AiObjRoot = GameObject.Instantiate(NullObj,Vector3.zero, Quaternion.identity) as GameObject;
					AiObjRoot.name = "AiObjRoot";
				}
				aiObj.name = name;
				aiObj.transform.parent = AiObjRoot.transform;
			}
			AiObjList.Add(aiObj);
			return aiObj;
		}
		
		/// <summary>
		/// Null entries are skipped because destroyed Unity objects compare equal to null. Destroy
		/// takes effect later in the frame, so each object is deactivated and detached first to
		/// leave play at once. The root and the cached prefab are kept.
		/// </summary>
		public void ClearAll()
		{
			for(int i=0; i<AiObjList.Count; i++)//deleteByHand   在我的AIOBJLIST里有可能还留有null对象
			{
				if(AiObjList[i]==null)
					continue;
				AiObjList[i].SetActive(false);
				AiObjList[i].transform.parent = null;
				GameObject.Destroy(AiObjList[i],0);
			}
			AiObjList.Clear();
		}
		
		/// <summary>
		/// Returns the lgRoleAIMag of the first object with that name, or null when no name matches
		/// or the match lacks the component; with duplicate names, the earliest spawned wins.
		/// </summary>
		public lgRoleAIMag Find(string name)
		{
			lgRoleAIMag target = null;
			for(int i=0; i<AiObjList.Count; i++)
			{
				if(AiObjList[i] != null
				   && AiObjList[i].name == name)
				{
					target = AiObjList[i].GetComponent<lgRoleAIMag>();
					break;
				}
			}
			return target;
		}
	}
	/// <summary>
	/// Holds the event data, the live checks built from it, and caches of parsed numbers and split
	/// strings.
	/// </summary>
	public class MapEventManager
	{
		/// <summary>
		/// Never assigned in this class, so it keeps its default of 0, and AddChecksById skips ids
		/// of 0 or less.
		/// </summary>
		int minEventId;
		public List<BattleSceneEvent> MyMapEvedata = new List<BattleSceneEvent>();
		public List<MapEventCheck> MyCheckEve = new List<MapEventCheck>();
		public GameObject playerTarget;
		Dictionary<string, float> floatCache = new Dictionary<string, float>(0);
		Dictionary<string, int> intCache = new Dictionary<string, int>(0);
		List<tempstruct_> splitCache = new List<tempstruct_>(0);
		float parsedFloat;
		int parsedInt;
		string[] splitResult;
		tempstruct_ splitEntry = new tempstruct_();
		public MapEventManager()
		{
			
		}
		/// <summary>
		/// Clears the lists in place; since SetMapEventData keeps the caller's list by reference,
		/// that list is emptied too.
		/// </summary>
		public void Reset()
		{
			
			if(MyMapEvedata != null)
			{
				MyMapEvedata.Clear();
			}
			if(MyCheckEve != null)
			{
				MyCheckEve.Clear();
			}
			floatCache.Clear();
			intCache.Clear();
			splitCache.Clear();
			
		}
		
		/// <summary>
		/// Polls every check in list order and calls B only on those whose a returns true.
		/// </summary>
		public void UpdateChecks()
		{
			
			for(int i=0;i<MyCheckEve.Count;i++)
			{
				if(MyCheckEve[i].a())
				{
					MyCheckEve[i].B();
				}
			}
		}
		
		/// <summary>
		/// Renumbers inListId so each check again equals its index. Example: removing index 1 from
		/// four checks moves the old 2 and 3 to 1 and 2.
		/// </summary>
		public void RemoveCheckAt(int target)
		{
			MyCheckEve.RemoveAt(target);
			for(int i=0;i<MyCheckEve.Count;i++)
			{
				MyCheckEve[i].inListId = i;
			}
		}
		
		/// <summary>
		/// j advances only when nothing is removed, because Remove shifts the next item into slot
		/// j; this way every check with a matching id gets b called and is removed. Renumbering
		/// happens once, after all removals.
		/// </summary>
		public void RemoveChecksById(List<int> target)
		{
			for(int i=0;i<target.Count;i++)
			{
				for(int j=0;j<MyCheckEve.Count;)
				{
					if(MyCheckEve[j].id == target[i])
					{
						MyCheckEve[j].b();
						MyCheckEve.Remove(MyCheckEve[j]);
					}
					else
					{
						j++;
					}
				}
			}
			for(int i=0;i<MyCheckEve.Count;i++)
			{
				MyCheckEve[i].inListId = i;
			}
		}
		
		/// <summary>
		/// Builds one MapEventCheck per matching data entry, so duplicate ids in the data or in
		/// target give several checks. Each check is added to MyCheckEve before its A() call runs.
		/// </summary>
		public void AddChecksById(List<int> target)
		{
			for(int i=0;i<target.Count;i++)
			{
				if(target[i] <= minEventId)
				{
					continue;
				}
				for(int j=0;j<MyMapEvedata.Count;j++)
				{
					BattleSceneEvent tempEve = MyMapEvedata[j];
					if(tempEve.id == target[i])
					{
						MapEventCheck tempCheckEve = new MapEventCheck();
						tempCheckEve.MyMag = this;
						tempCheckEve.id	= MyMapEvedata[j].id;
						
						tempCheckEve.A(MyMapEvedata[j].check);
						
						tempCheckEve.a(MyMapEvedata[j].dosome);
						
						// del is true only when the event's del field is 0.
						tempCheckEve.del = (MyMapEvedata[j].del == 0);
						
						MyCheckEve.Add(tempCheckEve);
						
						tempCheckEve.A();
					}
				}
			
			}
		}
		/// <summary>
		/// Keeps the caller's list itself, not a copy.
		/// </summary>
		public void SetMapEventData(List<BattleSceneEvent> target)
		{
			MyMapEvedata = target;
		}
		
		/// <summary>
		/// Passes the unit and position on to every current check.
		/// </summary>
		public void OnRoleMove(lgRoleAIMag unit, Vector3 pos)
		{
			for(int i=0;i<MyCheckEve.Count;i++)
			{
				MyCheckEve[i].A(unit, pos);
			}
		}
		
		public void OnRoleChanged(lgRoleAIMag unit)
		{
			for(int i=0;i<MyCheckEve.Count;i++)
			{
				MyCheckEve[i].A(unit);
			}
		}
		
		/// <summary>
		/// A pending player target goes to the unit from GameDirector.inst.a() through
		/// chooseTarget, and is then cleared so it applies once; the scene is unpaused in either
		/// case.
		/// </summary>
		public void ResumeBattle()
		{
			if(playerTarget != null)
			{
				lgRoleAIMag unit = GameDirector.inst.a();
				unit.MyLogic.chooseTarget(playerTarget);
				
				playerTarget = null;
			}
			lgByUseBattleScene.inst.PauseBattleSceneLogic(false);
		}
		
		/// <summary>
		/// Parses with the invariant culture, so "1.5" gives 1.5 whatever the device locale. Each
		/// distinct string is parsed once, and later calls read the cache. A malformed string
		/// throws and is not cached.
		/// </summary>
		public float ParseFloatCached(string target)
		{
			parsedFloat =0;
			if(!floatCache.TryGetValue(target, out parsedFloat))
			{
				parsedFloat = float.Parse(target, System.Globalization.CultureInfo.InvariantCulture);
				floatCache.Add(target, parsedFloat);
			}
			return parsedFloat;
		}
		
		/// <summary>
		/// Unlike the float version, this parses with the current culture; caching and throwing
		/// behave the same way.
		/// </summary>
		public int ParseIntCached(string target)
		{
			parsedInt = 0;
			if(!intCache.TryGetValue(target, out parsedInt))
			{
				parsedInt = int.Parse(target);
				intCache.Add(target, parsedInt);
			}
			return parsedInt;
		}
		
		/// <summary>
		/// Searches earlier results linearly by string and separator. The cached array itself is
		/// returned, so changing it changes later results. Example: ("1,2", ',') is split once into
		/// {"1","2"}, and later calls return that same array.
		/// </summary>
		public string[] SplitCached(string target, char separator)
		{
			splitResult = null;
			for(int i=0;i<splitCache.Count;i++)
			{
				if(splitCache[i].str == target
				   && splitCache[i].fenge == separator)
				{
					splitResult = splitCache[i].strList;
					break;
				}
			}
			if(splitResult == null)
			{
				//not found, so create
				
				splitEntry.str		= target;
				splitEntry.fenge	= separator;
				splitEntry.strList	= target.Split(new char[]{separator});
				
				splitCache.Add(splitEntry);
				
				splitResult = splitEntry.strList;
			}
			return splitResult;
		}
	}
}
