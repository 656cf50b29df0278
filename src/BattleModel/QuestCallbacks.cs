/*
 * Response handlers for quest.* actions, each named in the comment above it. All six forward their
 * arguments unchanged to MainlineCallbacks.OnReceive.
 */
using System.Collections;
using App.Babies;

namespace BattleModel
{
	// quest.* 应答 (主线任务界面缺失): 同任务奖励的应答, 结果随推送 (daily, mainline) 到达
	public class QuestCallbacks
	{
		// quest.init
		public static void D(int r, IDictionary data, ServerRequest req)
		{
			// Because every handler shares MainlineCallbacks.OnReceive, a change there affects all
			// of these quest actions at once.
			MainlineCallbacks.OnReceive(r, data, req);
		}

		// quest.switchArea
		public static void d(int r, IDictionary data, ServerRequest req)
		{
			MainlineCallbacks.OnReceive(r, data, req);
		}

		// quest.forward
		public static void E(int r, IDictionary data, ServerRequest req)
		{
			MainlineCallbacks.OnReceive(r, data, req);
		}

		// quest.battleStart
		public static void e(int r, IDictionary data, ServerRequest req)
		{
			MainlineCallbacks.OnReceive(r, data, req);
		}

		// quest.battleOver
		public static void F(int r, IDictionary data, ServerRequest req)
		{
			MainlineCallbacks.OnReceive(r, data, req);
		}

		// quest.battleOver (快速)
		public static void f(int r, IDictionary data, ServerRequest req)
		{
			MainlineCallbacks.OnReceive(r, data, req);
		}
	}
}
