/*
 * In Start, adds a btEvolutionEvent with click id 0 to the evolution button. Any click id opens
 * lgHeroListPlanMag's evolution view.
 */
using UnityEngine;

// 英雄列表面板上选中英雄的进化按钮 (btEvolutionEvent, Start 里挂上): 打开升星与激活界面
public class lgMyAvatarMag : MonoBehaviour
{
	public GameObject EvolutionButton;

	void Start()
	{
		btEvolutionEvent bt = EvolutionButton.AddComponent<btEvolutionEvent>();
		bt.nClickId = 0;
		bt.lgMyAvatarMagLogic = this;
	}

	public void CallFunc(int i)
	{
		lgHeroListPlanMag.Ins.OpenEvolution();
	}
}
