/*
 * Configuration for one trial area: type, texts and icons, daily attempt limit, reward id, the
 * list_open integers and its ordered maps added through A. TrialManager keys used counts by
 * nZYType, subtracts them from allTimes and starts battle on the first map.
 */
using System.Collections.Generic;

namespace App.ServerConfig
{
	public class TrialArea
	{
		public App.Effects.SlotNumber zyType;
		public int nZYType;
		public string zyName;
		public string icon;
		public int allTimes;
		public int rewardID;
		public string strin_race;
		public string describe1;
		public string describe2;
		public string describe3;
		public string describe4;
		public string describe5;
		public string slname_icon;
		public List<int> list_open = new List<int>();
		public List<TrialMap> list_map = new List<TrialMap>();

		public void A(TrialMap map)
		{
			list_map.Add(map);
		}
	}
}
