/*
 * Team of heroes by slot, with empty slots held as null and the list pre-sized to TeamManager's
 * baby_max. Slots are set by 1-based index, growing the list when needed, and a removed hero
 * leaves a null gap. Each hero's captain flag is derived from captain_id, and Refresh places the
 * current player's role into the first gap, or at the end when there is none.
 */
using System.Collections.Generic;
using App.Babies;
using App.GameFlags;

namespace Attributes
{
	// 出战队伍: 各位置上的角色(空位为 null) 和队长
	public class Gg : TeamInfo
	{
		public int teamID;
		public int captain_id;
		public List<HeroData> roles = new List<HeroData>();

		public Gg()
		{
			for (int i = 0; i < TeamManager.Instance.baby_max; i++)
			{
				roles.Add(null);
			}
		}

		// 放到位置 slot (从1开始)
		public void A(HeroData role, int slot)
		{
			// Slot 5 in a 4-slot list adds one null, then sets index 4; slot 0 or below throws.
			while (roles.Count < slot)
			{
				roles.Add(null);
			}
			roles[slot - 1] = role;
		}

		public bool A(HeroData role)
		{
			return role != null && roles.Contains(role);
		}

		// 复制另一个队伍
		public void A(Gg team)
		{
			// A new list copies the other team's slot references, so later slot edits here do not
			// change the source team.
			roles = new List<HeroData>(team.roles);
			captain_id = team.captain_id;
		}

		public void a(HeroData role)
		{
			int i = roles.IndexOf(role);
			if (i >= 0)
			{
				roles[i] = null;
			}
		}

		// 按 captain_id 设置队长标记
		public void a()
		{
			for (int i = 0; i < roles.Count; i++)
			{
				HeroData role = roles[i];
				if (role != null)
				{
					// Every non-null hero's flag is rewritten, so a previous captain loses it.
					role.isCaptain = role.e() == captain_id;
					if (role.isCaptain)
					{
						TeamManager.Instance.SetCaptainRole(role);
					}
				}
			}
		}

		// 队伍数据先于主角到达时, 补上主角
		public override void Refresh()
		{
			HeroData me = PlayerManager.Ins.theMe;
			if (me == null || A(me))
			{
				return;
			}
			int i = roles.IndexOf(null);
			if (i < 0)
			{
				roles.Add(me);
			}
			else
			{
				roles[i] = me;
			}
		}

		public override void Apply()
		{
			TeamManager.Instance.EnsureCaptainInit();
		}
	}
}
