/*
 * Hero activation panel. Start attaches btEvolutionExchangeMagEvent to the close button (id 0) and
 * the activate button (id 1). Activation registers this object and "Activated" with
 * BabyPackManager before starting the action for the hero shown in lgHeroDefine, so the panel
 * hides itself through that callback.
 */
using UnityEngine;
using App.Babies;

// 英雄兑换(激活)界面: 按钮 (btEvolutionExchangeMagEvent) 在 Start 里挂上
public class EvolutionExchangeMag : MonoBehaviour
{
	public GameObject CloseButton;
	public GameObject ActivateButton;

	void Start()
	{
		btEvolutionExchangeMagEvent closeBt = CloseButton.AddComponent<btEvolutionExchangeMagEvent>();
		closeBt.nClickId = 0;
		closeBt.EvolutionExchangeMagLogic = this;
		btEvolutionExchangeMagEvent activateBt = ActivateButton.AddComponent<btEvolutionExchangeMagEvent>();
		activateBt.nClickId = 1;
		activateBt.EvolutionExchangeMagLogic = this;
	}

	//按钮: 0 关闭, 其它 用魂激活选中英雄
	public void CallFunc(int nClickId)
	{
		if (nClickId == 0)
		{
			gameObject.SetActive(false);
			return;
		}
		BabyPackManager.Ins.Duihuan_Obj = gameObject;
		BabyPackManager.Ins.Duihuan_Fun = "Activated";
		BabyPackManager.Ins.StartBabyAction(BabyPackManager.Ins.FindBabyByRealId(lgHeroDefine.Instance.ShowHeroMsg.real_Id));
	}

	//激活成功: 关掉兑换面板
	void Activated()
	{
		gameObject.SetActive(false);
	}
}
