/*
 * On click, hides the linked reborn panel first, then reports 1 or 0 to its callback depending on
 * this button object's name.
 */
using UnityEngine;

namespace App.GameFlags
{
	// 复活面板按钮: "1BT_RebornY" 复活, "2BT_Cancel" 放弃
	public class xd_ui_aswRebornBtn : MonoBehaviour
	{
		public xd_ui_reborn lg_asw;

		void OnClick()
		{
			if (lg_asw == null)
			{
				return;
			}
			lg_asw.gameObject.SetActive(false);
			if (lg_asw.funcNotifyRs != null)
			{
				lg_asw.funcNotifyRs(gameObject.name == "1BT_RebornY" ? 1 : 0);
			}
		}
	}
}
