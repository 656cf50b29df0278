/*
 * Reusable projectile: setParam arms it and shows its object, then update moves it each frame
 * toward the live target or a saved point and calls the hit callback on arrival. The straight-line
 * position is kept in flatPos, and an arc height is added on top only for the displayed position.
 */
using UnityEngine;

namespace Battle2
{
	// 一个投掷物: 从施放者飞向目标(或目标点), 到达时回调
	public class AmmoShot
	{
		public delegate void HitCallback(AmmoShot shot, xdBaseRoleLogic target, bool lostTarget);

		public string ammoName = string.Empty;
		public GameObject geroy;
		public xdWeaponLogic xdWL;
		public xdBaseRoleLogic applyManLg;
		public xdBaseRoleLogic targetLg;
		public bool isNoTarget;
		public bool used;
		public Vector3 startPos;
		public Vector3 lastPos;
		public float arcFlyHeightSpeed;
		public object stripLg;

		private string effectName;
		private float speed;
		private fennoTo.xdDamageInfo damageInfo;
		private HitCallback onHit;
		private Vector3 flatPos;
		private float totalDist;

		public void setParam(string effect, float flySpeed, fennoTo.xdDamageInfo info, HitCallback hit)
		{
			effectName = effect;
			speed = flySpeed;
			damageInfo = info;
			onHit = hit;
			arcFlyHeightSpeed = 0;
			if (!isNoTarget && applyManLg != null)
			{
				// A shot with a target starts at the caster's mount; any other shot keeps the
				// startPos its caller set.
				startPos = applyManLg.getFootManMount(xdAmmoMgr.Instance.bindMount).transform.position;
			}
			flatPos = startPos;
			// totalDist is fixed at launch and scales both the arc height and its progress, even
			// if the target moves afterwards.
			totalDist = (TargetPos() - startPos).magnitude;
			geroy.transform.position = startPos;
			geroy.SetActive(true);
			used = true;
		}

		private Vector3 TargetPos()
		{
			if (targetLg != null)
			{
				return targetLg.getFootManMount(1).transform.position;
			}
			return lastPos;
		}

		public void update(float dt)
		{
			Vector3 target = TargetPos();
			Vector3 dir = target - flatPos;
			float step = speed * dt;
			float dist = dir.magnitude;
			// The shot arrives when the remaining distance fits within this frame's step. used is
			// cleared before the callback runs, and lostTarget is true when the target was
			// dropped.
			if (dist <= step)
			{
				geroy.transform.position = target;
				used = false;
				geroy.SetActive(false);
				if (onHit != null)
				{
					onHit(this, targetLg, targetLg == null);
				}
				return;
			}
			flatPos += dir * (step / dist);
			Vector3 pos = flatPos;
			if (totalDist > 0)
			{
				// For example, with totalDist 10 and t 0.5, the height added is
				// arcFlyHeightSpeed*10*0.25, which is the peak. t is 0 at launch and 1 on arrival,
				// so the arc meets the straight path at both ends; setParam resets the speed to 0,
				// so the path stays flat unless the speed is set afterwards.
				float t = Mathf.Clamp01(1f - (dist - step) / totalDist);
				pos.y += arcFlyHeightSpeed * totalDist * t * (1f - t);
			}
			geroy.transform.position = pos;
		}

		// 拖尾只是画面, 没有要更新的数据
		public void updateForLateUp(float time, float dt)
		{
		}

		// 目标已回收: 飞向它最后的位置
		public void loseLockTarget()
		{
			if (targetLg != null)
			{
				// The target's position is saved before the target is cleared, so the shot keeps
				// flying to where the target was.
				lastPos = targetLg.getFootManMount(1).transform.position;
			}
			targetLg = null;
		}

		// 施放者已回收
		public void applySelfBeCycle()
		{
			applyManLg = null;
		}

		public void destroyAllStrip()
		{
			stripLg = null;
		}
	}
}
