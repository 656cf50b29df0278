using System.Collections.Generic;
using UnityEngine;
using BattleModel;
using Battle2;
using AiOrders;

//战斗场景逻辑: 当前地图, 副本类型, 胜负条件和场景事件
public class lgByUseBattleScene : MonoBehaviour
{
	public static lgByUseBattleScene inst;

	public BattleInfo thisMapInfo;
	public BattleModeKind NowDUType;
	public int TimeEnd;

	MapEventManager mapEveMag = new MapEventManager();

	void Awake()
	{
		inst = this;
	}

	void OnDestroy()
	{
		if (inst == this)
		{
			inst = null;
		}
	}

	public void ConditionFinishCallBack(OutcomeKind outcome, int conditionId)
	{
		throw new System.NotImplementedException();
	}

	public void ZhuchengDie()
	{
		throw new System.NotImplementedException();
	}

	public void MosterZhuchengDie()
	{
		throw new System.NotImplementedException();
	}

	public void CB_CreateOneZhuChen(int id)
	{
		throw new System.NotImplementedException();
	}

	public void CB_CreateOneMosterZhuChen(int id)
	{
		throw new System.NotImplementedException();
	}

	public xdBaseRoleLogic CreatRoleBySkill(xdBaseRoleLogic owner, int roleId, int skillLvl, int level, float sustainTime, bool b1, bool b2)
	{
		throw new System.NotImplementedException();
	}

	//场景事件表
	public void SetBSEveData(List<BattleSceneEvent> list)
	{
		mapEveMag.SetMapEventData(list);
	}

	//开始检查这些id的场景事件
	public void AddBSEve(List<int> eveList)
	{
		mapEveMag.AddChecksById(eveList);
	}

	public void PauseBattleSceneLogic(bool pause)
	{
		throw new System.NotImplementedException();
	}

	public void NextBarriersComeOn()
	{
		throw new System.NotImplementedException();
	}

	public void OnceAgain()
	{
		throw new System.NotImplementedException();
	}

	public void CB_TrainTipSomeReady()
	{
		throw new System.NotImplementedException();
	}

	public void SetPlayerAutoAttack()
	{
		throw new System.NotImplementedException();
	}

	public void SetPlayerDefend()
	{
		throw new System.NotImplementedException();
	}
}
