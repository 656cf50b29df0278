using UnityEngine;
using App.Babies;

// 英雄升星界面: 右侧升星 (EvolutionRightMag), 用魂激活 (EvolutionExchangeMag); 按钮 bt*Event 在 Start 里挂上
public class EvolutionMag : MonoBehaviour
{
	public GameObject CloseButton;
	public EvolutionRightMag Right;
	public EvolutionExchangeMag Exchange;

	void Start()
	{
		btEvolutionMagEvent closeBt = CloseButton.AddComponent<btEvolutionMagEvent>();
		closeBt.nClickId = 0;
		closeBt.EvolutionMagLogic = this;
	}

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
