/*
 * Battle role component: setRoleProp turns a HeroData into propIO's maxProp and curProp.
 * fightUpdate runs the per-frame targeting, chasing, skill casts and normal attacks. notifyByHurt
 * applies damage or healing and handles death. Listener lists let other code react to deaths and
 * skill use, and each kill is also queued on MessageDispatcher as msg_SomeOneBeKilled. Position,
 * facing and effects all go through footMan.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Effects;
using Game.Core;
using App.Babies;
using Battle2;
using AiOrders;
using Attributes;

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

	/// <summary>
	/// Death listeners run from notifyByHurt and skill-use listeners run from fightUpdate, each in
	/// list order.
	/// </summary>
	public List<RoleDeadCallback> nXzFuncByDeadList = new List<RoleDeadCallback>();
	public List<ForbidSkillCallback> nXzFuncByForbidSkillList = new List<ForbidSkillCallback>();
	public List<UseSkillCallback> nXzFuncByUseSkillList = new List<UseSkillCallback>();

	public ROLE_SPCL_STATE roleSpclState = ROLE_SPCL_STATE.pss_NONE;
	public List<Vector3> spcParamV = new List<Vector3>();

	public bool isASummoner;
	public bool mRecycleFlag;
	public bool newCreateFlag;

	//战斗数据: 配置, 阵营, 伤害计算, 普攻冷却, 待放的技能
	public HeroData roleData;
	public CampRelations camp;
	public RoleCombat mCombat = new RoleCombat();
	public float mAttackAge;
	/// <summary>
	/// Index into mSkillList of the skill to cast next; -1 means none.
	/// </summary>
	public int mActionSkill = -1;
	public bool forbidSelect;
	public bool bodyReserve;

	//配置属性 -> 战斗属性, intensity 为强度倍数
	public void setRoleProp(HeroData data, float intensity)
	{
		roleData = data;
		BabyProp p = data.prop;
		PropertySet s = new PropertySet();
		// Only health and the two attack values are scaled by intensity: life 1000 at intensity
		// 1.5 gives 1500.
		s.propList[(int)RoleProperty.rpHealth] = p.life * intensity;
		s.propList[(int)RoleProperty.rpHealthRecv] = p.lifeRec;
		s.propList[(int)RoleProperty.rpWalkSpeed] = p.moveSpeed;
		// Magic attackers take skillAttack as their base attack, and all others take normalAttack.
		s.propList[(int)RoleProperty.rpAttack] = (p.attack_type == AttackType.at_magic ? p.skillAttack : p.normalAttack) * intensity;
		s.propList[(int)RoleProperty.rpMagicAttack] = p.skillAttack * intensity;
		s.propList[(int)RoleProperty.rpAttackCDTime] = p.attackSpeed;
		s.propList[(int)RoleProperty.rpAttackDblHitPre] = p.critProb;
		s.propList[(int)RoleProperty.rpAttackDblPre] = p.critValue;
		s.propList[(int)RoleProperty.rpDefense] = p.phyDefense;
		s.propList[(int)RoleProperty.rpMagicDefense] = p.magicDefense;
		s.propList[(int)RoleProperty.rpDodgePre] = p.dodgeProb;
		s.propList[(int)RoleProperty.rpDefenseSpPre] = p.phyDefense_strike;
		s.propList[(int)RoleProperty.rpMagicDefenseSpPre] = p.magicDefense_strike;
		s.propList[(int)RoleProperty.rpRealDefensePre] = p.realDefense;
		s.propList[(int)RoleProperty.rpHealthStealPre] = p.lifeGet;
		s.propList[(int)RoleProperty.rpSkillCDReducePre] = p.CDReduce;
		s.propList[(int)RoleProperty.rpAttackView] = p.attackRange;
		s.propList[(int)RoleProperty.rpAiView] = p.seeRange;
		// Stored as the attack_type value minus one, so a value of 1 becomes 0.
		s.propList[(int)RoleProperty.rpDamageSort] = (int)p.attack_type - 1;
		s.propList[(int)RoleProperty.rpLevel] = data.lvl;
		propIO = new AttrSet();
		propIO.propName = p.Name;
		propIO.maxProp = s;
		// curProp gets its own copy of the list, so damage to current values leaves maxProp
		// intact.
		propIO.curProp.propList = new List<float>(s.propList);
		mCombat.SetRoleLogic(this);
	}

	//走向目标, 进入攻击距离后普攻或放技能; chase 为 false 时只打攻击距离内的
	public void fightUpdate(float dt, bool chase)
	{
		// Both timers fall every frame, even with no target, so cooldowns finish while the role is
		// idle.
		mAttackAge -= dt;
		for (int i = 0; i < mSkillList.Count; i++) mSkillList[i].mCoolDownAge -= dt;
		if (attackTarget == null || attackTarget.isRoleDead() || !attackTarget.gameObject.activeInHierarchy)
		{
			attackTarget = null;
			// Distances are compared squared. Without chase, the search is limited to the attack
			// range squared; with chase, any distance counts.
			float best = chase ? float.MaxValue : propIO.A(RoleProperty.rpAttackView) * propIO.A(RoleProperty.rpAttackView);
			foreach (lgRoleAIMag ai in BattleData.inst.RoleListInBattleScene.LiveRoleLogicList)
			{
				xdBaseRoleLogic r = ai.MyLogic;
				float d = r ? (r.footMan.transform.position - footMan.transform.position).sqrMagnitude : float.MaxValue;
				// Keeps the nearest hostile, selectable, living role; on equal distance, the later
				// one in the list wins.
				if (r && !r.isRoleDead() && !r.forbidSelect && checkTargetRelative(r) == RelationKind.against && d <= best)
				{
					best = d;
					attackTarget = r;
				}
			}
		}
		if (attackTarget == null) return;
		Vector3 dir = attackTarget.footMan.transform.position - footMan.transform.position;
		dir.y = 0;
		if (dir.magnitude > propIO.A(RoleProperty.rpAttackView))
		{
			// The step is at most the remaining distance, so the role never overshoots: speed 4,
			// dt 0.5 and 10 units away moves 2.
			if (chase) footMan.transform.position += dir.normalized * Mathf.Min(dir.magnitude, propIO.A(RoleProperty.rpWalkSpeed) * dt);
			return;
		}
		setRoleFaceNow(dir);
		// A queued skill is cast instead of the normal attack, but only once the target is in
		// range; it stays queued while the role chases.
		if (mActionSkill >= 0 && mActionSkill < mSkillList.Count)
		{
			xdSkillBase sk = mSkillList[mActionSkill];
			// Cleared before casting, so each setActionSkill casts at most once.
			mActionSkill = -1;
			sk.mSkillTargetLg = attackTarget;
			// The cooldown restarts at its full length when the skill is cast.
			sk.mCoolDownAge = sk.skillCoolDownTime;
			sk.startSkill();
			sk.skillShoot();
			for (int i = 0; i < nXzFuncByUseSkillList.Count; i++) nXzFuncByUseSkillList[i](this, sk);
		}
		else if (mAttackAge <= 0)
		{
			// The attack timer restarts from the attack-interval property after each hit.
			mAttackAge = propIO.A(RoleProperty.rpAttackCDTime);
			attackTarget.notifyHitMe(mCombat.ComputeDamage(attackTarget, null), this, false, 0, null);
		}
	}

	public xdSkillBase getModuleNameInAllSkill(string className)
	{
		for (int i = 0; i < mSkillTolList.Count; i++)
		{
			xdSkillBase skill = mSkillTolList[i];
			// Returns the first match by template class name; null entries are skipped, and no
			// match gives null.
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

	/// <summary>
	/// Every index gives the same footMan.
	/// </summary>
	public GameObject getFootManMount(int i)
	{
		return footMan;
	}

	public RelationKind checkTargetRelative(xdBaseRoleLogic target)
	{
		// The same camp is always alliance. Otherwise the first matching campId in relativeList
		// decides, and an unlisted camp is normal.
		if (target.camp == camp) return RelationKind.alliance;
		foreach (CampState cs in camp.relativeList)
		{
			if (cs.campId == target.camp.campId) return cs.state;
		}
		return RelationKind.normal;
	}

	public void chooseTarget(GameObject target)
	{
		attackTarget = target.GetComponent<xdBaseRoleLogic>();
	}

	public void clearRoleChooseSelf()
	{
		attackTarget = null;
	}

	public void endSkill(bool b)
	{
		mActionSkill = -1;
	}

	//光标下的地面点 (与角色脚下同高); 没有摄像机时为脚下
	public void getCursorSelect(Vector3 screenPos, out Vector3 worldPos, bool b)
	{
		worldPos = footMan.transform.position;
		Camera cam = Camera.main;
		if (cam)
		{
			// Points at depths 1 and 2 through the cursor form a ray, which is cut by the
			// horizontal plane at foot height.
			Vector3 near = cam.ViewportToWorldPoint(new Vector3(screenPos.x / Screen.width, screenPos.y / Screen.height, 1));
			Vector3 dir = cam.ViewportToWorldPoint(new Vector3(screenPos.x / Screen.width, screenPos.y / Screen.height, 2)) - near;
			// A ray parallel to the ground never meets that plane, so the foot position is kept.
			if (dir.y != 0)
			{
				worldPos = near + dir * ((worldPos.y - near.y) / dir.y);
			}
		}
	}

	public bool isRealBuild()
	{
		return roleData.prop.role_type == RoleType.RT_BUILD;
	}

	//血量为 0 即死亡 (没有属性的角色按 0 算, 如选人界面的展示模型)
	public bool isRoleDead()
	{
		return propIO == null || propIO.B(RoleProperty.rpHealth) <= 0;
	}

	public void notifyByHurt(fennoTo.xdDamageInfo di, xdBaseRoleLogic from, int i, int j)
	{
		// Roles that are already dead ignore hits, so death handling runs only once.
		if (isRoleDead()) return;
		float hp = propIO.B(RoleProperty.rpHealth);
		// Healing is capped at propIO.A(rpHealth) and damage floors at 0: a role with 30 health
		// hit for 50 drops to 0 and dies.
		hp = di.type == DamageType.recovery ? Mathf.Min(hp + di.damage, propIO.A(RoleProperty.rpHealth)) : Mathf.Max(hp - di.damage, 0);
		propIO.a(RoleProperty.rpHealth, hp);
		if (this == mainPlayer) xdBattleUIMgr.inst.setMeHealthValue(propIO);
		if (hp > 0) return;
		for (int k = 0; k < nXzFuncByDeadList.Count; k++) nXzFuncByDeadList[k](this, true);
		MessageData_ msg = new MessageData_();
		msg.ThisMessage = GameMessageKind.msg_SomeOneBeKilled;
		msg.f_data = roleData.prop.ID;
		MessageDispatcher.Instance.QueueMessage(msg);
		// With bodyReserve set, the body stays visible after death.
		if (!bodyReserve) gameObject.SetActive(false);
	}

	public bool notifyHitMe(fennoTo.xdDamageInfo di, xdBaseRoleLogic from, bool b, int hurtSort, DamageProfile profile)
	{
		notifyByHurt(di, from, hurtSort, 0);
		// Always reports the hit as taken.
		return true;
	}

	public void putRoleInMap(Vector3 pos)
	{
		footMan.transform.position = pos;
	}

	public void setActionSkill(int i)
	{
		mActionSkill = i;
	}

	public void setActionStop()
	{
		attackTarget = null;
		mActionSkill = -1;
	}

	public void setBodyReserve(bool b)
	{
		bodyReserve = b;
	}

	public void setRoleFaceNow(Vector3 dir)
	{
		// A zero direction is ignored, since it gives no facing.
		if (dir.sqrMagnitude > 0) footMan.transform.forward = dir;
	}

	public void setRoleForbidSelect(bool b)
	{
		forbidSelect = b;
	}

	public EffectPlayer setHitFx(xdBaseRoleLogic target, string fxName, int bindType = 0)
	{
		// The effect is bound to the target's footMan, whereas setHitFxNoBind spawns it at the
		// target's current position.
		return EffectPlayer.Spawn(fxName, target.footMan, false, 1);
	}

	public EffectPlayer setHitFxNoBind(xdBaseRoleLogic target, string fxName)
	{
		return EffectPlayer.SpawnAt(fxName, target.footMan.transform.position, Vector3.one, Quaternion.identity, false, 1);
	}

	public EffectPlayer setShootFx(xdBaseRoleLogic target, string fxName, int bindType = 0)
	{
		return EffectPlayer.Spawn(fxName, footMan, false, 1);
	}
}
