/*
 * Base class for battle skill components: createRole fills skTpl, mRole, clickMode, cooldown and
 * one first-stage effect, then calls initSkill, and subclasses override the empty lifecycle
 * methods. Effects are run from spell1EffList or spell2EffList through applyEff, which tries each
 * handler's summon first, otherwise applies it to the target, and asks the caster's role to play
 * the hit effect when any handler takes effect.
 */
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
		// Squared horizontal distance is compared with range squared, so no square root is needed;
		// e.g. offset (3, 5, 4) with range 5 ignores y and gives 25 <= 25, so the edge counts as
		// inside.
		Vector3 d = role.footMan.transform.position - pos;
		d.y = 0;
		return d.sqrMagnitude <= range * range;
	}

	//光环技能打开时, 效果作用在自己身上
	public void openAura(bool open)
	{
		if (open)
		{
			// Closing does nothing here; opening runs the first-stage effects with the caster as
			// target and no hit effect.
			goSkillEff(mRole, null, null);
		}
	}

	//第一阶段的效果能否作用于目标
	public bool goSkillConfirmEffectRelative(xdBaseRoleLogic target)
	{
		return spell1EffList.Exists(e => e.CanApplyTo(target));
	}

	//第一阶段的效果 (召唤或作用于目标), 生效时放击中特效; 返回是否生效
	public bool goSkillEff(xdBaseRoleLogic target, GameObject hitFx, GameObject hitFx2)
	{
		return applyEff(spell1EffList, target, hitFx);
	}

	//第二阶段的效果
	public void goSkillEff2(xdBaseRoleLogic target, GameObject hitFx, GameObject hitFx2)
	{
		applyEff(spell2EffList, target, hitFx);
	}

	//第一阶段的效果, 打断目标
	public bool goSkillEffBringBreak(xdBaseRoleLogic target, GameObject hitFx, GameObject hitFx2)
	{
		bool hit = goSkillEff(target, hitFx, hitFx2);
		// The target is stopped only when some effect took hold.
		if (hit)
		{
			target.setActionStop();
		}
		return hit;
	}

	bool applyEff(List<SkillEffectHandler> effs, xdBaseRoleLogic target, GameObject hitFx)
	{
		bool hit = false;
		foreach (SkillEffectHandler e in effs)
		{
			// |= keeps hit true once any handler succeeds while every handler still runs; within
			// one handler a successful TrySummon skips ApplyEffect.
			hit |= e.TrySummon() || e.ApplyEffect(target, e.hurtSort);
		}
		// hitFx goes through Unity's object truth check, so a missing or destroyed effect object
		// requests no hit effect.
		if (hit && hitFx)
		{
			mRole.setHitFx(target, hitFx.name);
		}
		return hit;
	}
}
