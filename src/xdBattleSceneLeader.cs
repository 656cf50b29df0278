using System.Collections.Generic;
using UnityEngine;
using App.Babies;
using Game.Core;

//战斗场景的总控: 场景加载, 创建角色
public class xdBattleSceneLeader : MonoBehaviour
{
	public static xdBattleSceneLeader inst;
	public static xdBattleSceneLeader Inst { get { return inst; } }

	public int TihuanId;
	public int Boss_Lav = -1;
	public GameObject guiGroup;
	public AsyncOperation async;
	public string finalBkTexMini;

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

	public void CB_LoadingFinish()
	{
		throw new System.NotImplementedException();
	}

	public xdBaseRoleLogic createRole(int kind, int roleId, int level, float intensity, CampRelations camp, int monsterType, bool b, ref HeroData roleData, List<int> skillIds)
	{
		throw new System.NotImplementedException();
	}

	public xdBaseRoleLogic copyCreateRole(xdBaseRoleLogic src, xdBaseRoleLogic owner)
	{
		throw new System.NotImplementedException();
	}
}
