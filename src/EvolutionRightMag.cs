using UnityEngine;

// 升星界面右侧面板 (界面缺失, 按钮 bt*Event 转来)
public class EvolutionRightMag : MonoBehaviour
{
	public void CallFunc(int nClickId)
	{
		throw new System.NotImplementedException();
	}
}
