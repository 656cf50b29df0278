/*
 * Applies stacking buffs and ends each stack on its own timer. applyBuffer reuses the role's
 * instance for the same BuffData or adds one, raises its stack count and starts a Dot coroutine on
 * the target; each coroutine removes one stack when done, and the instance leaves the list at 0
 * stacks.
 */
using System.Collections;
using UnityEngine;
using Equipment;
using Game.Core;

namespace App.Effects
{
	// 角色 buff 管理
	public class xdBaseRoleBufferMgr
	{
		static xdBaseRoleBufferMgr _inst;
		public static xdBaseRoleBufferMgr inst
		{
			get
			{
				if (_inst == null)
				{
					_inst = new xdBaseRoleBufferMgr();
				}
				return _inst;
			}
		}

		// 给 to 加上 buff (同一个 buff 叠层): 持续 sustainTime 秒, 每 dotSpaceTime 秒造成 di 的伤害 (isHot 时为治疗), 到时移除
		public BuffInstance applyBuffer(xdBaseRoleLogic to, xdBaseRoleLogic from, float sustainTime, float dotSpaceTime, fennoTo.xdDamageInfo di, bool isHot, BuffData buff, int inWhichBuffList)
		{
			BuffInstance bi = to.mBufferList.Find(x => x.buffTplBd == buff);
			if (bi == null)
			{
				bi = new BuffInstance();
				bi.buffTplBd = buff;
				bi.role = to;
				to.mBufferList.Add(bi);
			}
			bi.buffStackCount++;
			if (isHot)
			{
				di.type = DamageType.recovery;
			}
			to.StartCoroutine(Dot(bi, from, sustainTime, dotSpaceTime, di));
			return bi;
		}

		IEnumerator Dot(BuffInstance bi, xdBaseRoleLogic from, float sustainTime, float dotSpaceTime, fennoTo.xdDamageInfo di)
		{
			// With sustainTime 5 and dotSpaceTime 2 it ticks at 2 and 4, t = 6 ends the loop, and
			// a last wait of 5 % 2 = 1 ends the stack at 5. With dotSpaceTime 0 or less it only
			// waits sustainTime; removal from the list also stops ticking.
			for (float t = dotSpaceTime; dotSpaceTime > 0 && t <= sustainTime && bi.role.mBufferList.Contains(bi); t += dotSpaceTime)
			{
				yield return new WaitForSeconds(dotSpaceTime);
				bi.role.notifyByHurt(di, from, 0, 0);
			}
			yield return new WaitForSeconds(dotSpaceTime > 0 ? sustainTime % dotSpaceTime : sustainTime);
			bi.buffStackCount--;
			if (bi.buffStackCount <= 0)
			{
				bi.b();
			}
		}
	}
}
