using UnityEngine;

// 英雄升星界面 (界面缺失, 按钮 bt*Event 转来)
public class EvolutionMag : MonoBehaviour
{
	public void CallFunc(int nClickId)
	{
		throw new System.NotImplementedException();
	}
}
