using System.Collections.Generic;

namespace Battle
{
	// 事件地图: 出现的怪物
	public class bd
	{
		public List<int> list_monsterID = new List<int>();
	}

	// 其他事件 (bE.Ins.A() 给出); bd and bD share one file: MSBuild sees bd.cs and bD.cs as one name
	public class bD
	{
	}
}
