/*
 * Plain data row for one trial map; TrialManager loads its mapID as the battle map.
 */
namespace App.ServerConfig
{
	public class TrialMap
	{
		public string name;
		public int type;
		public int staNeed;
		public int mapID;
		public string describe;
		public int openLvl;
		public string icon;
	}
}
