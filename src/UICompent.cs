/*
 * Three small UI components. UIOnClickActiveObjs passes a click flag, inverted if set, to a list
 * of objects. UIOnPressEvent keeps an anchor object and one of four data kinds, and reports press
 * and release to ItemPressHandler. UIOnPressPopPanel fills a pop-up's sprites and labels, sizes
 * its backgrounds to the text and attaches it under a given object. A pop-up is normally filled
 * with CreateAtlas and then SetDescrip, which ends by positioning the panel.
 */
using UnityEngine;
using App.Inventory;
using App.Babies;
using App.GameFlags;
using Equipment;

public class UIOnClickActiveObjs : MonoBehaviour {

	public GameObject[] ActiveObjsWhenOnClick;

	public bool IsReverse;

	/// <summary>
	/// Each object in ActiveObjsWhenOnClick gets "OnActive" with the final flag. SendMessage's
	/// default options log an error for a target with no OnActive(bool) receiver.
	/// </summary>
	public void ActiveObjsByOnClick(bool actived)
	{
		if (IsReverse)
		{
			actived = !actived;
		}

		for (int i = 0; i < ActiveObjsWhenOnClick.Length; i ++)
		{
			ActiveObjsWhenOnClick[i].SendMessage("OnActive", actived);
		}
	}
}

public class UIOnPressEvent : MonoBehaviour {

	RuneConfig temp_rune;
	
	ItemTemplate temp_template;
	
	HeroData temp_hero;
	
	EquipData temp_item;

	public GameObject Father;

	void OnPress (bool isPressed)
	{
		if(isPressed)
		{
			// The checks run in a fixed order: rune, template, hero, equipment. If several SetItem
			// overloads were used on one component, the first match here wins. A press does
			// nothing if Father is null or no data was set.
			if (temp_rune != null && Father != null)
			{
				ItemPressHandler.Ins.A(Father, temp_rune, true);
			}
			else if (temp_template != null && Father != null)
			{
				ItemPressHandler.Ins.A(Father, temp_template, true);
			}
			else if (temp_hero != null && Father != null)
			{
				ItemPressHandler.Ins.A(Father, temp_hero, true);
			}
			else if (temp_item != null && Father != null)
			{
				ItemPressHandler.Ins.A(Father, temp_item, true);
			}
		}
		else
		{
			// Release always calls the parameterless overload, whichever data was stored.
			ItemPressHandler.Ins.A();
		}
	}

	/// <summary>
	/// Each overload sets Father and only its own data field, leaving the others as they were.
	/// </summary>
	public void SetItem(GameObject i, RuneConfig j)
	{
		Father = i;
		temp_rune = j;
	}

	public void SetItem(GameObject i, ItemTemplate j)
	{
		Father = i;
		temp_template = j;
	}

	public void SetItem(GameObject i, HeroData j)
	{
		Father = i;
		temp_hero = j;
	}

	public void SetItem(GameObject i, EquipData j)
	{
		Father = i;
		temp_item = j;
	}
}

public class UIOnPressPopPanel : MonoBehaviour {
	
	public Transform UIBg;

	public Transform TextBg;
	
	public UILabel Label_Title;
	
	public UILabel Label_Text;
	
	public bool IssetOffer = false;
	
	public GameObject PriceSprite;
	
	public UILabel Price;
	
	public UILabel Lvl;
	
	public UISprite BG;
	
	public UISprite FG;
	
	public UISprite IMG;
	
	public Vector3 LeftTop;
	
	public Vector3 LeftBottom;
	
	public Vector3 RightTop;
	
	public Vector3 RightBottom;
	
	public int PlusDestence;
	
	public void CreateAtlas(string back, string backSprite, string fore, string foreSprite, string img, string imgSprite)
	{
		// Each sprite gets the atlas that lgAtlasMag returns for the given string, then the named
		// sprite within it.
		BG.atlas = lgAtlasMag.inst.GetThisAtlas(back);
		BG.spriteName = backSprite;
		
		FG.atlas = lgAtlasMag.inst.GetThisAtlas(fore);
		FG.spriteName = foreSprite;
		
		IMG.atlas = lgAtlasMag.inst.GetThisAtlas(img);
		IMG.spriteName = imgSprite;
	}
	
	public void CreateAtlas(UISprite back, UISprite fore, UISprite img)
	{
		BG.atlas = back.atlas;
		BG.spriteName = back.spriteName;
		
		FG.atlas = fore.atlas;
		FG.spriteName = fore.spriteName;
		
		IMG.atlas = img.atlas;
		IMG.spriteName = img.spriteName;
	}
	
	public void SetDescrip(GameObject i, string title, string text, int price, int lvl, bool isOffer)
	{
		Label_Title.text = title;
		
		Label_Text.text = text;
		
		// A zero price gives "0", so the price text is cleared and the price icon is hidden.
		if (price.ToString().Equals("0") || price.ToString() == null)
		{
			Price.text = string.Empty;
			PriceSprite.SetActive(false);
		}
		else
		{
			Price.text = price.ToString();
		}
		
		// Level 0 leaves the level label blank; level 5, for example, shows "Lv.5".
		if (lvl.ToString().Equals("0") || lvl.ToString() == null)
		{
			Lvl.text = string.Empty;
		}
		else
		{
			Lvl.text = "Lv." + lvl.ToString();
		}
		
		IssetOffer = isOffer;
		
		FitContent(i);
	}
	
	void FitContent(GameObject i)
	{
		// Heights follow the label's drawn height. For relativeSize.y 3 and label scale y 20, the
		// text is 60 high, so TextBg becomes 75; with a BG scale y of 50, UIBg becomes 140.
		TextBg.localScale = new Vector3(TextBg.localScale.x, Label_Text.relativeSize.y * Label_Text.transform.localScale.y + 15, 0);
		
		UIBg.localScale = new Vector3(UIBg.localScale.x, Label_Text.relativeSize.y * Label_Text.transform.localScale.y + BG.transform.localScale.y + 30, 0);
		
		this.transform.parent = i.transform;
		
		// The panel sits above the anchor by the background height minus PlusDestence, at z -200
		// in front of it; its scale is reset after reparenting.
		this.transform.localPosition = new Vector3(0, UIBg.localScale.y - PlusDestence, -200);
		
		this.transform.localScale = Vector3.one;
	}
}
