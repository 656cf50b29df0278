using UnityEngine;

// 英雄格子 (英雄列表面板的卡片): 按钮 (btEvolutionItemEvent, Start 里挂上) 的 id 为它在列表中的位置
public class EvolutionItem : MonoBehaviour
{
	public int Index;

	void Start()
	{
		btEvolutionItemEvent bt = gameObject.AddComponent<btEvolutionItemEvent>();
		bt.nClickId = Index;
		bt.EvolutionItemLogic = this;
	}

	//点格子: 选中这个英雄
	public void CallFunc(int nClickId)
	{
		lgHeroListPlanMag.Ins.ChooseHero(nClickId);
	}
}
