/*
 * Controls the inventory panel. Awake creates CloseBag and ExtendBag children whose
 * btInventoryEvent ids 0 and 1 point back here. CallFunc closes the panel for id 0, or expands the
 * pack by one page for any other id.
 */
using UnityEngine;

//背包界面
public class UIInventoryMag : MonoBehaviour
{
	public static UIInventoryMag Ins;

	void Awake()
	{
		Ins = this;
		string[] buttons = { "CloseBag", "ExtendBag" };
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject go = new GameObject(buttons[i]);
			go.transform.parent = transform;
			btInventoryEvent bt = go.AddComponent<btInventoryEvent>();
			// The id follows the array order, so reordering the names changes what each button
			// does.
			bt.nClickId = i;
			bt.InventoryLogic = this;
		}
	}

	void OnDestroy()
	{
		Ins = null;
	}

	//按钮: 0 关闭, 1 扩充一页背包格子
	public void CallFunc(int i)
	{
		if (i == 0)
		{
			gameObject.SetActive(false);
		}
		else
		{
			App.Inventory.BackpackManager.Instance.ExpandPackCells(App.Inventory.BackpackManager.Instance.onePageCellCount);
		}
	}

	//背包数据更新: 重新显示背包
	public void OnNetOK()
	{
		// Removes one loading count, then reopens the inventory view with the new data.
		Loading.Ins.StopLoading();
		GetComponent<lgInventoryMag>().OpenUI();
	}

	public void re_login_game()
	{
		gameObject.SetActive(false);
	}
}
