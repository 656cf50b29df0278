using UnityEngine;
using App.Babies;

// 英雄兑换(激活)界面 (界面缺失, 按钮 bt*Event 转来)
public class EvolutionExchangeMag : MonoBehaviour
{
	//按钮: 0 关闭, 其它 用魂激活选中英雄
	public void CallFunc(int nClickId)
	{
		if (nClickId == 0)
		{
			gameObject.SetActive(false);
			return;
		}
		BabyPackManager.Ins.StartBabyAction(BabyPackManager.Ins.FindBabyByRealId(lgHeroDefine.Instance.ShowHeroMsg.real_Id));
	}
}
