/*
 * Singleton that records where the formation screen was opened from, and starts the matching fight
 * when the player confirms. The source is told apart by which of PKChooseMagObj and mainMag is
 * set.
 */
using Attributes;
using BattleModel;

namespace Battle
{
	// 布阵界面的来源: 竞技场选人 / 战场匹配 / 远征
	public class CampGrid
	{
		static CampGrid ins;
		public static CampGrid Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new CampGrid();
				}
				return ins;
			}
		}

		public int PKChooseMagid;
		public lgPKChooseMag PKChooseMagObj;
		public uiBattleFieldPipeiMag mainMag;
		public int yzProgress;

		// 布阵确认: 竞技场向选中的对手发起挑战, 远征挑战当前进度; 战场只是布阵
		public void StartFight()
		{
			// A chosen arena opponent takes priority. The expedition branch runs only when mainMag
			// is also null, and a battlefield source only clears mainMag.
			if (PKChooseMagObj != null)
			{
				Loading.Ins.StartLoading();
				RequestApi.StartArenaBattle(PKChooseMagObj.GetRole().world_uuid);
			}
			else if (mainMag == null)
			{
				Callbacks.YuanzhenManager.Ins.tiaozhan(yzProgress);
			}
			mainMag = null;
		}

		public void OpenYZCamp(int progress)
		{
			yzProgress = progress;
			PKChooseMagObj = null;
			mainMag = null;
			if (TeamManager.Instance.GetYZTeam() == null)
			{
				TeamManager.Instance.CreateYZTeam();
			}
			PopInformationWindow.ins.ShowInitCamp();
		}
	}
}
