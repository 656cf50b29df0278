/*
 * Carries battle results. SkipRewardInfo holds a skip's main reward plus the parallel liansheng
 * and combos lists, which SkipRewardStep consumes from the front. BattleResult keeps the latest
 * curReward and optional ComboReward from ParseFightReward, and ComboReward tags a combo bundle
 * with the streak it was earned at.
 */
using System.Collections.Generic;
using App.Babies;

namespace Battle
{
    public class SkipRewardInfo
    {
        public List<string> liansheng = new List<string>();

        public RewardBundle rwd = new RewardBundle();
        public List<RewardBundle> combos = new List<RewardBundle>();

        public SkipRewardInfo()
        {
        }
    }

    public class BattleResult
    {
        public bool isWin;
        public WorldPlayer fightPlyer;
        public ComboReward reward;
        public RewardBundle curReward;

        public BattleResult()
        {
        }

        public void ClearResult()
        {
        }
    }

    public class ComboReward
    {
        public int id;
        public RewardBundle combo = new RewardBundle();
        public ComboReward()
        {
        }
    }
}
