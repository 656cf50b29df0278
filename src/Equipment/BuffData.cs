namespace Equipment
{
	// buff 模板 + 品质/等级
	public class BuffData
	{
		public int ID;
		public int buff_zk;				// 驱散组 (技能按组驱散)
		public App.ServerConfig.StatusEffect cType;
		public float dotSpaceTime;		// 持续伤害/治疗间隔 (秒)
		public int quality;
		public int level;

		public void Setup(int _quality, int _level)
		{
			quality = _quality;
			level = _level;
		}
	}
}
