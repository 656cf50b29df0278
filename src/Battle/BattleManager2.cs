/*
 * Singleton that remembers whether the next fight uses the arena or the battlefield formation, and
 * makes sure TeamManager has a team of that kind before the battle starts.
 */
using Attributes;

namespace Battle
{
	// 竞技场/战场出战阵容
	public class BattleManager2
	{
		public enum FormationKind
		{
			kJJC,
			kJDC,
		}

		static BattleManager2 ins;
		public static BattleManager2 Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new BattleManager2();
				}
				return ins;
			}
		}

		public FormationKind formation;

		// 没有对应的队伍时按当前队伍建一个
		public void PrepareFormation()
		{
			TeamManager tm = TeamManager.Instance;
			// A team is created only when none exists, so an existing lineup is kept as it is.
			if (formation == FormationKind.kJJC && tm.GetJJCTeam() == null)
			{
				tm.CreateJJCTeam();
			}
			else if (formation == FormationKind.kJDC && tm.GetJDCTeam() == null)
			{
				tm.CreateJDCTeam();
			}
		}

		public void B()
		{
			PrepareFormation();
		}
	}
}
