/*
 * Plain data holder pairing a Battle.WorldPlayer with three per-fight integer counters.
 */
using UnityEngine;

namespace BattleModel
{
	public class FightResult
	{
        public Battle.WorldPlayer thisFightPlayer;
		public int zhanci;//: 为第几个战次的战斗，打第一就是1，一共5个，所以返回1~5
		public int shenyuzhanJiangli;//: 剩余战斗奖励
		public int quanlitiaozhanXiaohao;//: 权力挑战消耗数量，
	}
}
