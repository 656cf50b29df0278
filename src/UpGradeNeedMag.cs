/*
 * Shows one required item in the upgrade panel's cost list. InitNeed_SetPick stores the item and
 * sets the background, frame and icon sprites; SetNumber shows the count text; SetFun records a
 * target object and method name. A click runs OpneGo_Fuben, which sends the stored item to that
 * method.
 */
using UnityEngine;
using App.Inventory;
using Equipment;
using Battle;

public class UpGradeNeedMag : MonoBehaviour {
	private RuneConfig HaveItem;
	public UISprite BG;

	public UISprite FG;

	public UISprite IMG;

	public UILabel Number;

	private GameObject Fun_OBJ;
	private string Fun_Str;

	void Start () {
	}
	
	void Update () {
	
	}

	public void InitNeed_SetPick (RuneConfig need)
	{
		HaveItem = need;
		SetPic();
	}
	
	public void SetPic()
	{
		// Entry 0 of each table names the atlas; the entry at the item's quality names the sprite.
		BG.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.InventoryQuality_Head_Bottom[0]);
		BG.spriteName = QualityConfig.InventoryQuality_Head_Bottom[HaveItem.quality];
		
		FG.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.InventoryQuality_Head_Edge[0]);
		FG.spriteName = QualityConfig.InventoryQuality_Head_Edge[HaveItem.quality];
		
		IMG.atlas = lgAtlasMag.inst.GetThisAtlas(HaveItem.icon_atlas);
		IMG.spriteName = HaveItem.icon_spriteName;
		
	}

	public void SetNumber(string thisnum)
	{
		Number.text = thisnum;
	}

	public void SetFun (GameObject obj, string fun)
	{
		Fun_OBJ = obj;
		Fun_Str = fun;
	}

	public void OpneGo_Fuben()
	{
		SoundMag.Ins.Play("EUI13",false,PlayTrackKind.PT_Effect);
		RuneConfig temp = new RuneConfig ();
		temp = HaveItem;
		Fun_OBJ.SendMessage (Fun_Str, temp);
	}

}
