namespace Battle
{
	// 地图事件 (BattleEvent.CreateMapEvent)
	public class be
	{
	}

	// 其他事件的来源 (BattleEvent.LoadOtherEvent); be and bE share one file: MSBuild sees be.cs and bE.cs as one name
	public class bE
	{
		static bE ins;
		public static bE Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new bE();
				}
				return ins;
			}
		}

		public bD A()
		{
			return new bD();
		}
	}
}
