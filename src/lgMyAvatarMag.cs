using UnityEngine;
using App.Babies;

public class lgMyAvatarMag : MonoBehaviour
{
	//进化按钮: 选中英雄升星
	public void CallFunc(int i)
	{
		BabyPackManager.Ins.StartBabyTransfer(BabyPackManager.Ins.FindBabyByRealId(lgHeroDefine.Instance.ShowHeroMsg.real_Id));
	}
}
