/*
 * Serves as the button for both big and small dungeons. A click passes its category, ids and
 * SomeData to the dungeon manager, then optionally sends SomeData to a receiver by method name.
 * SetChoose swaps the background sprite and colour-wraps the child Label's text, using text cached
 * on its first call. SetTonguan shows at most one clear marker.
 */
using UnityEngine;
using App.Inventory;

/// <summary>
/// 副本本身的按钮，大副本和小副本都用这个类
/// </summary>
public class UIDuButton : MonoBehaviour {
	
	public DungeonCategory thisDuType;								// 副本类型
	public int BigDuId;								// 大副本ID
	public int SmallDuId;								// 小副本ID
	public UIDungeonMag thisUIDungeonMag;				// 副本总管理器
	public string SomeData;								// 传出来的数据
	public string CallBackFun = string.Empty;						// 自定义回调方法
	public GameObject RecObj;							// 回调对象
	public UISprite BTBG;								// 按钮背景
	
	public GameObject yitongguan;
	public GameObject wanmeitongguan;
	

	/// <summary>
	/// Cached only once, on the first SetChoose call, so later deselects restore the text seen
	/// then, overwriting any text set since.
	/// </summary>
	private string originalLabelText = string.Empty;
	private bool originalLabelTextSaved = false;
	
	public UILabel Lbname;
	
	
	// 副本按钮被点击响应
	void OnClick() {
		if(thisUIDungeonMag)
			thisUIDungeonMag.ButtonOnClick(thisDuType, BigDuId, SmallDuId, SomeData);
		
		// 回调
		if(RecObj && CallBackFun != string.Empty){
			RecObj.SendMessage(CallBackFun, SomeData);
		}
	}
	
	// 副本按钮被选中
	public void SetChoose(bool i){
		if(originalLabelTextSaved == false && transform.FindChild("Label") != null){
			originalLabelText = transform.FindChild("Label").GetComponent<UILabel>().text;
			originalLabelTextSaved = true;
		}
		
		if(i){
			if(BTBG){
				
				BTBG.atlas = lgAtlasMag.inst.GetThisAtlas(lgAtlasMag.inst.UI_DU_Choose_Atlas);
				BTBG.spriteName = lgAtlasMag.inst.UI_DU_Choose_spriteName;
				// Disabling the collider stops clicks on the chosen button, and deselecting
				// re-enables it.
				gameObject.collider.enabled = false;
			}
			if(transform.FindChild("Label") != null){
				transform.FindChild("Label").GetComponent<UILabel>().text = 
					UIIndexPanelLogic.Ins.LabelColor + originalLabelText + LocalizedStrings.Instance.UI_ColorEnd;
			}
		}else{
			if(BTBG){
				
				BTBG.atlas = lgAtlasMag.inst.GetThisAtlas(lgAtlasMag.inst.UI_DU_NoChoose_Atlas);
				BTBG.spriteName = lgAtlasMag.inst.UI_DU_NoChoose_spriteName;
				gameObject.collider.enabled = true;
			}
			if(transform.FindChild("Label") != null){
				transform.FindChild("Label").GetComponent<UILabel>().text = originalLabelText;
			}
		}
	}
	
	// 是否显示通关标志
	public void SetTonguan (int i)
	{
		// Both markers are hidden first, so 0, 1 or unknown values show none; 3 shows only
		// wanmeitongguan.
		if (yitongguan != null) yitongguan.SetActive (false);
		if (wanmeitongguan != null) wanmeitongguan.SetActive (false);
		
		switch (i)
		{
		case 0:
			
			break;
		case 1:
			
			break;
		case 2:
			if (yitongguan != null) yitongguan.SetActive (true);
			break;
		case 3:
			if (wanmeitongguan != null) wanmeitongguan.SetActive (true);
			break;
		default:
			break;
		}
	}
	
	// 副本按钮名字
	public void SetName (string i)
	{
		if (Lbname != null)
			Lbname.text = i;
	}
}
