using UnityEngine;

namespace BattleModel
{
	public class RankEntry
	{
		public int mingci;//: 排名
		/// <summary>
		/// Used as a 1-based index into UI_QualityFrontColor, so it must be at least 1.
		/// </summary>
		public int pingzhi;//: 玩家的类型，用来显示名字的颜色
		public int dengji;//: 等级
		public int lianshengcishu;//: 连胜次数
		public string wanjiaMing;//: 玩家名字
		public int world_uuid;//对这个人点击查看时，此人的ID，用于卡片显示
		
		public RankEntry ()
		{

		}
	}
}
