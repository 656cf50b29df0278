using Attributes;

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

		public void OpenYZCamp(int progress)
		{
			yzProgress = progress;
			if (TeamManager.Instance.GetYZTeam() == null)
			{
				TeamManager.Instance.CreateYZTeam();
			}
			PopInformationWindow.ins.ShowInitCamp();
		}
	}
}
