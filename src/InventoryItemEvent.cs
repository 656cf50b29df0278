/*
 * Item slot view: its setters load an icon, a quality frame and a background from lgAtlasMag
 * atlases, and fill the count and name labels.
 */
using UnityEngine;
using System.Collections.Generic;
using Equipment;

//物品格子: 图标, 品质框, 数量, 名字
public class InventoryItemEvent : MonoBehaviour
{
	public GameObject EqupItem;
	public UISprite Skin_Quality;
	public UISprite Skin_QualityBG;
	public UILabel ItemCount;
	public UILabel ItemName;
	//特效挂点: 0 品质特效, 1 闪光特效
	public List<GameObject> AeObjs = new List<GameObject>();

	//格子的按钮 (btItemsEvent), 同 RunesItemEvent.CallFunc 只记下点击
	public void CallFunc(bool i, int nClickId)
	{
		Debug.Log("Button Click ID" + nClickId);
	}

	public void SetEqupItem(string atlas, string spriteName)
	{
		UISprite icon = EqupItem.GetComponent<UISprite>();
		// The atlas is looked up by name first, then the sprite is chosen inside it.
		icon.atlas = lgAtlasMag.inst.GetThisAtlas(atlas);
		icon.spriteName = spriteName;
	}

	public void SetEqupItemCount(int count)
	{
		// Every call switches the count label on, and nothing here hides it again.
		ItemCount.gameObject.SetActive(true);
		ItemCount.text = count.ToString();
	}

	public void SetSkinQuality(int quality)
	{
		Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.InventoryQuality_Head_Edge[0]);
		// Element 0 of each quality table names the atlas and element [quality] names the sprite,
		// so quality indexes the table directly.
		Skin_Quality.spriteName = QualityConfig.InventoryQuality_Head_Edge[quality];
		Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.InventoryQuality_Head_Bottom[0]);
		Skin_QualityBG.spriteName = QualityConfig.InventoryQuality_Head_Bottom[quality];
	}

	public void Setname(string name, bool show)
	{
		ItemName.text = name;
		SetShowname(show);
	}

	public void SetShowname(bool show)
	{
		ItemName.gameObject.SetActive(show);
	}
}
