/*
 * On click, passes its configured click id to the linked HeroDecomposeMsg, doing nothing when none
 * is linked.
 */
using UnityEngine;

namespace App.GameFlags
{
	public class btHeroDecomposeEvent : MonoBehaviour
	{
		public int nClickId;
		public HeroDecomposeMsg HeroDecomposeMsgLogic;

		void OnClick()
		{
			if (HeroDecomposeMsgLogic)
			{
				HeroDecomposeMsgLogic.CallFunc(nClickId);
			}
		}
	}
}
