/*
 * Pairs a cached world player with an integer find time.
 */
using Battle;

namespace Game.Core
{
	//世界玩家的缓存 时间
	public class PlayerFindRecord
	{
		public WorldPlayer refPlayer;
		public int find_time;
	}
}
