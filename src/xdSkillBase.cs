using UnityEngine;
using System.Collections.Generic;
using App.Effects;
using Attributes;

//战斗技能的基类, 具体技能重写各阶段
public class xdSkillBase : MonoBehaviour
{
	public enum StateType
	{
		Ready,
	}

	public SkillData skTpl;
	public xdBaseRoleLogic mRole { get; set; }
	public xdBaseRoleLogic mSkillTargetLg { get; set; }
	public StateType state = StateType.Ready;
	public SkillCastKind clickMode;
	public int autoClickMode;
	public bool mAutoClickOpen;
	public bool mIsCommonSkill;
	public bool forbidStartSkill;
	public bool forbidStartSkill2;

	public float skillCoolDownTime;
	public float mCoolDownAge;
	public List<float> skillEffectRange = new List<float>();
	public List<SkillEffectHandler> spell1EffList = new List<SkillEffectHandler>();
	public List<SkillEffectHandler> spell2EffList = new List<SkillEffectHandler>();

	//范围内的目标
	public List<xdBaseRoleLogic> lgList = new List<xdBaseRoleLogic>();
	public int mSkillNeighbourCount;

	public virtual void onCopyData(xdSkillBase skill)
	{
	}

	public virtual void initSkill()
	{
	}

	public virtual void startSkill()
	{
	}

	public virtual void skillShoot()
	{
	}

	public virtual bool skillShootUpdate()
	{
		return false;
	}

	public virtual void cancelSkill()
	{
	}

	public virtual void autoClickSkill()
	{
	}

	public virtual void onDestorySelf()
	{
	}

	public void setAutoClickOpen(bool open)
	{
		mAutoClickOpen = open;
	}

	//目标是否在以 pos 为圆心 range 为半径的圆内 (水平面)
	public static bool isInCycle(xdBaseRoleLogic role, Vector3 pos, float range)
	{
		Vector3 d = role.footMan.transform.position - pos;
		d.y = 0;
		return d.sqrMagnitude <= range * range;
	}

	public void openAura(bool open)
	{
		throw new System.NotImplementedException();
	}

	public bool goSkillConfirmEffectRelative(xdBaseRoleLogic target)
	{
		throw new System.NotImplementedException();
	}

	public bool goSkillEff(xdBaseRoleLogic target, GameObject hitFx, GameObject hitFx2)
	{
		throw new System.NotImplementedException();
	}

	public void goSkillEff2(xdBaseRoleLogic target, GameObject hitFx, GameObject hitFx2)
	{
		throw new System.NotImplementedException();
	}

	public bool goSkillEffBringBreak(xdBaseRoleLogic target, GameObject hitFx, GameObject hitFx2)
	{
		throw new System.NotImplementedException();
	}
}
