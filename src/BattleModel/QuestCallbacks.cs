using System.Collections;

namespace BattleModel
{
	// quest.* 应答 (主线任务界面缺失)
	public class QuestCallbacks
	{
		// quest.init
		public static void D(int r, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		// quest.switchArea
		public static void d(int r, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		// quest.forward
		public static void E(int r, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		// quest.battleStart
		public static void e(int r, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		// quest.battleOver
		public static void F(int r, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}

		// quest.battleOver (快速)
		public static void f(int r, IDictionary data, ServerRequest req)
		{
			throw new System.NotImplementedException();
		}
	}
}
