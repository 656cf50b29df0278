/*
 * Lazily created singleton holding the debug dark mask that ChangeDarkMask registers; C() is the
 * per-frame hook.
 */
using UnityEngine;

namespace App.GameFlags
{
	public class DebugManager
	{
		static DebugManager ins;
		public static DebugManager Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new DebugManager();
				}
				return ins;
			}
		}

		public GameObject darkMask;

		// debugUI 注册的调试遮罩
		public void ChangeDarkMask(GameObject mask)
		{
			darkMask = mask;
		}

		// PlayerManager.is_debug 时每帧调用
		public void C()
		{
		}
	}
}
