using UnityEngine;
using System.Collections.Generic;
using App.Effects;
using Game.Core;

//战斗中角色的逻辑
public class xdBaseRoleLogic : MonoBehaviour
{
	public delegate void RoleDeadCallback(xdBaseRoleLogic role, bool dead);
	public delegate void ForbidSkillCallback(xdBaseRoleLogic role, bool forbid);
	public delegate void UseSkillCallback(xdBaseRoleLogic role, xdSkillBase skill);

	//角色特殊状态
	public enum ROLE_SPCL_STATE
	{
		pss_NONE,
	}

	public static xdBaseRoleLogic mainPlayer;
	public static bool viewMode;

	public GameObject footMan;
	public Collider myCollider;
	public AttrSet propIO;
	public roleBehaviorEvent mRoleBehaviorLg;
	public xdMiniMapObject mMiniMap { get; set; }
	public xdBaseRoleLogic attackTarget { get; set; }

	public List<xdSkillBase> mSkillList = new List<xdSkillBase>();
	public List<xdSkillBase> mSkillTolList = new List<xdSkillBase>();
	public List<BuffInstance> mBufferList = new List<BuffInstance>();

	public List<RoleDeadCallback> nXzFuncByDeadList = new List<RoleDeadCallback>();
	public List<ForbidSkillCallback> nXzFuncByForbidSkillList = new List<ForbidSkillCallback>();
	public List<UseSkillCallback> nXzFuncByUseSkillList = new List<UseSkillCallback>();

	public ROLE_SPCL_STATE roleSpclState = ROLE_SPCL_STATE.pss_NONE;
	public List<Vector3> spcParamV = new List<Vector3>();

	public bool isASummoner;
	public bool mRecycleFlag;
	public bool newCreateFlag;

	public xdSkillBase getModuleNameInAllSkill(string className)
	{
		for (int i = 0; i < mSkillTolList.Count; i++)
		{
			xdSkillBase skill = mSkillTolList[i];
			if (skill != null && skill.skTpl.className == className)
			{
				return skill;
			}
		}
		return null;
	}

	public void activeSelfDirect()
	{
		gameObject.SetActive(true);
	}

	public void setFootManModuleActive(bool active)
	{
		footMan.SetActive(active);
	}

	public GameObject getFootManMount(int i)
	{
		throw new System.NotImplementedException();
	}

	public RelationKind checkTargetRelative(xdBaseRoleLogic target)
	{
		throw new System.NotImplementedException();
	}

	public void chooseTarget(GameObject target)
	{
		throw new System.NotImplementedException();
	}

	public void clearRoleChooseSelf()
	{
		throw new System.NotImplementedException();
	}

	public void endSkill(bool b)
	{
		throw new System.NotImplementedException();
	}

	public void getCursorSelect(Vector3 screenPos, out Vector3 worldPos, bool b)
	{
		throw new System.NotImplementedException();
	}

	public bool isRealBuild()
	{
		throw new System.NotImplementedException();
	}

	//血量为 0 即死亡 (没有属性的角色按 0 算, 如选人界面的展示模型)
	public bool isRoleDead()
	{
		return propIO == null || propIO.B(RoleProperty.rpHealth) <= 0;
	}

	public void notifyByHurt(fennoTo.xdDamageInfo di, xdBaseRoleLogic from, int i, int j)
	{
		throw new System.NotImplementedException();
	}

	public bool notifyHitMe(fennoTo.xdDamageInfo di, xdBaseRoleLogic from, bool b, int hurtSort, DamageProfile profile)
	{
		throw new System.NotImplementedException();
	}

	public void putRoleInMap(Vector3 pos)
	{
		throw new System.NotImplementedException();
	}

	public void setActionSkill(int i)
	{
		throw new System.NotImplementedException();
	}

	public void setActionStop()
	{
		throw new System.NotImplementedException();
	}

	public void setBodyReserve(bool b)
	{
		throw new System.NotImplementedException();
	}

	public void setRoleFaceNow(Vector3 dir)
	{
		throw new System.NotImplementedException();
	}

	public void setRoleForbidSelect(bool b)
	{
		throw new System.NotImplementedException();
	}

	public EffectPlayer setHitFx(xdBaseRoleLogic target, string fxName, int bindType = 0)
	{
		throw new System.NotImplementedException();
	}

	public EffectPlayer setHitFxNoBind(xdBaseRoleLogic target, string fxName)
	{
		throw new System.NotImplementedException();
	}

	public EffectPlayer setShootFx(xdBaseRoleLogic target, string fxName, int bindType = 0)
	{
		throw new System.NotImplementedException();
	}
}
