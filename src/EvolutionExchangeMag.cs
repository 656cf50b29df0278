using UnityEngine;

// 英雄兑换(激活)界面 (界面缺失, 按钮 bt*Event 转来)
public class EvolutionExchangeMag : MonoBehaviour
{
	public void CallFunc(int nClickId)
	{
		throw new System.NotImplementedException();
	}
}
