/*
 * Builds monster waves and tower-defence waves from JSON, one role per frame inside coroutines.
 * Each wave first sets up camp relations in BattleData. Then each entry picks a map point,
 * reserves free grid cells around it and creates the roles through xdBattleSceneLeader. Each role
 * gets an lgRoleAIMag and is either placed live at once or deferred with an accumulated wait time.
 * After the last monster of a wave, every monster is linked to the wave's captain, and AI is
 * switched on for those with no wait.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using AiOrders;
using App.Effects;
using BattleModel;
using Battle2;
using App.Babies;
using Game.Core;

public class lgCreateRoleMag : MonoBehaviour
{
	#region private data
	private static lgCreateRoleMag myInst;
	/// <summary>
	/// Lazily cached; looks up the MainGameLogic object and adds this component when it is not
	/// already there.
	/// </summary>
	public static lgCreateRoleMag Instance
	{
		get
		{
			if(!myInst)
			{
				GameObject tObj = GameObject.Find("MainGameLogic");
				if(tObj)
				{
					myInst = tObj.GetComponent<lgCreateRoleMag>();
				}
				if(!myInst)
				{
					myInst = tObj.gameObject.AddComponent<lgCreateRoleMag>();
				}
			}
			return myInst;
		}
	}
	private bool b_TipShow = false;
	#endregion
	#region func MonoBehaviour
	void Update()
	{
	}
	#endregion
	#region func self
	/// <summary>
	/// The enum value is passed on as an int camp id; the overload below passes -1, and only id 4
	/// reports creation counts.
	/// </summary>
	public void CreateNewWaveMonster(string StrJson,int CreaterId,EventKind useCampId)
	{
		StartCoroutine(CreateNewWaveMonster(StrJson,CreaterId,(int)useCampId));
	}
	public void CreateNewWaveMonster(string StrJson,int CreaterId)
	{
		StartCoroutine(CreateNewWaveMonster(StrJson,CreaterId,-1));
	}
	IEnumerator CreateNewWaveMonster(string StrJson,int CreaterId,int having_CampId)
	{
		// A field, not a local, so the minimap warning below fires for only the first tipped
		// monster of this call.
		b_TipShow = false;
		WaveMonsterInfo_ WMI_temp = JsonMapper.ToObject<WaveMonsterInfo_>(StrJson);
		
		List<lgRoleAIMag> temp_RoleList = new List<lgRoleAIMag>(0);
		lgRoleAIMag tempCaptain = null;
		bool b_HaveCaptain = false;
		
		float MapIntensity = lgByUseBattleScene.inst.thisMapInfo.MapIntensity;
		// Non-positive map intensity is treated as 1; it later multiplies every monster's
		// intensity.
		if(MapIntensity <= 0)
			MapIntensity = 1;
		
		//生成敌方Camp数据
		CampRelations tempCamp = new CampRelations();
		// CampId 0 with state 1 reuses the first camp entry. Any other pair appends a new camp
		// related to camp 0, and camp 0 gets the matching reverse relation.
		if(WMI_temp.CampId == 0 && WMI_temp.CampState == 1)
		{
			tempCamp = BattleData.inst.xdCampList[0];
		}
		else
		{
			tempCamp.campId = WMI_temp.CampId;
			CampState g_gU_temp = new CampState(0,(RelationKind)WMI_temp.CampState);
			tempCamp.relativeList.Add(g_gU_temp);
			BattleData.inst.xdCampList.Add(tempCamp);
			g_gU_temp = new CampState(tempCamp.campId,(RelationKind)WMI_temp.CampState);
			BattleData.inst.xdCampList[0].relativeList.Add(g_gU_temp);
		}
		
		float NowSpawnTime = 0;
		int nowInBSId = WMI_temp.InBSId;
		for(int i= 0;i<WMI_temp.MonsterList.Count;i++)
		{
			MonsterInfo_ tempMI = WMI_temp.MonsterList[i];
			float Interval = (float)tempMI.Interval;
			
			// CreatePos is "ids" or "ids:faceId". For example, "3,7:12" picks point 3 or 7 at
			// random and turns the monster toward map point 12.
			string[] pos = tempMI.CreatePos.Split(':');
			bool HaveFace = false;
			Vector3 FacePos = Vector3.zero;
			if(pos.Length == 2)
			{
				HaveFace = true;
				Vector4 temp_V4 = MapPointManager.Ins.A(int.Parse(pos[1]));
				FacePos = new Vector3(temp_V4.x,temp_V4.y,temp_V4.z);
			}
			string[] useWorldMapIdList = pos[0].Split(',');
			int nowUseWorldMapId = -1;
			if(useWorldMapIdList.Length == 1)
			{
				// A lone "-1" picks a random key of dic_pos.
				if(useWorldMapIdList[0] == "-1")
				{
					List<int> TempWorldMapList = new List<int>(MapPointManager.Ins.dic_pos.Keys);
					int randomIndex = UnityEngine.Random.Range(0,TempWorldMapList.Count);
					nowUseWorldMapId = TempWorldMapList[randomIndex];
				}
				else
				{
					nowUseWorldMapId = int.Parse(useWorldMapIdList[0]);
				}
			}
			else if(useWorldMapIdList.Length >= 1)
			{
				int randomIndex = UnityEngine.Random.Range(0,useWorldMapIdList.Length);
				nowUseWorldMapId = int.Parse(useWorldMapIdList[randomIndex]);
			}
			else
			{
				List<int> TempWorldMapList = new List<int>(MapPointManager.Ins.dic_pos.Keys);
				int randomIndex = UnityEngine.Random.Range(0,TempWorldMapList.Count);
				nowUseWorldMapId = TempWorldMapList[randomIndex];
			}
			
			// xyz is the spawn position; w is truncated to an int and compared with 1 further
			// down.
			Vector4 tempVector = MapPointManager.Ins.A(nowUseWorldMapId);
			float X = tempVector.x;
			float Y = tempVector.y;
			float Z = tempVector.z;
			Vector3 tempMonsterCreatePos = new Vector3(X,Y,Z);
			int pic = (int)tempVector.w;
			
			// The monster count grows by the full Amount before any monster of this entry exists.
			BattleData.inst.i_MonsterNum += tempMI.Amount;
			if(having_CampId == 4)
			{
				lgBattleSceneDataAnalyze.Instance.AddCreatNum(CreaterId,tempMI.Amount);
			}
			
			int thisMonsterType = tempMI.MonsterType;
			List<PathGrid> tempGrid = new List<PathGrid>();
			List<int> skillIDlist = new List<int>();
			bool b_SkillAiWork = true;
			// SkillId's first element is a flag and the rest are skill ids. For example,
			// "-2,101,102" disables skill AI and passes [101,102]. An empty string passes a null
			// list.
			if(tempMI.SkillId != string.Empty)
			{
				string skillIDs = tempMI.SkillId;
				string[] useskillId_Array = skillIDs.Split(',');
				if(int.Parse(useskillId_Array[0]) == -2)
				{
					b_SkillAiWork = false;
				}
				for(int i_skillId = 1; i_skillId < useskillId_Array.Length;i_skillId ++)
				{
					int tempSkillId = int.Parse(useskillId_Array[i_skillId]);
					skillIDlist.Add(tempSkillId);
				}
			}
			else
			{
				skillIDlist = null;
			}
			int mtid = tempMI.MonsterId;
			// Id 500 is replaced with TihuanId for creation, but RoleId keeps the raw 500.
			if(mtid == 500)
			{
				mtid = xdBattleSceneLeader.inst.TihuanId;
			}
			
			// Fills tempGrid with cells around the point; the loop below reads tempGrid[z] for
			// every z below Amount.
			xdAIGridPathFind.Instance.searchNearbyNoBlockGrid(tempMonsterCreatePos,tempGrid,tempMI.Amount);
			
			int userLe = 1;
			for(int z=0 ; z< tempMI.Amount ; z++)
			{
				HeroData Role_Data = new HeroData();
				userLe = tempMI.Level;
				// Level -1 means Boss_Lav. If that is also -1, level 1 is used and logged.
				if(userLe == -1)
				{
					userLe = xdBattleSceneLeader.inst.Boss_Lav;
				}
				if(userLe == -1)
				{
					userLe = 1;
					Debug.Log("Error---CreateNewWaveMonster() level = 1 ");
				}
				// Intensity is scaled by map intensity, e.g. 2 × 1.5 = 3.
				xdBaseRoleLogic created_Role = xdBattleSceneLeader.inst.createRole(0,mtid,userLe,(float)tempMI.Intensity*MapIntensity,tempCamp,thisMonsterType,false,ref Role_Data,skillIDlist);
				Vector3 c2wldPos = tempGrid[z].wldCenterPos;
				// Logs spawn cells whose x and y are both near zero; y is then replaced with the
				// map point's height.
				if(c2wldPos.x < 0.1f && c2wldPos.x > -0.1f && c2wldPos.y < 0.1f && c2wldPos.y > -0.1f)
				{
					Debug.Log("cerat moster pos =  "+c2wldPos);
				}
				c2wldPos.y = Y;
				
				GameObject roleAiObj = BattleData.inst.MyAiObjMag.Spawn(created_Role.footMan.name);
				lgRoleAIMag thisRoleAi = roleAiObj.AddComponent<lgRoleAIMag>();
				{
					thisRoleAi.CreaterInListId = CreaterId;
					thisRoleAi.InBSId = nowInBSId;
					thisRoleAi.RoleId = tempMI.MonsterId;
				}
				thisRoleAi.MyLogic = created_Role;
				thisRoleAi.Intensity = (int)tempMI.Intensity;
				thisRoleAi.b_SkillAiWork = b_SkillAiWork;
				// Monster type 0 never gets skill AI, whatever the SkillId flag says.
				if(thisMonsterType == 0)
				{
					thisRoleAi.b_SkillAiWork = false;
				}
				thisRoleAi.IsCaptain = tempMI.IsCaption == 1;
				if(WMI_temp.CampId == 0 && WMI_temp.CampState == 1)
				{
					thisRoleAi.thisRoleCampState = RelationKind.alliance;
				}
				else
				{
					thisRoleAi.thisRoleCampState = RelationKind.against;
				}
				int aiLevel = Role_Data.prop.ai_level;
				// The think cooldown is looked up from the role's ai_level.
				thisRoleAi.f_ThinkOnceCD = BattleData.inst.A(aiLevel);
				
				thisRoleAi.thisRoleData = Role_Data;
				if(thisRoleAi.IsCaptain)
				{
					tempCaptain = thisRoleAi;
					b_HaveCaptain = true;
				}
				temp_RoleList.Add(thisRoleAi);
				thisRoleAi.WaveTipId = WMI_temp.TipId;
				// AttackId 0 initialises AI from AStr. Values 1 to 3 set AI_data1 to AttackId − 1
				// and use IniAi(2,2,false). Other values leave IniAi uncalled.
				if(WMI_temp.AttackId == 0)
				{
					thisRoleAi.IniAi(tempMI.AStr, false);
				}
				else if(WMI_temp.AttackId == 1)
				{
					thisRoleAi.AI_data1 = 0;
					thisRoleAi.IniAi(2,2,false);
				}
				else if(WMI_temp.AttackId == 2)
				{
					thisRoleAi.AI_data1 = 1;
					thisRoleAi.IniAi(2,2,false);
				}
				else if(WMI_temp.AttackId == 3)
				{
					thisRoleAi.AI_data1 = 2;
					thisRoleAi.IniAi(2,2,false);
				}
				if(pic == 1)
				{
					thisRoleAi.b_PutInBattleScene = true;
				}
				// A zero interval makes the monster live and visible now. Otherwise it is placed
				// with its foot model hidden and waits NowSpawnTime. For example, interval 2 and
				// Amount 3 give waits 0, 2 and 4.
				if(Interval <= 0)
				{
					BattleData.inst.RoleListInBattleScene.LiveRoleLogicList.Add(thisRoleAi);
					created_Role.activeSelfDirect();
					created_Role.newCreateFlag = true;
					created_Role.putRoleInMap(c2wldPos);
					created_Role.setFootManModuleActive(true);
					thisRoleAi.MonsterType = thisMonsterType;
					thisRoleAi.b_CanSound_Appears = true;
					thisRoleAi.CB_PutInBattleScene();
				}
				else
				{
					thisRoleAi.b_PutInBattleScene = false;
					thisRoleAi.f_WaitPutInTime = NowSpawnTime;
					thisRoleAi.CreateMePos = c2wldPos;
					created_Role.activeSelfDirect();
					created_Role.newCreateFlag = true;
					created_Role.putRoleInMap(c2wldPos);
					created_Role.setFootManModuleActive(false);
					thisRoleAi.b_CanSound_Appears = true;
				}
				if(HaveFace)
				{
					created_Role.setRoleFaceNow(FacePos - c2wldPos);
				}
				// In guild mode each created role overwrites BossAI and BossIniHeath, so the last
				// one spawned is kept.
				if(lgByUseBattleScene.inst.NowDUType == BattleModeKind.GuildDu)
				{
					float tempBossIniHeath = created_Role.propIO.B(RoleProperty.rpHealth);
					BattleData.inst.BossIniHeath = tempBossIniHeath;
					BattleData.inst.BossAI = created_Role;
					created_Role.setBodyReserve(true);
				}
				if(!b_TipShow)
				{
					if(WMI_temp.TipId != 0)
					{
						b_TipShow = true;
						xdMiniMapObject.setMiniMapHighWarningPos(thisRoleAi.MyLogic,xdMiniMapObject.HighlightKind.hlRed,c2wldPos);
					}
				}
				// NowSpawnTime runs on across entries, so later entries wait longer.
				NowSpawnTime += Interval;
				// Returning a plain value makes the coroutine resume next frame, so one monster is
				// created per frame.
				yield return 10;
			}
		}
		// When several captains exist, the last one created becomes everyone's captain. AI starts
		// here only for monsters whose wait time is not positive.
		for(int i=0;i<temp_RoleList.Count;i++)
		{
			if(b_HaveCaptain)
			{
				temp_RoleList[i].MyCaptainLogic = tempCaptain;
			}
			if(temp_RoleList[i].f_WaitPutInTime <= 0)
			{
				temp_RoleList[i].b_AIWork = true;
			}
		}
		temp_RoleList.Clear();
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// On iPhone, a full collection is forced after each wave.
			System.GC.Collect();
		}
	}
	#endregion

	public void Exit()
	{
		// Drops the cached instance so the next Instance access looks it up again.
		myInst = null;
	}
	//创建塔防怪物
	public void CreatNewWaveTa(string StrJson,int CreaterId)
	{
		StartCoroutine(CreatNewWaveTa_(StrJson,CreaterId));
	}
	
	/// <summary>
	/// Tower-defence variant of the monster wave. CreatePos has no facing part, level is used as
	/// given, and intensity is not scaled by map intensity. The role is created with kind 7 and
	/// type 4, and AI is initialised for every tower as it spawns.
	/// </summary>
	IEnumerator CreatNewWaveTa_(string StrJson,int CreaterId)
	{
		WaveTaInfo_ WTI_temp = JsonMapper.ToObject<WaveTaInfo_>(StrJson);
		CampRelations tempCamp = new CampRelations();
		if(WTI_temp.CampId == 0 && WTI_temp.CampState == 1)
		{
			tempCamp = BattleData.inst.xdCampList[0];
		}
		else
		{
			tempCamp.campId = WTI_temp.CampId;
			CampState g_gU_temp = new CampState(0,(RelationKind)WTI_temp.CampState);
			tempCamp.relativeList.Add(g_gU_temp);
			BattleData.inst.xdCampList.Add(tempCamp);
			g_gU_temp = new CampState(tempCamp.campId,(RelationKind)WTI_temp.CampState);
			BattleData.inst.xdCampList[0].relativeList.Add(g_gU_temp);
		}
		
		float NowSpawnTime = 0;
		int nowInBSId = WTI_temp.InBSId;
		for(int i= 0;i<WTI_temp.TaList.Count;i++)
		{
			TaInfo_ tempTI = WTI_temp.TaList[i];
			float Interval = (float)tempTI.Interval;
			
			string[] pos = tempTI.CreatePos.Split(',');
			int nowUseWorldMapId = -1;
			if(pos.Length == 1)
			{
				if(pos[0] == "-1")
				{
					List<int> TempWorldMapList = new List<int>(MapPointManager.Ins.dic_pos.Keys);
					int randomIndex = UnityEngine.Random.Range(0,TempWorldMapList.Count);
					nowUseWorldMapId = TempWorldMapList[randomIndex];
				}
				else
				{
					nowUseWorldMapId = int.Parse(pos[0]);
				}
			}
			else if(pos.Length >= 1)
			{
				int randomIndex = UnityEngine.Random.Range(0,pos.Length);
				nowUseWorldMapId = int.Parse(pos[randomIndex]);
			}
			else
			{
				List<int> TempWorldMapList = new List<int>(MapPointManager.Ins.dic_pos.Keys);
				int randomIndex = UnityEngine.Random.Range(0,TempWorldMapList.Count);
				nowUseWorldMapId = TempWorldMapList[randomIndex];
			}
			Vector4 tempVector = MapPointManager.Ins.A(nowUseWorldMapId);
			float X = tempVector.x;
			float Y = tempVector.y;
			float Z = tempVector.z;
			Vector3 tempMonsterCreatePos = new Vector3(X,Y,Z);
			int pic = (int)tempVector.w;
			
			int thisMonsterType = tempTI.TaType;
			List<PathGrid> tempGrid = new List<PathGrid>();                 //格子
			
			//技能
			bool b_SkillAiWork = true;
			List<int> skillIDlist = new List<int>();
			if(tempTI.SkillId != string.Empty)
			{
				string skillIDs = tempTI.SkillId;
				string[] useskillId_Array = skillIDs.Split(',');
				if(int.Parse(useskillId_Array[0]) == -2)
				{
					b_SkillAiWork = false;
				}
				for(int i_skillId = 1; i_skillId < useskillId_Array.Length;i_skillId ++)
				{
					int tempSkillId = int.Parse(useskillId_Array[i_skillId]);
					skillIDlist.Add(tempSkillId);
				}
			}
			else
			{
				skillIDlist = null;
			}
			int mtid = tempTI.TaId;
			if(mtid == 500)
			{
				mtid = xdBattleSceneLeader.inst.TihuanId;
			}
			
			// Type 1 calls one of the ZhuChen creators once per entry, not per unit, choosing by
			// whether the camp is allied.
			if(thisMonsterType == 1)
			{
				if(WTI_temp.CampId == 0 && WTI_temp.CampState == 1)
				{
					lgByUseBattleScene.inst.CB_CreateOneZhuChen(mtid);
				}
				else
				{
					lgByUseBattleScene.inst.CB_CreateOneMosterZhuChen(mtid);
				}
			}
			
			xdAIGridPathFind.Instance.searchNearbyNoBlockGrid(tempMonsterCreatePos,tempGrid,tempTI.Amount);
			
			for(int z=0 ; z< tempTI.Amount ; z++)
			{
				HeroData Role_Data = new HeroData();
				xdBaseRoleLogic created_Role = xdBattleSceneLeader.inst.createRole(7,mtid,tempTI.Level,(float)tempTI.Intensity,tempCamp,4,false,ref Role_Data,skillIDlist);
				//因为这里只有一个阵营，所以简单处理
				if(WTI_temp.CampId == 0 && WTI_temp.CampState == 1 && thisMonsterType == 1)
				{
					created_Role.setRoleForbidSelect(true);
				}
				
				Vector3 c2wldPos = tempGrid[z].wldCenterPos;
				if(c2wldPos.x < 0.1f && c2wldPos.x > -0.1f && c2wldPos.y < 0.1f && c2wldPos.y > -0.1f)
				{
					Debug.Log("cerat moster pos =  "+c2wldPos);
				}
				c2wldPos.y = Y;
				GameObject roleAiObj = BattleData.inst.MyAiObjMag.Spawn(created_Role.footMan.name);
				lgRoleAIMag thisRoleAi = roleAiObj.AddComponent<lgRoleAIMag>();
				{
					thisRoleAi.CreaterInListId = CreaterId;
					thisRoleAi.RoleId = tempTI.TaId;
					thisRoleAi.InBSId = nowInBSId;
				}
				thisRoleAi.MyLogic = created_Role;
				thisRoleAi.Intensity = (int)tempTI.Intensity;
				thisRoleAi.Ta_Type = tempTI.TaType;
				thisRoleAi.b_SkillAiWork = b_SkillAiWork;
				if(WTI_temp.CampId == 0 && WTI_temp.CampState == 1)
				{
					thisRoleAi.thisRoleCampState = RelationKind.alliance;
				}
				else
				{
					thisRoleAi.thisRoleCampState = RelationKind.against;
				}
				int aiLevel = Role_Data.prop.ai_level;
				thisRoleAi.f_ThinkOnceCD = BattleData.inst.A(aiLevel);
				thisRoleAi.thisRoleData = Role_Data;
				if(pic == 1)
				{
					thisRoleAi.b_PutInBattleScene = true;
				}
				
				// Immediate towers join both the live and tower lists, get a minimap style (allied
				// ones also get a head picture) and start AI at once.
				if(Interval <= 0)
				{
					BattleData.inst.RoleListInBattleScene.LiveRoleLogicList.Add(thisRoleAi);
					BattleData.inst.RoleListInBattleScene.TaRoleLogicList.Add(thisRoleAi);
					created_Role.activeSelfDirect();
					created_Role.newCreateFlag = true;
					created_Role.putRoleInMap(c2wldPos);
					created_Role.setFootManModuleActive(true);
					if(WTI_temp.CampId == 0 && WTI_temp.CampState == 1)
					{
						created_Role.mMiniMap.setMarkStyle(xdMiniMapObject.MarkStyle.mnBase);
						xdBattleUIMgr.inst.addSetNpcHeroHeadPic(created_Role,Role_Data);
					}
					else
					{
						created_Role.mMiniMap.setMarkStyle(xdMiniMapObject.MarkStyle.mnEnemy);
					}
					thisRoleAi.IniAi(tempTI.AStr, false);
					thisRoleAi.b_CanSound_Appears = true;
					thisRoleAi.CB_PutInBattleScene();
					thisRoleAi.b_AIWork = true;
				}
				else
				{
					// Deferred towers are not put on the map here; only CreateMePos and the wait
					// time are stored.
					thisRoleAi.b_PutInBattleScene = false;
					thisRoleAi.f_WaitPutInTime = NowSpawnTime;
					thisRoleAi.CreateMePos = c2wldPos;
					created_Role.activeSelfDirect();
					created_Role.newCreateFlag = true;
					created_Role.setFootManModuleActive(false);
					thisRoleAi.b_CanSound_Appears = true;
					thisRoleAi.IniAi(tempTI.AStr, false);
				}
				NowSpawnTime += Interval;
				// Each tower waits one frame; NowSpawnTime keeps growing across entries.
				yield return 1;
			}
		}
	}
}
