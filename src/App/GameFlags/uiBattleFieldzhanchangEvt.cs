/*
 * On click, calls one of two uiBattleFieldMag methods: sort 0 picks the first and any other value
 * the second; with no manager linked nothing happens.
 */
using UnityEngine;

namespace App.GameFlags
{
	// 战场按钮: 0 进入战场, 1 继续战场
	public class uiBattleFieldzhanchangEvt : MonoBehaviour
	{
		public int sort;
		public uiBattleFieldMag mainMag;

		void OnClick()
		{
			if (mainMag == null)
			{
				return;
			}
			if (sort == 0)
			{
				mainMag.jinruzhanchang(0);
			}
			else
			{
				mainMag.jinruzhanchangDataGetItDirect();
			}
		}
	}
}
