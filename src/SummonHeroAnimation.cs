/*
 * Shows a summoned hero. LoadingFX stores the hero, writes its coloured name and builds its model
 * under ModelRoot. Clicking the panel, or calling CloseUI, hides it and runs the close callback.
 * The model is taken from the AssetPool, and ClearRole hands the old instance back before a new
 * one is built, so one model at a time sits under the root.
 */
using UnityEngine;
using App.Babies;
using App.Inventory;
using Interface;

//召唤英雄展示: 英雄模型和名字
public class SummonHeroAnimation : MonoBehaviour
{
	public static SummonHeroAnimation Ins;

	public GameObject SummonPanel;
	public GameObject ModelRoot;
	public UILabel HeroName;

	HeroData showHero;
	GameObject roleObj;
	string roleFbx;
	System.Action closeCallback;

	void Awake()
	{
		Ins = this;
	}

	void OnDestroy()
	{
		// Clears the static only when it still points at this instance, so a newer instance that
		// already set Ins keeps it.
		if (Ins == this)
		{
			Ins = null;
		}
	}

	//展示面板本身是按钮 (btSummonHeroAinmationEvent, Start 里挂上): 点它结束展示
	void Start()
	{
		btSummonHeroAinmationEvent bt = SummonPanel.AddComponent<btSummonHeroAinmationEvent>();
		bt.nClickId = 0;
		bt.SummonHeroAnimationLogic = this;
	}

	//展示面板上的按钮: 关闭
	public void CallFunc(int i)
	{
		CloseUI();
	}

	public void SetSummonHeroCloseCallback(System.Action callback)
	{
		closeCallback = callback;
	}

	public void ShowPanelSummonHeroAnimation()
	{
		SummonPanel.SetActive(true);
	}

	public void LoadingFX(HeroData hero, int soul, int star, SummonCallKind kind)
	{
		showHero = hero;
		// quality is 1-based here: quality 1 uses colour prefix [0].
		HeroName.text = LocalizedStrings.Instance.UI_QualityFrontColor[hero.prop.quality - 1] + hero.nickName + LocalizedStrings.Instance.UI_ColorEnd;
		UpdateModel();
	}

	public void UpdateModel()
	{
		ClearRole();
		if (showHero == null)
		{
			return;
		}
		// If this lookup returns null, no model is shown and roleFbx keeps its old value.
		GameObject asset = AssetPool.myInst.A("/ResourcesBundles/Role/", showHero.prop.fbxName, false);
		if (asset != null)
		{
			// roleFbx is kept so that ClearRole can return the instance under the same name.
			roleFbx = showHero.prop.fbxName;
			AssetPool.myInst.A(roleFbx);
			roleObj = Instantiate(asset) as GameObject;
			roleObj.transform.parent = ModelRoot.transform;
			roleObj.transform.localPosition = Vector3.zero;
		}
	}

	public void ClearRole()
	{
		if (roleObj != null)
		{
			AssetPool.myInst.A(roleFbx, roleObj);
			// Nulling the reference stops a second ClearRole from returning the same instance
			// twice.
			roleObj = null;
		}
	}

	public void CloseUI()
	{
		// The model stays in place here; only the next UpdateModel clears it.
		SummonPanel.SetActive(false);
		if (closeCallback != null)
		{
			closeCallback();
		}
	}
}
