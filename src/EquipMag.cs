/*
 * Drives the artifact screen. Awake builds the button objects, UpdateItem renders the slot labels
 * and the backpack list, and btEquipEvent presses and drops become HeraldryEquipManager or
 * BackpackManager calls. A press on a slot loads EquipCursor with that slot's artifact. CallDrop
 * reads the cursor to equip, swap or unequip, then rebuilds the list. selected, set by ShowDetail,
 * is the artifact that buttons 7, 8 and 9 act on, and it is cleared after one action.
 */
using UnityEngine;
using System.Collections.Generic;
using Equipment;
using App.Inventory;

// 神器界面 (界面缺失): 纹章上的六个神器槽 Slot1..Slot6 (槽按钮 BT_Item0), 背包里的神器列表 (EquipItem 条目 equip_<n>),
// 选中神器的升级面板 (EquipUpgrade); 拖放: 列表→槽 装备, 槽→槽 交换, 槽→列表 卸下 (列表空时是空格 equip_1, 按钮 0);
// 按钮 7 进阶 8 分解 9 出售 (btEquipEvent 松开时)
public class EquipMag : MonoBehaviour
{
	/// <summary>
	/// Only the first instance claims Ins, and OnDestroy releases it only if it is still this one.
	/// </summary>
	public static EquipMag Ins;
	public GameObject ItemPrefab;
	public UIGrid ItemGrid;
	public UIPanel ListPanel;
	public EquipUpgrade Upgrade;
	public EquipCursor Cursor;
	List<GameObject> items = new List<GameObject>();
	EquipData selected;

	void Awake()
	{
		if (Ins == null)
		{
			Ins = this;
		}
		// Ids up to max_equips get a "BT_Item0" object under the matching SlotN. Higher ids up to
		// 9 get "ButtonN" under the panel root; with max_equips 6, that gives Button7 to Button9.
		for (int i = 1; i <= 9; i++)
		{
			btEquipEvent bt = Button(i <= HeraldryEquipManager.Instance.max_equips ? "BT_Item0" : "Button" + i,
				i <= HeraldryEquipManager.Instance.max_equips ? transform.Find("Slot" + i) : transform).AddComponent<btEquipEvent>();
			bt.nClickId = i;
			bt.EquipMagLogic = this;
		}
		// The upgrade panel's two buttons are replaced by bare GameObjects with the same names
		// under that panel.
		Destroy(Upgrade.EquipUpgradeButton);
		Destroy(Upgrade.EquipClose);
		Upgrade.EquipUpgradeButton = Button("EquipUpgradeButton", Upgrade.transform);
		Upgrade.EquipClose = Button("EquipClose", Upgrade.transform);
	}

