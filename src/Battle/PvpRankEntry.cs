/*
 * Plain data row for one arena ranking entry, with no behaviour.
 */
namespace Battle
{
	// 竞技场排行一行
	public class PvpRankEntry
	{
		public int rank;
		public string playerName;
		public int quality;
		public int lvl;
		public int world_id;
	}
}
