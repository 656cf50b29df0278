using UnityEngine;

// 升星界面的英雄格子 (界面缺失, 按钮 bt*Event 转来)
public class EvolutionItem : MonoBehaviour
{
	//点格子: 选中这个英雄 (按钮 id 为英雄 real_id)
	public void CallFunc(int nClickId)
	{
		lgHeroDefine.Instance.ShowHeroMsg.real_Id = nClickId;
	}
}
