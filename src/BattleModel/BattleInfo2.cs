/*
 * Plain data holder for the battle-field screen, read by uiBattleFieldMag from
 * BattleManager.Instance.battleInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Inventory;

namespace BattleModel
{
	public class BattleInfo2
	{
		public int wanjiaPingzhi;//: 玩家的战斗值的等级，信名字的颜色与卡片的白板颜色绑定了
		public string wanjiaMingzi = string.Empty;//: 玩家的名字,前端显示用的

		public List<LevelRange> dengjiList = new List<LevelRange> (0);
		public List<RankEntry> dengjiPaiHangList = new List<RankEntry> (0);
		
		public int zuorishenglishu;//: 昨天连胜数,
		
		public int lianshengshuDay;//: 玩家当天的连胜数,
		public int lianshengshuHist;//: 历史最高连胜数,
		public int lianshengshuNow;//: 当前连胜数
		public int dangqianpaiming;//: 当前排名次，-1表示没有排名
    
		public int shengyucishu;//: 免费剩余次数
		public int zuidacishu;//最大的免费次数，这是使用功能后的显示，用来带出分母的。
		public bool jixuzhanchang;//: 继续战场，显示用
		/// <summary>
		/// Not filled here: uiBattleFieldMag sets it to reOpenTime minus curTime and counts it down
		/// every frame.
		/// </summary>
		public float shengyuTimeSec;

		public BattleInfo2 ()
		{

		}
	}
}
