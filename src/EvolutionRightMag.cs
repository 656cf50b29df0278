/*
 * Star-up button of the right panel. Start gives it a btEvolutionRightEvent with id 1, and
 * CallFunc ignores the id and starts a transfer for the baby matching lgHeroDefine.ShowHeroMsg's
 * real_Id.
 */
using UnityEngine;
using App.Babies;

// 升星界面右侧面板: 升星按钮 (btEvolutionRightEvent, Start 里挂上)
public class EvolutionRightMag : MonoBehaviour
{
	public GameObject StarUpButton;

	void Start()
	{
		btEvolutionRightEvent starUpBt = StarUpButton.AddComponent<btEvolutionRightEvent>();
		starUpBt.nClickId = 1;
		starUpBt.EvolutionRightMagLogic = this;
	}

	//右侧面板的升星按钮: 选中英雄升星
	public void CallFunc(int nClickId)
	{
		BabyPackManager.Ins.StartBabyTransfer(BabyPackManager.Ins.FindBabyByRealId(lgHeroDefine.Instance.ShowHeroMsg.real_Id));
	}
}
