/*
 * Plain data holder pairing an id with a list of RankEntry rows.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BattleModel
{
	public class RankBoard
	{
		public int id;
		public List<RankEntry> list_rank = new List<RankEntry>();
		
		public RankBoard ()
		{

		}
	}
}
