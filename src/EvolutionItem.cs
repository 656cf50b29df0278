using UnityEngine;

// 升星界面的英雄格子 (界面缺失, 按钮 bt*Event 转来)
public class EvolutionItem : MonoBehaviour
{
	public void CallFunc(int nClickId)
	{
		throw new System.NotImplementedException();
	}
}
