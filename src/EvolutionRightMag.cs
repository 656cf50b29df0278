using UnityEngine;
using App.Babies;

// 升星界面右侧面板 (界面缺失, 按钮 bt*Event 转来)
public class EvolutionRightMag : MonoBehaviour
{
	//右侧面板的升星按钮: 选中英雄升星
	public void CallFunc(int nClickId)
	{
		BabyPackManager.Ins.StartBabyTransfer(BabyPackManager.Ins.FindBabyByRealId(lgHeroDefine.Instance.ShowHeroMsg.real_Id));
	}
}
