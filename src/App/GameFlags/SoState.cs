/*
 * A state carrying a list of GameEvents names it has not handled, emptied on exit.
 */
using System.Collections.Generic;
using Game.Core;

namespace App.GameFlags
{
	public class SoState : State
	{
		// 状态未处理的事件 (GameEvents 名)
		public List<string> list_sleep_event = new List<string>();

		public SoState(string name) : base()
		{
			this.stateName = name;
		}

		public override void OnExit()
		{
			// Cleared before base.OnExit, so the next entry starts with no leftover events.
			list_sleep_event.Clear();
			base.OnExit();
		}
	}
}
