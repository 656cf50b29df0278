/*
 * Answers the condition checks skill AI asks about roles in the battle scene, and clones a role's
 * AI onto another role. Each check first rejects missing, dead or recycled roles through IsLive,
 * then compares a measured value with a limit through Compare, where dir above 0 means greater
 * than and anything else less than. Distances are measured on the ground plane by zeroing y, and
 * the group checks scan sceneZoneManager's zoneRBObjList in order.
 */
using UnityEngine;
using Game.Core;

namespace App.Effects
{
	// 技能 AI 的条件判断 (SkillAiController): 生命按百分比, 距离按世界单位
	public class AiFunctions
	{
		static AiFunctions _inst;
		public static AiFunctions inst
		{
			get
			{
				if (_inst == null)
				{
					_inst = new AiFunctions();
				}
				return _inst;
			}
		}

		// dir 1: 高于, -1: 低于
		static bool Compare(float value, int dir, float limit)
		{
			// Both directions are strict, so a value equal to the limit is false either way:
			// health at exactly 50% fails both dir 1 and dir -1 with percent 50.
			return dir > 0 ? value > limit : value < limit;
		}

		static bool IsLive(xdBaseRoleLogic r)
		{
			// r's own truth test runs first, so a missing role is rejected before any of its
			// methods are called.
			return r && !r.isRoleDead() && !r.mRecycleFlag;
		}

		public bool CheckRoleLife(xdBaseRoleLogic role, int dir, int percent)
		{
			if (!IsLive(role))
			{
				return false;
			}
			float max = role.propIO.A(RoleProperty.rpHealth);
			// A divisor of 0 or less returns false rather than dividing by zero.
			if (max <= 0)
			{
				return false;
			}
			// The percentage is B * 100 / A of rpHealth: B 30 with A 120 gives 25, which passes
			// dir -1 with percent 30.
			return Compare(role.propIO.B(RoleProperty.rpHealth) * 100f / max, dir, percent);
		}

		public bool CheckFriendLife(xdBaseRoleLogic me, int dir, int percent, ref xdBaseRoleLogic target)
		{
			for (int i = 0; i < sceneZoneManager.inst.zoneRBObjList.Count; i++)
			{
				SceneObject zo = sceneZoneManager.inst.zoneRBObjList[i];
				xdBaseRoleLogic lg = zo.footLogic;
				// The first qualifying ally in list order wins; target is written only on success
				// and left as it was otherwise.
				if (IsLive(lg) && me.checkTargetRelative(lg) == RelationKind.alliance && CheckRoleLife(lg, dir, percent))
				{
					target = lg;
					return true;
				}
			}
			return false;
		}

		public bool CheckRoleToTagDis(xdBaseRoleLogic me, xdBaseRoleLogic target, int dir, int dis)
		{
			if (!IsLive(me) || !IsLive(target))
			{
				return false;
			}
			Vector3 d = me.footMan.transform.position - target.footMan.transform.position;
			d.y = 0;
			return Compare(d.magnitude, dir, dis);
		}

		// center 周围 range 内与 me 关系为 relation 的活着的角色数, 与 num 比较
		public bool CheckRangeHasRoleNum(xdBaseRoleLogic me, xdBaseRoleLogic center, int range, int dir, int num, RelationKind relation)
		{
			if (!IsLive(me) || !IsLive(center))
			{
				return false;
			}
			Vector3 pos = center.footMan.transform.position;
			int count = 0;
			for (int i = 0; i < sceneZoneManager.inst.zoneRBObjList.Count; i++)
			{
				SceneObject zo = sceneZoneManager.inst.zoneRBObjList[i];
				xdBaseRoleLogic lg = zo.footLogic;
				if (!IsLive(lg) || me.checkTargetRelative(lg) != relation)
				{
					continue;
				}
				Vector3 d = lg.footMan.transform.position - pos;
				d.y = 0;
				// The range test is inclusive, and center itself is counted when it passes the
				// relation test.
				if (d.magnitude <= range)
				{
					count++;
				}
			}
			// Example: 3 matching roles within range with dir 1 and num 2 gives 3 > 2, so true.
			return Compare(count, dir, num);
		}

		public bool CheckRoleHasSomeBuff(xdBaseRoleLogic role, int buffKind)
		{
			return role.mBufferList.Exists(b => (int)b.buffTplBd.cType == buffKind);
		}

		public void CopyAi(xdBaseRoleLogic from, xdBaseRoleLogic to, float sustainTime)
		{
			// to 得到和 from 同阵营的 AI, 进入场景; sustainTime > 0 时到时消失
			AiOrders.lgRoleAIMag ai = AiOrders.BattleData.inst.MyAiObjMag.Spawn(to.footMan.name).AddComponent<AiOrders.lgRoleAIMag>();
			ai.MyLogic = to;
			ai.thisRoleData = to.roleData;
			// The new AI is allied when from belongs to the first camp in xdCampList, and hostile
			// otherwise.
			ai.thisRoleCampState = from.camp == AiOrders.BattleData.inst.xdCampList[0] ? RelationKind.alliance : RelationKind.against;
			ai.f_ThinkOnceCD = AiOrders.BattleData.inst.A(to.roleData.prop.ai_level);
			ai.IniAi(string.Empty, false);
			ai.b_SkillAiWork = to.roleData != App.GameFlags.PlayerManager.Ins.theMe;	//主角的技能由玩家按按钮放, 英雄和对手的由 AI 放
			AiOrders.BattleData.inst.RoleListInBattleScene.LiveRoleLogicList.Add(ai);
			ai.CB_PutInBattleScene();
			// AI work is switched on only after the role is set up, registered in the live list
			// and placed in the scene.
			ai.b_AIWork = true;
			if (sustainTime > 0)
			{
				// With sustainTime 0 or less the copy is not destroyed here.
				Object.Destroy(to.gameObject, sustainTime);
			}
		}
	}
}
