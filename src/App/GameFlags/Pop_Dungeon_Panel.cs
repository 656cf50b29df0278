/*
 * Singleton popup that shows where a material comes from, cleared on destroy only if ins is still
 * this one. InitItem jumps to the dungeon screen, and re_login_game hides the panel.
 */
using UnityEngine;
using App.Inventory;

namespace App.GameFlags
{
	// 材料掉落关卡弹窗
	public class Pop_Dungeon_Panel : MonoBehaviour
	{
		public static Pop_Dungeon_Panel ins;

		void Awake()
		{
			ins = this;
		}

		void OnDestroy()
		{
			if (ins == this)
			{
				ins = null;
			}
		}

		//材料的获取途径: 打开副本界面, 显示它的第一个掉落关卡 (UIDungeonMag.OpenUI 读 PlayerShowSmallDuId)
		public void InitItem(RuneConfig item, object from)
		{
			// Needs at least one production entry, and only the first is used. The id must be
			// stored before the dungeon menu opens.
			PlayerManager.Ins.PlayerShowSmallDuId = BattleModel.BattleMapDb.Ins.A(item.list_productin[0]).areaPos;
			UIIndexPanelLogic.Ins.IniOpenFun((int)Interface.MenuButton.Dungeon);
		}

		public void re_login_game()
		{
			gameObject.SetActive(false);
		}
	}
}