	// 按钮物体
	static GameObject Button(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	void OnDestroy()
	{
		if (Ins == this)
		{
			Ins = null;
		}
	}

	// 按下槽: 光标带上槽里的神器; 松开按钮 7/8/9: 进阶/分解/出售选中的神器
	public void CallFunc(int nClickId, bool isPressed)
	{
		// Slot ids, and also 0 from the blank list cell, take this branch; id 0 never yields an
		// artifact.
		if (nClickId <= HeraldryEquipManager.Instance.max_equips)
		{
			EquipData data = nClickId == 0 ? null : HeraldryEquipManager.Instance.GetEquipAtSlot(nClickId);
			// Releasing, or pressing an empty slot, hides the cursor. Pressing an empty slot also
			// clears its data, so a following CallDrop returns at once.
			if (!isPressed || data == null)
			{
				if (isPressed)
				{
					EquipCursor.Instance.SetData(null);	// 空槽: 光标不带神器, 拖放什么也不做
				}
				EquipCursor.Instance.HideCursor();
				return;
			}
			EquipCursor.Instance.SetEquipIMG(data.dataRef.icon_atlas, data.dataRef.icon_spriteName);
			EquipCursor.Instance.SetEquipQuality(data.dataRef.quality);
			EquipCursor.Instance.SetIndex(nClickId);
			EquipCursor.Instance.SetData(data);
			EquipCursor.Instance.SetIsFromList(false);
			EquipCursor.Instance.SetEquipLevel(data.lvl);
			EquipCursor.Instance.ShowCursor();
			ShowDetail(data);
			return;
		}
		// Actions run only on release, with a selection, and only for an artifact not currently
		// equipped.
		if (isPressed || selected == null || HeraldryEquipManager.Instance.IsEquipped(selected))
		{
			return;
		}
		if (nClickId == 7)
		{
			// Candidate materials are the other backpack artifacts with the same real_id; only the
			// first is sent, and only when F() of the selection is nonzero.
			List<EquipData> mats = BackpackManager.Instance.GetAllEquips().FindAll(e => e != selected && e.dataRef.real_id == selected.dataRef.real_id);
			if (mats.Count > 0 && selected.F() != 0)
			{
				HeraldryEquipManager.Instance.updateWeapon2Server(selected, mats.GetRange(0, 1));
			}
		}
		else if (nClickId == 8)
		{
			HeraldryEquipManager.Instance.meltWeapon2Server(selected);
		}
		else
		{
			// Id 9, or any other non-slot id, ends up here.
			BackpackManager.Instance.RequestEquip(selected.uuid);
		}
		// The selection is used once; another action needs the detail view opened again.
		selected = null;
	}

	// 拖到槽上: 列表里的神器装上 (槽位须是纹章上它的部件位), 别的槽里的交换过来
	public void CallDrop(int nClickId)
	{
		EquipData data = EquipCursor.Instance.GetData();
		if (data == null)
		{
			return;
		}
		// Target 0, the blank list cell, counts as a drop on the list, which unequips.
		if (nClickId == 0)
		{
			OnExchange(0, 0, null, null, null);
			return;
		}
		// A drag that started on a slot swaps the source slot with the target slot.
		if (!EquipCursor.Instance.GetIsFromList())
		{
			HeraldryEquipManager.Instance.SwapSlotsAndSync(EquipCursor.Instance.GetIndex(), nClickId);
		}
		else
		{
			HeraldrySet set = HeraldryEquipManager.Instance.FindHeraldryByEquip(data);
			// list_parts[n - 1] is the real_id expected in slot n. With parts 11, 12, 13, an
			// artifact of real_id 12 fits only slot 2, and slot 4 fails the Count test and shows
			// HC1.
			if (set == null || nClickId > set.list_parts.Count || set.list_parts[nClickId - 1] != data.dataRef.real_id)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("HC1", 0);
				return;
			}
			// A nonzero result from CanEquipInSlot refuses the drop with notice HC3.
			if (HeraldryEquipManager.Instance.CanEquipInSlot(nClickId, data) != 0)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("HC3", 0);
				return;
			}
			HeraldryEquipManager.Instance.EquipAndSync(nClickId, data);
		}
		UpdateItem();
	}

	// 拖到列表上: 槽里的神器卸下
	void OnExchange(int type, int quality, string atlas, string sprite, EquipData data)
	{
		// Only a cursor carrying an artifact from a slot unequips; a drag that began in the list
		// does nothing here.
		if (!EquipCursor.Instance.GetIsFromList() && EquipCursor.Instance.GetData() != null)
		{
			HeraldryEquipManager.Instance.UnequipAndSync(EquipCursor.Instance.GetIndex(), EquipCursor.Instance.GetData());
			UpdateItem();
		}
	}

	public void CloseDraggable()
	{
		ListPanel.enabled = false;
	}

	public void OpenDraggable()
	{
		ListPanel.enabled = true;
	}

	// 清掉选中状态
	public void ClearEquip()
	{
		foreach (GameObject go in items)
		{
			go.GetComponent<EquipItem>().ClearEquipSelectState();
		}
		EquipCursor.Instance.HideCursor();
	}

	// 槽上的神器和背包里的神器列表
	public void UpdateItem()
	{
		// Points HeraldryEquipManager's callback fields at this object and this method.
		HeraldryEquipManager.Instance.CB_Obj = gameObject;
		HeraldryEquipManager.Instance.CallbackFunction = "UpdateItem";
		for (int i = 1; i <= HeraldryEquipManager.Instance.max_equips; i++)
		{
			EquipData data = HeraldryEquipManager.Instance.GetEquipAtSlot(i);
			transform.Find("Slot" + i).GetComponent<UILabel>().text = data == null ? string.Empty : data.dataRef.name + " +" + data.lvl;
		}
		foreach (GameObject go in items)
		{
			// Destroy takes effect only at frame end. Detaching first keeps the old rows out of
			// ItemGrid.Reposition below.
			go.transform.parent = null;
			Destroy(go);
		}
		items.Clear();
		List<EquipData> bag = BackpackManager.Instance.GetAllEquips();
		for (int i = 0; i < bag.Count; i++)
		{
			GameObject go = Instantiate(ItemPrefab) as GameObject;
			// Row names count from 1 (equip_1 is bag[0]), while SetEquipIndex gets the zero-based
			// position.
			go.name = "equip_" + (i + 1);
			go.transform.parent = ItemGrid.transform;
			EquipItem item = go.GetComponent<EquipItem>();
			item.Item = Button("Item0", go.transform);
			item.Item2 = Button("Item2", go.transform);
			item.thisUpdatePanelCS.dragThisPanel = ListPanel;
			item.SetEquipData(bag[i]);
			item.SetEquipItemQuailty(bag[i].dataRef.quality);
			item.SetEquipItemIMG(bag[i].dataRef.icon_atlas, bag[i].dataRef.icon_spriteName);
			item.SetEquipItemName(bag[i].dataRef.name);
			item.SetEquipPlus(bag[i].lvl);
			item.SetEquipIndex(i);
			item.SetExchangeCallback(OnExchange);
			item.SetCallDraggable(CloseDraggable, OpenDraggable);
			item.SetCallDetail(ShowDetail);
			item.SetCallSelectClear(ClearEquip);
			items.Add(go);
		}
		// With an empty bag, a bare equip_1 cell with a button is added so the list still offers a
		// drop target.
		if (bag.Count == 0)
		{
			GameObject go = Button("equip_1", ItemGrid.transform);
			Button("Item0", go.transform).AddComponent<btEquipEvent>().EquipMagLogic = this;
			items.Add(go);
		}
		ItemGrid.Reposition();
	}

	void ShowDetail(EquipData data)
	{
		// Sets the artifact that buttons 7, 8 and 9 act on and reloads the upgrade panel with it.
		selected = data;
		Upgrade.ClearMaterial();
		Upgrade.SetEquipData(data);
		Upgrade.ShowUpgradePanel();
	}

	// 升级后刷新升级面板
	public void UpdateUpgradeDetail()
	{
		if (selected != null)
		{
			Upgrade.HideUpgradePanel();
			// Looks the artifact up again by uuid so the panel shows its data after the upgrade.
			ShowDetail(HeraldryEquipManager.Instance.FindEquipByUuid(selected.uuid));
		}
	}
}
