/*
 * Exploration scene with a static Ins that is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

//探索场景
public class MapExplorer : MonoBehaviour
{
	public static MapExplorer Ins;

	void Awake()
	{
		Ins = this;
	}

	void OnDestroy()
	{
		Ins = null;
	}

	//0 关闭探索; 其它: 去副本 (同 ExplorerTrain 的 ChangeToDungeonStep)
	public void CallFunc(int i)
	{
		// The scene is hidden for every button; only nonzero ids also open the normal dungeon
		// menu.
		HideExplorerScence();
		if (i != 0)
		{
			App.GameFlags.PlayerManager.Ins.From2Menu = (int)App.Inventory.DungeonCategory.Normal;
			UIIndexPanelLogic.Ins.IniOpenFun((int)Interface.MenuButton.Dungeon);
		}
	}

	public void HideExplorerScence()
	{
		gameObject.SetActive(false);
	}
}
