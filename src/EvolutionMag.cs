using UnityEngine;
using App.Babies;

// 英雄升星界面 (界面缺失, 按钮 bt*Event 转来)
public class EvolutionMag : MonoBehaviour
{
	//按钮: 0 关闭, 其它 选中英雄 (lgHeroDefine.ShowHeroMsg) 升星
	public void CallFunc(int nClickId)
	{
		if (nClickId == 0)
		{
			gameObject.SetActive(false);
			return;
		}
		BabyPackManager.Ins.StartBabyTransfer(BabyPackManager.Ins.FindBabyByRealId(lgHeroDefine.Instance.ShowHeroMsg.real_Id));
	}
}
