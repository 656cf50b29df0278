using UnityEngine;

// 神器界面 (界面缺失)
public class EquipMag : MonoBehaviour
{
	public static EquipMag Ins;

	void Awake()
	{
		Ins = this;
	}

	void OnDestroy()
	{
		if (Ins == this)
		{
			Ins = null;
		}
	}

	public void CallFunc(int nClickId, bool isPressed)
	{
		throw new System.NotImplementedException();
	}

	public void CallDrop(int nClickId)
	{
		throw new System.NotImplementedException();
	}

	public void CloseDraggable()
	{
		throw new System.NotImplementedException();
	}

	public void OpenDraggable()
	{
		throw new System.NotImplementedException();
	}

	public void ClearEquip()
	{
		throw new System.NotImplementedException();
	}

	public void UpdateItem()
	{
		throw new System.NotImplementedException();
	}

	public void UpdateUpgradeDetail()
	{
		throw new System.NotImplementedException();
	}
}
