using UnityEngine;

/// <summary>
/// Fills one item slot in the runes UI: icon, count, quality frame and a click component, each set
/// by a separate call.
/// </summary>
public class RunesItemEvent: MonoBehaviour {

	/// <summary>
	/// The object that SetButton adds a click component to; it must be assigned before SetButton
	/// runs.
	/// </summary>
	public GameObject Items;
	public UISprite ItemPic;
	public UILabel ItemCount;
	public UISprite Skin_Quality;
	public UISprite Skin_QualityBG;

	void Start () {
	}

	void Update () {
	}

	/// <summary>
	/// The argument i names the atlas fetched through lgAtlasMag.inst, and j names the sprite
	/// inside it; the atlas is set first, so the name refers to the new atlas.
	/// </summary>
	public void SetItemPic(string i , string j){
		ItemPic.atlas = lgAtlasMag.inst.GetThisAtlas(i);
		ItemPic.spriteName = j;
	}

	public void SetItemCount(int i){
		ItemCount.text = i.ToString();
	}

	/// <summary>
	/// Each call adds another btItemRunesEvent to Items, so calling twice leaves two components;
	/// each gets the click id and a reference back to this slot.
	/// </summary>
	public void SetButton(int i){
		btItemRunesEvent Equip = Items.AddComponent<btItemRunesEvent>();
		Equip.nClickId = i;
		Equip.ItemsLogic = this;
	}

	public void CallFunc(int i){
		Debug.Log("Button Click ID" + i);
	}

	public void SetSkinQuality(int i){
		// Values 1 to 6 pick the white, green, blue, purple, orange or gold frame and background;
		// for example, 3 gives UI_Icon_ItemsFrame_Blue and UI_Icon_ItemsFrame_BG_Blue. Any other
		// value leaves both sprites unchanged.
		switch(i){
		case 1:
			Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Frame");
			Skin_Quality.spriteName = "UI_Icon_ItemsFrame_White";
			Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Frame_BG");
			Skin_QualityBG.spriteName = "UI_Icon_ItemsFrame_BG_White";
			break;
		case 2:
			Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Frame");
			Skin_Quality.spriteName = "UI_Icon_ItemsFrame_Green";
			Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Frame_BG");
			Skin_QualityBG.spriteName = "UI_Icon_ItemsFrame_BG_Green";
			break;
		case 3:
			Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Frame");
			Skin_Quality.spriteName = "UI_Icon_ItemsFrame_Blue";
			Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Frame_BG");
			Skin_QualityBG.spriteName = "UI_Icon_ItemsFrame_BG_Blue";
			break;
		case 4:
			Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Frame");
			Skin_Quality.spriteName = "UI_Icon_ItemsFrame_Purple";
			Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Frame_BG");
			Skin_QualityBG.spriteName = "UI_Icon_ItemsFrame_BG_Purple";
			break;
		case 5:
			Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Frame");
			Skin_Quality.spriteName = "UI_Icon_ItemsFrame_Orange";
			Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Frame_BG");
			Skin_QualityBG.spriteName = "UI_Icon_ItemsFrame_BG_Orange";
			break;
		case 6:
			Skin_Quality.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Frame");
			Skin_Quality.spriteName = "UI_Icon_ItemsFrame_Gold";
			Skin_QualityBG.atlas = lgAtlasMag.inst.GetThisAtlas("UI_Icon_Frame_BG");
			Skin_QualityBG.spriteName = "UI_Icon_ItemsFrame_BG_Gold";
			break;
		}
	}
	
}
